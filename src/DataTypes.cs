/*
 * Defines mutable data holders for a reservoir model and for the editing and display state around
 * it. All fields are public, and the constructors fill in defaults and preallocate fixed-size
 * arrays; sizes of 6, 10, 11, 31, 1000 and 1010 recur. Most classes have an op_Assign that copies
 * another instance into this one field by field, allocating fresh arrays and child objects so
 * nested data is not shared. It returns this, or returns null without changing anything when the
 * source is null. PMResData gathers the well, mesh, material, region, plane and parameter data,
 * and CReservoirData's control-point deletion edits the areal lines inside it.
 */
using System;
using System.Drawing;

namespace PMNumDataPrep
{
	/// <summary>
	/// Three coordinates plus an integer id, used both for the control points of AREAL_LINE and for
	/// the view angle in CReservoirData.
	/// </summary>
	public class DPOINT
	{
		public DPOINT()
		{
			this.x = default(double);
			this.y = default(double);
			this.z = default(double);
			this.id = default(int);
		}

		/// <summary>
		/// Copies all four fields and returns this so the call can be chained, as in new
		/// DPOINT().op_Assign(p); a null source returns null and leaves this instance as it was.
		/// </summary>
		public DPOINT op_Assign(DPOINT objDPOINT)
		{
			if (objDPOINT == null)
				return null;
			x = objDPOINT.x;
			y = objDPOINT.y;
			z = objDPOINT.z;
			id = objDPOINT.id;
			return this;
		}

		public double x;

		public double y;

		public double z;

		public int id;

	}

	/// <summary>
	/// Rectangle with double edges; nothing here enforces left &lt;= right or bottom &lt;= top, so
	/// edges are kept exactly as assigned.
	/// </summary>
	public class DRECT
	{
		public DRECT()
		{
			this.bottom = default(double);
			this.left = default(double);
			this.top = default(double);
			this.right = default(double);
		}

		public DRECT op_Assign(DRECT objDRECT)
		{
			if (objDRECT == null)
				return null;
			bottom = objDRECT.bottom;
			left = objDRECT.left;
			top = objDRECT.top;
			right = objDRECT.right;
			return this;
		}

		public double bottom;

		public double left;

		public double top;

		public double right;

	}

	/// <summary>
	/// Integer counterpart of DRECT, with the same fields and the same copy behaviour.
	/// </summary>
	public class IRECT
	{
		public IRECT()
		{
			this.bottom = default(int);
			this.left = default(int);
			this.top = default(int);
			this.right = default(int);
		}

		public IRECT op_Assign(IRECT objIRECT)
		{
			if (objIRECT == null)
				return null;
			bottom = objIRECT.bottom;
			left = objIRECT.left;
			top = objIRECT.top;
			right = objIRECT.right;
			return this;
		}

		public int bottom;

		public int left;

		public int top;

		public int right;

	}

	/// <summary>
	/// Shared editor and display state: current line, region, node and well, view extents, map and
	/// window handles, display flags and per-line control point counts. Fields the constructor does
	/// not set keep their language defaults, and the arrays NoFlowCPs, iNumControlPoints,
	/// dXsPreMovement and dYsPreMovement stay null until something assigns them.
	/// </summary>
	public class CReservoirData
	{
		public CReservoirData()
		{
			this.objMapBitmap = default(Bitmap);
			this.iLayer = default(int);
			this.iProductionLayer = default(int);
			this.iProductionRegion = default(int);
			this.iCurrentLine = default(int);
			this.iCurrentMaxLines = 400;
			this.iDrawingMode = (int)SgTkCxModeConstants.SgTkCxCOMPLMENT;
			this.iZoomLevel = default(int);
			this.iBatchNum = default(int);
			this.iFluidType = default(int);
			this.iXAxisShift = 0;
			this.iYAxisShift = 0;
			// The old shifts are copied from the fields just set, so these lines must follow the
			// two assignments above; both start at 0.
			this.iOldXAxisShift = this.iXAxisShift;
			this.iOldYAxisShift = this.iYAxisShift;
			// Region and node capacities come from puConstants rather than literals, so changing
			// those constants changes the starting limits of every new instance.
			this.iCurrentMaxRegions = puConstants.NUM_MAX_REGIONS_MASTER;
			this.iWellRegion = 0;
			this.iCurrentRegion = 0;
			this.iCurrentSubLayer = 0;
			this.iNumTemplateControlPoints = 0;
			this.iEliminatedNodes = 0;
			this.iFlip = 0;
			this.iCurrentNode = 0;
			// Starts at -1, which is never a valid array index, while iCurrentNode starts at 0.
			this.iSelectedNode = -1;
			this.iSTDXCentre = 0;
			this.iSTDYCentre = 0;
			this.iOriginalFluidType = 0;
			this.iPanMeshVersion = 0;
			this.iNoLines = 0;
			this.iCurrentMaxNodes = puConstants.NUM_MAXIMUM_NODES;
			this.iCurrentWell = 0;
			this.iAlphaBlending = 200;
			this.lMapWidth = default(int);
			this.lMapHeight = default(int);
			this.lStartDisplayX = 0;
			this.lStartDisplayY = 0;

			// A fixed table of 51 colour values, built anew for each instance, so changing one
			// instance's entries does not affect another's.
			this.ColorArray = new uint[]
			{
				16711680u, 65280u, 255u, 16776960u, 65535u, 16711935u,
				5010175u, 26265u, 6684927u,
				14680064u, 57344u, 224u, 14737408u, 57568u, 14680288u,
				12582912u, 49152u, 192u, 12632064u, 49344u, 12583104u,
				10485760u, 40960u, 160u, 10526720u, 41120u, 10485920u,
				8388608u, 32768u, 128u, 8421376u, 32896u, 8388736u,
				7340032u, 28672u, 112u, 7368704u, 28784u, 7340144u,
				6291456u, 24576u, 96u, 6316032u, 24672u, 6291552u,
				6316128u, 7368816u, 8421504u, 10526880u, 16777215u, 0u
			};
			this.cPenColor = Color.White;

			// In this block only bShowRegionColours, bShowNodeID, bDrawingAllowed and bUsingUTM
			// start true; every other flag starts false.
			this.bTemplatePreview = false;
			this.bDrawing = false;
			this.bUsingTemplate = false;
			this.bUsingInternalRegions = false;
			this.bShowRegionColours = true;
			this.bShowNodeID = true;
			this.bShowColoursByMaterial = false;
			this.bDrawingAllowed = true;
			this.bBatchMode = false;
			this.bHiddenMode = false;
			this.bMapWindow = false;
			this.bPanMeshDataInit = false;
			this.bUsingMap = false;
			this.bShowMap = false;
			this.bUsingUTM = true;
			this.bMapCoordsInit = false;
			this.bMapRedo = false;
			this.bViewingTemplate = false;
			this.bElevation = false;
			this.bMovingSlider = false;
			this.bPanMeshDataValid = false;
			this.bDoingPanMesh = false;
			this.bOriginalMutliphaseOption = false;
			this.bSettingUpBatch = false;
			this.bZooming = false;
			this.bPanning = false;
			this.bUsingDirectDraw = false;
			this.bgMultiphasePseudo = false;
			this.bTimerOn = false;

			// The default extents agree with each other: dXDistance 4000 equals dXMax minus dXMin,
			// 2000 - (-2000), and dYDistance 2000 equals 1000 - (-1000). Change these six values
			// together.
			this.dXDistance = 4000.0;
			this.dYDistance = 2000.0;
			this.dMapMinX = 0.0;
			this.dMapMaxX = 0.0;
			this.dMapMinY = 0.0;
			this.dMapMaxY = 0.0;
			this.dXMax = 2000.0;
			this.dXMin = -2000.0;
			this.dYMax = 1000.0;
			this.dYMin = -1000.0;
			this.dCurrSliderX = 0.0;
			this.dCurrSliderY = 0.0;
			this.dOldXDistance = 0.0;
			this.dOldYDistance = 0.0;
			this.dOldXMax = 0.0;
			this.dOldXMin = 0.0;
			this.dOldYMax = 0.0;
			this.dOldYMin = 0.0;
			this.dOriginalXMin = 0.0;
			this.dOriginalYMin = 0.0;
			this.dOriginalXMax = 0.0;
			this.dOriginalYMax = 0.0;
			this.dSimTime = 100.0;

			this.hMapBitmap = IntPtr.Zero;
			this.hMenu = IntPtr.Zero;
			this.hMapWnd = IntPtr.Zero;
			this.hAnnotWnd = IntPtr.Zero;

			// dViewAngle must be allocated before its x, y and z are set below; the angle starts
			// at x = 45 with y and z at 0.
			this.dViewAngle = new DPOINT();
			this.dViewHeight = 0.0;
			this.dViewAngle.x = 45.0;
			this.dViewAngle.z = 0.0;
			this.dViewAngle.y = 0.0;
			this.dViewZoom = 0.0;
			this.dWellZoom = 1.0;
			this.dPanUpDown = 0.0;
			this.dPanRightLeft = 0.0;
			this.iCsGLViewType = 0;
			this.bCsGLHiddenLineRemoval = false;

			// Starts as the literal text No-map-file rather than null or empty, so string
			// operations on it work before any map is chosen.
			this.szMapFileName = "No-map-file";
			this.bClearReservoir = false;
			// Resolves strings from the PMNumDataPrep.WinFormStrings resources embedded in the
			// executing assembly; resources are read when a lookup is made, not at construction.
			this.resManager = new System.Resources.ResourceManager("PMNumDataPrep.WinFormStrings", System.Reflection.Assembly.GetExecutingAssembly());
			// Starts false, so a freshly built instance reports no changes to save.
			this.bgDataToSave = false;
			this.bMapPorted = false;
			this.dXFactor = 0.0;
			this.dYFactor = 0.0;
			this.no_external_bnds = 0;
		}

        /// <summary>
        /// Deletes every control point of the current line by calling Delete_ControlPoint until
        /// that line's count reaches 0. A count already at 0 or below leaves everything unchanged.
        /// </summary>
        public void Delete_ControlPoints(PMResData PMData)
        {
            while (this.iNumControlPoints[this.iCurrentLine] > 0)
                this.Delete_ControlPoint(this.iCurrentLine, PMData);
        }
        /// <summary>
        /// Same as the overload above but for an explicit line; iLine must be a valid index into
        /// both iNumControlPoints and PMData's ArealConfig.Lines.
        /// </summary>
        public void Delete_ControlPoints(int iLine, PMResData PMData)
        {
            while (this.iNumControlPoints[iLine] > 0)
                this.Delete_ControlPoint(iLine, PMData);
        }

        /// <summary>
        /// Removes the last control point of a line by clearing the flag at index count, then
        /// decrementing the count; once the count reaches 0, Flags[0] is cleared as well. Example:
        /// with a count of 3, repeated calls clear Flags[3], Flags[2], Flags[1] and then Flags[0].
        /// The count decremented is the one held here, not AREAL_LINE.iNumControlPoints, which
        /// stays unchanged. Flags has 11 entries, so a count up to 10 stays in range.
        /// </summary>
        void Delete_ControlPoint(int iLine, PMResData PMData)
        {
            PMData.ResGeometry.ArealConfig.Lines[iLine].Flags[this.iNumControlPoints[iLine]] = false;
            this.iNumControlPoints[iLine] = this.iNumControlPoints[iLine] - 1;
            if (this.iNumControlPoints[iLine] == 0)
                PMData.ResGeometry.ArealConfig.Lines[iLine].Flags[0] = false;
        }

        public Bitmap objMapBitmap;

        public int iLayer;

        public int iProductionLayer;

        public int iProductionRegion;

        public int iCurrentLine;

        public int iCurrentMaxLines;

        public int iDrawingMode;

        public int iZoomLevel;


        //When non-zero, draw but don't alter the colors available. 
        //(i.e. dark colors are shades of the original color)
        public int iBatchNum;

        public int iFluidType;

        // Fluid types and well orientation, as iFluidType and the well configuration hold them
        public readonly int OIL = 0, GAS = 1, COND = 2, HORIZONTAL = 1;

        public int lMapWidth;

        public int lMapHeight;

        public bool bDrawing;

        public bool bUsingTemplate;

        public bool bUsingInternalRegions;

        public bool bShowRegionColours;

        public bool bShowNodeID;

        public bool bShowColoursByMaterial;

        public bool bDrawingAllowed;

        //When true, no geometry drawing operations occur.
        //also transient and fluid parameters are propagated to PanMeshData

        public bool bBatchMode;

        public bool bMapWindow;

        //Dont allow program entry until at least one bitmap has been initialised

        public bool bPanMeshDataInit;

        //Only allow a data save if anything has changed

        public bool bgDataToSave;

        //Suppress Window Message processing while viewing the topology drawings

        public bool bHiddenMode;

        public Color cPenColor;


        // Control geometry
        public int iXAxisShift;

        public int iYAxisShift;

        public int iOldXAxisShift;

        public int iOldYAxisShift;

        public int iCurrentMaxRegions;

        public int iWellRegion;

        public int iCurrentRegion;

        public int iCurrentSubLayer;

        public double dXDistance;

        public double dYDistance;

        public int lStartDisplayX;

        public int lStartDisplayY;

        //Map grid coordinates

        public double dMapMinX;

        public double dMapMaxX;

        public double dMapMinY;

        public double dMapMaxY;

        //Model grid coordinates relative to map normalized 1,1 map span

        public double dXMax;

        public double dXMin;

        public double dYMax;

        public double dYMin;

        public double dXFactor;

        public double dYFactor;

        //Flags

        public bool bUsingMap;

        public bool bShowMap;

        public bool bUsingUTM;

        public bool bMapCoordsInit;

        public bool bMapRedo;

        public bool bViewingTemplate;

        public int iNumTemplateControlPoints;

        public int iEliminatedNodes;

        public int iFlip;

        public int iCurrentNode;

        public int iSelectedNode;

        public int no_external_bnds;

        //permutational direction when using a map

        //Use a vertical elevation plot for mouse clicking

        public bool bElevation;

        public int iSTDXCentre;

        public int iSTDYCentre;

        public int iOriginalFluidType;

        public double dOldXDistance;

        public double dOldYDistance;

        public double dOldXMax;

        public double dOldXMin;

        public double dOldYMax;

        public double dOldYMin;

        public double dOriginalXMin;

        public double dOriginalYMin;

        public double dOriginalXMax;

        public double dOriginalYMax;

        //user interface screen coords

        public Point ptStart;

        public Point ptEnd;

        //Map annotation slider drawing

        public Point ptMovementStart;

        public Point ptMovementArrowStart;

        public Point ptMovementArrowEnd;

        public int[,] NoFlowCPs;

        /// <summary>
        /// Control point counts indexed by line number; Delete_ControlPoint reads and decrements
        /// it, so it must be allocated before either Delete_ControlPoints overload runs.
        /// </summary>
        public int[] iNumControlPoints;

        public uint[] ColorArray;

        //map annotation slider co-ordinates

        public bool bMovingSlider;

        public double dCurrSliderX;

        public double dCurrSliderY;

        //When true only DirectX meshing graphics may be rendered

        public bool bUsingDirectDraw;

        //window and bitmap handles

        public IntPtr hMapWnd;

        public IntPtr hAnnotWnd;


        //Coordinate transforms for model movement. (calculated in update realtime mapping )
        public double dXPreMovement;

        public double dYPreMovement;

        public double dXWellPreMovement;

        public double dYWellPreMovement;

        public int iPanMeshVersion;

        public int iNoLines;

        //Data has been loaded and is valid for operations

        public bool bPanMeshDataValid;

        public bool bDoingPanMesh;

        public bool bOriginalMutliphaseOption;

        public int iCurrentMaxNodes;

        public bool bSettingUpBatch;

        public double dSimTime;

        /// <summary>
        /// Not set by the constructor, so it starts at 0.0 like any unassigned double field.
        /// </summary>
        public double fInitZFactor;

        public bool bgMultiphasePseudo;

        public bool bTimerOn;

        public int iCurrentWell;

        public double dXFull;

        public double dYFull;

        /// <summary>
        /// Original positions of reservoir mesh nodes at top and bottom levels
        /// </summary>
        public double[] dXsPreMovement;
        public double[] dYsPreMovement;


        public int iAlphaBlending;

        //Pointers from VB

        public IntPtr hMapBitmap;

        public IntPtr hMenu;

        public bool bZooming;

        public bool bPanning;

        //Use 60 degree dip plot
        public bool bTemplatePreview;

        //CsGL graphics. Angle & zoom must be initialised because the opengl display starts before data is loaded and doesnt update till data loading finishes.
        public DPOINT dViewAngle;

        public double dViewZoom;

        public double dWellZoom;

        public double dViewHeight;

        public double dPanUpDown;

        public double dPanRightLeft;

        public int iCsGLViewType;

        public bool bCsGLHiddenLineRemoval;

        public String szMapFileName;

        public bool bClearReservoir;


        public System.Resources.ResourceManager resManager;

        public bool bMapPorted;
    }

    /// <summary>
    /// Start and end values of one perforated interval; WELL_CONFIG holds six of them.
    /// </summary>
    public class PERFORATION
    {
        public PERFORATION()
        {
            this.dStart = default(double);
            this.dEnd = default(double);
        }

        public PERFORATION op_Assign(PERFORATION otherPerforation)
        {
            if (otherPerforation == null)
                return null;
            dStart = otherPerforation.dStart;
            dEnd = otherPerforation.dEnd;
            return this;
        }

        public double dStart;

        public double dEnd;

    }

    /// <summary>
    /// The constructor leaves the exit positions, dPenetrationLength and the end screen positions
    /// at their language default of zero. It fills six perforation slots while iNumPerforations
    /// starts at 0.
    /// </summary>
    public class WELL_CONFIG
    {
        public WELL_CONFIG()
        {
            this.iOrientation = default(int);
            this.dXPosition = default(double);
            this.dYPosition = default(double);
            this.dZPosition = default(double);
            this.dCompletionsOffset = default(double);
            this.dDeviation = default(double);
            this.dDip = default(double);
            this.dAzimuth = default(double);
            this.dWellBoreRadius = default(double);
            this.perforations = new PERFORATION[6];
            for (int i = 0; i < 6; i++)
                this.perforations[i] = new PERFORATION();
            this.iNumPerforations = default(int);
            this.iXPosition = default(int);
            this.iYPosition = default(int);
        }

        /// <summary>
        /// Copies every scalar, including the exit and end fields the constructor does not set,
        /// then replaces perforations with a new array of six new PERFORATION objects filled from
        /// the source. The source's perforations array must have at least six entries; a null entry
        /// there leaves a default PERFORATION in that slot, because op_Assign returns without
        /// copying.
        /// </summary>
        public WELL_CONFIG op_Assign(WELL_CONFIG otherWellConfig)
        {
            if ((otherWellConfig == null))
                return null;
            iOrientation = otherWellConfig.iOrientation;
            dXPosition = otherWellConfig.dXPosition;
            dYPosition = otherWellConfig.dYPosition;
            dZPosition = otherWellConfig.dZPosition;
            dXPositionExit = otherWellConfig.dXPositionExit;
            dYPositionExit = otherWellConfig.dYPositionExit;
            dZPositionExit = otherWellConfig.dZPositionExit;
            dPenetrationLength = otherWellConfig.dPenetrationLength;
            dCompletionsOffset = otherWellConfig.dCompletionsOffset;
            dDeviation = otherWellConfig.dDeviation;
            dDip = otherWellConfig.dDip;
            dAzimuth = otherWellConfig.dAzimuth;
            dWellBoreRadius = otherWellConfig.dWellBoreRadius;
            iNumPerforations = otherWellConfig.iNumPerforations;
            iXPosition = otherWellConfig.iXPosition;
            iYPosition = otherWellConfig.iYPosition;
            iXPositionEnd = otherWellConfig.iXPositionEnd;
            iYPositionEnd = otherWellConfig.iYPositionEnd;
            if ((perforations == null) == false)
                perforations = null;
            perforations = new PERFORATION[6];
            for (int i = 0; (i < 6); i++)
            {
                perforations[i] = new PERFORATION();
                perforations[i].op_Assign(otherWellConfig.perforations[i]);
            }
            return this;
        }

        public int iOrientation;

        public double dXPosition;

        public double dYPosition;

        public double dZPosition;

        public double dXPositionExit;

        public double dYPositionExit;

        public double dZPositionExit;

        public double dPenetrationLength;

        public double dCompletionsOffset;

        public double dDeviation;

        public double dDip;

        public double dAzimuth;

        public double dWellBoreRadius;

        public PERFORATION[] perforations;

        public int iNumPerforations;

        public int iXPosition;

        public int iYPosition;

        public int iXPositionEnd;

        public int iYPositionEnd;
    }

    /// <summary>
    /// Flags has one more entry than ControlPoints, 11 against 10, so index 10 is still valid for a
    /// line holding ten points; CReservoirData.Delete_ControlPoint clears these flags from the top
    /// down.
    /// </summary>
    public class AREAL_LINE
    {
        public AREAL_LINE()
        {
            this.pt1 = default(int);
            this.pt2 = default(int);
            this.ControlPoints = new DPOINT[10];
            for (int i = 0; i < 10; i++)
                this.ControlPoints[i] = new DPOINT();
            this.iNumControlPoints = default(int);
            this.Flags = new bool[11];
        }

        /// <summary>
        /// A null control point in the source leaves this line's existing point in that slot
        /// instead of clearing it, so the result can differ from the source there. Non-null points
        /// are copied into new DPOINT objects. The source Flags must hold at least 11 entries for
        /// Array.Copy.
        /// </summary>
        public AREAL_LINE op_Assign(AREAL_LINE objAREAL_LINE)
        {
            if ((objAREAL_LINE == null))
                return null;
            pt1 = objAREAL_LINE.pt1;
            pt2 = objAREAL_LINE.pt2;
            for (int i = 0; (i < 10); i++)
            {
                if (objAREAL_LINE.ControlPoints[i] != null)
                {
                    ControlPoints[i] = new DPOINT();
                    ControlPoints[i].op_Assign(objAREAL_LINE.ControlPoints[i]);
                }
            }
            iNumControlPoints = objAREAL_LINE.iNumControlPoints;
            if ((Flags == null) == false)
                Flags = null;
            Flags = new bool[11];
            Array.Copy(objAREAL_LINE.Flags, Flags, 11);
            return this;
        }

        public int pt1;

        public int pt2;

        public DPOINT[] ControlPoints;

        public int iNumControlPoints;

        public bool[] Flags;

    }

    /// <summary>
    /// Lines stays null after construction, and iNoLines is a separate counter that nothing here
    /// ties to Lines.Length.
    /// </summary>
    public class AREAL_CONFIG
    {
        public AREAL_CONFIG()
        {
            this.iNoLines = default(int);
            Lines = null;
        }

        /// <summary>
        /// Sizes the new Lines array from the source's Lines.Length, not from iNoLines, and
        /// deep-copies each line. The source's Lines must be non-null, or reading its Length throws
        /// a NullReferenceException.
        /// </summary>
        public AREAL_CONFIG op_Assign(AREAL_CONFIG otherArealConfig)
        {
            if ((otherArealConfig == null))
                return null;
            iNoLines = otherArealConfig.iNoLines;
            if ((Lines == null) == false)
                Lines = null;
            Lines = new AREAL_LINE[otherArealConfig.Lines.Length];
            for (int i = 0; (i < otherArealConfig.Lines.Length); i++)
            {
                Lines[i] = new AREAL_LINE();
                Lines[i].op_Assign(otherArealConfig.Lines[i]);
            }
            return this;
        }

        public int iNoLines;

        public AREAL_LINE[] Lines;
    }

    public partial class NODE
    {
        /// <summary>
        /// thickness gets 31 entries, matching the 31-entry arrays in PANMESH_GEOMETRY,
        /// MATERIAL_PROPERTIES and RESERVOIR_REGION.
        /// </summary>
        public NODE()
        {
            this.iType = default(int);
            this.selected = default(bool);
            this.flow = default(bool);
            this.id = default(int);
            // Assigning a Point to the System.ValueType field boxes it, so readers must cast
            // ptScreen back to Point before using its coordinates.
            this.ptScreen = new System.Drawing.Point();
            this.x = default(double);
            this.y = default(double);
            this.z = default(double);
            this.thickness = new double[31];
        }

        public int iType;

        //node type can be either well, gridded or free floating

        //Screen display information

        public bool selected;

        //Is the node a boundary flow data interface point

        public bool flow;

        // The node identifier. Assigned in GetGeomtry Info

        public int id;

        // Screen point coords. 

        public System.ValueType ptScreen;

        //display panel coordinates in meters from left and right

        public double x;

        public double y;

        // display panel in meters above and below 0

        public double z;

        //The standard 31 thickness table

        public double[] thickness;

        /// <summary>
        /// Returns the stored z negated, while SetZ stores its argument unchanged, so the two are
        /// not inverses: after SetZ(5), GetZ() returns -5 and the field z holds 5.
        /// </summary>
        public double GetZ()
        {
            return -z;
        }

        public void SetZ(double Z)
        {
            z = Z;
        }

        /// <summary>
        /// thickness is cloned so the two nodes do not share the array, which requires the source's
        /// thickness to be non-null. ptScreen is a reference field, so only the reference to the
        /// boxed Point is copied.
        /// </summary>
        public NODE op_Assign(NODE otherNode)
        {
            if ((otherNode == null))
                return null;
            iType = otherNode.iType;
            selected = otherNode.selected;
            flow = otherNode.flow;
            id = otherNode.id;
            ptScreen = otherNode.ptScreen;
            x = otherNode.x;
            y = otherNode.y;
            z = otherNode.z;
            thickness = (double[])otherNode.thickness.Clone();
            return this;
        }
    }

    /// <summary>
    /// Preallocates 1000 nodes and 31 region widths; bTopFlow starts true while bBotFlow is left
    /// false, and ArealConfig is created with its Lines still null.
    /// </summary>
    public class PANMESH_GEOMETRY
    {
        public PANMESH_GEOMETRY()
        {
            this.ArealConfig = new AREAL_CONFIG();

            this.Area = new NODE[1000];
            for (int i = 0; i < 1000; i++)
                this.Area[i] = new NODE();
            this.iNumNodes = default(int);
            this.iNumInternalNodes = default(int);
            this.iDirection = default(int);
            this.iNumSubLayers = default(int);
            this.iNumRadialRegions = default(int);
            this.dRegionWidths = new double[31];
            this.iStandardShape = default(int);
            this.bDrawn = default(bool);
            this.bTopFlow = true;
        }

        /// <summary>
        /// Deep-copies the scalars, all 1000 nodes, the 31 region widths and then the areal
        /// configuration. The source needs at least 1000 Area entries and 31 widths, and null node
        /// entries yield default NODEs. Because ArealConfig.op_Assign reads the source's
        /// Lines.Length, copying a geometry whose ArealConfig.Lines was never assigned throws.
        /// </summary>
        public PANMESH_GEOMETRY op_Assign(PANMESH_GEOMETRY otherPanMeshGeometry)
        {
            if ((otherPanMeshGeometry == null))
                return null;
            iNumNodes = otherPanMeshGeometry.iNumNodes;
            iNumInternalNodes = otherPanMeshGeometry.iNumInternalNodes;
            iDirection = otherPanMeshGeometry.iDirection;
            iNumSubLayers = otherPanMeshGeometry.iNumSubLayers;
            iNumRadialRegions = otherPanMeshGeometry.iNumRadialRegions;
            iStandardShape = otherPanMeshGeometry.iStandardShape;
            bDrawn = otherPanMeshGeometry.bDrawn;
            bTopFlow = otherPanMeshGeometry.bTopFlow;
            bBotFlow = otherPanMeshGeometry.bBotFlow;
            if ((Area == null) == false)
                Area = null;
            Area = new NODE[1000];
            for (int i = 0; (i < 1000); i++)
            {
                Area[i] = new NODE();
                Area[i].op_Assign(otherPanMeshGeometry.Area[i]);
            }
            if ((dRegionWidths == null) == false)
                dRegionWidths = null;
            dRegionWidths = new double[31];
            for (int i = 0; (i < 31); i++)
                dRegionWidths[i] = otherPanMeshGeometry.dRegionWidths[i];
            ArealConfig = new AREAL_CONFIG();
            ArealConfig.op_Assign(otherPanMeshGeometry.ArealConfig);
            return this;
        }

        public NODE[] Area;

        public int iNumNodes;

        public int iNumInternalNodes;

        public int iDirection;

        public int iNumSubLayers;

        public int iNumRadialRegions;

        public double[] dRegionWidths;

        public int iStandardShape;

        public bool bDrawn;

        public bool bTopFlow;

        public bool bBotFlow;

        public AREAL_CONFIG ArealConfig;
    }

    /// <summary>
    /// bActive is the only field that does not start at its default, so every new instance begins
    /// active.
    /// </summary>
    public class REGIONAL_MATERIAL_PROPS
    {
        public REGIONAL_MATERIAL_PROPS()
        {
            this.dFVF = default(double);
            this.dViscosity = default(double);
            this.dCompressibility = default(double);
            this.dPressure = default(double);
            this.dTemperature = default(double);
            this.dXPerm = default(double);
            this.dYPerm = default(double);
            this.dZPerm = default(double);
            this.dXPrincipalDir = default(double);
            this.dPorosity = default(double);
            this.bActive = true;
        }

        public REGIONAL_MATERIAL_PROPS op_Assign(REGIONAL_MATERIAL_PROPS otherRegionalMaterialProps)
        {
            if ((otherRegionalMaterialProps == null))
                return null;
            dFVF = otherRegionalMaterialProps.dFVF;
            dViscosity = otherRegionalMaterialProps.dViscosity;
            dCompressibility = otherRegionalMaterialProps.dCompressibility;
            dPressure = otherRegionalMaterialProps.dPressure;
            dTemperature = otherRegionalMaterialProps.dTemperature;
            dXPerm = otherRegionalMaterialProps.dXPerm;
            dYPerm = otherRegionalMaterialProps.dYPerm;
            dZPerm = otherRegionalMaterialProps.dZPerm;
            dXPrincipalDir = otherRegionalMaterialProps.dXPrincipalDir;
            dPorosity = otherRegionalMaterialProps.dPorosity;
            bActive = otherRegionalMaterialProps.bActive;
            return this;
        }

        public double dFVF;

        public double dViscosity;

        public double dCompressibility;

        public double dPressure;

        public double dTemperature;

        public double dXPerm;

        public double dYPerm;

        public double dZPerm;

        public double dXPrincipalDir;

        public double dPorosity;

        public bool bActive;
    }

    public class WELLBORE_MATERIAL_PROPS
    {
        public WELLBORE_MATERIAL_PROPS()
        {
            this.dMechSkin = default(double);
            this.dDamageRadius = default(double);
            this.dDamagePerm = default(double);
            this.dDamagePermX = default(double);
            this.dDamagePermY = default(double);
            this.dDamagePermZ = default(double);
            this.dRateSkin = default(double);
        }

        public WELLBORE_MATERIAL_PROPS op_Assign(WELLBORE_MATERIAL_PROPS otherWellboreMaterialProps)
        {
            if ((otherWellboreMaterialProps == null))
                return null;
            dMechSkin = otherWellboreMaterialProps.dMechSkin;
            dDamageRadius = otherWellboreMaterialProps.dDamageRadius;
            dDamagePerm = otherWellboreMaterialProps.dDamagePerm;
            dDamagePermX = otherWellboreMaterialProps.dDamagePermX;
            dDamagePermY = otherWellboreMaterialProps.dDamagePermY;
            dDamagePermZ = otherWellboreMaterialProps.dDamagePermZ;
            dRateSkin = otherWellboreMaterialProps.dRateSkin;
            return this;
        }

        public double dMechSkin;

        public double dDamageRadius;

        public double dDamagePerm;

        public double dDamagePermX;

        public double dDamagePermY;

        public double dDamagePermZ;

        public double dRateSkin;
    }

    /// <summary>
    /// Well gets 31 entries at construction, but Regional stays null until op_Assign or other code
    /// allocates it.
    /// </summary>
    public class MATERIAL_PROPERTIES
    {
        public MATERIAL_PROPERTIES()
        {
            this.Well = new WELLBORE_MATERIAL_PROPS[31];
            for (int i = 0; i < 31; i++)
                this.Well[i] = new WELLBORE_MATERIAL_PROPS();
            this.Regional = null;
        }

        /// <summary>
        /// Rebuilds Well as 31 copies and Regional as a 31 by 100 grid of copies, so the result
        /// shares no objects with the source. The source's Regional must be non-null and at least
        /// 31 by 100, which a freshly constructed MATERIAL_PROPERTIES does not meet, since its
        /// Regional is null.
        /// </summary>
        public MATERIAL_PROPERTIES op_Assign(MATERIAL_PROPERTIES otherMaterialProperties)
        {
            if ((otherMaterialProperties == null))
                return null;
            if ((Well == null) == false)
                Well = null;
            Well = new WELLBORE_MATERIAL_PROPS[31];
            for (int i = 0; (i < 31); i++)
            {
                Well[i] = new WELLBORE_MATERIAL_PROPS();
                Well[i].op_Assign(otherMaterialProperties.Well[i]);
            }
            if ((Regional == null) == false)
                Regional = null;
            Regional = new REGIONAL_MATERIAL_PROPS[31, 100];
            for (int i = 0; (i < 31); i++)
            {
                for (int j = 0; (j < 100); j++)
                {
                    Regional[i, j] = new REGIONAL_MATERIAL_PROPS();
                    Regional[i, j].op_Assign(otherMaterialProperties.Regional[i, j]);
                }
            }
            return this;
        }

        public WELLBORE_MATERIAL_PROPS[] Well;

        public REGIONAL_MATERIAL_PROPS[,] Regional;
    }

    /// <summary>
    /// Nodes has room for 1010 entries, ten more than the 1000 nodes in PANMESH_GEOMETRY.Area, and
    /// iColourIndex has 31.
    /// </summary>
    public class RESERVOIR_REGION
    {
        public RESERVOIR_REGION()
        {
            this.id = default(int);
            this.iNumNodes = default(int);
            this.iColourIndex = new int[31];
            this.Nodes = new int[1010];
        }

        /// <summary>
        /// Allocates fresh arrays and copies exactly 31 colour indices and 1010 node entries, so
        /// both source arrays must be at least that long.
        /// </summary>
        public RESERVOIR_REGION op_Assign(RESERVOIR_REGION otherReservoirRegion)
        {
            if ((otherReservoirRegion == null))
                return null;
            id = otherReservoirRegion.id;
            iNumNodes = otherReservoirRegion.iNumNodes;
            if ((iColourIndex == null) == false)
                iColourIndex = null;
            iColourIndex = new int[31];
            if ((Nodes == null) == false)
                Nodes = null;
            Nodes = new int[1010];
            Array.Copy(otherReservoirRegion.iColourIndex, iColourIndex, 31);
            Array.Copy(otherReservoirRegion.Nodes, Nodes, 1010);
            return this;
        }

        public int id;

        public int iNumNodes;

        public int[] iColourIndex;

        public int[] Nodes;
    }

    /// <summary>
    /// Regions, like AREAL_CONFIG.Lines, stays null after construction; op_Assign sizes it from the
    /// source's array length, which must be non-null, independently of iNumRegions.
    /// </summary>
    public class RESERVOIR_AREAL_REGIONS
    {
        public RESERVOIR_AREAL_REGIONS()
        {
            this.iNumRegions = default(int);
            Regions = null;
        }

        public RESERVOIR_AREAL_REGIONS op_Assign(RESERVOIR_AREAL_REGIONS otherReservoirArealRegions)
        {
            if ((otherReservoirArealRegions == null))
                return null;
            iNumRegions = otherReservoirArealRegions.iNumRegions;
            if ((Regions == null) == false)
                Regions = null;
            Regions = new RESERVOIR_REGION[otherReservoirArealRegions.Regions.Length];
            for (int i = 0; (i < otherReservoirArealRegions.Regions.Length); i++)
            {
                Regions[i] = new RESERVOIR_REGION();
                Regions[i].op_Assign(otherReservoirArealRegions.Regions[i]);
            }
            return this;
        }

        public int iNumRegions;

        public RESERVOIR_REGION[] Regions;
    }

    public class PLANE
    {
        public PLANE()
        {
            this.a = default(double);
            this.b = default(double);
            this.c = default(double);
            this.d = default(double);
        }

        public double a;

        public double b;

        public double c;

        public double d;

    }

    /// <summary>
    /// Unlike CReservoirData.iFluidType, the fluid type here is typed as PanSysData.eFluidTypes,
    /// and default leaves it at that enum's zero value.
    /// </summary>
    public class COMPLEX_PARAMETERS
    {
        public COMPLEX_PARAMETERS()
        {
            this.iFluidType = default(int);
            this.fRadialPerm = default(double);
            this.fAvPorosity = default(double);
            this.fLayerPressure = default(double);
            this.fLayerTemperature = default(double);
            this.fLayerThickness = default(double);
            this.fWellboreRadius = default(double);
            this.fFVF = default(double);
            this.fViscosity = default(double);
            this.fSystemCompress = default(double);
            this.fNonDarcySkin = default(double);
        }

        public PanSysData.eFluidTypes iFluidType;

        public double fRadialPerm;

        public double fAvPorosity;

        public double fLayerPressure;

        public double fLayerTemperature;

        public double fLayerThickness;

        public double fWellboreRadius;

        public double fFVF;

        public double fViscosity;

        public double fSystemCompress;

        public double fNonDarcySkin;

    }

    /// <summary>
    /// Top-level model container. Four members are constructed here, but IFPlanes, with 32 slots,
    /// and ComplexParameters, with 21, hold only null references until their elements are created.
    /// CReservoirData's control-point deletion writes into ResGeometry.ArealConfig.Lines.
    /// </summary>
    public class PMResData
    {
        public PMResData()
        {
            WellConfig = new WELL_CONFIG();

            ResGeometry = new PANMESH_GEOMETRY();

            MaterialProperties = new MATERIAL_PROPERTIES();

            ReservoirAreal = new RESERVOIR_AREAL_REGIONS();
            
            IFPlanes = new PLANE[32];

            ComplexParameters = new COMPLEX_PARAMETERS[21];

        }

        public WELL_CONFIG WellConfig;

        public PANMESH_GEOMETRY ResGeometry;

        public MATERIAL_PROPERTIES MaterialProperties;

        public RESERVOIR_AREAL_REGIONS ReservoirAreal;

        public PLANE[] IFPlanes;

        public COMPLEX_PARAMETERS[] ComplexParameters;

    }

    public class VECTOR2D
    {
        public VECTOR2D()
        {
            this.x = default(double);
            this.y = default(double);
        }

        public double x;

        public double y;

    }
}
