namespace PMNumDataPrep
{
	/// <summary>
	/// Node types of the areal lines (NODE.iType).
	/// </summary>
	public enum enArealLines
	{
		art_type_boundary = 2
	}
}
