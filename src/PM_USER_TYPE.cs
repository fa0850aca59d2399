namespace PMNumDataPrep
{
    /// <summary>
    /// Kind of template chosen in CFrmImportTemplate, read by CFrmImportTemplatePreview
    /// </summary>
    public enum PM_USER_TYPE
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero is neither kind.
        /// </summary>
        STANDARD = 1,
        USER = 2
    }
}
