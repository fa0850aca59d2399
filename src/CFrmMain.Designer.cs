namespace PMNumDataPrep
{
    partial class CFrmMain
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tbCtlPanMesh = new System.Windows.Forms.TabControl();
            this.tabReservoirGeometry = new System.Windows.Forms.TabPage();
            this.tabWellConfiguration = new System.Windows.Forms.TabPage();
            this.tabMaterialProperties = new System.Windows.Forms.TabPage();
            this.tabRunMode = new System.Windows.Forms.TabPage();
            this.tabModelCheck = new System.Windows.Forms.TabPage();
            this.btnSavePanFile = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tBtnReservoirThicknessZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tBtnReservoirThicknessZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tBtnReservoirZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tBtnReservoirZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tBtnWellZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tBtnWellZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tBtnRotateXUp = new System.Windows.Forms.ToolStripButton();
            this.tBtnRotateXDown = new System.Windows.Forms.ToolStripButton();
            this.tBtnRotateYLeft = new System.Windows.Forms.ToolStripButton();
            this.tBtnRotateYRight = new System.Windows.Forms.ToolStripButton();
            this.tBtnRotateZLeft = new System.Windows.Forms.ToolStripButton();
            this.tBtnRotateZRight = new System.Windows.Forms.ToolStripButton();
            this.tBtnPanUp = new System.Windows.Forms.ToolStripButton();
            this.tBtnPanDown = new System.Windows.Forms.ToolStripButton();
            this.tBtnPanLeft = new System.Windows.Forms.ToolStripButton();
            this.tBtnPanRight = new System.Windows.Forms.ToolStripButton();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.tBtnSelect = new System.Windows.Forms.ToolStripButton();
            this.tBtnDraw = new System.Windows.Forms.ToolStripButton();
            this.tBtnMove = new System.Windows.Forms.ToolStripButton();
            this.tBtnZoom = new System.Windows.Forms.ToolStripButton();
            this.tBtnPan = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tBtnZoomExtents = new System.Windows.Forms.ToolStripButton();
            this.tBtnClear = new System.Windows.Forms.ToolStripButton();
            this.tBtnScale = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnUndo = new System.Windows.Forms.ToolStripButton();
            this.bntRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.ResBackPanel = new System.Windows.Forms.Panel();
            this.ReservoirPanel = new System.Windows.Forms.Panel();
            this.lblZoomX = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbrZoomX = new System.Windows.Forms.TrackBar();
            this.label21 = new System.Windows.Forms.Label();
            this.lblZoomY = new System.Windows.Forms.Label();
            this.lblPlusY = new System.Windows.Forms.Label();
            this.tbrZoomY = new System.Windows.Forms.TrackBar();
            this.lblMinusY = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tBtnTriangle = new System.Windows.Forms.ToolStripButton();
            this.tBtnRectangle = new System.Windows.Forms.ToolStripButton();
            this.tBtnPentagon = new System.Windows.Forms.ToolStripButton();
            this.tBtnHexagon = new System.Windows.Forms.ToolStripButton();
            this.tBtnOctagon = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tBtnImportTemplate = new System.Windows.Forms.ToolStripButton();
            this.tBtnImportImage = new System.Windows.Forms.ToolStripButton();
            this.tBtnRadialRegion = new System.Windows.Forms.ToolStripButton();
            this.tBtnNodeLayerConfig = new System.Windows.Forms.ToolStripButton();
            this.tBtnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.btn3D = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.numLayerView = new System.Windows.Forms.NumericUpDown();
            this.ckbLockScales = new System.Windows.Forms.CheckBox();
            this.chkSnap = new System.Windows.Forms.CheckBox();
            this.txtSnapGridSpacing = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.lblEast = new System.Windows.Forms.Label();
            this.lblNorth = new System.Windows.Forms.Label();
            this.MouseXYPanel = new System.Windows.Forms.Panel();
            this.txtX = new System.Windows.Forms.TextBox();
            this.txtY = new System.Windows.Forms.TextBox();
            this.lblXYCurrentCoordinate = new System.Windows.Forms.Label();
            this.lblHints = new System.Windows.Forms.Label();
            this.gbWellGeometry = new System.Windows.Forms.GroupBox();
            this.lbWellGeoXCoordinate = new System.Windows.Forms.Label();
            this.txtXCoordinate = new System.Windows.Forms.TextBox();
            this.lblXCoordinate = new System.Windows.Forms.Label();
            this.lbWellGeoYCoord = new System.Windows.Forms.Label();
            this.txtYCoordinate = new System.Windows.Forms.TextBox();
            this.lblYCoordinate = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtZCoordinate = new System.Windows.Forms.TextBox();
            this.lblZCoordinate = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtMDTopOfReservoir = new System.Windows.Forms.TextBox();
            this.lblMDTopOfReservoir = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtDeviationFromVertical = new System.Windows.Forms.TextBox();
            this.lblDeviationFromVertical = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtDipFromHorizontal = new System.Windows.Forms.TextBox();
            this.lblDipFromHorizontal = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtAzimunthCWNorth = new System.Windows.Forms.TextBox();
            this.lblAzimunthCWNorth = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtWellBoreRadius = new System.Windows.Forms.TextBox();
            this.lblWellBoreRadius = new System.Windows.Forms.Label();
            this.gbOrientation = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.rbOrientationVertical = new System.Windows.Forms.RadioButton();
            this.rbOrientationHorizontal = new System.Windows.Forms.RadioButton();
            this.gbOpenInterval = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.numDropCompletion = new System.Windows.Forms.NumericUpDown();
            this.lbStart = new System.Windows.Forms.Label();
            this.lbEnd = new System.Windows.Forms.Label();
            this.lbOpenInterVal1 = new System.Windows.Forms.Label();
            this.txtStart1 = new System.Windows.Forms.TextBox();
            this.txtEnd1 = new System.Windows.Forms.TextBox();
            this.lblOpenIntervals1 = new System.Windows.Forms.Label();
            this.lbOpenInterVal2 = new System.Windows.Forms.Label();
            this.txtStart2 = new System.Windows.Forms.TextBox();
            this.txtEnd2 = new System.Windows.Forms.TextBox();
            this.lblOpenIntervals2 = new System.Windows.Forms.Label();
            this.lbOpenInterVal3 = new System.Windows.Forms.Label();
            this.txtStart3 = new System.Windows.Forms.TextBox();
            this.txtEnd3 = new System.Windows.Forms.TextBox();
            this.lblOpenIntervals3 = new System.Windows.Forms.Label();
            this.lbOpenInterVal4 = new System.Windows.Forms.Label();
            this.txtStart4 = new System.Windows.Forms.TextBox();
            this.txtEnd4 = new System.Windows.Forms.TextBox();
            this.lblOpenIntervals4 = new System.Windows.Forms.Label();
            this.lbOpenInterVal5 = new System.Windows.Forms.Label();
            this.txtStart5 = new System.Windows.Forms.TextBox();
            this.txtEnd5 = new System.Windows.Forms.TextBox();
            this.lblOpenIntervals5 = new System.Windows.Forms.Label();
            this.lbOpenInterVal6 = new System.Windows.Forms.Label();
            this.txtStart6 = new System.Windows.Forms.TextBox();
            this.txtEnd6 = new System.Windows.Forms.TextBox();
            this.lblOpenIntervals6 = new System.Windows.Forms.Label();
            this.grpFluidType = new System.Windows.Forms.GroupBox();
            this.rdOil = new System.Windows.Forms.RadioButton();
            this.rdGas = new System.Windows.Forms.RadioButton();
            this.rdCondensate = new System.Windows.Forms.RadioButton();
            this.grbBoxSubLayerAndRegion = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.numLAYERSPIN = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.numREGIONSPIN = new System.Windows.Forms.NumericUpDown();
            this.chkREGIONACTIVE = new System.Windows.Forms.CheckBox();
            this.btnCut = new System.Windows.Forms.Button();
            this.btnPaste = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnPASTEALLRES = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnPasteAllLayersInRegion = new System.Windows.Forms.Button();
            this.btnCopyActivateToLayer = new System.Windows.Forms.Button();
            this.btnCopyToAllSublayers = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.button10 = new System.Windows.Forms.Button();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.button12 = new System.Windows.Forms.Button();
            this.button_Rel_Perm = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtPOROSITYEDIT = new System.Windows.Forms.TextBox();
            this.lblPOROSITYEDIT = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.txtPRESSEDIT = new System.Windows.Forms.TextBox();
            this.lblPRESSEDIT = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.txtTEMPEDIT = new System.Windows.Forms.TextBox();
            this.lblTEMPEDIT = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.txtCOMPEDIT = new System.Windows.Forms.TextBox();
            this.lblCOMPEDIT = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtFVFEDIT = new System.Windows.Forms.TextBox();
            this.lblFVFEDIT = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.txtVISCOSITYEDIT = new System.Windows.Forms.TextBox();
            this.lblVISCOSITYEDIT = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtPERMXEDIT = new System.Windows.Forms.TextBox();
            this.lblPERMXEDIT = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.txtPERMYEDIT = new System.Windows.Forms.TextBox();
            this.lblPERMYEDIT = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.txtPERMZEDIT = new System.Windows.Forms.TextBox();
            this.lblPERMZEDIT = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.txtPRINCXAXISEDIT = new System.Windows.Forms.TextBox();
            this.lblPRINCXAXISEDIT = new System.Windows.Forms.Label();
            this.chkVERTICALMESHREFINE = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label34 = new System.Windows.Forms.Label();
            this.txtMECHSKINEDIT = new System.Windows.Forms.TextBox();
            this.lblMECHSKINEDIT = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.txtDAMAGERADEDIT = new System.Windows.Forms.TextBox();
            this.lblDAMAGERADEDIT = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.txtDAMAGEKEDIT = new System.Windows.Forms.TextBox();
            this.lblDAMAGEKEDIT = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.txtDSKINEDIT = new System.Windows.Forms.TextBox();
            this.lblDSKINEDIT = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.grpGbMode = new System.Windows.Forms.GroupBox();
            this.rbGbModeSingleRun = new System.Windows.Forms.RadioButton();
            this.rbGbModeBatch = new System.Windows.Forms.RadioButton();
            this.grpBatchControl = new System.Windows.Forms.GroupBox();
            this.btnStartNewBatch = new System.Windows.Forms.Button();
            this.btnExtendBatchSetup = new System.Windows.Forms.Button();
            this.btnEndBatchSetup = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBatchName = new System.Windows.Forms.TextBox();
            this.txtRunsInBatch = new System.Windows.Forms.TextBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.chkHidden = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label24 = new System.Windows.Forms.Label();
            this.numREFLAYERSPIN = new System.Windows.Forms.NumericUpDown();
            this.btnDefRefLayer = new System.Windows.Forms.Button();
            this.tvModelCheck = new System.Windows.Forms.TreeView();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.txtModelErrorInfo = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.objContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sketchDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.planToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.solidElevationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transparentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.opaqueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wireElevationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hiddenLinesRemovedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hIddenLinesShownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mapDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noShowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.regionColoursToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.offToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byRegionIndexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byMaterialPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drawingModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.overwriteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.penColourToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.whiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.graphScalesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem manualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem unZoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeReservoirToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearReservoirToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.boundaryDialogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeRegionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.internalNoFlowBoundariesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveTemplateFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.hideKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.objHelpFileProvider = new System.Windows.Forms.HelpProvider();
            this.ttpZoomX = new System.Windows.Forms.ToolTip(this.components);
            this.objPrintDocument = new System.Drawing.Printing.PrintDocument();
            this.tbCtlPanMesh.SuspendLayout();
            this.tabReservoirGeometry.SuspendLayout();
            this.tabWellConfiguration.SuspendLayout();
            this.tabMaterialProperties.SuspendLayout();
            this.tabRunMode.SuspendLayout();
            this.tabModelCheck.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.ResBackPanel.SuspendLayout();
            this.ReservoirPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbrZoomX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbrZoomY)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLayerView)).BeginInit();
            this.MouseXYPanel.SuspendLayout();
            this.gbWellGeometry.SuspendLayout();
            this.gbOrientation.SuspendLayout();
            this.gbOpenInterval.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDropCompletion)).BeginInit();
            this.grpFluidType.SuspendLayout();
            this.grbBoxSubLayerAndRegion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLAYERSPIN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numREGIONSPIN)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.grpGbMode.SuspendLayout();
            this.grpBatchControl.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numREFLAYERSPIN)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.objContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbCtlPanMesh
            // 
            this.tbCtlPanMesh.Controls.Add(this.tabReservoirGeometry);
            this.tbCtlPanMesh.Controls.Add(this.tabWellConfiguration);
            this.tbCtlPanMesh.Controls.Add(this.tabMaterialProperties);
            this.tbCtlPanMesh.Controls.Add(this.tabRunMode);
            this.tbCtlPanMesh.Controls.Add(this.tabModelCheck);
            this.tbCtlPanMesh.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.tbCtlPanMesh.Location = new System.Drawing.Point(4, 4);
            this.tbCtlPanMesh.Name = "tbCtlPanMesh";
            this.tbCtlPanMesh.SelectedIndex = 0;
            this.tbCtlPanMesh.Size = new System.Drawing.Size(1192, 752);
            this.tbCtlPanMesh.TabIndex = 0;
            this.tbCtlPanMesh.SelectedIndexChanged += new System.EventHandler(this.tbCtlPanMesh_SelectedIndexChanged);
            this.tbCtlPanMesh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbCtlPanMesh_KeyDown);
            // 
            // tabReservoirGeometry
            // 
            this.tabReservoirGeometry.Controls.Add(this.toolStrip2);
            this.tabReservoirGeometry.Controls.Add(this.toolStrip3);
            this.tabReservoirGeometry.Controls.Add(this.ResBackPanel);
            this.tabReservoirGeometry.Controls.Add(this.toolStrip1);
            this.tabReservoirGeometry.Controls.Add(this.btn3D);
            this.tabReservoirGeometry.Controls.Add(this.label23);
            this.tabReservoirGeometry.Controls.Add(this.numLayerView);
            this.tabReservoirGeometry.Controls.Add(this.ckbLockScales);
            this.tabReservoirGeometry.Controls.Add(this.chkSnap);
            this.tabReservoirGeometry.Controls.Add(this.txtSnapGridSpacing);
            this.tabReservoirGeometry.Controls.Add(this.label22);
            this.tabReservoirGeometry.Controls.Add(this.label53);
            this.tabReservoirGeometry.Controls.Add(this.lblEast);
            this.tabReservoirGeometry.Controls.Add(this.lblNorth);
            this.tabReservoirGeometry.Controls.Add(this.MouseXYPanel);
            this.tabReservoirGeometry.Controls.Add(this.lblHints);
            this.tabReservoirGeometry.Location = new System.Drawing.Point(4, 28);
            this.tabReservoirGeometry.Name = "tabReservoirGeometry";
            this.tabReservoirGeometry.Padding = new System.Windows.Forms.Padding(3);
            this.tabReservoirGeometry.Size = new System.Drawing.Size(1184, 720);
            this.tabReservoirGeometry.TabIndex = 0;
            this.tabReservoirGeometry.Text = "Reservoir Geometry";
            this.tabReservoirGeometry.UseVisualStyleBackColor = true;
            // 
            // tabWellConfiguration
            // 
            this.tabWellConfiguration.Controls.Add(this.gbWellGeometry);
            this.tabWellConfiguration.Controls.Add(this.gbOrientation);
            this.tabWellConfiguration.Controls.Add(this.gbOpenInterval);
            this.tabWellConfiguration.Location = new System.Drawing.Point(4, 28);
            this.tabWellConfiguration.Name = "tabWellConfiguration";
            this.tabWellConfiguration.Padding = new System.Windows.Forms.Padding(3);
            this.tabWellConfiguration.Size = new System.Drawing.Size(1184, 720);
            this.tabWellConfiguration.TabIndex = 1;
            this.tabWellConfiguration.Text = "Well Configuration";
            this.tabWellConfiguration.UseVisualStyleBackColor = true;
            // 
            // tabMaterialProperties
            // 
            this.tabMaterialProperties.Controls.Add(this.grpFluidType);
            this.tabMaterialProperties.Controls.Add(this.grbBoxSubLayerAndRegion);
            this.tabMaterialProperties.Controls.Add(this.groupBox4);
            this.tabMaterialProperties.Controls.Add(this.groupBox5);
            this.tabMaterialProperties.Controls.Add(this.groupBox1);
            this.tabMaterialProperties.Controls.Add(this.groupBox2);
            this.tabMaterialProperties.Controls.Add(this.groupBox3);
            this.tabMaterialProperties.Controls.Add(this.label28);
            this.tabMaterialProperties.Location = new System.Drawing.Point(4, 28);
            this.tabMaterialProperties.Name = "tabMaterialProperties";
            this.tabMaterialProperties.Padding = new System.Windows.Forms.Padding(3);
            this.tabMaterialProperties.Size = new System.Drawing.Size(1184, 720);
            this.tabMaterialProperties.TabIndex = 2;
            this.tabMaterialProperties.Text = "Material Properties";
            this.tabMaterialProperties.UseVisualStyleBackColor = true;
            // 
            // tabRunMode
            // 
            this.tabRunMode.Controls.Add(this.grpGbMode);
            this.tabRunMode.Controls.Add(this.grpBatchControl);
            this.tabRunMode.Controls.Add(this.groupBox8);
            this.tabRunMode.Controls.Add(this.groupBox7);
            this.tabRunMode.Location = new System.Drawing.Point(4, 28);
            this.tabRunMode.Name = "tabRunMode";
            this.tabRunMode.Padding = new System.Windows.Forms.Padding(3);
            this.tabRunMode.Size = new System.Drawing.Size(1184, 720);
            this.tabRunMode.TabIndex = 3;
            this.tabRunMode.Text = "Run Mode";
            this.tabRunMode.UseVisualStyleBackColor = true;
            // 
            // tabModelCheck
            // 
            this.tabModelCheck.Controls.Add(this.tvModelCheck);
            this.tabModelCheck.Controls.Add(this.groupBox6);
            this.tabModelCheck.Location = new System.Drawing.Point(4, 28);
            this.tabModelCheck.Name = "tabModelCheck";
            this.tabModelCheck.Padding = new System.Windows.Forms.Padding(3);
            this.tabModelCheck.Size = new System.Drawing.Size(1184, 720);
            this.tabModelCheck.TabIndex = 4;
            this.tabModelCheck.Text = "Model Check";
            this.tabModelCheck.UseVisualStyleBackColor = true;
            // 
            // btnSavePanFile
            // 
            this.btnSavePanFile.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnSavePanFile.Enabled = false;
            this.btnSavePanFile.Location = new System.Drawing.Point(800, 762);
            this.btnSavePanFile.Name = "btnSavePanFile";
            this.btnSavePanFile.Size = new System.Drawing.Size(130, 30);
            this.btnSavePanFile.TabIndex = 1;
            this.btnSavePanFile.Text = "Save .pan file";
            this.btnSavePanFile.UseVisualStyleBackColor = true;
            this.btnSavePanFile.Visible = false;
            this.btnSavePanFile.Click += new System.EventHandler(this.btnSavePanFile_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnOK.Location = new System.Drawing.Point(940, 762);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(120, 30);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnCancel.Location = new System.Drawing.Point(1070, 762);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tBtnReservoirThicknessZoomIn,
            this.tBtnReservoirThicknessZoomOut,
            this.tBtnReservoirZoomIn,
            this.tBtnReservoirZoomOut,
            this.tBtnWellZoomIn,
            this.tBtnWellZoomOut,
            this.tBtnRotateXUp,
            this.tBtnRotateXDown,
            this.tBtnRotateYLeft,
            this.tBtnRotateYRight,
            this.tBtnRotateZLeft,
            this.tBtnRotateZRight,
            this.tBtnPanUp,
            this.tBtnPanDown,
            this.tBtnPanLeft,
            this.tBtnPanRight});
            this.toolStrip2.Location = new System.Drawing.Point(3, 28);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.ShowItemToolTips = false;
            this.toolStrip2.Size = new System.Drawing.Size(1178, 25);
            this.toolStrip2.TabIndex = 0;
            this.toolStrip2.Text = "3D Toolbar";
            this.toolStrip2.Visible = false;
            this.toolStrip2.MouseEnter += new System.EventHandler(this.toolStrip2_MouseEnter);
            this.toolStrip2.MouseLeave += new System.EventHandler(this.toolStrip2_MouseLeave);
            // 
            // tBtnReservoirThicknessZoomIn
            // 
            this.tBtnReservoirThicknessZoomIn.Name = "tBtnReservoirThicknessZoomIn";
            this.tBtnReservoirThicknessZoomIn.Text = "Thick +";
            this.tBtnReservoirThicknessZoomIn.ToolTipText = "Reservoir thickness zoom in";
            this.tBtnReservoirThicknessZoomIn.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnReservoirThicknessZoomIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnReservoirThicknessZoomIn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnReservoirThicknessZoomIn.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnReservoirThicknessZoomIn.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnReservoirThicknessZoomOut
            // 
            this.tBtnReservoirThicknessZoomOut.Name = "tBtnReservoirThicknessZoomOut";
            this.tBtnReservoirThicknessZoomOut.Text = "Thick -";
            this.tBtnReservoirThicknessZoomOut.ToolTipText = "Reservoir thickness zoom out";
            this.tBtnReservoirThicknessZoomOut.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnReservoirThicknessZoomOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnReservoirThicknessZoomOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnReservoirThicknessZoomOut.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnReservoirThicknessZoomOut.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnReservoirZoomIn
            // 
            this.tBtnReservoirZoomIn.Name = "tBtnReservoirZoomIn";
            this.tBtnReservoirZoomIn.Text = "Res +";
            this.tBtnReservoirZoomIn.ToolTipText = "Reservoir zoom in";
            this.tBtnReservoirZoomIn.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnReservoirZoomIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnReservoirZoomIn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnReservoirZoomIn.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnReservoirZoomIn.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnReservoirZoomOut
            // 
            this.tBtnReservoirZoomOut.Name = "tBtnReservoirZoomOut";
            this.tBtnReservoirZoomOut.Text = "Res -";
            this.tBtnReservoirZoomOut.ToolTipText = "Reservoir zoom out";
            this.tBtnReservoirZoomOut.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnReservoirZoomOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnReservoirZoomOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnReservoirZoomOut.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnReservoirZoomOut.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnWellZoomIn
            // 
            this.tBtnWellZoomIn.Name = "tBtnWellZoomIn";
            this.tBtnWellZoomIn.Text = "Well +";
            this.tBtnWellZoomIn.ToolTipText = "Well zoom in";
            this.tBtnWellZoomIn.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnWellZoomIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnWellZoomIn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnWellZoomIn.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnWellZoomIn.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnWellZoomOut
            // 
            this.tBtnWellZoomOut.Name = "tBtnWellZoomOut";
            this.tBtnWellZoomOut.Text = "Well -";
            this.tBtnWellZoomOut.ToolTipText = "Well zoom out";
            this.tBtnWellZoomOut.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnWellZoomOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnWellZoomOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnWellZoomOut.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnWellZoomOut.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnRotateXUp
            // 
            this.tBtnRotateXUp.Name = "tBtnRotateXUp";
            this.tBtnRotateXUp.Text = "X up";
            this.tBtnRotateXUp.ToolTipText = "Rotate about X axis up";
            this.tBtnRotateXUp.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnRotateXUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnRotateXUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnRotateXUp.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnRotateXUp.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnRotateXDown
            // 
            this.tBtnRotateXDown.Name = "tBtnRotateXDown";
            this.tBtnRotateXDown.Text = "X down";
            this.tBtnRotateXDown.ToolTipText = "Rotate about X axis down";
            this.tBtnRotateXDown.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnRotateXDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnRotateXDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnRotateXDown.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnRotateXDown.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnRotateYLeft
            // 
            this.tBtnRotateYLeft.Name = "tBtnRotateYLeft";
            this.tBtnRotateYLeft.Text = "Y left";
            this.tBtnRotateYLeft.ToolTipText = "Rotate about Y axis left";
            this.tBtnRotateYLeft.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnRotateYLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnRotateYLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnRotateYLeft.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnRotateYLeft.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnRotateYRight
            // 
            this.tBtnRotateYRight.Name = "tBtnRotateYRight";
            this.tBtnRotateYRight.Text = "Y right";
            this.tBtnRotateYRight.ToolTipText = "Rotate about Y axis right";
            this.tBtnRotateYRight.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnRotateYRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnRotateYRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnRotateYRight.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnRotateYRight.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnRotateZLeft
            // 
            this.tBtnRotateZLeft.Name = "tBtnRotateZLeft";
            this.tBtnRotateZLeft.Text = "Z left";
            this.tBtnRotateZLeft.ToolTipText = "Rotate about Z axis left";
            this.tBtnRotateZLeft.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnRotateZLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnRotateZLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnRotateZLeft.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnRotateZLeft.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnRotateZRight
            // 
            this.tBtnRotateZRight.Name = "tBtnRotateZRight";
            this.tBtnRotateZRight.Text = "Z right";
            this.tBtnRotateZRight.ToolTipText = "Rotate about Z axis right";
            this.tBtnRotateZRight.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnRotateZRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnRotateZRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnRotateZRight.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnRotateZRight.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnPanUp
            // 
            this.tBtnPanUp.Name = "tBtnPanUp";
            this.tBtnPanUp.Text = "Pan up";
            this.tBtnPanUp.ToolTipText = "Pan up";
            this.tBtnPanUp.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnPanUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnPanUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnPanUp.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnPanUp.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnPanDown
            // 
            this.tBtnPanDown.Name = "tBtnPanDown";
            this.tBtnPanDown.Text = "Pan down";
            this.tBtnPanDown.ToolTipText = "Pan down";
            this.tBtnPanDown.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnPanDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnPanDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnPanDown.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnPanDown.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnPanLeft
            // 
            this.tBtnPanLeft.Name = "tBtnPanLeft";
            this.tBtnPanLeft.Text = "Pan left";
            this.tBtnPanLeft.ToolTipText = "Pan left";
            this.tBtnPanLeft.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnPanLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnPanLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnPanLeft.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnPanLeft.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // tBtnPanRight
            // 
            this.tBtnPanRight.Name = "tBtnPanRight";
            this.tBtnPanRight.Text = "Pan right";
            this.tBtnPanRight.ToolTipText = "Pan right";
            this.tBtnPanRight.Click += new System.EventHandler(this.Handle3DEvents_MouseClick);
            this.tBtnPanRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseDown);
            this.tBtnPanRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle3DEvents_MouseUp);
            this.tBtnPanRight.MouseEnter += new System.EventHandler(this.Handle3DEvents_MouseEnter);
            this.tBtnPanRight.MouseLeave += new System.EventHandler(this.Handle3DEvents_MouseLeave);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tBtnSelect,
            this.tBtnDraw,
            this.tBtnMove,
            this.tBtnZoom,
            this.tBtnPan,
            this.toolStripSeparator1,
            this.tBtnZoomExtents,
            this.tBtnClear,
            this.tBtnScale,
            this.toolStripSeparator2,
            this.btnUndo,
            this.bntRedo,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripDropDownButton2});
            this.toolStrip3.Location = new System.Drawing.Point(3, 28);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.ShowItemToolTips = false;
            this.toolStrip3.Size = new System.Drawing.Size(1178, 25);
            this.toolStrip3.TabIndex = 1;
            this.toolStrip3.Text = "Draw Toolbar";
            this.toolStrip3.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip3_ItemClicked);
            this.toolStrip3.MouseEnter += new System.EventHandler(this.toolStrip3_MouseEnter);
            this.toolStrip3.MouseLeave += new System.EventHandler(this.toolStrip3_MouseLeave);
            // 
            // tBtnSelect
            // 
            this.tBtnSelect.Name = "tBtnSelect";
            this.tBtnSelect.Text = "Select";
            this.tBtnSelect.ToolTipText = "Select mode: select the well, a node, a line or the reservoir";
            this.tBtnSelect.Click += new System.EventHandler(this.tBtnSelect_Click);
            this.tBtnSelect.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter_v2);
            // 
            // tBtnDraw
            // 
            this.tBtnDraw.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tBtnDraw.Checked = true;
            this.tBtnDraw.Name = "tBtnDraw";
            this.tBtnDraw.Text = "Draw";
            this.tBtnDraw.ToolTipText = "Draw mode: draw the reservoir outline and region lines";
            this.tBtnDraw.Click += new System.EventHandler(this.tBtnDraw_Click);
            this.tBtnDraw.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter_v2);
            // 
            // tBtnMove
            // 
            this.tBtnMove.Name = "tBtnMove";
            this.tBtnMove.Text = "Move";
            this.tBtnMove.ToolTipText = "Move mode: move the well, a node, a line or the reservoir";
            this.tBtnMove.Click += new System.EventHandler(this.tBtnMove_Click);
            this.tBtnMove.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter_v2);
            // 
            // tBtnZoom
            // 
            this.tBtnZoom.Name = "tBtnZoom";
            this.tBtnZoom.Text = "Zoom";
            this.tBtnZoom.ToolTipText = "Zoom mode: drag a window to zoom";
            this.tBtnZoom.Click += new System.EventHandler(this.tBtnZoom_Click);
            this.tBtnZoom.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter_v2);
            // 
            // tBtnPan
            // 
            this.tBtnPan.Name = "tBtnPan";
            this.tBtnPan.Text = "Pan";
            this.tBtnPan.ToolTipText = "Pan mode: drag to pan";
            this.tBtnPan.Click += new System.EventHandler(this.tBtnPan_Click);
            this.tBtnPan.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter_v2);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // tBtnZoomExtents
            // 
            this.tBtnZoomExtents.Name = "tBtnZoomExtents";
            this.tBtnZoomExtents.Text = "Zoom extents";
            this.tBtnZoomExtents.ToolTipText = "Zoom to the reservoir extents";
            this.tBtnZoomExtents.Click += new System.EventHandler(this.tBtnZoomExtents_Click);
            this.tBtnZoomExtents.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter_v2);
            // 
            // tBtnClear
            // 
            this.tBtnClear.Name = "tBtnClear";
            this.tBtnClear.Text = "Clear";
            this.tBtnClear.ToolTipText = "Clear the reservoir";
            this.tBtnClear.Click += new System.EventHandler(this.tBtnClear_Click);
            this.tBtnClear.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter_v2);
            // 
            // tBtnScale
            // 
            this.tBtnScale.Name = "tBtnScale";
            this.tBtnScale.Text = "Scale";
            this.tBtnScale.ToolTipText = "Rescale the model";
            this.tBtnScale.Click += new System.EventHandler(this.tBtnScale_Click);
            this.tBtnScale.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter_v2);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // btnUndo
            // 
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Text = "Undo";
            this.btnUndo.ToolTipText = "Undo (Ctrl+Z)";
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            this.btnUndo.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter_v2);
            // 
            // bntRedo
            // 
            this.bntRedo.Name = "bntRedo";
            this.bntRedo.Text = "Redo";
            this.bntRedo.ToolTipText = "Redo (Ctrl+Y)";
            this.bntRedo.Click += new System.EventHandler(this.bntRedo_Click);
            this.bntRedo.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter_v2);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Text = "toolStripButton2";
            this.toolStripButton2.ToolTipText = "";
            this.toolStripButton2.Visible = false;
            this.toolStripButton2.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter_v2);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Text = "toolStripButton3";
            this.toolStripButton3.ToolTipText = "";
            this.toolStripButton3.Visible = false;
            this.toolStripButton3.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter_v2);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Text = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Visible = false;
            this.toolStripDropDownButton2.MouseEnter += new System.EventHandler(this.Handle2DToolStripDropDownButton_MouseEnter);
            // 
            // ResBackPanel
            // 
            this.ResBackPanel.Controls.Add(this.ReservoirPanel);
            this.ResBackPanel.Controls.Add(this.lblZoomX);
            this.ResBackPanel.Controls.Add(this.label1);
            this.ResBackPanel.Controls.Add(this.tbrZoomX);
            this.ResBackPanel.Controls.Add(this.label21);
            this.ResBackPanel.Controls.Add(this.lblZoomY);
            this.ResBackPanel.Controls.Add(this.lblPlusY);
            this.ResBackPanel.Controls.Add(this.tbrZoomY);
            this.ResBackPanel.Controls.Add(this.lblMinusY);
            this.ResBackPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.ResBackPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ResBackPanel.Location = new System.Drawing.Point(3, 56);
            this.ResBackPanel.Name = "ResBackPanel";
            this.ResBackPanel.Size = new System.Drawing.Size(900, 660);
            this.ResBackPanel.TabIndex = 2;
            this.ResBackPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.ResBackPanel_Paint);
            this.ResBackPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ResBackPanel_MouseDown);
            // 
            // ReservoirPanel
            // 
            this.ReservoirPanel.BackColor = System.Drawing.Color.White;
            this.ReservoirPanel.ContextMenuStrip = this.objContextMenu;
            this.ReservoirPanel.Location = new System.Drawing.Point(3, 3);
            this.ReservoirPanel.Name = "ReservoirPanel";
            this.ReservoirPanel.Size = new System.Drawing.Size(803, 581);
            this.ReservoirPanel.TabIndex = 0;
            this.ReservoirPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.ReservoirPanel_Scroll);
            this.ReservoirPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.ReservoirPanel_Paint);
            this.ReservoirPanel.Enter += new System.EventHandler(this.ReservoirPanel_Enter);
            this.ReservoirPanel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ReservoirPanel_MouseDoubleClick);
            this.ReservoirPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ReservoirPanel_MouseDown);
            this.ReservoirPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ReservoirPanel_MouseMove);
            this.ReservoirPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ReservoirPanel_MouseUp);
            this.ReservoirPanel.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.ReservoirPanel_MouseWheel);
            this.ReservoirPanel.Resize += new System.EventHandler(this.ReservoirPanel_Resize);
            this.ReservoirPanel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbCtlPanMesh_KeyDown);
            // 
            // lblZoomX
            // 
            this.lblZoomX.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.lblZoomX.AutoSize = true;
            this.lblZoomX.Location = new System.Drawing.Point(5, 608);
            this.lblZoomX.Name = "lblZoomX";
            this.lblZoomX.TabIndex = 1;
            this.lblZoomX.Text = "X scale";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(70, 608);
            this.label1.Name = "label1";
            this.label1.TabIndex = 2;
            this.label1.Text = "-";
            // 
            // tbrZoomX
            // 
            this.tbrZoomX.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.tbrZoomX.LargeChange = 2;
            this.tbrZoomX.Location = new System.Drawing.Point(85, 600);
            this.tbrZoomX.Maximum = 20;
            this.tbrZoomX.Name = "tbrZoomX";
            this.tbrZoomX.Size = new System.Drawing.Size(400, 45);
            this.tbrZoomX.TabIndex = 3;
            this.tbrZoomX.Value = 10;
            this.tbrZoomX.Scroll += new System.EventHandler(this.tbrZoomX_Scroll);
            this.tbrZoomX.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbrZoomX_MouseDown);
            this.tbrZoomX.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbrZoomX_MouseUp);
            this.ttpZoomX.SetToolTip(this.tbrZoomX, "X scale: drag left or right to zoom");
            // 
            // label21
            // 
            this.label21.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(490, 608);
            this.label21.Name = "label21";
            this.label21.TabIndex = 4;
            this.label21.Text = "+";
            // 
            // lblZoomY
            // 
            this.lblZoomY.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.lblZoomY.AutoSize = true;
            this.lblZoomY.Location = new System.Drawing.Point(825, 5);
            this.lblZoomY.Name = "lblZoomY";
            this.lblZoomY.TabIndex = 5;
            this.lblZoomY.Text = "Y scale";
            this.lblZoomY.Visible = false;
            // 
            // lblPlusY
            // 
            this.lblPlusY.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.lblPlusY.AutoSize = true;
            this.lblPlusY.Location = new System.Drawing.Point(840, 28);
            this.lblPlusY.Name = "lblPlusY";
            this.lblPlusY.TabIndex = 6;
            this.lblPlusY.Text = "+";
            this.lblPlusY.Visible = false;
            // 
            // tbrZoomY
            // 
            this.tbrZoomY.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.tbrZoomY.LargeChange = 2;
            this.tbrZoomY.Location = new System.Drawing.Point(830, 48);
            this.tbrZoomY.Maximum = 20;
            this.tbrZoomY.Name = "tbrZoomY";
            this.tbrZoomY.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbrZoomY.Size = new System.Drawing.Size(45, 400);
            this.tbrZoomY.TabIndex = 7;
            this.tbrZoomY.Value = 10;
            this.tbrZoomY.Visible = false;
            this.tbrZoomY.Scroll += new System.EventHandler(this.tbrZoomY_Scroll);
            this.tbrZoomY.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbrZoomY_MouseDown);
            this.tbrZoomY.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbrZoomY_MouseUp);
            this.ttpZoomX.SetToolTip(this.tbrZoomY, "Y scale: drag up or down to zoom");
            // 
            // lblMinusY
            // 
            this.lblMinusY.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.lblMinusY.AutoSize = true;
            this.lblMinusY.Location = new System.Drawing.Point(840, 452);
            this.lblMinusY.Name = "lblMinusY";
            this.lblMinusY.TabIndex = 8;
            this.lblMinusY.Text = "-";
            this.lblMinusY.Visible = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tBtnTriangle,
            this.tBtnRectangle,
            this.tBtnPentagon,
            this.tBtnHexagon,
            this.tBtnOctagon,
            this.toolStripDropDownButton1,
            this.tBtnImportTemplate,
            this.tBtnImportImage,
            this.tBtnRadialRegion,
            this.tBtnNodeLayerConfig,
            this.tBtnPrint,
            this.toolStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ShowItemToolTips = false;
            this.toolStrip1.Size = new System.Drawing.Size(1178, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "2D Toolbar";
            this.toolStrip1.MouseEnter += new System.EventHandler(this.toolStrip1_MouseEnter);
            this.toolStrip1.MouseLeave += new System.EventHandler(this.toolStrip1_MouseLeave);
            // 
            // tBtnTriangle
            // 
            this.tBtnTriangle.Name = "tBtnTriangle";
            this.tBtnTriangle.Text = "Triangle";
            this.tBtnTriangle.ToolTipText = "Triangle reservoir";
            this.tBtnTriangle.Click += new System.EventHandler(this.StandardShapeButtonEvent);
            this.tBtnTriangle.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter);
            // 
            // tBtnRectangle
            // 
            this.tBtnRectangle.Name = "tBtnRectangle";
            this.tBtnRectangle.Text = "Rectangle";
            this.tBtnRectangle.ToolTipText = "Rectangle reservoir";
            this.tBtnRectangle.Click += new System.EventHandler(this.StandardShapeButtonEvent);
            this.tBtnRectangle.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter);
            // 
            // tBtnPentagon
            // 
            this.tBtnPentagon.Name = "tBtnPentagon";
            this.tBtnPentagon.Text = "Pentagon";
            this.tBtnPentagon.ToolTipText = "Pentagon reservoir";
            this.tBtnPentagon.Click += new System.EventHandler(this.StandardShapeButtonEvent);
            this.tBtnPentagon.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter);
            // 
            // tBtnHexagon
            // 
            this.tBtnHexagon.Name = "tBtnHexagon";
            this.tBtnHexagon.Text = "Hexagon";
            this.tBtnHexagon.ToolTipText = "Hexagon reservoir";
            this.tBtnHexagon.Click += new System.EventHandler(this.StandardShapeButtonEvent);
            this.tBtnHexagon.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter);
            // 
            // tBtnOctagon
            // 
            this.tBtnOctagon.Name = "tBtnOctagon";
            this.tBtnOctagon.Text = "Octagon";
            this.tBtnOctagon.ToolTipText = "Octagon reservoir";
            this.tBtnOctagon.Click += new System.EventHandler(this.StandardShapeButtonEvent);
            this.tBtnOctagon.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Text = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Visible = false;
            this.toolStripDropDownButton1.MouseEnter += new System.EventHandler(this.Handle2DToolStripDropDownButton_MouseEnter);
            // 
            // tBtnImportTemplate
            // 
            this.tBtnImportTemplate.Name = "tBtnImportTemplate";
            this.tBtnImportTemplate.Text = "Import template";
            this.tBtnImportTemplate.ToolTipText = "Import a reservoir template";
            this.tBtnImportTemplate.Click += new System.EventHandler(this.tBtnImportTemplate_Click);
            this.tBtnImportTemplate.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter);
            // 
            // tBtnImportImage
            // 
            this.tBtnImportImage.Name = "tBtnImportImage";
            this.tBtnImportImage.Text = "Import image";
            this.tBtnImportImage.ToolTipText = "Import a map image";
            this.tBtnImportImage.Click += new System.EventHandler(this.tBtnImportImage_Click);
            this.tBtnImportImage.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter);
            // 
            // tBtnRadialRegion
            // 
            this.tBtnRadialRegion.Name = "tBtnRadialRegion";
            this.tBtnRadialRegion.Text = "Radial region";
            this.tBtnRadialRegion.ToolTipText = "Radial composite regions around the well";
            this.tBtnRadialRegion.Click += new System.EventHandler(this.tBtnRadialRegion_Click);
            this.tBtnRadialRegion.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter);
            // 
            // tBtnNodeLayerConfig
            // 
            this.tBtnNodeLayerConfig.Name = "tBtnNodeLayerConfig";
            this.tBtnNodeLayerConfig.Text = "Nodes and layers";
            this.tBtnNodeLayerConfig.ToolTipText = "Node, layer and thickness table";
            this.tBtnNodeLayerConfig.Click += new System.EventHandler(this.tBtnNodeLayerConfig_Click);
            this.tBtnNodeLayerConfig.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter);
            // 
            // tBtnPrint
            // 
            this.tBtnPrint.Name = "tBtnPrint";
            this.tBtnPrint.Text = "Print";
            this.tBtnPrint.ToolTipText = "Print the reservoir view";
            this.tBtnPrint.Click += new System.EventHandler(this.tBtnPrint_Click);
            this.tBtnPrint.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStripButton1.ToolTipText = "";
            this.toolStripButton1.Visible = false;
            this.toolStripButton1.MouseEnter += new System.EventHandler(this.Handle2DEvents_MouseEnter);
            // 
            // btn3D
            // 
            this.btn3D.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.btn3D.Location = new System.Drawing.Point(915, 60);
            this.btn3D.Name = "btn3D";
            this.btn3D.Size = new System.Drawing.Size(75, 30);
            this.btn3D.TabIndex = 4;
            this.btn3D.Text = "3D";
            this.btn3D.UseVisualStyleBackColor = true;
            this.btn3D.Click += new System.EventHandler(this.btn3D_Click);
            // 
            // label23
            // 
            this.label23.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.label23.Location = new System.Drawing.Point(1000, 66);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(90, 22);
            this.label23.TabIndex = 5;
            this.label23.Text = "View layer";
            // 
            // numLayerView
            // 
            this.numLayerView.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.numLayerView.Location = new System.Drawing.Point(1095, 63);
            this.numLayerView.Maximum = new decimal(new int[] {1, 0, 0, 0});
            this.numLayerView.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.numLayerView.Name = "numLayerView";
            this.numLayerView.Size = new System.Drawing.Size(70, 25);
            this.numLayerView.TabIndex = 6;
            this.numLayerView.Value = new decimal(new int[] {1, 0, 0, 0});
            this.numLayerView.ValueChanged += new System.EventHandler(this.numLayerView_ValueChanged);
            // 
            // ckbLockScales
            // 
            this.ckbLockScales.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.ckbLockScales.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbLockScales.Checked = true;
            this.ckbLockScales.Location = new System.Drawing.Point(915, 100);
            this.ckbLockScales.Name = "ckbLockScales";
            this.ckbLockScales.Size = new System.Drawing.Size(250, 26);
            this.ckbLockScales.TabIndex = 7;
            this.ckbLockScales.Text = "Lock X and Y scales";
            this.ckbLockScales.UseVisualStyleBackColor = true;
            this.ckbLockScales.CheckedChanged += new System.EventHandler(this.ckbLockScales_CheckedChanged);
            // 
            // chkSnap
            // 
            this.chkSnap.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.chkSnap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSnap.Checked = true;
            this.chkSnap.Location = new System.Drawing.Point(915, 130);
            this.chkSnap.Name = "chkSnap";
            this.chkSnap.Size = new System.Drawing.Size(120, 26);
            this.chkSnap.TabIndex = 8;
            this.chkSnap.Text = "Snap to grid";
            this.chkSnap.UseVisualStyleBackColor = true;
            this.chkSnap.CheckedChanged += new System.EventHandler(this.chkSnap_CheckedChanged);
            // 
            // txtSnapGridSpacing
            // 
            this.txtSnapGridSpacing.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.txtSnapGridSpacing.Location = new System.Drawing.Point(1040, 130);
            this.txtSnapGridSpacing.Name = "txtSnapGridSpacing";
            this.txtSnapGridSpacing.Size = new System.Drawing.Size(80, 25);
            this.txtSnapGridSpacing.TabIndex = 9;
            this.txtSnapGridSpacing.TextChanged += new System.EventHandler(this.txtSnapGridSpacing_TextChanged);
            // 
            // label22
            // 
            this.label22.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.label22.Location = new System.Drawing.Point(1125, 133);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(55, 22);
            this.label22.TabIndex = 10;
            this.label22.Text = "ft";
            // 
            // label53
            // 
            this.label53.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.label53.Location = new System.Drawing.Point(915, 168);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(250, 22);
            this.label53.TabIndex = 11;
            this.label53.Text = "Cursor position";
            // 
            // lblEast
            // 
            this.lblEast.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.lblEast.Location = new System.Drawing.Point(915, 197);
            this.lblEast.Name = "lblEast";
            this.lblEast.Size = new System.Drawing.Size(90, 22);
            this.lblEast.TabIndex = 12;
            this.lblEast.Text = "East (X)";
            // 
            // lblNorth
            // 
            this.lblNorth.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.lblNorth.Location = new System.Drawing.Point(915, 227);
            this.lblNorth.Name = "lblNorth";
            this.lblNorth.Size = new System.Drawing.Size(90, 22);
            this.lblNorth.TabIndex = 13;
            this.lblNorth.Text = "North (Y)";
            // 
            // MouseXYPanel
            // 
            this.MouseXYPanel.Controls.Add(this.txtX);
            this.MouseXYPanel.Controls.Add(this.txtY);
            this.MouseXYPanel.Controls.Add(this.lblXYCurrentCoordinate);
            this.MouseXYPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.MouseXYPanel.Location = new System.Drawing.Point(1010, 190);
            this.MouseXYPanel.Name = "MouseXYPanel";
            this.MouseXYPanel.Size = new System.Drawing.Size(170, 62);
            this.MouseXYPanel.TabIndex = 14;
            // 
            // txtX
            // 
            this.txtX.Location = new System.Drawing.Point(0, 2);
            this.txtX.Name = "txtX";
            this.txtX.ReadOnly = true;
            this.txtX.Size = new System.Drawing.Size(110, 25);
            this.txtX.TabIndex = 0;
            // 
            // txtY
            // 
            this.txtY.Location = new System.Drawing.Point(0, 32);
            this.txtY.Name = "txtY";
            this.txtY.ReadOnly = true;
            this.txtY.Size = new System.Drawing.Size(110, 25);
            this.txtY.TabIndex = 1;
            // 
            // lblXYCurrentCoordinate
            // 
            this.lblXYCurrentCoordinate.AutoSize = true;
            this.lblXYCurrentCoordinate.Location = new System.Drawing.Point(115, 20);
            this.lblXYCurrentCoordinate.Name = "lblXYCurrentCoordinate";
            this.lblXYCurrentCoordinate.TabIndex = 2;
            this.lblXYCurrentCoordinate.Text = "ft";
            // 
            // lblHints
            // 
            this.lblHints.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.lblHints.Location = new System.Drawing.Point(915, 265);
            this.lblHints.Name = "lblHints";
            this.lblHints.Size = new System.Drawing.Size(265, 90);
            this.lblHints.TabIndex = 15;
            this.lblHints.Text = "Mode: Draw";
            // 
            // gbWellGeometry
            // 
            this.gbWellGeometry.Controls.Add(this.lbWellGeoXCoordinate);
            this.gbWellGeometry.Controls.Add(this.txtXCoordinate);
            this.gbWellGeometry.Controls.Add(this.lblXCoordinate);
            this.gbWellGeometry.Controls.Add(this.lbWellGeoYCoord);
            this.gbWellGeometry.Controls.Add(this.txtYCoordinate);
            this.gbWellGeometry.Controls.Add(this.lblYCoordinate);
            this.gbWellGeometry.Controls.Add(this.label4);
            this.gbWellGeometry.Controls.Add(this.txtZCoordinate);
            this.gbWellGeometry.Controls.Add(this.lblZCoordinate);
            this.gbWellGeometry.Controls.Add(this.label5);
            this.gbWellGeometry.Controls.Add(this.txtMDTopOfReservoir);
            this.gbWellGeometry.Controls.Add(this.lblMDTopOfReservoir);
            this.gbWellGeometry.Controls.Add(this.label6);
            this.gbWellGeometry.Controls.Add(this.txtDeviationFromVertical);
            this.gbWellGeometry.Controls.Add(this.lblDeviationFromVertical);
            this.gbWellGeometry.Controls.Add(this.label7);
            this.gbWellGeometry.Controls.Add(this.txtDipFromHorizontal);
            this.gbWellGeometry.Controls.Add(this.lblDipFromHorizontal);
            this.gbWellGeometry.Controls.Add(this.label8);
            this.gbWellGeometry.Controls.Add(this.txtAzimunthCWNorth);
            this.gbWellGeometry.Controls.Add(this.lblAzimunthCWNorth);
            this.gbWellGeometry.Controls.Add(this.label9);
            this.gbWellGeometry.Controls.Add(this.txtWellBoreRadius);
            this.gbWellGeometry.Controls.Add(this.lblWellBoreRadius);
            this.gbWellGeometry.Location = new System.Drawing.Point(10, 10);
            this.gbWellGeometry.Name = "gbWellGeometry";
            this.gbWellGeometry.Size = new System.Drawing.Size(560, 300);
            this.gbWellGeometry.TabIndex = 0;
            this.gbWellGeometry.Text = "Well geometry";
            // 
            // lbWellGeoXCoordinate
            // 
            this.lbWellGeoXCoordinate.AutoSize = true;
            this.lbWellGeoXCoordinate.Location = new System.Drawing.Point(12, 33);
            this.lbWellGeoXCoordinate.Name = "lbWellGeoXCoordinate";
            this.lbWellGeoXCoordinate.TabIndex = 0;
            this.lbWellGeoXCoordinate.Text = "X coordinate";
            // 
            // txtXCoordinate
            // 
            this.txtXCoordinate.Location = new System.Drawing.Point(280, 30);
            this.txtXCoordinate.Name = "txtXCoordinate";
            this.txtXCoordinate.Size = new System.Drawing.Size(150, 25);
            this.txtXCoordinate.TabIndex = 1;
            this.txtXCoordinate.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblXCoordinate
            // 
            this.lblXCoordinate.AutoSize = true;
            this.lblXCoordinate.Location = new System.Drawing.Point(440, 33);
            this.lblXCoordinate.Name = "lblXCoordinate";
            this.lblXCoordinate.TabIndex = 2;
            this.lblXCoordinate.Text = "ft";
            // 
            // lbWellGeoYCoord
            // 
            this.lbWellGeoYCoord.AutoSize = true;
            this.lbWellGeoYCoord.Location = new System.Drawing.Point(12, 66);
            this.lbWellGeoYCoord.Name = "lbWellGeoYCoord";
            this.lbWellGeoYCoord.TabIndex = 3;
            this.lbWellGeoYCoord.Text = "Y coordinate";
            // 
            // txtYCoordinate
            // 
            this.txtYCoordinate.Location = new System.Drawing.Point(280, 63);
            this.txtYCoordinate.Name = "txtYCoordinate";
            this.txtYCoordinate.Size = new System.Drawing.Size(150, 25);
            this.txtYCoordinate.TabIndex = 4;
            this.txtYCoordinate.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblYCoordinate
            // 
            this.lblYCoordinate.AutoSize = true;
            this.lblYCoordinate.Location = new System.Drawing.Point(440, 66);
            this.lblYCoordinate.Name = "lblYCoordinate";
            this.lblYCoordinate.TabIndex = 5;
            this.lblYCoordinate.Text = "ft";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 99);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Z coordinate";
            // 
            // txtZCoordinate
            // 
            this.txtZCoordinate.Enabled = false;
            this.txtZCoordinate.Location = new System.Drawing.Point(280, 96);
            this.txtZCoordinate.Name = "txtZCoordinate";
            this.txtZCoordinate.Size = new System.Drawing.Size(150, 25);
            this.txtZCoordinate.TabIndex = 7;
            this.txtZCoordinate.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblZCoordinate
            // 
            this.lblZCoordinate.AutoSize = true;
            this.lblZCoordinate.Location = new System.Drawing.Point(440, 99);
            this.lblZCoordinate.Name = "lblZCoordinate";
            this.lblZCoordinate.TabIndex = 8;
            this.lblZCoordinate.Text = "ft";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 132);
            this.label5.Name = "label5";
            this.label5.TabIndex = 9;
            this.label5.Text = "MD to top of reservoir";
            // 
            // txtMDTopOfReservoir
            // 
            this.txtMDTopOfReservoir.Location = new System.Drawing.Point(280, 129);
            this.txtMDTopOfReservoir.Name = "txtMDTopOfReservoir";
            this.txtMDTopOfReservoir.Size = new System.Drawing.Size(150, 25);
            this.txtMDTopOfReservoir.TabIndex = 10;
            this.txtMDTopOfReservoir.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblMDTopOfReservoir
            // 
            this.lblMDTopOfReservoir.AutoSize = true;
            this.lblMDTopOfReservoir.Location = new System.Drawing.Point(440, 132);
            this.lblMDTopOfReservoir.Name = "lblMDTopOfReservoir";
            this.lblMDTopOfReservoir.TabIndex = 11;
            this.lblMDTopOfReservoir.Text = "ft";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 165);
            this.label6.Name = "label6";
            this.label6.TabIndex = 12;
            this.label6.Text = "Deviation from vertical";
            // 
            // txtDeviationFromVertical
            // 
            this.txtDeviationFromVertical.Location = new System.Drawing.Point(280, 162);
            this.txtDeviationFromVertical.Name = "txtDeviationFromVertical";
            this.txtDeviationFromVertical.Size = new System.Drawing.Size(150, 25);
            this.txtDeviationFromVertical.TabIndex = 13;
            this.txtDeviationFromVertical.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblDeviationFromVertical
            // 
            this.lblDeviationFromVertical.AutoSize = true;
            this.lblDeviationFromVertical.Location = new System.Drawing.Point(440, 165);
            this.lblDeviationFromVertical.Name = "lblDeviationFromVertical";
            this.lblDeviationFromVertical.TabIndex = 14;
            this.lblDeviationFromVertical.Text = "deg";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 198);
            this.label7.Name = "label7";
            this.label7.TabIndex = 15;
            this.label7.Text = "Dip from horizontal";
            // 
            // txtDipFromHorizontal
            // 
            this.txtDipFromHorizontal.Location = new System.Drawing.Point(280, 195);
            this.txtDipFromHorizontal.Name = "txtDipFromHorizontal";
            this.txtDipFromHorizontal.Size = new System.Drawing.Size(150, 25);
            this.txtDipFromHorizontal.TabIndex = 16;
            this.txtDipFromHorizontal.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblDipFromHorizontal
            // 
            this.lblDipFromHorizontal.AutoSize = true;
            this.lblDipFromHorizontal.Location = new System.Drawing.Point(440, 198);
            this.lblDipFromHorizontal.Name = "lblDipFromHorizontal";
            this.lblDipFromHorizontal.TabIndex = 17;
            this.lblDipFromHorizontal.Text = "deg";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 231);
            this.label8.Name = "label8";
            this.label8.TabIndex = 18;
            this.label8.Text = "Azimuth (clockwise from North)";
            // 
            // txtAzimunthCWNorth
            // 
            this.txtAzimunthCWNorth.Location = new System.Drawing.Point(280, 228);
            this.txtAzimunthCWNorth.Name = "txtAzimunthCWNorth";
            this.txtAzimunthCWNorth.Size = new System.Drawing.Size(150, 25);
            this.txtAzimunthCWNorth.TabIndex = 19;
            this.txtAzimunthCWNorth.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblAzimunthCWNorth
            // 
            this.lblAzimunthCWNorth.AutoSize = true;
            this.lblAzimunthCWNorth.Location = new System.Drawing.Point(440, 231);
            this.lblAzimunthCWNorth.Name = "lblAzimunthCWNorth";
            this.lblAzimunthCWNorth.TabIndex = 20;
            this.lblAzimunthCWNorth.Text = "deg";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 264);
            this.label9.Name = "label9";
            this.label9.TabIndex = 21;
            this.label9.Text = "Wellbore radius";
            // 
            // txtWellBoreRadius
            // 
            this.txtWellBoreRadius.Location = new System.Drawing.Point(280, 261);
            this.txtWellBoreRadius.Name = "txtWellBoreRadius";
            this.txtWellBoreRadius.Size = new System.Drawing.Size(150, 25);
            this.txtWellBoreRadius.TabIndex = 22;
            this.txtWellBoreRadius.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblWellBoreRadius
            // 
            this.lblWellBoreRadius.AutoSize = true;
            this.lblWellBoreRadius.Location = new System.Drawing.Point(440, 264);
            this.lblWellBoreRadius.Name = "lblWellBoreRadius";
            this.lblWellBoreRadius.TabIndex = 23;
            this.lblWellBoreRadius.Text = "ft";
            // 
            // gbOrientation
            // 
            this.gbOrientation.Controls.Add(this.label11);
            this.gbOrientation.Controls.Add(this.rbOrientationVertical);
            this.gbOrientation.Controls.Add(this.rbOrientationHorizontal);
            this.gbOrientation.Location = new System.Drawing.Point(590, 10);
            this.gbOrientation.Name = "gbOrientation";
            this.gbOrientation.Size = new System.Drawing.Size(300, 120);
            this.gbOrientation.TabIndex = 1;
            this.gbOrientation.Text = "Orientation";
            this.gbOrientation.Enter += new System.EventHandler(this.gbOrientation_Enter);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 28);
            this.label11.Name = "label11";
            this.label11.TabIndex = 0;
            this.label11.Text = "Well orientation";
            // 
            // rbOrientationVertical
            // 
            this.rbOrientationVertical.AutoSize = true;
            this.rbOrientationVertical.Checked = true;
            this.rbOrientationVertical.Location = new System.Drawing.Point(20, 55);
            this.rbOrientationVertical.Name = "rbOrientationVertical";
            this.rbOrientationVertical.TabIndex = 1;
            this.rbOrientationVertical.TabStop = true;
            this.rbOrientationVertical.Text = "Vertical";
            this.rbOrientationVertical.UseVisualStyleBackColor = true;
            this.rbOrientationVertical.CheckedChanged += new System.EventHandler(this.rbOrientationVertical_CheckedChanged);
            // 
            // rbOrientationHorizontal
            // 
            this.rbOrientationHorizontal.AutoSize = true;
            this.rbOrientationHorizontal.Location = new System.Drawing.Point(20, 85);
            this.rbOrientationHorizontal.Name = "rbOrientationHorizontal";
            this.rbOrientationHorizontal.TabIndex = 2;
            this.rbOrientationHorizontal.Text = "Horizontal";
            this.rbOrientationHorizontal.UseVisualStyleBackColor = true;
            // 
            // gbOpenInterval
            // 
            this.gbOpenInterval.Controls.Add(this.label10);
            this.gbOpenInterval.Controls.Add(this.numDropCompletion);
            this.gbOpenInterval.Controls.Add(this.lbStart);
            this.gbOpenInterval.Controls.Add(this.lbEnd);
            this.gbOpenInterval.Controls.Add(this.lbOpenInterVal1);
            this.gbOpenInterval.Controls.Add(this.txtStart1);
            this.gbOpenInterval.Controls.Add(this.txtEnd1);
            this.gbOpenInterval.Controls.Add(this.lblOpenIntervals1);
            this.gbOpenInterval.Controls.Add(this.lbOpenInterVal2);
            this.gbOpenInterval.Controls.Add(this.txtStart2);
            this.gbOpenInterval.Controls.Add(this.txtEnd2);
            this.gbOpenInterval.Controls.Add(this.lblOpenIntervals2);
            this.gbOpenInterval.Controls.Add(this.lbOpenInterVal3);
            this.gbOpenInterval.Controls.Add(this.txtStart3);
            this.gbOpenInterval.Controls.Add(this.txtEnd3);
            this.gbOpenInterval.Controls.Add(this.lblOpenIntervals3);
            this.gbOpenInterval.Controls.Add(this.lbOpenInterVal4);
            this.gbOpenInterval.Controls.Add(this.txtStart4);
            this.gbOpenInterval.Controls.Add(this.txtEnd4);
            this.gbOpenInterval.Controls.Add(this.lblOpenIntervals4);
            this.gbOpenInterval.Controls.Add(this.lbOpenInterVal5);
            this.gbOpenInterval.Controls.Add(this.txtStart5);
            this.gbOpenInterval.Controls.Add(this.txtEnd5);
            this.gbOpenInterval.Controls.Add(this.lblOpenIntervals5);
            this.gbOpenInterval.Controls.Add(this.lbOpenInterVal6);
            this.gbOpenInterval.Controls.Add(this.txtStart6);
            this.gbOpenInterval.Controls.Add(this.txtEnd6);
            this.gbOpenInterval.Controls.Add(this.lblOpenIntervals6);
            this.gbOpenInterval.Location = new System.Drawing.Point(10, 320);
            this.gbOpenInterval.Name = "gbOpenInterval";
            this.gbOpenInterval.Size = new System.Drawing.Size(560, 300);
            this.gbOpenInterval.TabIndex = 2;
            this.gbOpenInterval.Text = "Open intervals";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 31);
            this.label10.Name = "label10";
            this.label10.TabIndex = 0;
            this.label10.Text = "Number of open intervals";
            // 
            // numDropCompletion
            // 
            this.numDropCompletion.Location = new System.Drawing.Point(280, 28);
            this.numDropCompletion.Maximum = new decimal(new int[] {6, 0, 0, 0});
            this.numDropCompletion.Name = "numDropCompletion";
            this.numDropCompletion.Size = new System.Drawing.Size(70, 25);
            this.numDropCompletion.TabIndex = 1;
            this.numDropCompletion.ValueChanged += new System.EventHandler(this.numDropCompletion_ValueChanged);
            // 
            // lbStart
            // 
            this.lbStart.AutoSize = true;
            this.lbStart.Location = new System.Drawing.Point(130, 65);
            this.lbStart.Name = "lbStart";
            this.lbStart.TabIndex = 2;
            this.lbStart.Text = "Start";
            // 
            // lbEnd
            // 
            this.lbEnd.AutoSize = true;
            this.lbEnd.Location = new System.Drawing.Point(280, 65);
            this.lbEnd.Name = "lbEnd";
            this.lbEnd.TabIndex = 3;
            this.lbEnd.Text = "End";
            // 
            // lbOpenInterVal1
            // 
            this.lbOpenInterVal1.AutoSize = true;
            this.lbOpenInterVal1.Location = new System.Drawing.Point(12, 91);
            this.lbOpenInterVal1.Name = "lbOpenInterVal1";
            this.lbOpenInterVal1.TabIndex = 4;
            this.lbOpenInterVal1.Text = "Interval 1";
            // 
            // txtStart1
            // 
            this.txtStart1.Location = new System.Drawing.Point(130, 88);
            this.txtStart1.Name = "txtStart1";
            this.txtStart1.Size = new System.Drawing.Size(140, 25);
            this.txtStart1.TabIndex = 5;
            this.txtStart1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // txtEnd1
            // 
            this.txtEnd1.Location = new System.Drawing.Point(280, 88);
            this.txtEnd1.Name = "txtEnd1";
            this.txtEnd1.Size = new System.Drawing.Size(140, 25);
            this.txtEnd1.TabIndex = 6;
            this.txtEnd1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            this.txtEnd1.TextChanged += new System.EventHandler(this.txtEnd1_TextChanged);
            // 
            // lblOpenIntervals1
            // 
            this.lblOpenIntervals1.AutoSize = true;
            this.lblOpenIntervals1.Location = new System.Drawing.Point(430, 91);
            this.lblOpenIntervals1.Name = "lblOpenIntervals1";
            this.lblOpenIntervals1.TabIndex = 7;
            this.lblOpenIntervals1.Text = "ft";
            // 
            // lbOpenInterVal2
            // 
            this.lbOpenInterVal2.AutoSize = true;
            this.lbOpenInterVal2.Location = new System.Drawing.Point(12, 124);
            this.lbOpenInterVal2.Name = "lbOpenInterVal2";
            this.lbOpenInterVal2.TabIndex = 8;
            this.lbOpenInterVal2.Text = "Interval 2";
            // 
            // txtStart2
            // 
            this.txtStart2.Location = new System.Drawing.Point(130, 121);
            this.txtStart2.Name = "txtStart2";
            this.txtStart2.Size = new System.Drawing.Size(140, 25);
            this.txtStart2.TabIndex = 9;
            this.txtStart2.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // txtEnd2
            // 
            this.txtEnd2.Location = new System.Drawing.Point(280, 121);
            this.txtEnd2.Name = "txtEnd2";
            this.txtEnd2.Size = new System.Drawing.Size(140, 25);
            this.txtEnd2.TabIndex = 10;
            this.txtEnd2.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblOpenIntervals2
            // 
            this.lblOpenIntervals2.AutoSize = true;
            this.lblOpenIntervals2.Location = new System.Drawing.Point(430, 124);
            this.lblOpenIntervals2.Name = "lblOpenIntervals2";
            this.lblOpenIntervals2.TabIndex = 11;
            this.lblOpenIntervals2.Text = "ft";
            // 
            // lbOpenInterVal3
            // 
            this.lbOpenInterVal3.AutoSize = true;
            this.lbOpenInterVal3.Location = new System.Drawing.Point(12, 157);
            this.lbOpenInterVal3.Name = "lbOpenInterVal3";
            this.lbOpenInterVal3.TabIndex = 12;
            this.lbOpenInterVal3.Text = "Interval 3";
            // 
            // txtStart3
            // 
            this.txtStart3.Location = new System.Drawing.Point(130, 154);
            this.txtStart3.Name = "txtStart3";
            this.txtStart3.Size = new System.Drawing.Size(140, 25);
            this.txtStart3.TabIndex = 13;
            this.txtStart3.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // txtEnd3
            // 
            this.txtEnd3.Location = new System.Drawing.Point(280, 154);
            this.txtEnd3.Name = "txtEnd3";
            this.txtEnd3.Size = new System.Drawing.Size(140, 25);
            this.txtEnd3.TabIndex = 14;
            this.txtEnd3.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblOpenIntervals3
            // 
            this.lblOpenIntervals3.AutoSize = true;
            this.lblOpenIntervals3.Location = new System.Drawing.Point(430, 157);
            this.lblOpenIntervals3.Name = "lblOpenIntervals3";
            this.lblOpenIntervals3.TabIndex = 15;
            this.lblOpenIntervals3.Text = "ft";
            // 
            // lbOpenInterVal4
            // 
            this.lbOpenInterVal4.AutoSize = true;
            this.lbOpenInterVal4.Location = new System.Drawing.Point(12, 190);
            this.lbOpenInterVal4.Name = "lbOpenInterVal4";
            this.lbOpenInterVal4.TabIndex = 16;
            this.lbOpenInterVal4.Text = "Interval 4";
            // 
            // txtStart4
            // 
            this.txtStart4.Location = new System.Drawing.Point(130, 187);
            this.txtStart4.Name = "txtStart4";
            this.txtStart4.Size = new System.Drawing.Size(140, 25);
            this.txtStart4.TabIndex = 17;
            this.txtStart4.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // txtEnd4
            // 
            this.txtEnd4.Location = new System.Drawing.Point(280, 187);
            this.txtEnd4.Name = "txtEnd4";
            this.txtEnd4.Size = new System.Drawing.Size(140, 25);
            this.txtEnd4.TabIndex = 18;
            this.txtEnd4.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblOpenIntervals4
            // 
            this.lblOpenIntervals4.AutoSize = true;
            this.lblOpenIntervals4.Location = new System.Drawing.Point(430, 190);
            this.lblOpenIntervals4.Name = "lblOpenIntervals4";
            this.lblOpenIntervals4.TabIndex = 19;
            this.lblOpenIntervals4.Text = "ft";
            // 
            // lbOpenInterVal5
            // 
            this.lbOpenInterVal5.AutoSize = true;
            this.lbOpenInterVal5.Location = new System.Drawing.Point(12, 223);
            this.lbOpenInterVal5.Name = "lbOpenInterVal5";
            this.lbOpenInterVal5.TabIndex = 20;
            this.lbOpenInterVal5.Text = "Interval 5";
            // 
            // txtStart5
            // 
            this.txtStart5.Location = new System.Drawing.Point(130, 220);
            this.txtStart5.Name = "txtStart5";
            this.txtStart5.Size = new System.Drawing.Size(140, 25);
            this.txtStart5.TabIndex = 21;
            this.txtStart5.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // txtEnd5
            // 
            this.txtEnd5.Location = new System.Drawing.Point(280, 220);
            this.txtEnd5.Name = "txtEnd5";
            this.txtEnd5.Size = new System.Drawing.Size(140, 25);
            this.txtEnd5.TabIndex = 22;
            this.txtEnd5.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblOpenIntervals5
            // 
            this.lblOpenIntervals5.AutoSize = true;
            this.lblOpenIntervals5.Location = new System.Drawing.Point(430, 223);
            this.lblOpenIntervals5.Name = "lblOpenIntervals5";
            this.lblOpenIntervals5.TabIndex = 23;
            this.lblOpenIntervals5.Text = "ft";
            // 
            // lbOpenInterVal6
            // 
            this.lbOpenInterVal6.AutoSize = true;
            this.lbOpenInterVal6.Location = new System.Drawing.Point(12, 256);
            this.lbOpenInterVal6.Name = "lbOpenInterVal6";
            this.lbOpenInterVal6.TabIndex = 24;
            this.lbOpenInterVal6.Text = "Interval 6";
            // 
            // txtStart6
            // 
            this.txtStart6.Location = new System.Drawing.Point(130, 253);
            this.txtStart6.Name = "txtStart6";
            this.txtStart6.Size = new System.Drawing.Size(140, 25);
            this.txtStart6.TabIndex = 25;
            this.txtStart6.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // txtEnd6
            // 
            this.txtEnd6.Location = new System.Drawing.Point(280, 253);
            this.txtEnd6.Name = "txtEnd6";
            this.txtEnd6.Size = new System.Drawing.Size(140, 25);
            this.txtEnd6.TabIndex = 26;
            this.txtEnd6.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblOpenIntervals6
            // 
            this.lblOpenIntervals6.AutoSize = true;
            this.lblOpenIntervals6.Location = new System.Drawing.Point(430, 256);
            this.lblOpenIntervals6.Name = "lblOpenIntervals6";
            this.lblOpenIntervals6.TabIndex = 27;
            this.lblOpenIntervals6.Text = "ft";
            // 
            // grpFluidType
            // 
            this.grpFluidType.Controls.Add(this.rdOil);
            this.grpFluidType.Controls.Add(this.rdGas);
            this.grpFluidType.Controls.Add(this.rdCondensate);
            this.grpFluidType.Location = new System.Drawing.Point(10, 10);
            this.grpFluidType.Name = "grpFluidType";
            this.grpFluidType.Size = new System.Drawing.Size(380, 62);
            this.grpFluidType.TabIndex = 0;
            this.grpFluidType.Text = "Fluid type";
            // 
            // rdOil
            // 
            this.rdOil.AutoSize = true;
            this.rdOil.Location = new System.Drawing.Point(15, 27);
            this.rdOil.Name = "rdOil";
            this.rdOil.TabIndex = 0;
            this.rdOil.Text = "Oil";
            this.rdOil.UseVisualStyleBackColor = true;
            this.rdOil.CheckedChanged += new System.EventHandler(this.rdOil_CheckedChanged);
            // 
            // rdGas
            // 
            this.rdGas.AutoSize = true;
            this.rdGas.Location = new System.Drawing.Point(125, 27);
            this.rdGas.Name = "rdGas";
            this.rdGas.TabIndex = 1;
            this.rdGas.Text = "Gas";
            this.rdGas.UseVisualStyleBackColor = true;
            this.rdGas.CheckedChanged += new System.EventHandler(this.rdGas_CheckedChanged);
            // 
            // rdCondensate
            // 
            this.rdCondensate.AutoSize = true;
            this.rdCondensate.Location = new System.Drawing.Point(235, 27);
            this.rdCondensate.Name = "rdCondensate";
            this.rdCondensate.TabIndex = 2;
            this.rdCondensate.Text = "Condensate";
            this.rdCondensate.UseVisualStyleBackColor = true;
            this.rdCondensate.CheckedChanged += new System.EventHandler(this.rdCondensate_CheckedChanged);
            // 
            // grbBoxSubLayerAndRegion
            // 
            this.grbBoxSubLayerAndRegion.Controls.Add(this.label3);
            this.grbBoxSubLayerAndRegion.Controls.Add(this.numLAYERSPIN);
            this.grbBoxSubLayerAndRegion.Controls.Add(this.label12);
            this.grbBoxSubLayerAndRegion.Controls.Add(this.numREGIONSPIN);
            this.grbBoxSubLayerAndRegion.Controls.Add(this.chkREGIONACTIVE);
            this.grbBoxSubLayerAndRegion.Controls.Add(this.btnCut);
            this.grbBoxSubLayerAndRegion.Controls.Add(this.btnPaste);
            this.grbBoxSubLayerAndRegion.Controls.Add(this.btnCopy);
            this.grbBoxSubLayerAndRegion.Controls.Add(this.btnPASTEALLRES);
            this.grbBoxSubLayerAndRegion.Location = new System.Drawing.Point(10, 80);
            this.grbBoxSubLayerAndRegion.Name = "grbBoxSubLayerAndRegion";
            this.grbBoxSubLayerAndRegion.Size = new System.Drawing.Size(380, 215);
            this.grbBoxSubLayerAndRegion.TabIndex = 1;
            this.grbBoxSubLayerAndRegion.Text = "Sub-layer and region";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 31);
            this.label3.Name = "label3";
            this.label3.TabIndex = 0;
            this.label3.Text = "Sub-layer";
            // 
            // numLAYERSPIN
            // 
            this.numLAYERSPIN.Location = new System.Drawing.Point(120, 28);
            this.numLAYERSPIN.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.numLAYERSPIN.Name = "numLAYERSPIN";
            this.numLAYERSPIN.Size = new System.Drawing.Size(70, 25);
            this.numLAYERSPIN.TabIndex = 1;
            this.numLAYERSPIN.Value = new decimal(new int[] {1, 0, 0, 0});
            this.numLAYERSPIN.ValueChanged += new System.EventHandler(this.numLAYERSPIN_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(15, 63);
            this.label12.Name = "label12";
            this.label12.TabIndex = 2;
            this.label12.Text = "Region";
            // 
            // numREGIONSPIN
            // 
            this.numREGIONSPIN.Location = new System.Drawing.Point(120, 60);
            this.numREGIONSPIN.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.numREGIONSPIN.Name = "numREGIONSPIN";
            this.numREGIONSPIN.Size = new System.Drawing.Size(70, 25);
            this.numREGIONSPIN.TabIndex = 3;
            this.numREGIONSPIN.Value = new decimal(new int[] {1, 0, 0, 0});
            this.numREGIONSPIN.ValueChanged += new System.EventHandler(this.numREGIONSPIN_ValueChanged);
            // 
            // chkREGIONACTIVE
            // 
            this.chkREGIONACTIVE.AutoSize = true;
            this.chkREGIONACTIVE.Location = new System.Drawing.Point(215, 30);
            this.chkREGIONACTIVE.Name = "chkREGIONACTIVE";
            this.chkREGIONACTIVE.TabIndex = 4;
            this.chkREGIONACTIVE.Text = "Region active";
            this.chkREGIONACTIVE.UseVisualStyleBackColor = true;
            this.chkREGIONACTIVE.CheckedChanged += new System.EventHandler(this.chkREGIONACTIVE_CheckedChanged);
            // 
            // btnCut
            // 
            this.btnCut.Location = new System.Drawing.Point(15, 100);
            this.btnCut.Name = "btnCut";
            this.btnCut.Size = new System.Drawing.Size(170, 30);
            this.btnCut.TabIndex = 5;
            this.btnCut.Text = "Copy";
            this.btnCut.UseVisualStyleBackColor = true;
            this.btnCut.Click += new System.EventHandler(this.btnCut_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.Location = new System.Drawing.Point(195, 100);
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new System.Drawing.Size(170, 30);
            this.btnPaste.TabIndex = 6;
            this.btnPaste.Text = "Paste";
            this.btnPaste.UseVisualStyleBackColor = true;
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(15, 137);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(350, 30);
            this.btnCopy.TabIndex = 7;
            this.btnCopy.Text = "Paste to all regions of this sub-layer";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnPASTEALLRES
            // 
            this.btnPASTEALLRES.Location = new System.Drawing.Point(15, 174);
            this.btnPASTEALLRES.Name = "btnPASTEALLRES";
            this.btnPASTEALLRES.Size = new System.Drawing.Size(350, 30);
            this.btnPASTEALLRES.TabIndex = 8;
            this.btnPASTEALLRES.Text = "Paste to all regions of all sub-layers";
            this.btnPASTEALLRES.UseVisualStyleBackColor = true;
            this.btnPASTEALLRES.Click += new System.EventHandler(this.btnPASTEALLRES_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btnPasteAllLayersInRegion);
            this.groupBox4.Controls.Add(this.btnCopyActivateToLayer);
            this.groupBox4.Controls.Add(this.btnCopyToAllSublayers);
            this.groupBox4.Location = new System.Drawing.Point(10, 305);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(380, 145);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.Text = "Sub-layers";
            // 
            // btnPasteAllLayersInRegion
            // 
            this.btnPasteAllLayersInRegion.Location = new System.Drawing.Point(15, 28);
            this.btnPasteAllLayersInRegion.Name = "btnPasteAllLayersInRegion";
            this.btnPasteAllLayersInRegion.Size = new System.Drawing.Size(350, 30);
            this.btnPasteAllLayersInRegion.TabIndex = 0;
            this.btnPasteAllLayersInRegion.Text = "Paste to this region of all sub-layers";
            this.btnPasteAllLayersInRegion.UseVisualStyleBackColor = true;
            this.btnPasteAllLayersInRegion.Click += new System.EventHandler(this.btnPasteAllLayersInRegion_Click);
            // 
            // btnCopyActivateToLayer
            // 
            this.btnCopyActivateToLayer.Location = new System.Drawing.Point(15, 65);
            this.btnCopyActivateToLayer.Name = "btnCopyActivateToLayer";
            this.btnCopyActivateToLayer.Size = new System.Drawing.Size(350, 30);
            this.btnCopyActivateToLayer.TabIndex = 1;
            this.btnCopyActivateToLayer.Text = "Apply region active to all regions";
            this.btnCopyActivateToLayer.UseVisualStyleBackColor = true;
            this.btnCopyActivateToLayer.Click += new System.EventHandler(this.btnCopyActivateToLayer_Click);
            // 
            // btnCopyToAllSublayers
            // 
            this.btnCopyToAllSublayers.Location = new System.Drawing.Point(15, 102);
            this.btnCopyToAllSublayers.Name = "btnCopyToAllSublayers";
            this.btnCopyToAllSublayers.Size = new System.Drawing.Size(350, 30);
            this.btnCopyToAllSublayers.TabIndex = 2;
            this.btnCopyToAllSublayers.Text = "Apply region active to all sub-layers";
            this.btnCopyToAllSublayers.UseVisualStyleBackColor = true;
            this.btnCopyToAllSublayers.Click += new System.EventHandler(this.btnCopyToAllSublayers_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.button10);
            this.groupBox5.Controls.Add(this.checkBox3);
            this.groupBox5.Controls.Add(this.button12);
            this.groupBox5.Controls.Add(this.button_Rel_Perm);
            this.groupBox5.Location = new System.Drawing.Point(10, 460);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(380, 175);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.Text = "PVT";
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(15, 28);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(350, 30);
            this.button10.TabIndex = 0;
            this.button10.Text = "Fluid properties...";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Enabled = false;
            this.checkBox3.Location = new System.Drawing.Point(15, 65);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.TabIndex = 1;
            this.checkBox3.Text = "Multiphase pseudo-pressures";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // button12
            // 
            this.button12.Enabled = false;
            this.button12.Location = new System.Drawing.Point(15, 95);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(350, 30);
            this.button12.TabIndex = 2;
            this.button12.Text = "Pseudo-pressures...";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // button_Rel_Perm
            // 
            this.button_Rel_Perm.Enabled = false;
            this.button_Rel_Perm.Location = new System.Drawing.Point(15, 132);
            this.button_Rel_Perm.Name = "button_Rel_Perm";
            this.button_Rel_Perm.Size = new System.Drawing.Size(350, 30);
            this.button_Rel_Perm.TabIndex = 3;
            this.button_Rel_Perm.Text = "Pseudo relative permeabilities...";
            this.button_Rel_Perm.UseVisualStyleBackColor = true;
            this.button_Rel_Perm.Click += new System.EventHandler(this.button_Rel_Perm_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.txtPOROSITYEDIT);
            this.groupBox1.Controls.Add(this.lblPOROSITYEDIT);
            this.groupBox1.Controls.Add(this.label27);
            this.groupBox1.Controls.Add(this.txtPRESSEDIT);
            this.groupBox1.Controls.Add(this.lblPRESSEDIT);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Controls.Add(this.txtTEMPEDIT);
            this.groupBox1.Controls.Add(this.lblTEMPEDIT);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.txtCOMPEDIT);
            this.groupBox1.Controls.Add(this.lblCOMPEDIT);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.txtFVFEDIT);
            this.groupBox1.Controls.Add(this.lblFVFEDIT);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.txtVISCOSITYEDIT);
            this.groupBox1.Controls.Add(this.lblVISCOSITYEDIT);
            this.groupBox1.Location = new System.Drawing.Point(410, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(500, 235);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.Text = "Rock and fluid";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(12, 31);
            this.label16.Name = "label16";
            this.label16.TabIndex = 0;
            this.label16.Text = "Porosity";
            // 
            // txtPOROSITYEDIT
            // 
            this.txtPOROSITYEDIT.Location = new System.Drawing.Point(230, 28);
            this.txtPOROSITYEDIT.Name = "txtPOROSITYEDIT";
            this.txtPOROSITYEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtPOROSITYEDIT.TabIndex = 1;
            this.txtPOROSITYEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblPOROSITYEDIT
            // 
            this.lblPOROSITYEDIT.AutoSize = true;
            this.lblPOROSITYEDIT.Location = new System.Drawing.Point(370, 31);
            this.lblPOROSITYEDIT.Name = "lblPOROSITYEDIT";
            this.lblPOROSITYEDIT.TabIndex = 2;
            this.lblPOROSITYEDIT.Text = "fraction";
            this.lblPOROSITYEDIT.Click += new System.EventHandler(this.lblPOROSITYEDIT_Click);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(12, 64);
            this.label27.Name = "label27";
            this.label27.TabIndex = 3;
            this.label27.Text = "Pressure";
            // 
            // txtPRESSEDIT
            // 
            this.txtPRESSEDIT.Location = new System.Drawing.Point(230, 61);
            this.txtPRESSEDIT.Name = "txtPRESSEDIT";
            this.txtPRESSEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtPRESSEDIT.TabIndex = 4;
            this.txtPRESSEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblPRESSEDIT
            // 
            this.lblPRESSEDIT.AutoSize = true;
            this.lblPRESSEDIT.Location = new System.Drawing.Point(370, 64);
            this.lblPRESSEDIT.Name = "lblPRESSEDIT";
            this.lblPRESSEDIT.TabIndex = 5;
            this.lblPRESSEDIT.Text = "psia";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(12, 97);
            this.label26.Name = "label26";
            this.label26.TabIndex = 6;
            this.label26.Text = "Temperature";
            // 
            // txtTEMPEDIT
            // 
            this.txtTEMPEDIT.Location = new System.Drawing.Point(230, 94);
            this.txtTEMPEDIT.Name = "txtTEMPEDIT";
            this.txtTEMPEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtTEMPEDIT.TabIndex = 7;
            this.txtTEMPEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblTEMPEDIT
            // 
            this.lblTEMPEDIT.AutoSize = true;
            this.lblTEMPEDIT.Location = new System.Drawing.Point(370, 97);
            this.lblTEMPEDIT.Name = "lblTEMPEDIT";
            this.lblTEMPEDIT.TabIndex = 8;
            this.lblTEMPEDIT.Text = "deg F";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(12, 130);
            this.label15.Name = "label15";
            this.label15.TabIndex = 9;
            this.label15.Text = "Total compressibility";
            // 
            // txtCOMPEDIT
            // 
            this.txtCOMPEDIT.Location = new System.Drawing.Point(230, 127);
            this.txtCOMPEDIT.Name = "txtCOMPEDIT";
            this.txtCOMPEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtCOMPEDIT.TabIndex = 10;
            this.txtCOMPEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblCOMPEDIT
            // 
            this.lblCOMPEDIT.AutoSize = true;
            this.lblCOMPEDIT.Location = new System.Drawing.Point(370, 130);
            this.lblCOMPEDIT.Name = "lblCOMPEDIT";
            this.lblCOMPEDIT.TabIndex = 11;
            this.lblCOMPEDIT.Text = "1/psi";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 163);
            this.label13.Name = "label13";
            this.label13.TabIndex = 12;
            this.label13.Text = "Formation volume factor";
            // 
            // txtFVFEDIT
            // 
            this.txtFVFEDIT.Location = new System.Drawing.Point(230, 160);
            this.txtFVFEDIT.Name = "txtFVFEDIT";
            this.txtFVFEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtFVFEDIT.TabIndex = 13;
            this.txtFVFEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblFVFEDIT
            // 
            this.lblFVFEDIT.AutoSize = true;
            this.lblFVFEDIT.Location = new System.Drawing.Point(370, 163);
            this.lblFVFEDIT.Name = "lblFVFEDIT";
            this.lblFVFEDIT.TabIndex = 14;
            this.lblFVFEDIT.Text = "RB/STB";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 196);
            this.label14.Name = "label14";
            this.label14.TabIndex = 15;
            this.label14.Text = "Viscosity";
            // 
            // txtVISCOSITYEDIT
            // 
            this.txtVISCOSITYEDIT.Location = new System.Drawing.Point(230, 193);
            this.txtVISCOSITYEDIT.Name = "txtVISCOSITYEDIT";
            this.txtVISCOSITYEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtVISCOSITYEDIT.TabIndex = 16;
            this.txtVISCOSITYEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblVISCOSITYEDIT
            // 
            this.lblVISCOSITYEDIT.AutoSize = true;
            this.lblVISCOSITYEDIT.Location = new System.Drawing.Point(370, 196);
            this.lblVISCOSITYEDIT.Name = "lblVISCOSITYEDIT";
            this.lblVISCOSITYEDIT.TabIndex = 17;
            this.lblVISCOSITYEDIT.Text = "cp";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.txtPERMXEDIT);
            this.groupBox2.Controls.Add(this.lblPERMXEDIT);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.txtPERMYEDIT);
            this.groupBox2.Controls.Add(this.lblPERMYEDIT);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.txtPERMZEDIT);
            this.groupBox2.Controls.Add(this.lblPERMZEDIT);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.txtPRINCXAXISEDIT);
            this.groupBox2.Controls.Add(this.lblPRINCXAXISEDIT);
            this.groupBox2.Controls.Add(this.chkVERTICALMESHREFINE);
            this.groupBox2.Location = new System.Drawing.Point(410, 255);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(500, 195);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.Text = "Permeability";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(12, 31);
            this.label17.Name = "label17";
            this.label17.TabIndex = 0;
            this.label17.Text = "Permeability X";
            // 
            // txtPERMXEDIT
            // 
            this.txtPERMXEDIT.Location = new System.Drawing.Point(230, 28);
            this.txtPERMXEDIT.Name = "txtPERMXEDIT";
            this.txtPERMXEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtPERMXEDIT.TabIndex = 1;
            this.txtPERMXEDIT.TextChanged += new System.EventHandler(this.txtPERMXEDIT_TextChanged);
            this.txtPERMXEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblPERMXEDIT
            // 
            this.lblPERMXEDIT.AutoSize = true;
            this.lblPERMXEDIT.Location = new System.Drawing.Point(370, 31);
            this.lblPERMXEDIT.Name = "lblPERMXEDIT";
            this.lblPERMXEDIT.TabIndex = 2;
            this.lblPERMXEDIT.Text = "md";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(12, 64);
            this.label18.Name = "label18";
            this.label18.TabIndex = 3;
            this.label18.Text = "Permeability Y";
            // 
            // txtPERMYEDIT
            // 
            this.txtPERMYEDIT.Location = new System.Drawing.Point(230, 61);
            this.txtPERMYEDIT.Name = "txtPERMYEDIT";
            this.txtPERMYEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtPERMYEDIT.TabIndex = 4;
            this.txtPERMYEDIT.TextChanged += new System.EventHandler(this.txtPERMYEDIT_TextChanged);
            this.txtPERMYEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblPERMYEDIT
            // 
            this.lblPERMYEDIT.AutoSize = true;
            this.lblPERMYEDIT.Location = new System.Drawing.Point(370, 64);
            this.lblPERMYEDIT.Name = "lblPERMYEDIT";
            this.lblPERMYEDIT.TabIndex = 5;
            this.lblPERMYEDIT.Text = "md";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(12, 97);
            this.label19.Name = "label19";
            this.label19.TabIndex = 6;
            this.label19.Text = "Permeability Z";
            // 
            // txtPERMZEDIT
            // 
            this.txtPERMZEDIT.Location = new System.Drawing.Point(230, 94);
            this.txtPERMZEDIT.Name = "txtPERMZEDIT";
            this.txtPERMZEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtPERMZEDIT.TabIndex = 7;
            this.txtPERMZEDIT.TextChanged += new System.EventHandler(this.txtPERMZEDIT_TextChanged);
            this.txtPERMZEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblPERMZEDIT
            // 
            this.lblPERMZEDIT.AutoSize = true;
            this.lblPERMZEDIT.Location = new System.Drawing.Point(370, 97);
            this.lblPERMZEDIT.Name = "lblPERMZEDIT";
            this.lblPERMZEDIT.TabIndex = 8;
            this.lblPERMZEDIT.Text = "md";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(12, 130);
            this.label20.Name = "label20";
            this.label20.TabIndex = 9;
            this.label20.Text = "Principal X axis direction";
            // 
            // txtPRINCXAXISEDIT
            // 
            this.txtPRINCXAXISEDIT.Location = new System.Drawing.Point(230, 127);
            this.txtPRINCXAXISEDIT.Name = "txtPRINCXAXISEDIT";
            this.txtPRINCXAXISEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtPRINCXAXISEDIT.TabIndex = 10;
            this.txtPRINCXAXISEDIT.TextChanged += new System.EventHandler(this.txtPRINCXAXISEDIT_TextChanged);
            this.txtPRINCXAXISEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblPRINCXAXISEDIT
            // 
            this.lblPRINCXAXISEDIT.AutoSize = true;
            this.lblPRINCXAXISEDIT.Location = new System.Drawing.Point(370, 130);
            this.lblPRINCXAXISEDIT.Name = "lblPRINCXAXISEDIT";
            this.lblPRINCXAXISEDIT.TabIndex = 11;
            this.lblPRINCXAXISEDIT.Text = "deg";
            // 
            // chkVERTICALMESHREFINE
            // 
            this.chkVERTICALMESHREFINE.AutoSize = true;
            this.chkVERTICALMESHREFINE.Location = new System.Drawing.Point(12, 161);
            this.chkVERTICALMESHREFINE.Name = "chkVERTICALMESHREFINE";
            this.chkVERTICALMESHREFINE.TabIndex = 12;
            this.chkVERTICALMESHREFINE.Text = "Vertical mesh refinement";
            this.chkVERTICALMESHREFINE.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label34);
            this.groupBox3.Controls.Add(this.txtMECHSKINEDIT);
            this.groupBox3.Controls.Add(this.lblMECHSKINEDIT);
            this.groupBox3.Controls.Add(this.label37);
            this.groupBox3.Controls.Add(this.txtDAMAGERADEDIT);
            this.groupBox3.Controls.Add(this.lblDAMAGERADEDIT);
            this.groupBox3.Controls.Add(this.label38);
            this.groupBox3.Controls.Add(this.txtDAMAGEKEDIT);
            this.groupBox3.Controls.Add(this.lblDAMAGEKEDIT);
            this.groupBox3.Controls.Add(this.label35);
            this.groupBox3.Controls.Add(this.txtDSKINEDIT);
            this.groupBox3.Controls.Add(this.lblDSKINEDIT);
            this.groupBox3.Location = new System.Drawing.Point(410, 460);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(500, 175);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.Text = "Well skin and damage";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(12, 31);
            this.label34.Name = "label34";
            this.label34.TabIndex = 0;
            this.label34.Text = "Mechanical skin";
            // 
            // txtMECHSKINEDIT
            // 
            this.txtMECHSKINEDIT.Location = new System.Drawing.Point(230, 28);
            this.txtMECHSKINEDIT.Name = "txtMECHSKINEDIT";
            this.txtMECHSKINEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtMECHSKINEDIT.TabIndex = 1;
            this.txtMECHSKINEDIT.TextChanged += new System.EventHandler(this.txtMECHSKINEDIT_TextChanged);
            this.txtMECHSKINEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblMECHSKINEDIT
            // 
            this.lblMECHSKINEDIT.AutoSize = true;
            this.lblMECHSKINEDIT.Location = new System.Drawing.Point(370, 31);
            this.lblMECHSKINEDIT.Name = "lblMECHSKINEDIT";
            this.lblMECHSKINEDIT.TabIndex = 2;
            this.lblMECHSKINEDIT.Text = "dimensionless";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(12, 64);
            this.label37.Name = "label37";
            this.label37.TabIndex = 3;
            this.label37.Text = "Damaged zone radius";
            // 
            // txtDAMAGERADEDIT
            // 
            this.txtDAMAGERADEDIT.Enabled = false;
            this.txtDAMAGERADEDIT.Location = new System.Drawing.Point(230, 61);
            this.txtDAMAGERADEDIT.Name = "txtDAMAGERADEDIT";
            this.txtDAMAGERADEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtDAMAGERADEDIT.TabIndex = 4;
            this.txtDAMAGERADEDIT.TextChanged += new System.EventHandler(this.txtDAMAGERADEDIT_TextChanged);
            this.txtDAMAGERADEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblDAMAGERADEDIT
            // 
            this.lblDAMAGERADEDIT.AutoSize = true;
            this.lblDAMAGERADEDIT.Location = new System.Drawing.Point(370, 64);
            this.lblDAMAGERADEDIT.Name = "lblDAMAGERADEDIT";
            this.lblDAMAGERADEDIT.TabIndex = 5;
            this.lblDAMAGERADEDIT.Text = "ft";
            this.lblDAMAGERADEDIT.Click += new System.EventHandler(this.lblDAMAGERADEDIT_Click);
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(12, 97);
            this.label38.Name = "label38";
            this.label38.TabIndex = 6;
            this.label38.Text = "Damaged zone permeability";
            // 
            // txtDAMAGEKEDIT
            // 
            this.txtDAMAGEKEDIT.Location = new System.Drawing.Point(230, 94);
            this.txtDAMAGEKEDIT.Name = "txtDAMAGEKEDIT";
            this.txtDAMAGEKEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtDAMAGEKEDIT.TabIndex = 7;
            this.txtDAMAGEKEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblDAMAGEKEDIT
            // 
            this.lblDAMAGEKEDIT.AutoSize = true;
            this.lblDAMAGEKEDIT.Location = new System.Drawing.Point(370, 97);
            this.lblDAMAGEKEDIT.Name = "lblDAMAGEKEDIT";
            this.lblDAMAGEKEDIT.TabIndex = 8;
            this.lblDAMAGEKEDIT.Text = "md";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(12, 130);
            this.label35.Name = "label35";
            this.label35.TabIndex = 9;
            this.label35.Text = "Rate dependent skin";
            // 
            // txtDSKINEDIT
            // 
            this.txtDSKINEDIT.Enabled = false;
            this.txtDSKINEDIT.Location = new System.Drawing.Point(230, 127);
            this.txtDSKINEDIT.Name = "txtDSKINEDIT";
            this.txtDSKINEDIT.Size = new System.Drawing.Size(130, 25);
            this.txtDSKINEDIT.TabIndex = 10;
            this.txtDSKINEDIT.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // lblDSKINEDIT
            // 
            this.lblDSKINEDIT.AutoSize = true;
            this.lblDSKINEDIT.Location = new System.Drawing.Point(370, 130);
            this.lblDSKINEDIT.Name = "lblDSKINEDIT";
            this.lblDSKINEDIT.TabIndex = 11;
            this.lblDSKINEDIT.Text = "1/(Mscf/d)";
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(410, 642);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(500, 40);
            this.label28.TabIndex = 7;
            this.label28.Text = "Skin and damage are shown for the region and sub-layer that hold the well.";
            // 
            // grpGbMode
            // 
            this.grpGbMode.Controls.Add(this.rbGbModeSingleRun);
            this.grpGbMode.Controls.Add(this.rbGbModeBatch);
            this.grpGbMode.Location = new System.Drawing.Point(10, 10);
            this.grpGbMode.Name = "grpGbMode";
            this.grpGbMode.Size = new System.Drawing.Size(380, 95);
            this.grpGbMode.TabIndex = 0;
            this.grpGbMode.Text = "Run mode";
            // 
            // rbGbModeSingleRun
            // 
            this.rbGbModeSingleRun.AutoSize = true;
            this.rbGbModeSingleRun.Checked = true;
            this.rbGbModeSingleRun.Location = new System.Drawing.Point(15, 28);
            this.rbGbModeSingleRun.Name = "rbGbModeSingleRun";
            this.rbGbModeSingleRun.TabIndex = 0;
            this.rbGbModeSingleRun.TabStop = true;
            this.rbGbModeSingleRun.Text = "Single run";
            this.rbGbModeSingleRun.UseVisualStyleBackColor = true;
            this.rbGbModeSingleRun.CheckedChanged += new System.EventHandler(this.rbGbModeSingleRun_CheckedChanged);
            // 
            // rbGbModeBatch
            // 
            this.rbGbModeBatch.AutoSize = true;
            this.rbGbModeBatch.Location = new System.Drawing.Point(15, 60);
            this.rbGbModeBatch.Name = "rbGbModeBatch";
            this.rbGbModeBatch.TabIndex = 1;
            this.rbGbModeBatch.Text = "Batch runs";
            this.rbGbModeBatch.UseVisualStyleBackColor = true;
            this.rbGbModeBatch.CheckedChanged += new System.EventHandler(this.rbGbModeBatch_CheckedChanged);
            // 
            // grpBatchControl
            // 
            this.grpBatchControl.Controls.Add(this.btnStartNewBatch);
            this.grpBatchControl.Controls.Add(this.btnExtendBatchSetup);
            this.grpBatchControl.Controls.Add(this.btnEndBatchSetup);
            this.grpBatchControl.Controls.Add(this.label2);
            this.grpBatchControl.Controls.Add(this.txtBatchName);
            this.grpBatchControl.Controls.Add(this.txtRunsInBatch);
            this.grpBatchControl.Location = new System.Drawing.Point(10, 115);
            this.grpBatchControl.Name = "grpBatchControl";
            this.grpBatchControl.Size = new System.Drawing.Size(380, 225);
            this.grpBatchControl.TabIndex = 1;
            this.grpBatchControl.Text = "Batch set-up";
            // 
            // btnStartNewBatch
            // 
            this.btnStartNewBatch.Enabled = false;
            this.btnStartNewBatch.Location = new System.Drawing.Point(15, 28);
            this.btnStartNewBatch.Name = "btnStartNewBatch";
            this.btnStartNewBatch.Size = new System.Drawing.Size(350, 30);
            this.btnStartNewBatch.TabIndex = 0;
            this.btnStartNewBatch.Text = "Start new batch";
            this.btnStartNewBatch.UseVisualStyleBackColor = true;
            this.btnStartNewBatch.Click += new System.EventHandler(this.btnStartNewBatch_Click);
            // 
            // btnExtendBatchSetup
            // 
            this.btnExtendBatchSetup.Enabled = false;
            this.btnExtendBatchSetup.Location = new System.Drawing.Point(15, 63);
            this.btnExtendBatchSetup.Name = "btnExtendBatchSetup";
            this.btnExtendBatchSetup.Size = new System.Drawing.Size(350, 30);
            this.btnExtendBatchSetup.TabIndex = 1;
            this.btnExtendBatchSetup.Text = "Extend batch set-up";
            this.btnExtendBatchSetup.UseVisualStyleBackColor = true;
            this.btnExtendBatchSetup.Click += new System.EventHandler(this.btnExtendBatchSetup_Click);
            // 
            // btnEndBatchSetup
            // 
            this.btnEndBatchSetup.Enabled = false;
            this.btnEndBatchSetup.Location = new System.Drawing.Point(15, 98);
            this.btnEndBatchSetup.Name = "btnEndBatchSetup";
            this.btnEndBatchSetup.Size = new System.Drawing.Size(350, 30);
            this.btnEndBatchSetup.TabIndex = 2;
            this.btnEndBatchSetup.Text = "End batch set-up";
            this.btnEndBatchSetup.UseVisualStyleBackColor = true;
            this.btnEndBatchSetup.Click += new System.EventHandler(this.btnEndBatchSetup_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 143);
            this.label2.Name = "label2";
            this.label2.TabIndex = 3;
            this.label2.Text = "Batch name";
            // 
            // txtBatchName
            // 
            this.txtBatchName.Enabled = false;
            this.txtBatchName.Location = new System.Drawing.Point(130, 140);
            this.txtBatchName.Name = "txtBatchName";
            this.txtBatchName.Size = new System.Drawing.Size(235, 25);
            this.txtBatchName.TabIndex = 4;
            this.txtBatchName.TextChanged += new System.EventHandler(this.txtBatchName_TextChanged);
            // 
            // txtRunsInBatch
            // 
            this.txtRunsInBatch.Location = new System.Drawing.Point(15, 180);
            this.txtRunsInBatch.Name = "txtRunsInBatch";
            this.txtRunsInBatch.ReadOnly = true;
            this.txtRunsInBatch.Size = new System.Drawing.Size(350, 25);
            this.txtRunsInBatch.TabIndex = 5;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.chkHidden);
            this.groupBox8.Controls.Add(this.checkBox1);
            this.groupBox8.Location = new System.Drawing.Point(410, 10);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(380, 95);
            this.groupBox8.TabIndex = 2;
            this.groupBox8.Text = "Simulation";
            // 
            // chkHidden
            // 
            this.chkHidden.AutoSize = true;
            this.chkHidden.Location = new System.Drawing.Point(15, 28);
            this.chkHidden.Name = "chkHidden";
            this.chkHidden.TabIndex = 0;
            this.chkHidden.Text = "Hidden mode";
            this.chkHidden.UseVisualStyleBackColor = true;
            this.chkHidden.CheckedChanged += new System.EventHandler(this.chkHidden_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(15, 60);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label24);
            this.groupBox7.Controls.Add(this.numREFLAYERSPIN);
            this.groupBox7.Controls.Add(this.btnDefRefLayer);
            this.groupBox7.Location = new System.Drawing.Point(410, 115);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(380, 75);
            this.groupBox7.TabIndex = 3;
            this.groupBox7.Text = "Reference layer";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(15, 33);
            this.label24.Name = "label24";
            this.label24.TabIndex = 0;
            this.label24.Text = "Reference layer";
            // 
            // numREFLAYERSPIN
            // 
            this.numREFLAYERSPIN.Location = new System.Drawing.Point(160, 30);
            this.numREFLAYERSPIN.Maximum = new decimal(new int[] {31, 0, 0, 0});
            this.numREFLAYERSPIN.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.numREFLAYERSPIN.Name = "numREFLAYERSPIN";
            this.numREFLAYERSPIN.Size = new System.Drawing.Size(70, 25);
            this.numREFLAYERSPIN.TabIndex = 1;
            this.numREFLAYERSPIN.Value = new decimal(new int[] {1, 0, 0, 0});
            this.numREFLAYERSPIN.ValueChanged += new System.EventHandler(this.numREFLAYERSPIN_ValueChanged);
            // 
            // btnDefRefLayer
            // 
            this.btnDefRefLayer.Location = new System.Drawing.Point(250, 28);
            this.btnDefRefLayer.Name = "btnDefRefLayer";
            this.btnDefRefLayer.Size = new System.Drawing.Size(115, 30);
            this.btnDefRefLayer.TabIndex = 2;
            this.btnDefRefLayer.Text = "Default";
            this.btnDefRefLayer.UseVisualStyleBackColor = true;
            this.btnDefRefLayer.Click += new System.EventHandler(this.btnDefRefLayer_Click);
            // 
            // tvModelCheck
            // 
            this.tvModelCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.tvModelCheck.Location = new System.Drawing.Point(10, 10);
            this.tvModelCheck.Name = "tvModelCheck";
            this.tvModelCheck.ShowNodeToolTips = true;
            this.tvModelCheck.Size = new System.Drawing.Size(560, 690);
            this.tvModelCheck.TabIndex = 0;
            this.tvModelCheck.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvModelCheck_NodeMouseClick);
            this.tvModelCheck.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvModelCheck_NodeMouseDoubleClick);
            this.tvModelCheck.Enter += new System.EventHandler(this.tvModelCheck_Enter);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.txtModelErrorInfo);
            this.groupBox6.Controls.Add(this.textBox1);
            this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox6.Location = new System.Drawing.Point(585, 10);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(590, 300);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.Text = "Details";
            // 
            // txtModelErrorInfo
            // 
            this.txtModelErrorInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.txtModelErrorInfo.Location = new System.Drawing.Point(10, 25);
            this.txtModelErrorInfo.Multiline = true;
            this.txtModelErrorInfo.Name = "txtModelErrorInfo";
            this.txtModelErrorInfo.ReadOnly = true;
            this.txtModelErrorInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtModelErrorInfo.Size = new System.Drawing.Size(570, 262);
            this.txtModelErrorInfo.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(10, 25);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 25);
            this.textBox1.TabIndex = 1;
            this.textBox1.Visible = false;
            // 
            // objContextMenu
            // 
            this.objContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sketchDisplayToolStripMenuItem,
            this.mapDisplayToolStripMenuItem,
            this.regionColoursToolStripMenuItem,
            this.drawingModeToolStripMenuItem,
            this.penColourToolStripMenuItem,
            this.graphScalesToolStripMenuItem,
            this.closeReservoirToolStripMenuItem,
            this.clearReservoirToolStripMenuItem,
            this.boundaryDialogToolStripMenuItem,
            this.removeRegionsToolStripMenuItem,
            this.internalNoFlowBoundariesToolStripMenuItem,
            this.saveTemplateFileToolStripMenuItem,
            this.toolStripMenuItem1,
            this.cancelToolStripMenuItem});
            this.objContextMenu.Name = "objContextMenu";
            this.objContextMenu.Size = new System.Drawing.Size(230, 290);
            this.objContextMenu.VisibleChanged += new System.EventHandler(this.objContextMenu_VisibleChanged);
            // 
            // sketchDisplayToolStripMenuItem
            // 
            this.sketchDisplayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.planToolStripMenuItem,
            this.solidElevationToolStripMenuItem,
            this.wireElevationToolStripMenuItem});
            this.sketchDisplayToolStripMenuItem.Name = "sketchDisplayToolStripMenuItem";
            this.sketchDisplayToolStripMenuItem.Text = "Sketch display";
            // 
            // planToolStripMenuItem
            // 
            this.planToolStripMenuItem.Name = "planToolStripMenuItem";
            this.planToolStripMenuItem.Text = "Plan";
            this.planToolStripMenuItem.Click += new System.EventHandler(this.planToolStripMenuItem_Click);
            // 
            // solidElevationToolStripMenuItem
            // 
            this.solidElevationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.transparentToolStripMenuItem,
            this.opaqueToolStripMenuItem});
            this.solidElevationToolStripMenuItem.Name = "solidElevationToolStripMenuItem";
            this.solidElevationToolStripMenuItem.Text = "Solid elevation";
            // 
            // transparentToolStripMenuItem
            // 
            this.transparentToolStripMenuItem.Name = "transparentToolStripMenuItem";
            this.transparentToolStripMenuItem.Text = "Transparent";
            this.transparentToolStripMenuItem.Click += new System.EventHandler(this.transparentToolStripMenuItem_Click);
            // 
            // opaqueToolStripMenuItem
            // 
            this.opaqueToolStripMenuItem.Name = "opaqueToolStripMenuItem";
            this.opaqueToolStripMenuItem.Text = "Opaque";
            this.opaqueToolStripMenuItem.Click += new System.EventHandler(this.opaqueToolStripMenuItem_Click);
            // 
            // wireElevationToolStripMenuItem
            // 
            this.wireElevationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hiddenLinesRemovedToolStripMenuItem,
            this.hIddenLinesShownToolStripMenuItem});
            this.wireElevationToolStripMenuItem.Name = "wireElevationToolStripMenuItem";
            this.wireElevationToolStripMenuItem.Text = "Wire elevation";
            // 
            // hiddenLinesRemovedToolStripMenuItem
            // 
            this.hiddenLinesRemovedToolStripMenuItem.Name = "hiddenLinesRemovedToolStripMenuItem";
            this.hiddenLinesRemovedToolStripMenuItem.Text = "Hidden lines removed";
            this.hiddenLinesRemovedToolStripMenuItem.Click += new System.EventHandler(this.hiddenLinesRemovedToolStripMenuItem_Click);
            // 
            // hIddenLinesShownToolStripMenuItem
            // 
            this.hIddenLinesShownToolStripMenuItem.Name = "hIddenLinesShownToolStripMenuItem";
            this.hIddenLinesShownToolStripMenuItem.Text = "Hidden lines shown";
            this.hIddenLinesShownToolStripMenuItem.Click += new System.EventHandler(this.hIddenLinesShownToolStripMenuItem_Click);
            // 
            // mapDisplayToolStripMenuItem
            // 
            this.mapDisplayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showToolStripMenuItem,
            this.noShowToolStripMenuItem});
            this.mapDisplayToolStripMenuItem.Name = "mapDisplayToolStripMenuItem";
            this.mapDisplayToolStripMenuItem.Text = "Map display";
            // 
            // showToolStripMenuItem
            // 
            this.showToolStripMenuItem.Name = "showToolStripMenuItem";
            this.showToolStripMenuItem.Text = "Show";
            this.showToolStripMenuItem.Click += new System.EventHandler(this.showToolStripMenuItem_Click);
            // 
            // noShowToolStripMenuItem
            // 
            this.noShowToolStripMenuItem.Name = "noShowToolStripMenuItem";
            this.noShowToolStripMenuItem.Text = "No show";
            this.noShowToolStripMenuItem.Click += new System.EventHandler(this.noShowToolStripMenuItem_Click);
            // 
            // regionColoursToolStripMenuItem
            // 
            this.regionColoursToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.offToolStripMenuItem,
            this.byRegionIndexToolStripMenuItem,
            this.byMaterialPropertiesToolStripMenuItem});
            this.regionColoursToolStripMenuItem.Name = "regionColoursToolStripMenuItem";
            this.regionColoursToolStripMenuItem.Text = "Region colours";
            // 
            // offToolStripMenuItem
            // 
            this.offToolStripMenuItem.Name = "offToolStripMenuItem";
            this.offToolStripMenuItem.Text = "Off";
            this.offToolStripMenuItem.Click += new System.EventHandler(this.offToolStripMenuItem_Click);
            // 
            // byRegionIndexToolStripMenuItem
            // 
            this.byRegionIndexToolStripMenuItem.Name = "byRegionIndexToolStripMenuItem";
            this.byRegionIndexToolStripMenuItem.Text = "By region index";
            this.byRegionIndexToolStripMenuItem.Click += new System.EventHandler(this.byRegionIndexToolStripMenuItem_Click);
            // 
            // byMaterialPropertiesToolStripMenuItem
            // 
            this.byMaterialPropertiesToolStripMenuItem.Name = "byMaterialPropertiesToolStripMenuItem";
            this.byMaterialPropertiesToolStripMenuItem.Text = "By material properties";
            this.byMaterialPropertiesToolStripMenuItem.Click += new System.EventHandler(this.byMaterialPropertiesToolStripMenuItem_Click);
            // 
            // drawingModeToolStripMenuItem
            // 
            this.drawingModeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.blendToolStripMenuItem,
            this.overwriteToolStripMenuItem});
            this.drawingModeToolStripMenuItem.Name = "drawingModeToolStripMenuItem";
            this.drawingModeToolStripMenuItem.Text = "Drawing mode";
            // 
            // blendToolStripMenuItem
            // 
            this.blendToolStripMenuItem.Name = "blendToolStripMenuItem";
            this.blendToolStripMenuItem.Text = "Blend";
            this.blendToolStripMenuItem.Click += new System.EventHandler(this.blendToolStripMenuItem_Click);
            // 
            // overwriteToolStripMenuItem
            // 
            this.overwriteToolStripMenuItem.Name = "overwriteToolStripMenuItem";
            this.overwriteToolStripMenuItem.Text = "Overwrite";
            this.overwriteToolStripMenuItem.Click += new System.EventHandler(this.overwriteToolStripMenuItem_Click);
            // 
            // penColourToolStripMenuItem
            // 
            this.penColourToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.whiteToolStripMenuItem,
            this.redToolStripMenuItem});
            this.penColourToolStripMenuItem.Name = "penColourToolStripMenuItem";
            this.penColourToolStripMenuItem.Text = "Pen colour";
            // 
            // whiteToolStripMenuItem
            // 
            this.whiteToolStripMenuItem.Name = "whiteToolStripMenuItem";
            this.whiteToolStripMenuItem.Text = "White";
            this.whiteToolStripMenuItem.Click += new System.EventHandler(this.whiteToolStripMenuItem_Click);
            // 
            // redToolStripMenuItem
            // 
            this.redToolStripMenuItem.Name = "redToolStripMenuItem";
            this.redToolStripMenuItem.Text = "Red";
            this.redToolStripMenuItem.Click += new System.EventHandler(this.redToolStripMenuItem_Click);
            // 
            // graphScalesToolStripMenuItem
            // 
            this.graphScalesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.autoToolStripMenuItem,
            manualToolStripMenuItem,
            unZoomToolStripMenuItem});
            this.graphScalesToolStripMenuItem.Name = "graphScalesToolStripMenuItem";
            this.graphScalesToolStripMenuItem.Text = "Graph scales";
            // 
            // autoToolStripMenuItem
            // 
            this.autoToolStripMenuItem.Name = "autoToolStripMenuItem";
            this.autoToolStripMenuItem.Text = "Auto";
            this.autoToolStripMenuItem.Click += new System.EventHandler(this.autoToolStripMenuItem_Click);
            // 
            // manualToolStripMenuItem
            // 
            manualToolStripMenuItem.Name = "manualToolStripMenuItem";
            manualToolStripMenuItem.Text = "Manual";
            manualToolStripMenuItem.Click += new System.EventHandler(this.manualToolStripMenuItem_Click);
            // 
            // unZoomToolStripMenuItem
            // 
            unZoomToolStripMenuItem.Name = "unZoomToolStripMenuItem";
            unZoomToolStripMenuItem.Text = "Unzoom";
            unZoomToolStripMenuItem.Click += new System.EventHandler(this.unZoomToolStripMenuItem_Click);
            // 
            // closeReservoirToolStripMenuItem
            // 
            this.closeReservoirToolStripMenuItem.Name = "closeReservoirToolStripMenuItem";
            this.closeReservoirToolStripMenuItem.Text = "Close reservoir";
            this.closeReservoirToolStripMenuItem.Click += new System.EventHandler(this.closeReservoirToolStripMenuItem_Click);
            // 
            // clearReservoirToolStripMenuItem
            // 
            this.clearReservoirToolStripMenuItem.Name = "clearReservoirToolStripMenuItem";
            this.clearReservoirToolStripMenuItem.Text = "Clear reservoir";
            this.clearReservoirToolStripMenuItem.Click += new System.EventHandler(this.clearReservoirToolStripMenuItem_Click);
            // 
            // boundaryDialogToolStripMenuItem
            // 
            this.boundaryDialogToolStripMenuItem.Name = "boundaryDialogToolStripMenuItem";
            this.boundaryDialogToolStripMenuItem.Text = "Boundary dialog...";
            this.boundaryDialogToolStripMenuItem.Click += new System.EventHandler(this.boundaryDialogToolStripMenuItem_Click);
            // 
            // removeRegionsToolStripMenuItem
            // 
            this.removeRegionsToolStripMenuItem.Name = "removeRegionsToolStripMenuItem";
            this.removeRegionsToolStripMenuItem.Text = "Remove regions...";
            this.removeRegionsToolStripMenuItem.Click += new System.EventHandler(this.removeRegionsToolStripMenuItem_Click);
            // 
            // internalNoFlowBoundariesToolStripMenuItem
            // 
            this.internalNoFlowBoundariesToolStripMenuItem.Name = "internalNoFlowBoundariesToolStripMenuItem";
            this.internalNoFlowBoundariesToolStripMenuItem.Text = "Internal no-flow boundaries...";
            this.internalNoFlowBoundariesToolStripMenuItem.Click += new System.EventHandler(this.internalNoFlowBoundariesToolStripMenuItem_Click);
            // 
            // saveTemplateFileToolStripMenuItem
            // 
            this.saveTemplateFileToolStripMenuItem.Name = "saveTemplateFileToolStripMenuItem";
            this.saveTemplateFileToolStripMenuItem.Text = "Save template file...";
            this.saveTemplateFileToolStripMenuItem.Click += new System.EventHandler(this.saveTemplateFileToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hideKeyToolStripMenuItem,
            this.showKeyToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "Region key";
            // 
            // hideKeyToolStripMenuItem
            // 
            this.hideKeyToolStripMenuItem.Name = "hideKeyToolStripMenuItem";
            this.hideKeyToolStripMenuItem.Text = "Hide";
            this.hideKeyToolStripMenuItem.Click += new System.EventHandler(this.hideToolStripMenuItem_Click);
            // 
            // showKeyToolStripMenuItem
            // 
            this.showKeyToolStripMenuItem.Name = "showKeyToolStripMenuItem";
            this.showKeyToolStripMenuItem.Text = "Show";
            this.showKeyToolStripMenuItem.Click += new System.EventHandler(this.showToolStripMenuItem1_Click);
            // 
            // cancelToolStripMenuItem
            // 
            this.cancelToolStripMenuItem.Name = "cancelToolStripMenuItem";
            this.cancelToolStripMenuItem.Text = "Cancel";
            this.cancelToolStripMenuItem.Click += new System.EventHandler(this.cancelToolStripMenuItem_Click);
            // 
            // objPrintDocument
            // 
            this.objPrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintPage);
            // 
            // CFrmMain
            // 
            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnSavePanFile);
            this.Controls.Add(this.tbCtlPanMesh);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(900, 600);
            this.Name = "CFrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PanMesh";
            this.Load += new System.EventHandler(this.CFrmMain_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CFrmMain_KeyUp);
            this.Resize += new System.EventHandler(this.CFrmMain_Resize);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CFrmMain_FormClosing);
            this.objContextMenu.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numREFLAYERSPIN)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.grpBatchControl.ResumeLayout(false);
            this.grpBatchControl.PerformLayout();
            this.grpGbMode.ResumeLayout(false);
            this.grpGbMode.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numREGIONSPIN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLAYERSPIN)).EndInit();
            this.grbBoxSubLayerAndRegion.ResumeLayout(false);
            this.grbBoxSubLayerAndRegion.PerformLayout();
            this.grpFluidType.ResumeLayout(false);
            this.grpFluidType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDropCompletion)).EndInit();
            this.gbOpenInterval.ResumeLayout(false);
            this.gbOpenInterval.PerformLayout();
            this.gbOrientation.ResumeLayout(false);
            this.gbOrientation.PerformLayout();
            this.gbWellGeometry.ResumeLayout(false);
            this.gbWellGeometry.PerformLayout();
            this.MouseXYPanel.ResumeLayout(false);
            this.MouseXYPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLayerView)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbrZoomY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbrZoomX)).EndInit();
            this.ReservoirPanel.ResumeLayout(false);
            this.ResBackPanel.ResumeLayout(false);
            this.ResBackPanel.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tabModelCheck.ResumeLayout(false);
            this.tabRunMode.ResumeLayout(false);
            this.tabMaterialProperties.ResumeLayout(false);
            this.tabMaterialProperties.PerformLayout();
            this.tabWellConfiguration.ResumeLayout(false);
            this.tabReservoirGeometry.ResumeLayout(false);
            this.tabReservoirGeometry.PerformLayout();
            this.tbCtlPanMesh.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
