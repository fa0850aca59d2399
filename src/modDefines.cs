namespace PMNumDataPrep
{
    /// <summary>
    /// Unit-title IDs (1-based) used by the map dialogs
    /// </summary>
    public static class modDefines
    {
        public enum UNITCONSTANTS
        {
            Geospatial = 6
        }

        public static class SCALAR_TYPE
        {
            public const int SCALAR_SHORT_LENGTH = 4;
        }
    }
}
