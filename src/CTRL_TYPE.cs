namespace PMNumDataPrep
{
	// Kinds of control whose text CFrmMain.LoadResourceString localises.
	public enum CTRL_TYPE
	{
		/// <summary>
		/// Numbering starts at 1, so a zero value matches no control kind.
		/// </summary>
		MENU = 1,
		BUTTON = 2,
		TOOLSTRIP_DROPDOWN = 3,
		TOOLSTRIP_BUTTON = 4,
		COMBOBOX = 5,
		BUTTON_COMBOBOX = 6
	}
}
