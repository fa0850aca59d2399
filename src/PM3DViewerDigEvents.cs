namespace PMNumDataPrep
{
	// Buttons of the 3D toolbar, as C3DCalculation.iButtonClicked numbers them.
	public enum PM3DViewerDigEvents
	{
		/// <summary>
		/// Numbering starts at 1, so a default zero matches no button.
		/// </summary>
		THICKNESS_ZOOM_IN = 1,
		THICKNESS_ZOOM_OUT = 2,
		RESERVOIR_ZOOM_IN = 3,
		RESERVOIR_ZOOM_OUT = 4,
		WELL_ZOOM_IN = 5,
		WELL_ZOOM_OUT = 6,
		ROTATE_X_UP = 7,
		ROTATE_X_DOWN = 8,
		ROTATE_Y_LEFT = 9,
		ROTATE_Y_RIGHT = 10,
		ROTATE_Z_LEFT = 11,
		ROTATE_Z_RIGHT = 12,
		PAN_UP = 13,
		PAN_DOWN = 14,
		PAN_LEFT = 15,
		PAN_RIGHT = 16
	}
}
