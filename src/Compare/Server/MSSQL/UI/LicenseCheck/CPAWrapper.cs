/*
 * Declares P/Invoke bindings into Quest.Compare.Common.dll for license checks, plus managed
 * helpers that wrap the private imports. Every import is bound by its exact export name, so a
 * binding fails at call time if the native export differs. The helpers allocate StringBuilder
 * buffers for native output and convert them back to strings. All members are static and the class
 * keeps no state.
 */
namespace Quest.Compare.Server.MSSQL.UI.LicenseCheck
{
	using System;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Windows.Forms;

	public class CPAWrapper
	{
		#region license check functions

		/// <summary>
		/// This import is private. Callers reach it through LicenseGetMachInfo, which enforces the
		/// seven-element length before the native call.
		/// </summary>
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "O0OOO00O0O000OO0lIlIIlllIlIIIIl")]
		private static extern LicenceReturnCode m_LicenseGetMachInfo(license_machine_info_element_t[] elements);
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "O000O00000OO000OIIlIllIIlllllIl")]
		public static extern LicenceReturnCode GetOption(string encrypted_key, int id, out int Value);
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "OO0OOOOO000O0000IIIIlIIIlIIIIlI")]
		public static extern LicenceReturnCode GetFirst(string encrypted_key, int id, out int got_id, out int Value, out int pos);
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "OOOO00OOO0000OOOllllllllIlIlIlI")]
		public static extern LicenceReturnCode GetNext(string encrypted_key, int id, out int got_id, out int Value, out int pos);
		/// <summary>
		/// LicenseCheck0 through LicenseCheck4 share one signature and differ only in their export.
		/// Both strings are marshaled as null-terminated ANSI text. The int d is passed by ref, so
		/// the native side can both read and change it.
		/// </summary>
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "O0OOOOO00O000OO0lIIIIllllllIIIl")]
		public static extern LicenceReturnCode LicenseCheck0(
			[MarshalAs(UnmanagedType.LPStr)] 
			string encrypted_key,
			[MarshalAs(UnmanagedType.LPStr)] 
			string customer_name, 
			uint product_number, out uint product_version, ref int  d);
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "O0OOOOO000000OO0lIIIIlllIlIIIIl")]
		public static extern LicenceReturnCode LicenseCheck1(
			[MarshalAs(UnmanagedType.LPStr)] 
			string encrypted_key,
			[MarshalAs(UnmanagedType.LPStr)] 
			string customer_name, 
			uint product_number, out uint product_version, ref int  d);
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "O0OOO0O00O0000O0lIIIIllIlIllIIl")]
		public static extern LicenceReturnCode LicenseCheck2(
			[MarshalAs(UnmanagedType.LPStr)] 
			string encrypted_key,
			[MarshalAs(UnmanagedType.LPStr)] 
			string customer_name, 
			uint product_number, out uint product_version, ref int  d);
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "O0OOO0O00O0O0O00lIIlIllIlllIIIl")]
		public static extern LicenceReturnCode LicenseCheck3(
			[MarshalAs(UnmanagedType.LPStr)] 
			string encrypted_key,
			[MarshalAs(UnmanagedType.LPStr)] 
			string customer_name, 
			uint product_number, out uint product_version, ref int  d);
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "O0OO0OO0OO000OO0lIIIIlllllIIIIl")]
		public static extern LicenceReturnCode LicenseCheck4(
			[MarshalAs(UnmanagedType.LPStr)] 
			string encrypted_key,
			[MarshalAs(UnmanagedType.LPStr)] 
			string customer_name, 
			uint product_number, out uint product_version, ref int  d);
	
		/// <summary>
		/// These variants add a caller-supplied StringBuilder and its length. The marshaler sizes
		/// the native buffer from the builder's capacity, so msg_len should not exceed that
		/// capacity.
		/// </summary>
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "OOO0O0O00OOO00O0IlllIIlllIIlIll")]
		public static extern LicenceReturnCode LicenseCheckAndErrorMsg0(
			[MarshalAs(UnmanagedType.LPStr)] 
			string encrypted_key,
			[MarshalAs(UnmanagedType.LPStr)] 
			string customer_name, 
			uint product_number, out uint product_version, 
			StringBuilder msg, int msg_len, ref int  d);
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "OOO0O0O00O0O00O0IlllIIlIlIIlIll")]
		public static extern LicenceReturnCode LicenseCheckAndErrorMsg1(
			[MarshalAs(UnmanagedType.LPStr)] 
			string encrypted_key,
			[MarshalAs(UnmanagedType.LPStr)] 
			string customer_name, 
			uint product_number, out uint product_version, 
			StringBuilder msg, int msg_len, ref int  d);
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "OOO0O0OO0O0O00O0IlllIIllIIllIll")]
		public static extern LicenceReturnCode LicenseCheckAndErrorMsg2(
			[MarshalAs(UnmanagedType.LPStr)] 
			string encrypted_key,
			[MarshalAs(UnmanagedType.LPStr)] 
			string customer_name, 
			uint product_number, out uint product_version, 
			StringBuilder msg, int msg_len, ref int  d);
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "OOO000O00OO000O0IllIlIlIlIlIIll")]
		public static extern LicenceReturnCode LicenseCheckAndErrorMsg3(
			[MarshalAs(UnmanagedType.LPStr)] 
			string encrypted_key,
			[MarshalAs(UnmanagedType.LPStr)] 
			string customer_name, 
			uint product_number, out uint product_version, 
			StringBuilder msg, int msg_len, ref int  d);
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "OOOOO0OO0OOOO0O0IlIlIIlIlIllIll")]
		public static extern LicenceReturnCode LicenseCheckAndErrorMsg4(
			[MarshalAs(UnmanagedType.LPStr)] 
			string encrypted_key,
			[MarshalAs(UnmanagedType.LPStr)] 
			string customer_name, 
			uint product_number, out uint product_version, 
			StringBuilder msg, int msg_len, ref int  d);
		/// <summary>
		/// This call returns its own result type, separate from LicenceReturnCode, and fills a
		/// license_code_info_t through its out parameter.
		/// </summary>
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "OO0OOO0OOO00OOOOllIlllIlIlIIllI")]
		public static extern LicenseTranslateResult LicenseTranslateCode(LicenceReturnCode code, out license_code_info_t ci);
		/// <summary>
		/// Here encrypted_key has no MarshalAs attribute and uses the default string marshaling of
		/// DllImport. The three numbers come back only through out parameters.
		/// </summary>
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "OO0OOO0OOO000OO0llIIIIIlIlIIlII")]
		public static extern LicenceReturnCode LicenseInfo(string encrypted_key, out uint product_number, out uint product_version, out uint period);
		public const int LICENSE_FROM_ENV = 0;
		public static string LICENSE_ENV_KEY
		{
			get { return "QUEST_LICENSE_KEY"; }
		}
		public static string LICENSE_ENV_CUSTOMER
		{
			get { return "QUEST_LICENSE_CUSTOMER"; }
		}
		/// <summary>
		/// This import is private and is called only by LicenseGetEnv, which supplies both buffers
		/// and their sizes.
		/// </summary>
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "O0O0O000O0O0OO0OIlllIIlIIlIlIll")]
		private static extern LicenceReturnCode m_LicenseGetEnv(
			StringBuilder key_buf, int buf_sz, StringBuilder cust_buf, int cust_buf_sz, uint product_number);
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "OO0OOOOO0O000OO0llIIllIIIlIllII")]
		public static extern uint LicenseCurrentDay();

		/// <summary>
		/// This import is private and is called only by HashBuffer, which discards the int it
		/// returns.
		/// </summary>
		[DllImport("Quest.Compare.Common.dll", EntryPoint = "O0O0000OO0O00O0OIllllIlIIlIlIIl")]
		private static extern int m_HashBuffer(string str, int len, StringBuilder outstr);

		[DllImport("Quest.Compare.Common.dll", EntryPoint = "O0OOO00O0OO0O0O0lIlIIllIlIIIIIl")]
		public static extern uint LicenseGetChecksum(
			[MarshalAs(UnmanagedType.LPStr)] 
			string String);
	
		/// <summary>
		/// A length other than exactly 7 throws a plain Exception. A null array throws at the
		/// Length check, before any native call.
		/// </summary>
		public static LicenceReturnCode LicenseGetMachInfo(license_machine_info_element_t[] elements)
		{
			if(elements.Length != 7)
			{
				throw new Exception("Count of array should be 7");
			}
			return m_LicenseGetMachInfo(elements);
		}
		/// <summary>
		/// Both buffers are created with capacity 256, and the same 256 is passed as their sizes,
		/// so the declared sizes match what the marshaler allocates.
		/// </summary>
		public static LicenceReturnCode LicenseGetEnv(out string Key, out string Customer, uint ProductNumber)
		{
			StringBuilder KeyBuffer = new StringBuilder(256);
			StringBuilder CustomerBuffer = new StringBuilder(256);
			LicenceReturnCode ret;
			ret = m_LicenseGetEnv(KeyBuffer, 256, CustomerBuffer, 256, ProductNumber);
			// Key and Customer are assigned whatever the buffers hold, whatever ret says. After a
			// failing call they may be empty.
			Key = KeyBuffer.ToString();
			Customer = CustomerBuffer.ToString();
			return ret;
		}
		/// <summary>
		/// A null Buffer throws at Buffer.Length. The len passed is the count of UTF-16 characters
		/// in the managed string.
		/// </summary>
		public static string HashBuffer(string Buffer)
		{
			// The builder starts with capacity 16, and that capacity sets the size of the buffer
			// the native side writes into.
			StringBuilder sb = new StringBuilder(16);
			m_HashBuffer(Buffer, Buffer.Length, sb);
			return sb.ToString();
		}

		#endregion
	}
}
