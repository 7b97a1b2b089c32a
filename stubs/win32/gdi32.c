/*
 * Stand-in for the Windows Gdi32.dll under Mono (built as libGdi32.so by build.sh).
 * Only GetDeviceCaps is provided. The program asks it for PHYSICALOFFSETX (112) and
 * PHYSICALOFFSETY (113), the printer's hard margins; Mono's printers have none, so the answer
 * is 0. Every other index also answers 0, since nothing else is asked.
 */

/* Returns the device capability nIndex of hdc: always 0 here (see above). */
int GetDeviceCaps(void *hdc, int nIndex)
{
	(void)hdc;
	(void)nIndex;
	return 0;
}
