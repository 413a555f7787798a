/*
 * Stand-in for the maker's native licence library (Quest.Compare.Common.dll), which cannot be
 * had here. It always refuses: every key is invalid, the licence check fails and no licence
 * option is read. Only the entry points the licence checker reaches are exported, under the
 * names the program binds them by (LicenseCheck3, LicenseInfo, GetFirst, GetNext).
 */
#define LICENSE_BAD_KEY 4293917189u

/* LicenseCheck3 */
unsigned int O0OOO0O00O0O0O00lIIlIllIlllIIIl(const char *key, const char *customer, unsigned int product_number,
	unsigned int *product_version, int *d)
{
	*product_version = 0;
	return LICENSE_BAD_KEY;
}

/* LicenseInfo */
unsigned int OO0OOO0OOO000OO0llIIIIIlIlIIlII(const char *key, unsigned int *product_number,
	unsigned int *product_version, unsigned int *period)
{
	*product_number = 0;
	*product_version = 0;
	*period = 0;
	return LICENSE_BAD_KEY;
}

/* GetFirst */
unsigned int OO0OOOOO000O0000IIIIlIIIlIIIIlI(const char *key, int id, int *got_id, int *value, int *pos)
{
	*got_id = 0;
	*value = 0;
	*pos = 0;
	return LICENSE_BAD_KEY;
}

/* GetNext */
unsigned int OOOO00OOO0000OOOllllllllIlIlIlI(const char *key, int id, int *got_id, int *value, int *pos)
{
	*got_id = 0;
	*value = 0;
	*pos = 0;
	return LICENSE_BAD_KEY;
}
