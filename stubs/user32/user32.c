/* Stand-in for the Windows user32.dll calls the modules make, for Mono on Linux (built as
 * libuser32.so beside each program that loads DalnoBex.dll). */
#include <stdint.h>

typedef void *HWND;

/* WM_SETREDRAW and the other messages: accepted, nothing to do without native windows. */
intptr_t SendMessage(HWND hwnd, int msg, int wparam, intptr_t lparam) { return 0; }

int RedrawWindow(HWND hwnd, void *rect, void *rgn, unsigned flags) { return 1; }

/* No native focus to report. */
HWND GetFocus(void) { return 0; }

/* Windows' default colours (0x00BBGGRR) for the indexes NestedGrid asks for. */
uint32_t GetSysColor(int index)
{
	switch (index) {
	case 5: return 0x00FFFFFF;  /* COLOR_WINDOW */
	case 8: return 0x00000000;  /* COLOR_WINDOWTEXT */
	case 13: return 0x00D77800; /* COLOR_HIGHLIGHT */
	case 14: return 0x00FFFFFF; /* COLOR_HIGHLIGHTTEXT */
	case 15: return 0x00F0F0F0; /* COLOR_BTNFACE */
	case 16: return 0x00A0A0A0; /* COLOR_BTNSHADOW */
	case 20: return 0x00FFFFFF; /* COLOR_BTNHIGHLIGHT */
	default: return 0x00000000;
	}
}
