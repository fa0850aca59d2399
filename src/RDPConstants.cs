namespace PMNumDataPrep
{
	// Actions of CFrmMain.SaveRestoreBatchSetting: save, or restore (any other value).
	public enum RDPConstants
	{
		/// <summary>
		/// Zero is the default, so an unset action restores.
		/// </summary>
		NO_ACTION = 0,
		ACTION_SAVE = 1
	}
}
