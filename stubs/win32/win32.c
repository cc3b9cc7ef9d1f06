/* Stands in for the Win32 entry points the view calls through user32.dll and kernel32.dll.
   Built twice with gcc (libuser32.so, libkernel32.so) so Mono finds them beside the program. */
#include <unistd.h>

/* Messages go to the window procedure the Paige stand-in hands over (it answers its own windows);
   without one (WM_SETREDRAW, the rich edit event masks) they go nowhere and answer 0. */
typedef int (*WindowProcedure)(void *window, unsigned int message, unsigned int wParam, int lParam);
static WindowProcedure windowProcedure;

void SetWindowProcedure(WindowProcedure procedure) { windowProcedure = procedure; }

int SendMessageW(void *window, unsigned int message, unsigned int wParam, int lParam)
{
	return windowProcedure ? windowProcedure(window, message, wParam, lParam) : 0;
}

/* Mono's Windows Forms repaints on its own. */
int InvalidateRect(void *window, void *rect, int erase) { return 1; }

int FlashWindow(void *window, int invert) { return 0; }

/* SM_CXICON 11, SM_CYICON 12: 32 pixels; SM_CXSMICON 49, SM_CYSMICON 50: 16 pixels. */
int GetSystemMetrics(int index)
{
	switch (index) {
	case 11: case 12: return 32;
	case 49: case 50: return 16;
	}
	return 0;
}

void Sleep(unsigned int milliseconds) { usleep(milliseconds * 1000u); }
