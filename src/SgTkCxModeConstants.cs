namespace PMNumDataPrep
{
	// Drawing modes (raster operations) of the region colours; 7 is the blend mode.
	public enum SgTkCxModeConstants
	{
		SgTkCxCOMPLMENT = 7
	}
}
