namespace PMNumDataPrep
{
    /// <summary>
    /// Unit-title IDs (1-based) of the parameters the dialogs show
    /// </summary>
    public enum PM_PARAMETER
    {
        /// <summary>
        /// This is 1-based, so as a 0-based index it would be 4.
        /// </summary>
        DISTANCE = 5
    }
}
