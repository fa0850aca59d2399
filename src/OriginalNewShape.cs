namespace PMNumDataPrep
{
	// Mode of CFileManager.SaveRestoreReservoirShape: save the original shape, or restore it.
	public enum OriginalNewShape
	{
		/// <summary>
		/// ORIGINALSHAPE is zero, the default of an unset field of this type.
		/// </summary>
		ORIGINALSHAPE = 0,
		NEWSHAPE = 1
	}
}
