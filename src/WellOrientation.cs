namespace PMNumDataPrep
{
	// The values of WELL_CONFIG.iOrientation.
	public enum WellOrientation
	{
		VERTICAL = 0,
		HORIZONTAL = 1
	}
}
