/*
 * Stand-in for uxtheme.dll: answers as a machine on which no Windows visual style is active,
 * so the program chooses its 3D look.
 */
#include <stddef.h>

#define E_FAIL ((int)0x80004005)

int GetCurrentThemeName(void *theme, int theme_size, void *color, int color_size, void *size, int size_size)
{
	return E_FAIL;
}

void *GetWindowTheme(void *hwnd)
{
	return NULL;
}

int IsAppThemed(void)
{
	return 0;
}

int IsThemeActive(void)
{
	return 0;
}
