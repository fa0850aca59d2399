namespace PMNumDataPrep
{
	/// <summary>
	/// Constants of the PanMesh 2D model used by C2DCalculation.
	/// </summary>
	public static class puConstants
	{
		// material copy buffer (C2DCalculation.CutPasteRegionalMaterials)
		public const int USE_REFTOBUFFER = 1;
		public const int USE_BUFFERTOREF = 2;

		// storage sizes
		public const int NUM_MAXIMUM_NODES = 1000;
		public const int MAX_NUMBER_OF_LAYER = 31;
		public const int NUM_MAX_REGIONS_MASTER = 100;

		// NODE.iType
		public const int INTERNAL_NODE = 1;
		public const int BOUNDARY_NODE = 2;

		// WELL_CONFIG.iOrientation
		public const int VERTICAL_WELL = 0;

		// bCheckIfInReservoir modes
		public const int CHECKIF_UPPERPLANE = 2;

		// SetView
		public const int PLANAR = 1;
		public const int ELEVATION = 2;
		public const int CHANGE = 3;

		// CheckGeometry / CheckMaterials results
		public const int NO_ERROR = 0;
		public const int GEOMETRY_ERR_GENERAL = 2;
		public const int GEOMETRY_ERR_INCOMPLETEELEVATIONDATA = 2;	// a geometry fault too: btn3D_Click and Set3DViewType stop on 2
		public const int UNIT_ERR_POROSITY = 1;
		public const int UNIT_ERR_INITIALPRESSURE = 2;
		public const int UNIT_ERR_FVF = 3;
		public const int UNIT_ERR_VISCOSITY = 4;
		public const int UNIT_ERR_COMPRESS = 5;
		public const int UNIT_ERR_XPERM = 6;
		public const int UNIT_ERR_SKINRADIUS = 7;
		public const int UNIT_ERR_GASDEVIATION = 8;

		// fluid type
		public const int eOilFluid = 0;

		// unit title ids (CUnitConversion.bValidateTitleValue)
		public const int ePorosity = 2;
		public const int eInitGasDeviation = 11;
		public const int eInitPressure = 12;
		public const int ePhaseViscosity = 13;
		public const int ePhaseFVF = 15;
		public const int ePhaseCompressibility = 17;
		public const int eXPerm = 20;

		// DetermineThicknesses modes
		public const int CALCULATE_UPPER_PLANE_ONLY = 3;
	}
}
