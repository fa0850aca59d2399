namespace PMNumDataPrep
{
	/// <summary>
	/// Well orientation (WELL_CONFIG.iOrientation).
	/// </summary>
	public enum enPMNumWellOrientation
	{
		well_orientation_vertical = 0,
		well_orientation_horizontal = 1
	}
}
