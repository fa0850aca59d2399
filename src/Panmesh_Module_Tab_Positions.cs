namespace PMNumDataPrep
{
	// Page indexes of the main window's tab control (tbCtlPanMesh).
	public enum Panmesh_Module_Tab_Positions
	{
		/// <summary>
		/// These values follow the page order of tbCtlPanMesh, so reordering the pages breaks them.
		/// </summary>
		RESERVOIR = 0,
		WELL = 1,
		PVT = 2,
		RUN = 3,
		MODEL_CHECK = 4
	}
}
