namespace PMNumDataPrep
{
	// Mouse modes of the 2D drawing panel (C2DCalculation.iMouseMode).
	// Draw is the start-up mode.
	public enum MOUSE_MODE
	{
		ZOOM = 0,
		SELECT = 1,
		/// <summary>
		/// Values are explicit, so reordering members leaves their numbers unchanged.
		/// </summary>
		DRAW = 2,
		MOVE = 3,
		PAN = 4
	}
}
