/*
 * Defines records for a title's name, symbol, limits, scaling and number formats, and a container
 * that preallocates 31 of them with a count that starts at zero.
 */
namespace PMNumDataPrep
{
    public class TITLE_DATA
    {
        /// <summary>
        /// Every string starts empty except szUnitName, which is not set here and so stays null;
        /// dMultiply also starts at 0.0.
        /// </summary>
        public TITLE_DATA()
        {
            szTitleName = string.Empty;
            szTitleSymbol = string.Empty;
            dLower = 0.0D;
            dUpper = 0.0D;
            dShift = 0.0D;
            dMultiply = 0.0D;
            szFloatFormat = string.Empty;
            szExpFormat = string.Empty;
            iReserved1 = 0;
            iReserved2 = 0;
        }

        public string szTitleName;

        public string szTitleSymbol;

        public double dLower;

        //Upper limit value
        public double dUpper;

        public string szUnitName;

        //Offset value
        public double dShift;

        public double dMultiply;

        public string szFloatFormat;

        public string szExpFormat;

        public int iReserved1;

        public int iReserved2;
    }

    public class TITLEDATA_PMNumDataPrep
    {
        public TITLEDATA_PMNumDataPrep()
        {
            // All 31 slots are allocated up front, so entries can be written in place.
            getTitleData = new TITLE_DATA[31];
            for (int i = 0; i < 31; i++)
                getTitleData[i] = new TITLE_DATA();
            iNoOfTitles = 0;
        }

        public int iNoOfTitles;

        public TITLE_DATA[] getTitleData;
    }
}
