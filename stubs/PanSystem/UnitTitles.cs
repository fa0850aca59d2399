// Part of the stand-in for PanSystem, the host program (not rebuilt here): the
// host's unit-title table in oilfield units, handed to the module through
// CopyStructures.UnitTitleCopy as the host does before it opens the window.
namespace PanSystem
{
    using System;
    using System.Runtime.InteropServices;
    using PanSysData;
    using PMNumDataPrep;

    public static class UnitTitles
    {
        // Limit kinds of iReserved1/iReserved2: none, strict, inclusive
        const int NONE = 0, STRICT = 1, INCL = 2;

        // ID, name, symbol, unit, lower, lower kind, upper, upper kind (limits in internal units)
        static readonly object[][] Titles =
        {
            new object[] { 1, "Time", "t", "hr", 0.0, STRICT, 0.0, NONE },
            new object[] { 2, "Porosity", "phi", "fraction", 0.0, STRICT, 1.0, INCL },
            new object[] { 3, "Rate", "q", "STB/D", 0.0, NONE, 0.0, NONE },
            new object[] { 4, "Short length", "rw", "ft", 0.0, STRICT, 0.0, NONE },
            new object[] { 5, "Length", "L", "ft", 0.0, NONE, 0.0, NONE },
            new object[] { 6, "Length", "L", "ft", 0.0, NONE, 0.0, NONE },
            new object[] { 7, "Permeability", "k", "md", 0.0, STRICT, 1.0E+4, INCL },
            new object[] { 8, "Mechanical skin", "S", "", 0.0, NONE, 0.0, NONE },
            new object[] { 9, "Rate dependent skin", "D", "1/(STB/D)", 0.0, INCL, 0.0, NONE },
            new object[] { 10, "Temperature", "T", "deg F", -459.67, STRICT, 0.0, NONE },
            new object[] { 11, "Gas deviation factor", "Z", "", 0.0, STRICT, 0.0, NONE },
            new object[] { 12, "Pressure", "p", "psia", 0.0, STRICT, 0.0, NONE },
            new object[] { 13, "Oil viscosity", "mu", "cp", 0.0, STRICT, 0.0, NONE },
            new object[] { 14, "Gas viscosity", "mu", "cp", 0.0, STRICT, 0.0, NONE },
            new object[] { 15, "Oil formation volume factor", "B", "RB/STB", 0.0, STRICT, 0.0, NONE },
            new object[] { 16, "Gas formation volume factor", "B", "ft3/scf", 0.0, STRICT, 0.0, NONE },
            new object[] { 17, "Compressibility", "c", "1/psi", 0.0, STRICT, 0.0, NONE },
            new object[] { 20, "Permeability", "k", "md", 0.0, STRICT, 1.0E+5, INCL },
            new object[] { 22, "Angle", "theta", "deg", 0.0, INCL, 360.0, INCL },
        };

        static unsafe void Copy(string szFrom, char* pTo, int iSize)
        {
            int i;
            for (i = 0; i < szFrom.Length && i < iSize - 1; i++)
                pTo[i] = szFrom[i];
            pTo[i] = '\0';
        }

        public static unsafe void Install()
        {
            TITLEDATA_Info info;
            IntPtr pItems = Marshal.AllocHGlobal(sizeof(TITLEDATA_Item) * 31);
            try
            {
                info.iNoOfTitles = 31;
                info.getTitleData = (TITLEDATA_Item*)pItems;
                for (int i = 0; i < 31; i++)
                {
                    TITLEDATA_Item* pItem = info.getTitleData + i;
                    object[] title = Array.Find(Titles, t => (int)t[0] == i + 1) ?? new object[] { i + 1, "", "", "", 0.0, NONE, 0.0, NONE };
                    Copy((string)title[1], pItem->szTitleName, 64);
                    Copy((string)title[2], pItem->szTitleSymbol, 32);
                    Copy((string)title[3], pItem->szUnitName, 32);
                    Copy("%.4f", pItem->szFloatFormat, 16);
                    Copy("%g", pItem->szExpFormat, 16);
                    pItem->dLower = (double)title[4];
                    pItem->iReserved1 = (int)title[5];
                    pItem->dUpper = (double)title[6];
                    pItem->iReserved2 = (int)title[7];
                    pItem->dShift = 0.0;
                    pItem->dMultiply = 1.0;
                }
                CopyStructures.UnitTitleCopy(&info);
            }
            finally
            {
                Marshal.FreeHGlobal(pItems);
            }
        }
    }
}
