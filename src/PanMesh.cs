namespace PMNumDataPrep
{
	// Version of the panmesh.set file, from its header line ("V4.0", "V3.6", "V2.7", "V2.6b";
	// no header line before 2.6). Ascending, as the code tests them with "<".
	public enum PanMesh
	{
		PINICOND_MAJOR_VERSION_PRE_2_6 = 1,
		/// <summary>
		/// The implicit values run from 2 to 5, and new versions must keep the ascending order.
		/// </summary>
		PINICOND_MAJOR_VERSION_2_6,
		PINICOND_MAJOR_VERSION_2_7,
		PINICOND_MAJOR_VERSION_3_6,
		PINICOND_MAJOR_VERSION_4_0
	}
}
