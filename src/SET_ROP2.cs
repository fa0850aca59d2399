namespace PMNumDataPrep
{
	/// <summary>
	/// Win32 drawing modes passed to CWin32Wrapper.SetROP2.
	/// </summary>
	public enum SET_ROP2
	{
		R2_COPYPEN = 13
	}
}
