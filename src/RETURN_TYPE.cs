namespace PMNumDataPrep
{
	// Results of C2DCalculation.CheckGeometry and views of C2DCalculation.SetView
	// used by the main window (the same values as puConstants).
	public enum RETURN_TYPE
	{
		/// <summary>
		/// Values follow puConstants, so casts between the two keep their meaning.
		/// </summary>
		ELEVATION = puConstants.ELEVATION,
		ELEVATION_INVALID = puConstants.GEOMETRY_ERR_INCOMPLETEELEVATIONDATA
	}
}
