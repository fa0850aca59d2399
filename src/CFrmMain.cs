/*
 * Builds the shared reservoir-editing state and turns it into one equivalent single-layer
 * parameter set for PanSystem. The constructor creates the static RTData, PMData and 2D
 * calculator, or reuses them if an earlier form already made them. It copies the fluid type and Z
 * factor from the boxed reservoir struct, seeds material properties if they look uninitialised,
 * and then builds the helper windows, file manager and 3D viewer on the same objects.
 * CheckAllParameters validates the model and writes the interface and ini files. ReplayPanMeshTCX
 * runs SetupComplexParameters(0) and then SetupComplex(0), which computes thickness and non-Darcy
 * skin at the well and writes run 0 back into PanSystem's current layer.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;


using PanSysData;
using System.Resources;
using Microsoft.Win32;

namespace PMNumDataPrep
{
	public partial class CFrmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox chkHidden;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.NumericUpDown numREFLAYERSPIN;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Button btnDefRefLayer;
		/// <summary>
		/// Public result flag; GetPVTData and CheckAllParameters declare a local bReturn that hides
		/// this field, so neither method sets it.
		/// </summary>
		public bool bReturn;
		public RESERVOIR_SHAPE PreChangeShape;
		private System.Windows.Forms.ToolStrip toolStrip3;
		private System.Windows.Forms.ToolStripButton tBtnZoomExtents;
		private System.Windows.Forms.ToolStripButton tBtnSelect;
		private System.Windows.Forms.ToolStripButton tBtnDraw;
		private System.Windows.Forms.ToolStripButton tBtnPan;
		private System.Windows.Forms.ToolStripButton tBtnZoom;
        private ToolStripSeparator toolStripSeparator1;
        private TrackBar tbrZoomX;
        private Label lblZoomX;
        private Label label21;
        private Label label1;
        private CheckBox ckbLockScales;
        private Label lblPlusY;
        private Label lblMinusY;
        private TrackBar tbrZoomY;
        private Label lblZoomY;
        private ToolTip ttpZoomX;
        private TextBox txtSnapGridSpacing;
        private CheckBox chkSnap;
        private Label label22;
        private Label lblHints;
        private ToolStripButton tBtnMove;
        private Button btn3D;
        private ToolStripButton tBtnClear;
        private Button btnPasteAllLayersInRegion;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox4;
        private Button btnCopyToAllSublayers;
        private Button btnCopyActivateToLayer;
        private NumericUpDown numLayerView;
        private Label label23;
        private ToolStripButton tBtnScale;
        private GroupBox groupBox5;
        private CheckBox checkBox3;
        private TabPage tabModelCheck;
        private TreeView tvModelCheck;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButton2;
        private TextBox txtModelErrorInfo;
        private TextBox textBox1;
        private GroupBox groupBox6;
        private ToolStripButton btnUndo;
        private ToolStripButton toolStripButton3;
        private ToolStripButton bntRedo;
        private ToolStripDropDownButton toolStripDropDownButton2;
		
        public System.Windows.Forms.Label[] objXLabel;
		public System.Windows.Forms.Label[] objYLabel;
		public System.Windows.Forms.Label[] objXYMinMax;
		public int iMouseState;
		public CUnitConversion objCUnitConversion;
		/// <summary>
		/// These statics are shared by every CFrmMain instance, and the constructor creates them
		/// only when null. A second form therefore works on the same reservoir data, calculator and
		/// file manager as the first.
		/// </summary>
		public static CReservoirData RTData;
		public static PMResData PMData;
		public static CFileManager objCFileManager;
		public static C2DCalculation objC2DCalculation;
		public static IntPtr hMenuHandler;
		public static double fSimTime;
		/// <summary>
		/// When non-empty, this replaces the default temp folder. DeletePanMeshFile appends file
		/// names to it directly, so it must already end with a path separator. It is also passed to
		/// the 3D viewer at construction, so set it before creating the form.
		/// </summary>
		public static string m_strPagePath;
		public static Process process;
		/// <summary>
		/// Filled in the constructor so that open interval n (0..5) maps to txtStart[n], txtEnd[n]
		/// and lblOpenIntervals[n] without naming each control.
		/// </summary>
		private TextBox[] txtEnd;
		private TextBox[] txtStart;
		private Label[] lblOpenIntervals;

		private System.Windows.Forms.ToolTip objToolTip;

        public double fInitZFactor;
        private static string szBatchName;
        private bool bWellConfigurationChanged;
        private bool bMaterialPropertiesChanged;
        public TreeNode tnSelectedNode;
        private CFrmNodeLayerConfig objCFrmNodeLayerConfig;
        private C3DCalculation PM3DViewer;
        private unsafe RESERVOIR* PanSystemReservoirData;
        public static CPanSysGlobalData objPanSys;
        public static PMRegistryData PMRegData;
        private Bitmap objTempBitmap;
        private Graphics objTempHdc;
        private Cursor objResourceCursor;
        public CFrmMapCoordinates objCFrmMapCoordinates;
        private CFrmAnnonateWindow objKeyWindow;
        private int iCurrentHelpid;
        private bool bFirstLine = false;
        private bool bFirstArrow = false;
        private int iFormClosing = 0;
        private bool bResizing = false;
        private System.Drawing.Printing.PrintDocument objPrintDocument;

        public BMPOptions objBMPOptions;
        public CFrmModelScale objFrmModelScale;
        public Label lblMECHSKINEDIT;
        public ToolStripButton tBtnPrint;
        private bool bTextChanged;
        private CFrmReviewMsgBox objCFrmReviewMsgBox;
        private System.ComponentModel.IContainer components;
        private ToolStripButton tBtnNodeLayerConfig;
        private GroupBox grbBoxSubLayerAndRegion;
        private GroupBox groupBox3;
        private NumericUpDown numREGIONSPIN;
        private NumericUpDown numLAYERSPIN;
        private Button btnPASTEALLRES;
        private Button btnCut;
        private Button btnCopy;
        private Button btnPaste;
        private TextBox txtVISCOSITYEDIT;
        private TextBox txtFVFEDIT;
        private TextBox txtPRINCXAXISEDIT;
        private TextBox txtPERMZEDIT;
        private TextBox txtPERMYEDIT;
        private TextBox txtPERMXEDIT;
        private TextBox txtPOROSITYEDIT;
        private TextBox txtPRESSEDIT;
        private TextBox txtTEMPEDIT;
        private TextBox txtCOMPEDIT;
        private CheckBox chkREGIONACTIVE;
        private Label label14;
        private Label label12;
        private Label label3;
        private Label label13;
        private Label lblPERMZEDIT;
        private Label lblPERMYEDIT;
        private Label lblPERMXEDIT;
        private Label lblPOROSITYEDIT;
        private Label label16;
        private Label label20;
        private Label label19;
        private Label label18;
        private Label label17;
        private Label label15;
        private Label lblPRINCXAXISEDIT;
        private Label label27;
        private Label label26;
        private Label label34;
        private Label label28;
        private Label lblTEMPEDIT;
        private Label lblCOMPEDIT;
        private Label lblVISCOSITYEDIT;
        private Label lblFVFEDIT;
        private TextBox txtMECHSKINEDIT;
        private Label lblPRESSEDIT;
        private CheckBox chkVERTICALMESHREFINE;
        private TextBox txtDSKINEDIT;
        private Label label35;
        private Button button12;
        private Button button_Rel_Perm;
        private Button button10;
        private Label lblDAMAGEKEDIT;
        private Label lblDAMAGERADEDIT;
        private Label label38;
        private Label label37;
        private TextBox txtDAMAGEKEDIT;
        private Label lblDSKINEDIT;
        private TextBox txtDAMAGERADEDIT;
        private HelpProvider objHelpFileProvider;
        private GroupBox grpFluidType;
        private RadioButton rdCondensate;
        private RadioButton rdGas;
        private RadioButton rdOil;
        private ToolStripButton tBtnRotateYLeft;
        private ToolStripButton tBtnRotateYRight;
        private ToolStripButton tBtnPanLeft;
        private ToolStripButton tBtnPanRight;
        private ToolStripButton tBtnPanUp;
        private ToolStripButton tBtnPanDown;
        private Label lblOpenIntervals6;
        private Label lblOpenIntervals5;
        private Label lblOpenIntervals4;
        private Label lblOpenIntervals3;
        private Label lblOpenIntervals2;
        private Label lblOpenIntervals1;
        private Label lblAzimunthCWNorth;
        private Label lblDipFromHorizontal;
        private Label lblWellBoreRadius;
        private Label lblDeviationFromVertical;
        private Label lblMDTopOfReservoir;
        private Label lblZCoordinate;
        private Label lblYCoordinate;
        private Label lblXCoordinate;
        private Label lblEast;
        private Label lblNorth;
        private Label label53;
        private Panel MouseXYPanel;
        private Button btnSavePanFile;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton tBtnRotateZLeft;
        private ToolStripButton tBtnRotateZRight;
        private TabControl tbCtlPanMesh;
        private TabPage tabReservoirGeometry;
        private TabPage tabWellConfiguration;
        private TabPage tabMaterialProperties;
        private TabPage tabRunMode;
        private ToolStrip toolStrip1;
        private ToolStripButton tBtnTriangle;
        private ToolStripButton tBtnRectangle;
        private ToolStripButton tBtnPentagon;
        private ToolStripButton tBtnHexagon;
        private ToolStripButton tBtnOctagon;
        private ToolStripButton tBtnImportTemplate;
        private ToolStripButton tBtnImportImage;
        private ToolStripButton tBtnRadialRegion;
        private Label lblXYCurrentCoordinate;
        private TextBox txtY;
        private TextBox txtX;
        private Panel ReservoirPanel;
        private GroupBox gbOrientation;
        private GroupBox gbOpenInterval;
        private GroupBox gbWellGeometry;
        private Label lbEnd;
        private Label lbStart;
        private TextBox txtEnd6;
        private TextBox txtStart6;
        private TextBox txtEnd5;
        private TextBox txtStart5;
        private TextBox txtEnd4;
        private TextBox txtStart4;
        private TextBox txtEnd3;
        private TextBox txtStart3;
        private TextBox txtEnd2;
        private TextBox txtStart2;
        private TextBox txtEnd1;
        private TextBox txtStart1;
        private TextBox txtWellBoreRadius;
        private Label label9;
        private TextBox txtAzimunthCWNorth;
        private Label label8;
        private TextBox txtDipFromHorizontal;
        private Label label7;
        private TextBox txtDeviationFromVertical;
        private Label label6;
        private TextBox txtMDTopOfReservoir;
        private Label label5;
        private TextBox txtZCoordinate;
        private Label label4;
        private TextBox txtYCoordinate;
        private Label lbWellGeoYCoord;
        private TextBox txtXCoordinate;
        private Label lbWellGeoXCoordinate;
        private NumericUpDown numDropCompletion;
        private Label label10;
        private Label lbOpenInterVal6;
        private Label lbOpenInterVal5;
        private Label lbOpenInterVal3;
        private Label lbOpenInterVal4;
        private Label lbOpenInterVal2;
        private Label lbOpenInterVal1;
        private RadioButton rbOrientationHorizontal;
        private RadioButton rbOrientationVertical;
        private Label label11;
        private GroupBox grpBatchControl;
        private Button btnEndBatchSetup;
        private Button btnExtendBatchSetup;
        private TextBox txtRunsInBatch;
        private TextBox txtBatchName;
        private Label label2;
        private Button btnStartNewBatch;
        private GroupBox grpGbMode;
        private RadioButton rbGbModeBatch;
        private RadioButton rbGbModeSingleRun;
        private ToolStrip toolStrip2;
        private ToolStripButton tBtnReservoirThicknessZoomIn;
        private ToolStripButton tBtnReservoirThicknessZoomOut;
        private ToolStripButton tBtnReservoirZoomIn;
        private ToolStripButton tBtnReservoirZoomOut;
        private ToolStripButton tBtnWellZoomIn;
        private ToolStripButton tBtnWellZoomOut;
        private ToolStripButton tBtnRotateXUp;
        private ToolStripButton tBtnRotateXDown;
        private Button btnCancel;
        private Button btnOK;
        private Panel ResBackPanel;
        private ContextMenuStrip objContextMenu;
        private ToolStripMenuItem sketchDisplayToolStripMenuItem;
        private ToolStripMenuItem planToolStripMenuItem;
        private ToolStripMenuItem solidElevationToolStripMenuItem;
        private ToolStripMenuItem transparentToolStripMenuItem;
        private ToolStripMenuItem opaqueToolStripMenuItem;
        private ToolStripMenuItem wireElevationToolStripMenuItem;
        private ToolStripMenuItem hiddenLinesRemovedToolStripMenuItem;
        private ToolStripMenuItem hIddenLinesShownToolStripMenuItem;
        private ToolStripMenuItem mapDisplayToolStripMenuItem;
        private ToolStripMenuItem regionColoursToolStripMenuItem;
        private ToolStripMenuItem drawingModeToolStripMenuItem;
        private ToolStripMenuItem penColourToolStripMenuItem;
        private ToolStripMenuItem graphScalesToolStripMenuItem;
        private ToolStripMenuItem closeReservoirToolStripMenuItem;
        private ToolStripMenuItem clearReservoirToolStripMenuItem;
        private ToolStripMenuItem boundaryDialogToolStripMenuItem;
        private ToolStripMenuItem removeRegionsToolStripMenuItem;
        private ToolStripMenuItem internalNoFlowBoundariesToolStripMenuItem;
        private ToolStripMenuItem saveTemplateFileToolStripMenuItem;
        private ToolStripMenuItem cancelToolStripMenuItem;
        private ToolStripMenuItem showToolStripMenuItem;
        private ToolStripMenuItem noShowToolStripMenuItem;
        private ToolStripMenuItem offToolStripMenuItem;
        private ToolStripMenuItem byRegionIndexToolStripMenuItem;
        private ToolStripMenuItem byMaterialPropertiesToolStripMenuItem;
        private ToolStripMenuItem blendToolStripMenuItem;
        private ToolStripMenuItem overwriteToolStripMenuItem;
        private ToolStripMenuItem whiteToolStripMenuItem;
        private ToolStripMenuItem redToolStripMenuItem;
        private ToolStripMenuItem autoToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem hideKeyToolStripMenuItem;
        private ToolStripMenuItem showKeyToolStripMenuItem;
        private TreeNode pResGeomNode;
        private TreeNode pPlanesNode;
        private TreeNode p3ValidNode;
        private TreeNode pLayersNode;
        private TreeNode pPlaneInclinationNode;
        private TreeNode pConvexityNode;
        private TreeNode pRadialRegionNode;
        private TreeNode pWellConfigNode;
        private TreeNode pWellPositionNode;
        private TreeNode pWellRadiusNode;
        private TreeNode pWellDepthNode;
        private TreeNode pWellAzimuthNode;
        private TreeNode pWellDeviationNode;
        private TreeNode pWellPerforationsNode;
        private TreeNode pMaterialPropsNode;
        private int iLastSelectedTab;

		/// <summary>
		/// PSResData must be a boxed RESERVOIR_COPY1. The unboxing casts below throw
		/// InvalidCastException for any other boxed type. The same object is passed to the 2D
		/// calculator on first construction.
		/// </summary>
		public CFrmMain(ValueType PSResData)
		{
			InitializeComponent();
			objToolTip = new ToolTip();

			iCurrentHelpid = 417;

            // The six designer-created label and text box pairs are gathered into arrays in order
            // 1..6, so index 0 is the first open interval.
            this.lblOpenIntervals = new Label[6];
            this.lblOpenIntervals[0] = this.lblOpenIntervals1;
            this.lblOpenIntervals[1] = this.lblOpenIntervals2;
            this.lblOpenIntervals[2] = this.lblOpenIntervals3;
            this.lblOpenIntervals[3] = this.lblOpenIntervals4;
            this.lblOpenIntervals[4] = this.lblOpenIntervals5;
            this.lblOpenIntervals[5] = this.lblOpenIntervals6;

            this.txtEnd = new TextBox[6];
            this.txtEnd[0] = this.txtEnd1;
            this.txtEnd[1] = this.txtEnd2;
            this.txtEnd[2] = this.txtEnd3;
            this.txtEnd[3] = this.txtEnd4;
            this.txtEnd[4] = this.txtEnd5;
            this.txtEnd[5] = this.txtEnd6;

            this.txtStart = new TextBox[6];
            this.txtStart[0] = this.txtStart1;
            this.txtStart[1] = this.txtStart2;
            this.txtStart[2] = this.txtStart3;
            this.txtStart[3] = this.txtStart4;
            this.txtStart[4] = this.txtStart5;
            this.txtStart[5] = this.txtStart6;

            whiteToolStripMenuItem.Checked = true;

            //Construction of Class Data objects
            if (RTData == null) RTData = new CReservoirData();
            if (PMData == null) PMData = new PMResData();
			// On the first form the 2D calculator is built around this form's panel, and the
			// region-key flags are switched on. Later forms keep the existing calculator with all
			// its state and only retarget it to this form's panel and bounds, so drawing goes to
			// the new panel.
			if (objC2DCalculation == null)
			{
                objC2DCalculation = new C2DCalculation(PSResData, RTData, PMData, ReservoirPanel);
				
				objC2DCalculation.bShowRegionKey = true;
				objC2DCalculation.b2DRegionKeyState = true;
			}
			else
			{
				objC2DCalculation.ReservoirPanel = ReservoirPanel;
				System.Drawing.Rectangle rect = ReservoirPanel.Bounds;
				objC2DCalculation.rScreen = rect;
			}
            
            // Fluid type and initial Z factor come from the caller's struct on every construction,
            // overwriting whatever the shared RTData held before. fInitZFactor keeps a local copy
            // on the form.
            RTData.iFluidType = ((RESERVOIR_COPY1)PSResData).iFluidType;
            RTData.fInitZFactor = ((RESERVOIR_COPY1)PSResData).fInitZFactor;
            fInitZFactor = RTData.fInitZFactor;

			bMaterialPropertiesChanged = false;
			// A zero FVF in sub-layer 0, region 0 is taken as a sign that material properties were
			// never filled. bPanMeshDataInit is cleared only for the InitialiseMaterial call and
			// then restored, so the caller's flag value survives the call.
			if (PMData.MaterialProperties.Regional[0, 0].dFVF == 0)
			{
				objC2DCalculation.PanSystemReservoirData = PSResData;
				bool bSave = RTData.bPanMeshDataInit;
				RTData.bPanMeshDataInit = false;
				objC2DCalculation.InitialiseMaterial(true);
				RTData.bPanMeshDataInit = bSave;
			}

            // The key window, node-layer dialog and file manager all receive the same RTData,
            // PMData and calculator, so changes made through any of them are seen here.
            objKeyWindow = new CFrmAnnonateWindow(this, ReservoirPanel, RTData, PMData, objC2DCalculation);
            objKeyWindow.bMainFormClosed = false;


            objCFrmNodeLayerConfig = new CFrmNodeLayerConfig(this, objC2DCalculation, RTData, PMData);

            objCFileManager = new CFileManager(objC2DCalculation, RTData, PMData);
			bWellConfigurationChanged = false;

            //Create 3D screen
            PM3DViewer = new C3DCalculation(ReservoirPanel, RTData, PMData, objC2DCalculation, m_strPagePath,this);
            RTData.bElevation = false;
            // The resize handler is called directly with null sender and arguments to lay out the
            // controls once. That handler must therefore not rely on either argument.
            CFrmMain_Resize(null, null);
            iFormClosing = 0;
            tnSelectedNode = null;
        }
        /// <summary>
        /// Copies PVT and porosity from PanSystem's current layer into the material properties of
        /// the sub-layer and region currently selected in RTData. pRegProp refers to the array
        /// element itself, so the writes land in PMData. Fluid type 0 takes the oil PVT, while 1
        /// and 2 take the gas PVT. Any other value leaves FVF, viscosity and compressibility
        /// unchanged but still copies porosity. The method always returns true, marshalled as a
        /// one-byte bool for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
		public bool GetPVTData(int iFluidType)
		{
            REGIONAL_MATERIAL_PROPS pRegProp = null;
			bool bReturn = false;

			pRegProp = PMData.MaterialProperties.Regional[RTData.iCurrentSubLayer, RTData.iCurrentRegion];
			
			switch (iFluidType)
			{
				case 0: //eFluidTypes.FT_OIL:
					pRegProp.dFVF            = objPanSys.Reservoir.lpLayers[objPanSys.iCurrentLayer].OilPVT.fOilFVF;
					pRegProp.dViscosity      = objPanSys.Reservoir.lpLayers[objPanSys.iCurrentLayer].OilPVT.fOilViscosity;
					pRegProp.dCompressibility= objPanSys.Reservoir.lpLayers[objPanSys.iCurrentLayer].OilPVT.fSystemCompress;
					break;
				case 1: //eFluidTypes.FT_GAS:
                case 2: //eFluidTypes.FT_CONDENSATE:
					pRegProp.dFVF            = objPanSys.Reservoir.lpLayers[objPanSys.iCurrentLayer].GasPVT.fGasFVF;
					pRegProp.dViscosity      = objPanSys.Reservoir.lpLayers[objPanSys.iCurrentLayer].GasPVT.fGasViscosity;
					pRegProp.dCompressibility= objPanSys.Reservoir.lpLayers[objPanSys.iCurrentLayer].GasPVT.fSystemCompress;
					break;
			}

			pRegProp.dPorosity = objPanSys.Reservoir.lpLayers[objPanSys.iCurrentLayer].RockProp.fAvPorosity;

			bReturn = true;
			return bReturn;
		}

        /// <summary>
        /// Reads the PanMesh ini file first if no data has been loaded. It stops with an error box
        /// if the data is still not flagged valid. Otherwise it fills run 0 of ComplexParameters
        /// and pushes it into PanSystem's current layer, always in that order.
        /// </summary>
        public void ReplayPanMeshTCX(IntPtr hWnd)
        {
            if (RTData.bPanMeshDataInit == false)
            {
                objCFileManager.ReadPanMeshIniFile();
            }

            if (RTData.bPanMeshDataValid == false)
            {
                MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_GEN_1"), RTData.resManager.GetString("ST_GENERAL_STRING4"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            SetupComplexParameters(0);
            SetupComplex(0);
            return;
        }

        /// <summary>
        /// Removes the saved settings file and the interface file from the working folder, then
        /// clears both PanMesh flags. ReplayPanMeshTCX will then reread the ini and refuse to run
        /// until the data is validated again. Each file is deleted only if it exists, so missing
        /// files are not an error.
        /// </summary>
        public void DeletePanMeshFile()
        {
            string szFile_Path, szFolder;
            // Default working folder under the roaming application-data directory; it is
            // overridden by m_strPagePath when that is set.
            szFile_Path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\EPS\\PanSystem 3.5\\temp\\";

            if (m_strPagePath != null && m_strPagePath.Length != 0)
                szFile_Path = m_strPagePath;
            szFolder = szFile_Path;
            
            szFile_Path = szFolder + "panmesh.set";

            if (File.Exists(szFile_Path))
                File.Delete(szFile_Path);

            szFile_Path = szFolder + "data.tcx";
            if (File.Exists(szFile_Path))
                File.Delete(szFile_Path);

            //Set it false to stop same display every time from the DisplayMapeedd menu
            RTData.bPanMeshDataInit = false;
            RTData.bPanMeshDataValid = false;
        }
        /// <summary>
        /// Runs the model check and returns true only if it passes. The validity flag is cleared up
        /// front, so a failed check leaves it false. On failure the form switches to the
        /// model-check tab and shows itself so the user sees the errors.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
		public bool CheckAllParameters()
		{
			bool bReturn = false;
			int iCheckIndex = 0;

			bReturn = false;
			RTData.bPanMeshDataValid = false;

			if (DisplayModelCheck() == false)
			{
				tbCtlPanMesh.SelectedIndex = (int)Panmesh_Module_Tab_Positions.MODEL_CHECK;
				Show();
			}
			else
			{
				bReturn = true;
				RTData.bPanMeshDataValid = true;
			}

			// The interface file is written whenever the geometry has been drawn, even after a
			// failed check. The ini file is skipped while a batch is being set up. bgDataToSave is
			// raised in both cases.
			if (PMData.ResGeometry.bDrawn == true)
			{
				objCFileManager.WriteInterfaceFile(0);
				if (RTData.bSettingUpBatch == false)
					objCFileManager.WritePanMeshIniFile();
				RTData.bgDataToSave = true;
			}
			return bReturn;
		}

		/// <summary>
		/// Passes straight through to the shared 2D calculator, which holds the node selection.
		/// </summary>
		public int GetNumberOfSelectedNodes()
		{
			return objC2DCalculation.GetNumberOfSelectedNodes();
		}
        /// <summary>
        /// Disposes the designer component container, if one was created.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
		/// <summary>
		/// Fills ComplexParameters[iRun] from the production layer and region. Those are stored
		/// 1-based, hence the minus one. It then derives thickness at the well and the non-Darcy
		/// skin. IFPlanes must hold iNumSubLayers + 1 planes, with the top at index 0 and the
		/// bottom at index iNumSubLayers.
		/// </summary>
		private void SetupComplexParameters(int iRun)
		{
            REGIONAL_MATERIAL_PROPS pRegProp = null;
			double fThickness;
			int iWellSubLayer;
			double fOpenArea = 0;

			pRegProp = PMData.MaterialProperties.Regional[RTData.iProductionLayer - 1, RTData.iProductionRegion - 1];


			PMData.ComplexParameters[iRun].iFluidType       = (eFluidTypes)RTData.iFluidType;
			PMData.ComplexParameters[iRun].fRadialPerm      = pRegProp.dXPerm;
			PMData.ComplexParameters[iRun].fAvPorosity      = pRegProp.dPorosity;
			PMData.ComplexParameters[iRun].fLayerPressure   = pRegProp.dPressure;
			PMData.ComplexParameters[iRun].fLayerTemperature= pRegProp.dTemperature;

			double fD1, fD2;
			// Each interface plane a·x + b·y + c·z = d is solved for z at the well's x and y, so c
			// must be non-zero. Example: a = 0.1, b = 0, c = 1, d = 100 with the well at x = 200
			// gives z = (100 − 20) / 1 = 80.
			fD1 = (PMData.IFPlanes[0].d - (PMData.IFPlanes[0].a * PMData.WellConfig.dXPosition + PMData.IFPlanes[0].b * PMData.WellConfig.dYPosition))/ PMData.IFPlanes[0].c;

            fD2 = (PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].d - (PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].a * PMData.WellConfig.dXPosition + PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].b * PMData.WellConfig.dYPosition)) / PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].c;

			// Thickness is the gap between the bottom and top planes at the well position. It is
			// recomputed into fThickness below for the skin formulas.
			PMData.ComplexParameters[iRun].fLayerThickness  = fD2 - fD1;
			PMData.ComplexParameters[iRun].fWellboreRadius  = PMData.WellConfig.dWellBoreRadius;
			PMData.ComplexParameters[iRun].fFVF             = pRegProp.dFVF;
			PMData.ComplexParameters[iRun].fViscosity       = pRegProp.dViscosity;
			PMData.ComplexParameters[iRun].fSystemCompress  = pRegProp.dCompressibility;

			// Open length is the sum of the perforation intervals' end minus start. With no
			// perforations it is 0, and the skin divisions below then yield infinity or NaN in
			// double arithmetic rather than throwing.
			for (int i = 0; i < PMData.WellConfig.iNumPerforations; i++)
			{
				fOpenArea += (PMData.WellConfig.perforations[i].dEnd - PMData.WellConfig.perforations[i].dStart);
			}

			fThickness = fD2 - fD1;
			// Vertical well: rate skin is divided by the squared fraction of the thickness that is
			// open. Example: rate skin 0.01, open 25, thickness 50 gives a fraction of 0.5,
			// squared 0.25, so the skin is 0.04.
			if (PMData.WellConfig.iOrientation == puConstants.VERTICAL_WELL)	// Vertical well
			{
				PMData.ComplexParameters[iRun].fNonDarcySkin = PMData.MaterialProperties.Well[0].dRateSkin / ((fOpenArea * fOpenArea) / (fThickness * fThickness));
			}
			else	// Horizontal well
			{
				// Horizontal well: the sub-layer containing the well sets the permeabilities. The
				// divisor is the open-to-thickness ratio times the permeability ratio from
				// CalculateKBar over the regional x-permeability. Example: open 500, thickness 50
				// gives 10, and kBar 20 over kx 100 gives 0.2. The product is 2, so a rate skin of
				// 0.01 becomes 0.005. A zero x-permeability makes the divisor infinite.
				iWellSubLayer = GetWellSubLayer();

				double fKBar = CalculateKBar(iWellSubLayer, RTData.iWellRegion);
				double fKRadialPerm = PMData.MaterialProperties.Regional[iWellSubLayer, RTData.iWellRegion].dXPerm;
				
				PMData.ComplexParameters[iRun].fNonDarcySkin = PMData.MaterialProperties.Well[0].dRateSkin / ((fOpenArea / fThickness) * (fKBar / fKRadialPerm));
			}
		}
        /// <summary>
        /// Copies the fluid type, porosity, pressure, temperature and PVT values of run iRun into
        /// the layer fetched for PanSystem's current layer. Call it after SetupComplexParameters
        /// has filled that run.
        /// </summary>
        private void SetupComplex(int iRun)
        {
            // Hand the equivalent homogeneous model of this run back to PanSystem's current layer
            LAYER pLayer = objPanSys.Reservoir.lpLayers[objPanSys.iCurrentLayer];

            objPanSys.iFluidType = (int)PMData.ComplexParameters[iRun].iFluidType;
            pLayer.RockProp.fAvPorosity = PMData.ComplexParameters[iRun].fAvPorosity;
            pLayer.RockProp.fLayerPressure = PMData.ComplexParameters[iRun].fLayerPressure;
            pLayer.RockProp.fLayerTemperature = PMData.ComplexParameters[iRun].fLayerTemperature;

            // Branches on the fluid type just written, using the same 0/1/2 mapping as GetPVTData.
            // Any other value leaves both PVT blocks as they were.
            switch (objPanSys.iFluidType)
            {
                case 0: //eFluidTypes.FT_OIL:
                    pLayer.OilPVT.fOilFVF = PMData.ComplexParameters[iRun].fFVF;
                    pLayer.OilPVT.fOilViscosity = PMData.ComplexParameters[iRun].fViscosity;
                    pLayer.OilPVT.fSystemCompress = PMData.ComplexParameters[iRun].fSystemCompress;
                    break;
                case 1: //eFluidTypes.FT_GAS:
                case 2: //eFluidTypes.FT_CONDENSATE:
                    pLayer.GasPVT.fGasFVF = PMData.ComplexParameters[iRun].fFVF;
                    pLayer.GasPVT.fGasViscosity = PMData.ComplexParameters[iRun].fViscosity;
                    pLayer.GasPVT.fSystemCompress = PMData.ComplexParameters[iRun].fSystemCompress;
                    break;
            }
        }

        /// <summary>
        /// Finds the sub-layer whose top and bottom planes, evaluated at the well's x and y,
        /// strictly bracket the well depth. The well's z is negated before comparing, to match the
        /// plane values. The first bracketing sub-layer wins. A well lying exactly on an interface
        /// matches neither neighbour.
        /// </summary>
        private int GetWellSubLayer()
        {
            // Line of sight of this well's intersection with the reservoir layers to be returned.
            int iSubLayerPos;

            // Z axes of the reservoir and well are in opposite dircetions as we build up or down.
            const double Z_AXIS_DIRECTION = -1.0d;
            double fD1, fD2;

            for (iSubLayerPos = 0; iSubLayerPos < PMData.ResGeometry.iNumSubLayers; ++iSubLayerPos)
            {
                fD1 = (PMData.IFPlanes[iSubLayerPos].d - (PMData.IFPlanes[iSubLayerPos].a * PMData.WellConfig.dXPosition +
                    PMData.IFPlanes[iSubLayerPos].b * PMData.WellConfig.dYPosition)) / PMData.IFPlanes[iSubLayerPos].c;

                fD2 = (PMData.IFPlanes[iSubLayerPos + 1].d - (PMData.IFPlanes[iSubLayerPos + 1].a * PMData.WellConfig.dXPosition +
                    PMData.IFPlanes[iSubLayerPos + 1].b * PMData.WellConfig.dYPosition)) / PMData.IFPlanes[iSubLayerPos + 1].c;

                // If the well is within the space of this sub layer, return layer position.
                if (Z_AXIS_DIRECTION * PMData.WellConfig.dZPosition < fD1 && Z_AXIS_DIRECTION * PMData.WellConfig.dZPosition > fD2)
                {
                    return iSubLayerPos;
                }
            }

            // No open hole section.
            return 0;
        }
    }
}
