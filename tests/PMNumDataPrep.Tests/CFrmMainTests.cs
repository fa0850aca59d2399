/*
 * Drives CFrmMain the way a host does, through its buttons, tabs, panel mouse events and public
 * calls, then checks the static model objects and the files written to a temporary page folder.
 * The constructor fills host PVT data, registry data and the page path, then builds and shows one
 * module through NewModule. NewModule clears the static RTData, PMData and objC2DCalculation and
 * resets a static batch counter, so each module starts empty. Get reads private fields by
 * reflection, and Mouse calls the panel's protected On… methods. Rectangle and Model build the
 * shapes most tests start from, and some tests call other tests as their set-up.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PanSysData;
using PMNumDataPrep;
using Xunit;

namespace PMNumDataPrep.Tests
{
    // The jobs of the main window, run from its controls on CFrmMain as the host launcher
    // (stubs/PanSystem/Program.cs) creates it.
    public class CFrmMainTests : IDisposable
    {
        /// <summary>
        /// The window under test; FreshModuleReplaysAndChecksTheSavedModel swaps it for a new one,
        /// so Dispose always releases whichever module is current.
        /// </summary>
        CFrmMain frmMain;
        /// <summary>
        /// Host data whose layer-0 PVT and porosity are read back by the pseudo-pressure and replay
        /// tests.
        /// </summary>
        CPanSysGlobalData objPanSys;
        /// <summary>
        /// Unique per test run and ending in a separator, so file names are appended directly, as
        /// in szPageFolder + "panmesh.set".
        /// </summary>
        string szPageFolder;

        public unsafe CFrmMainTests()
        {
            PanSystem.UnitTitles.Install();
            szPageFolder = Path.Combine(Path.GetTempPath(), "CFrmMainTests" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(szPageFolder);

            // Gas FVF 0.0035 is the value PseudoPressuresTakeHostPVT expects to find in region 0;
            // porosity 0.2 is what replay must overwrite with 0.18.
            objPanSys = new CPanSysGlobalData();
            objPanSys.Reservoir.lpLayers[0].OilPVT.fOilFVF = 1.2;
            objPanSys.Reservoir.lpLayers[0].OilPVT.fOilViscosity = 1.0;
            objPanSys.Reservoir.lpLayers[0].OilPVT.fSystemCompress = 1.0e-5;
            objPanSys.Reservoir.lpLayers[0].GasPVT.fGasFVF = 0.0035;
            objPanSys.Reservoir.lpLayers[0].GasPVT.fGasViscosity = 0.02;
            objPanSys.Reservoir.lpLayers[0].GasPVT.fSystemCompress = 2.0e-4;
            objPanSys.Reservoir.lpLayers[0].RockProp.fAvPorosity = 0.2;
            CFrmMain.SetPanSysGlobalData(objPanSys);
            CFrmMain.SetPMRegData(new PMRegistryData { szKeyLocation = "SOFTWARE\\EPS", szIniFile = "PanSystem 3.5", szConf = "Config", szName = "RunTimeFolder" });
            // data.set, dataN.set and panmesh.set are written here; the batch test lists this
            // folder and expects nothing else in it.
            CFrmMain.m_strPagePath = szPageFolder;

            // Showing the form and pumping messages lets the panel get its size and handle before
            // screen coordinates are computed from it.
            frmMain = NewModule(new PANMESHVariables { bDoingPanMesh = true, dSimTime = 100 });
            frmMain.Show();
            Application.DoEvents();
        }

        // A fresh module, as the host creates it (its data objects are static) and hands over its flags
        unsafe CFrmMain NewModule(PANMESHVariables PMVars)
        {
            // The module's data objects are static, so they are cleared here; otherwise the model
            // of an earlier test would carry into this one.
            CFrmMain.RTData = null;
            CFrmMain.PMData = null;
            CFrmMain.objC2DCalculation = null;
            // The private static batch counter is reset by reflection; without this, the batch
            // test would not start at run 1 or write data1.set.
            typeof(CFrmMain).Assembly.GetType("PMNumDataPrep.Module1").GetField("iSavedBatchNum", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
            // One active layer, 100 ft thick with a 0.354 ft wellbore, matching the values Model
            // types into the well tab.
            CFrmMain frm = new CFrmMain(new RESERVOIR_COPY1 { iNoOfLayers = 1, iNoOfWells = 1, bLayerActive = true, fRadialPerm = 100, fAbsPerm = 10,
                fAvPorosity = 0.2, fLayerPressure = 5000, fLayerTemperature = 200, fLayerThickness = 100, fWellboreRadius = 0.354,
                fFVF = 1.2, fViscosity = 1.0, fSystemCompress = 1.0e-5, fInitZFactor = 1.0 });
            // Copies the handed-over flags into the module; in the fresh-module test these are the
            // flags captured from an earlier OK.
            CopyStructures.InitialiseFromPMVars(&PMVars);
            return frm;
        }

        public void Dispose()
        {
            frmMain.Dispose();
            Directory.Delete(szPageFolder, true);
        }

        T Get<T>(string szName)
        {
            // Instance fields of any visibility; a misspelt name makes GetField return null, and
            // the call then throws NullReferenceException.
            return (T)typeof(CFrmMain).GetField(szName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(frmMain);
        }

        /// <summary>
        /// Read through each time, so after NewModule they give the new module's objects.
        /// </summary>
        static PMResData PMData { get { return CFrmMain.PMData; } }
        static C2DCalculation Calc { get { return CFrmMain.objC2DCalculation; } }

        // Raises a mouse event of the drawing panel as Windows does
        void Mouse(string szEvent, int iX, int iY, MouseButtons Button = MouseButtons.Left, int iClicks = 1)
        {
            // Invokes the protected OnMouseDown, OnMouseMove and similar methods, so the handlers
            // attached to the panel run. The wheel delta passed is always 0.
            typeof(Control).GetMethod("On" + szEvent, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Get<Panel>("ReservoirPanel"), new object[] { new MouseEventArgs(Button, iClicks, iX, iY, 0) });
        }

        /// <summary>
        /// From (100,100) to (300,100) the events are down (100,100), move (200,100), move
        /// (300,100), up (300,100); the midpoint uses integer division.
        /// </summary>
        void Drag(Point ptFrom, Point ptTo)
        {
            Mouse("MouseDown", ptFrom.X, ptFrom.Y);
            Mouse("MouseMove", (ptFrom.X + ptTo.X) / 2, (ptFrom.Y + ptTo.Y) / 2);
            Mouse("MouseMove", ptTo.X, ptTo.Y);
            Mouse("MouseUp", ptTo.X, ptTo.Y);
        }

        /// <summary>
        /// Uses the current scale and offsets, so it must be called again after any zoom, pan or
        /// node move.
        /// </summary>
        Point NodeOnScreen(int iNode)
        {
            int iX = 0, iY = 0;
            Calc.Trans2Screen(PMData.ResGeometry.Area[iNode].x, PMData.ResGeometry.Area[iNode].y, ref iX, ref iY);
            return new Point(iX, iY);
        }

        void Rectangle()
        {
            Get<ToolStripButton>("tBtnRectangle").PerformClick();
            Assert.True(PMData.ResGeometry.bDrawn);
        }

        // A rectangle 100 ft thick (three reference nodes) with a vertical well open over 50 ft, entered on the well tab
        void Model()
        {
            Rectangle();
            // Three reference nodes are needed for CalculatePlanes to get thicknesses; with only
            // two it has none.
            for (int i = 0; i < 3; i++)
            {
                PMData.ResGeometry.Area[i].selected = true;
                PMData.ResGeometry.Area[i].thickness[0] = 100;
            }
            Calc.CalculatePlanes(1);
            // The well values take effect when the tab is left, which is why the last step goes
            // back to tab 0.
            TabControl tbCtl = Get<TabControl>("tbCtlPanMesh");
            tbCtl.SelectedIndex = 1;
            // One completion, open to 50 ft.
            Get<NumericUpDown>("numDropCompletion").Value = 1;
            Get<TextBox>("txtEnd1").Text = "50";
            Get<TextBox>("txtWellBoreRadius").Text = "0.354";
            tbCtl.SelectedIndex = 0;
        }

        [Fact]
        public void DrawnOutlineClosesIntoReservoir()
        {
            // The first drag makes nodes 0 and 1, the second adds node 2 from node 1, and the
            // third, dropped on node 0, closes the outline with three nodes.
            Drag(new Point(100, 100), new Point(300, 100));
            Drag(NodeOnScreen(1), new Point(200, 250));
            Drag(NodeOnScreen(2), NodeOnScreen(0));
            Assert.True(PMData.ResGeometry.bDrawn);
            Assert.Equal(3, PMData.ResGeometry.iNumNodes);
        }

        [Fact]
        public void BackspaceOnTheDrawingRemovesTheLastNode()
        {
            Drag(new Point(100, 100), new Point(300, 100));
            Drag(NodeOnScreen(1), new Point(200, 250));
            // The key goes to the panel's protected OnKeyDown, so this drops node 2 and leaves two
            // nodes.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Get<Panel>("ReservoirPanel"), new object[] { new KeyEventArgs(Keys.Back) });
            Assert.Equal(2, PMData.ResGeometry.iNumNodes);
        }

        [Fact]
        public void StandardShapeButtonDrawsRectangle()
        {
            Rectangle();
            Assert.Equal(4, PMData.ResGeometry.iNumNodes);
        }

        [Fact]
        public void LineDrawnAcrossReservoirSplitsIt()
        {
            Rectangle();
            // The line runs from the middle of edge 0–1 to the middle of edge 2–3, so it crosses
            // the whole rectangle and leaves two regions.
            Point pt0 = NodeOnScreen(0), pt1 = NodeOnScreen(1), pt2 = NodeOnScreen(2), pt3 = NodeOnScreen(3);
            Drag(new Point((pt0.X + pt1.X) / 2, (pt0.Y + pt1.Y) / 2), new Point((pt2.X + pt3.X) / 2, (pt2.Y + pt3.Y) / 2));
            Assert.Equal(2, PMData.ReservoirAreal.iNumRegions);
        }

        [Fact]
        public void DraggedNodeMovesByMouseOffset()
        {
            Rectangle();
            // Move mode: the drag shifts node 0 by 40 pixels to the left.
            Get<ToolStripButton>("tBtnMove").PerformClick();
            double dX0 = PMData.ResGeometry.Area[0].x, dY0 = PMData.ResGeometry.Area[0].y, dX1 = PMData.ResGeometry.Area[1].x;
            Point pt = NodeOnScreen(0);
            Drag(pt, new Point(pt.X - 40, pt.Y));
            // The drop may snap to the grid, so x is allowed one snap spacing either side of dX0
            // minus 40 pixels converted to model length; y and node 1 must not change.
            Assert.InRange(PMData.ResGeometry.Area[0].x, dX0 - Calc.DLength2WLengthX(40) - Calc.dSnapGridSpacing, dX0 - Calc.DLength2WLengthX(40) + Calc.dSnapGridSpacing);
            Assert.Equal(dY0, PMData.ResGeometry.Area[0].y, 6);
            Assert.Equal(dX1, PMData.ResGeometry.Area[1].x, 6);

            // Undo must put node 0 back where it was.
            Get<ToolStripButton>("btnUndo").PerformClick();
            Assert.Equal(dX0, PMData.ResGeometry.Area[0].x, 6);
        }

        [Fact]
        public void DoubleClickOnRegionOpensItsMaterials()
        {
            Rectangle();
            Get<ToolStripButton>("tBtnSelect").PerformClick();
            Point pt0 = NodeOnScreen(0), pt2 = NodeOnScreen(2);
            // A point a quarter of the way from node 0 to node 2 lies inside the rectangle's only
            // region; the double click sends the user to the materials tab, index 2.
            Mouse("MouseDoubleClick", (3 * pt0.X + pt2.X) / 4, (3 * pt0.Y + pt2.Y) / 4, MouseButtons.Left, 2);
            Assert.Equal(2, Get<TabControl>("tbCtlPanMesh").SelectedIndex);
            // The spinner counts regions from 1, while iCurrentRegion counts from 0.
            Assert.Equal(CFrmMain.RTData.iCurrentRegion + 1, Get<NumericUpDown>("numREGIONSPIN").Value);
        }

        [Fact]
        public void RightClickInSelectModeTogglesRegionUnderMouse()
        {
            Rectangle();
            Get<ToolStripButton>("tBtnSelect").PerformClick();
            Point pt0 = NodeOnScreen(0), pt2 = NodeOnScreen(2);
            // A left press in the corner comes first; then a right press at the centre switches
            // region 0 off.
            Mouse("MouseDown", 0, 0);
            Mouse("MouseDown", (pt0.X + pt2.X) / 2, (pt0.Y + pt2.Y) / 2, MouseButtons.Right);
            Assert.False(PMData.MaterialProperties.Regional[0, 0].bActive);
        }

        [Fact]
        public void MouseWheelZooms()
        {
            double dScale = Calc.CurrentScaleX;
            Mouse("MouseWheel", 10, 10, MouseButtons.None);
            Assert.NotEqual(dScale, Calc.CurrentScaleX);
        }

        [Fact]
        public void WellTabShowsAndKeepsWellValues()
        {
            Rectangle();
            // Tab 1 shows the well's x position as dialog text, and it must read back to three
            // decimals.
            TabControl tbCtl = Get<TabControl>("tbCtlPanMesh");
            tbCtl.SelectedIndex = 1;
            Assert.Equal(PMData.WellConfig.dXPosition, CUnitConversion.fGetDialogValue(Get<TextBox>("txtXCoordinate"), 5), 3);
            Get<TextBox>("txtWellBoreRadius").Text = "0.5";
            tbCtl.SelectedIndex = 0;
            Assert.Equal(0.5, PMData.WellConfig.dWellBoreRadius, 6);
        }

        [Fact]
        public void MaterialTabKeepsValuesOfItsRegion()
        {
            Rectangle();
            TabControl tbCtl = Get<TabControl>("tbCtlPanMesh");
            tbCtl.SelectedIndex = 2;
            // The FVF is set directly; switching to gas must refresh the text field in the third
            // FVF unit and set iFluidType to 1.
            PMData.MaterialProperties.Regional[0, 0].dFVF = 0.004;
            Get<RadioButton>("rdGas").Checked = true;
            Assert.Equal(0.004, CUnitConversion.fGetDialogValue(Get<TextBox>("txtFVFEDIT"), CUnitConversion.THIRD_FVF_UNIT), 6);
            Get<TextBox>("txtPOROSITYEDIT").Text = "0.15";
            tbCtl.SelectedIndex = 0;
            Assert.Equal(0.15, PMData.MaterialProperties.Regional[0, 0].dPorosity, 6);
            Assert.Equal(1, CFrmMain.RTData.iFluidType);
        }

        [Fact]
        public void CopiedMaterialsPasteIntoAnotherRegion()
        {
            // Reuses the split test to get two regions.
            LineDrawnAcrossReservoirSplitsIt();
            Get<TabControl>("tbCtlPanMesh").SelectedIndex = 2;
            Get<TextBox>("txtPOROSITYEDIT").Text = "0.12";
            // btnCut takes region 1's materials; after the spinner moves to 2 (index 1), paste
            // must carry porosity 0.12 over.
            Get<Button>("btnCut").PerformClick();
            Get<NumericUpDown>("numREGIONSPIN").Value = 2;
            Get<Button>("btnPaste").PerformClick();
            Assert.Equal(0.12, PMData.MaterialProperties.Regional[0, 1].dPorosity, 6);
        }

        [Fact]
        public void PseudoPressuresTakeHostPVT()
        {
            Rectangle();
            Get<TabControl>("tbCtlPanMesh").SelectedIndex = 2;
            // Condensate with checkBox3 and button12 must take the host's gas FVF 0.0035 into
            // region 0.
            Get<RadioButton>("rdCondensate").Checked = true;
            Get<CheckBox>("checkBox3").Checked = true;
            Get<Button>("button12").PerformClick();
            Assert.Equal(0.0035, PMData.MaterialProperties.Regional[0, 0].dFVF, 6);
        }

        [Fact]
        public void DefaultReferenceLayerIsShown()
        {
            Model();
            Get<Button>("btnDefRefLayer").PerformClick();
            Assert.Equal(Calc.GetReferenceLayer(), (int)Get<NumericUpDown>("numREFLAYERSPIN").Value);
            Assert.False(Calc.bReferenceLayerSetByUser);
        }

        [Fact]
        public void ModelCheckTabListsTheChecks()
        {
            // Tab 4 builds the check tree with three groups, and the first group shows image index
            // 1.
            Get<TabControl>("tbCtlPanMesh").SelectedIndex = 4;
            Assert.Equal(3, Get<TreeView>("tvModelCheck").Nodes.Count);
            Assert.Equal(1, Get<TreeView>("tvModelCheck").Nodes[0].ImageIndex);
        }

        // A region of fewer than three nodes (as a read model may hold) gets no convexity entry; the next region still gets its own
        [Fact]
        public void ConvexityCheckListsRegionsAfterOneOfTooFewNodes()
        {
            LineDrawnAcrossReservoirSplitsIt();
            // Region 0 is cut to two nodes; the convexity branch, the second child of the first
            // group, must hold only one entry, naming region 2.
            PMData.ReservoirAreal.Regions[0].iNumNodes = 2;
            Get<TabControl>("tbCtlPanMesh").SelectedIndex = 4;
            TreeNode tnConvexity = Get<TreeView>("tvModelCheck").Nodes[0].Nodes[1];
            Assert.Equal(string.Format(CFrmMain.RTData.resManager.GetString("ST_REGION_NUM"), 2), ((TreeNode)Assert.Single(tnConvexity.Nodes)).Text);
        }

        // Gas FVF (ft3/scf) and viscosity are checked against the gas unit titles, not the oil ones (here oil FVF must exceed 0.5 RB/STB)
        [Fact]
        public void GasMaterialsAreCheckedInGasUnits()
        {
            // With a 0.5 lower bound on the oil FVF unit, 0.0035 would fail if gas values were
            // checked as oil.
            CUnitConversion.GetTitleData(CUnitConversion.FOURTH_FVF_UNIT).dLower = 0.5;
            Model();
            TabControl tbCtl = Get<TabControl>("tbCtlPanMesh");
            tbCtl.SelectedIndex = 2;
            Get<RadioButton>("rdGas").Checked = true;
            Get<TextBox>("txtFVFEDIT").Text = "0.0035";
            Get<TextBox>("txtVISCOSITYEDIT").Text = "0.02";
            tbCtl.SelectedIndex = 4;
            // The first region entry under the third group's first child; its tooltip must not
            // carry the material error ST_PANMESH_MAT_ERR_5.
            TreeNode tnRegion = Get<TreeView>("tvModelCheck").Nodes[2].Nodes[0].Nodes[0];
            Assert.DoesNotContain(CFrmMain.RTData.resManager.GetString("ST_PANMESH_MAT_ERR_5"), tnRegion.ToolTipText);
        }

        // Each move of a zoom drag releases the graphic (and bitmap) of the move before
        [Fact]
        public void ZoomDragReleasesTheTemporaryGraphicOfEachMove()
        {
            Rectangle();
            // Zoom mode: after a press, the first move creates objTempHdc and the second replaces
            // it.
            Get<ToolStripButton>("tBtnZoom").PerformClick();
            Mouse("MouseDown", 100, 100);
            Mouse("MouseMove", 150, 150);
            Graphics gFirst = Get<Graphics>("objTempHdc");
            Mouse("MouseMove", 200, 200);
            // Reading DpiX from a disposed Graphics throws ArgumentException, which shows that the
            // first move's graphic was released.
            Assert.Throws<ArgumentException>(() => gFirst.DpiX);
            Mouse("MouseUp", 200, 200);
        }

        // A file that is not an image, picked in the Open dialog, is refused with a message; the import button comes back
        [Fact]
        public void UnreadableMapImageIsRefused()
        {
            // in a folder of its own: the dialog lists the page folder, where no image file starts Mono's thumbnail thread
            string szMap = Directory.CreateDirectory(szPageFolder + "maps").FullName + Path.DirectorySeparatorChar + "map.jpg";
            // Text saved under a .jpg name, so the file is picked by the dialog but cannot be
            // loaded as an image.
            File.WriteAllText(szMap, "not an image");
            // The timer ticks on the UI thread while the modal dialogs run their own message
            // loops, so it can answer them.
            using (var tmrAnswer = new Timer { Interval = 20 })
            {
                tmrAnswer.Tick += delegate
                {
                    foreach (Form frm in Application.OpenForms)
                        if (frm.Modal)
                        {
                            // The file name box is the ComboBox with empty text; a modal form
                            // without one is the error message, and it is closed.
                            Control[] Controls = new Control[frm.Controls.Count];
                            frm.Controls.CopyTo(Controls, 0);
                            ComboBox cbFileName = (ComboBox)Array.Find(Controls, c => c.GetType() == typeof(ComboBox) && c.Text == "");
                            if (cbFileName == null)
                                frm.Close();    // the message
                            else
                            {
                                // into the page folder first: the dialog refuses any file while it shows a folder that does not exist
                                Button btnOpen = (Button)Array.Find(Controls, c => c is Button && c.Text == "Open");
                                cbFileName.Text = szPageFolder;
                                btnOpen.PerformClick();
                                // Then the map's full path, opened from the page folder.
                                cbFileName.Text = szMap;
                                btnOpen.PerformClick();
                            }
                            // Handles one modal form per tick.
                            break;
                        }
                };
                tmrAnswer.Start();
                // Returns only after the timer has closed both the Open dialog and the message.
                frmMain.ImportMapImage();
            }
            // After the refusal the import button is enabled again and no bitmap is kept.
            Assert.True(Get<ToolStripButton>("tBtnImportImage").Enabled);
            Assert.Null(CFrmMain.RTData.objMapBitmap);
        }

        [Fact]
        public void OkWritesFilesAndHandsBackData()
        {
            Model();
            // OK must close with DialogResult.OK, mark the model valid and write panmesh.set.
            Get<Button>("btnOK").PerformClick();
            Assert.Equal(DialogResult.OK, frmMain.DialogResult);
            Assert.True(CFrmMain.RTData.bPanMeshDataValid);
            Assert.True(File.Exists(szPageFolder + "panmesh.set"));
        }

        [Fact]
        public void HostDeletesTheWrittenSettings()
        {
            Model();
            Get<Button>("btnOK").PerformClick();
            // The host call removes the file that OK just wrote.
            frmMain.DeletePanMeshFile();
            Assert.False(File.Exists(szPageFolder + "panmesh.set"));
        }

        [Fact]
        public void BatchSetUpAddsARunPerOk()
        {
            Model();
            // Tab 3 in batch mode: after the batch starts, each OK adds a run and the window stays
            // open, so DialogResult is not OK.
            Get<TabControl>("tbCtlPanMesh").SelectedIndex = 3;
            Get<RadioButton>("rbGbModeBatch").Checked = true;
            Get<Button>("btnStartNewBatch").PerformClick();
            Get<Button>("btnOK").PerformClick();
            Assert.Equal(1, CFrmMain.RTData.iBatchNum);
            Assert.NotEqual(DialogResult.OK, frmMain.DialogResult);
        }

        // Runs 1 and 2 (k 200), Save .pan, end of set-up, OK: data1.set, data2.set and the master data.set listing them
        [Fact]
        public void BatchOfTwoRunsWritesEachRunAndTheMaster()
        {
            BatchSetUpAddsARunPerOk();
            // Run 2 raises x permeability to 200; the next OK on tab 3 adds it.
            Get<TabControl>("tbCtlPanMesh").SelectedIndex = 2;
            Get<TextBox>("txtPERMXEDIT").Text = "200";
            Get<TabControl>("tbCtlPanMesh").SelectedIndex = 3;
            Get<Button>("btnOK").PerformClick();
            Get<Button>("btnSavePanFile").PerformClick();
            Get<Button>("btnEndBatchSetup").PerformClick();
            Get<Button>("btnOK").PerformClick();

            // An ordinal sort puts data.set before data1.set because '.' (0x2E) sorts below '1'
            // (0x31).
            string[] szFiles = Array.ConvertAll(Directory.GetFiles(szPageFolder), Path.GetFileName);
            Array.Sort(szFiles, StringComparer.Ordinal);
            Assert.Equal("data.set|data1.set|data2.set|panmesh.set", string.Join("|", szFiles));
            // A line starting "200.000000 " appears only in the second run's file.
            Assert.DoesNotContain("\n200.000000 ", File.ReadAllText(szPageFolder + "data1.set"));
            Assert.Contains("\n200.000000 ", File.ReadAllText(szPageFolder + "data2.set"));
            string[] szMaster = File.ReadAllLines(szPageFolder + "data.set");
            Assert.Equal("BATCH|2|" + szPageFolder + "data1.set|" + szPageFolder + "data2.set", string.Join("|", szMaster[0], szMaster[1], szMaster[2], szMaster[5]));
            Assert.EndsWith("2", Get<TextBox>("txtRunsInBatch").Text);
        }

        [Fact]
        public void ReplayHandsEquivalentModelToHost()
        {
            Model();
            // After OK with porosity 0.18 and the init flag cleared, replay must hand 0.18 to the
            // host layer, replacing 0.2.
            PMData.MaterialProperties.Regional[0, 0].dPorosity = 0.18;
            Get<Button>("btnOK").PerformClick();
            CFrmMain.RTData.bPanMeshDataInit = false;
            frmMain.ReplayPanMeshTCX(IntPtr.Zero);
            Assert.Equal(0.18, objPanSys.Reservoir.lpLayers[0].RockProp.fAvPorosity, 6);
        }

        // Later, the host replays and checks the model of that OK on a fresh module, without showing it
        [Fact]
        public unsafe void FreshModuleReplaysAndChecksTheSavedModel()
        {
            Model();
            PMData.MaterialProperties.Regional[0, 0].dPorosity = 0.18;
            Get<Button>("btnOK").PerformClick();
            // InitialisePMVars fills the stack struct through a pointer with the state of that OK;
            // the old module is then disposed.
            PANMESHVariables PMVars = new PANMESHVariables();
            CopyStructures.InitialisePMVars(&PMVars);
            frmMain.Dispose();

            // The new module gets that state, and replay plus the full check must pass without it
            // ever being shown.
            frmMain = NewModule(PMVars);
            frmMain.ReplayPanMeshTCX(IntPtr.Zero);
            Assert.Equal(0.18, objPanSys.Reservoir.lpLayers[0].RockProp.fAvPorosity, 6);
            Assert.True(frmMain.CheckAllParameters());
            Assert.False(frmMain.Visible);
        }

        [Fact]
        public void PrintPageDrawsThePicture()
        {
            Rectangle();
            // A white 400 x 300 page; the protected OnPrintPage is invoked directly, so the centre
            // pixel (200,150) must be painted.
            Bitmap objPage = new Bitmap(400, 300);
            using (Graphics g = Graphics.FromImage(objPage))
            {
                g.Clear(Color.White);
                typeof(System.Drawing.Printing.PrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Get<System.Drawing.Printing.PrintDocument>("objPrintDocument"),
                    new object[] { new System.Drawing.Printing.PrintPageEventArgs(g, new System.Drawing.Rectangle(0, 0, 400, 300), new System.Drawing.Rectangle(0, 0, 400, 300), null) });
            }
            Assert.NotEqual(Color.White.ToArgb(), objPage.GetPixel(200, 150).ToArgb());
            // The printing flag must be cleared once the page is done.
            Assert.False(Calc.bPrinting);
        }

        [Fact]
        public void CancelClosesWithoutResult()
        {
            // Cancel closes with DialogResult.Cancel.
            Get<Button>("btnCancel").PerformClick();
            Assert.Equal(DialogResult.Cancel, frmMain.DialogResult);
        }

        [Fact]
        public void TitleBarCloseTakesTheCancelPath()
        {
            // Closing from the title bar must give Cancel and clear the init flag set just before.
            CFrmMain.RTData.bPanMeshDataInit = true;
            frmMain.Close();
            Assert.Equal(DialogResult.Cancel, frmMain.DialogResult);
            Assert.False(CFrmMain.RTData.bPanMeshDataInit);
        }
    }
}
