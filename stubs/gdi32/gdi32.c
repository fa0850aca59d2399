/*
 * Stand-in for the one Win32 Gdi32 function the program calls: SetROP2
 * (CWin32Wrapper.SetROP2, used by C2DCalculation.DrawReservoirShape).
 * Gdi32.dll does not exist on Linux; Mono finds this library through the
 * dllmap in PMNumDataPrep's .config. It keeps the drawing mode set for each
 * device context and returns the previous one (R2_COPYPEN, 13, at first).
 */
#include <stdint.h>

#define R2_COPYPEN 13
#define MAX_DC 256

static intptr_t hdcs[MAX_DC];
static int modes[MAX_DC];
static int ndc = 0;

int SetROP2(intptr_t hdc, int mode)
{
	int i, old;

	if (mode < 1 || mode > 16)
		return 0;
	for (i = 0; i < ndc; i++)
		if (hdcs[i] == hdc)
			break;
	if (i == ndc)
	{
		if (ndc == MAX_DC)
			i = (int)((uintptr_t)hdc % MAX_DC);
		else
			ndc++;
		hdcs[i] = hdc;
		modes[i] = R2_COPYPEN;
	}
	old = modes[i];
	modes[i] = mode;
	return old;
}
