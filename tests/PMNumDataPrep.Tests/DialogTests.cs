/*
 * Builds the main window on a small rectangular reservoir and drives its dialogs by calling
 * toolbar, grid and mouse handlers through reflection. The constructor fills in the static data
 * that the window created, and each test then calls a handler and checks what reached that data.
 * Modal dialogs are answered by timers registered with OnOpen before the handler runs, because
 * ShowDialog only returns once the dialog closes. Tests that need a template on disk first call
 * MakeStandardTemplate, which makes a throw-away folder the working folder. Dispose restores the
 * working folder, stops the timers and deletes that folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PMNumDataPrep;
using Xunit;

namespace PMNumDataPrep.Tests
{
    // The existing dialogs, opened from the main window's controls on a 100 x 50 ft rectangle, one 10 ft sub-layer.
    public class DialogTests : IDisposable
    {
        CFrmMain objCFrmMain;
        CReservoirData RTData;
        PMResData PMData;
        C2DCalculation objC2DCalculation;
        /// <summary>
        /// Captured when the instance is created, before MakeStandardTemplate changes the working
        /// folder, so Dispose can put it back.
        /// </summary>
        string szOldDir = Environment.CurrentDirectory;
        /// <summary>
        /// Stays null unless MakeStandardTemplate ran, which is how Dispose knows whether there is
        /// a folder to delete.
        /// </summary>
        string szRunTimeDir;
        /// <summary>
        /// Static so that every timer OnOpen starts is reachable from Dispose, including one whose
        /// dialog never appeared.
        /// </summary>
        static System.Collections.Generic.List<Timer> Drivers = new System.Collections.Generic.List<Timer>();

        public DialogTests()
        {
            PanSystem.UnitTitles.Install();
            CFrmMain.SetPanSysGlobalData(new PanSysData.CPanSysGlobalData());
            // no run-time folder recorded: templates and help are looked for in the working folder
            CFrmMain.SetPMRegData(new PanSysData.PMRegistryData { szKeyLocation = "SOFTWARE\\EPS", szIniFile = "DialogTests", szConf = "Config", szName = "RunTimeFolder" });
            CFrmMain.m_strPagePath = Path.GetTempPath();
            // The three statics are cleared first, so the values read back after construction can
            // only be the ones this window set, not those of an earlier test.
            CFrmMain.RTData = null;
            CFrmMain.PMData = null;
            CFrmMain.objC2DCalculation = null;
            objCFrmMain = new CFrmMain(new RESERVOIR_COPY1 { iNoOfLayers = 1, iNoOfWells = 1, bLayerActive = true, fRadialPerm = 100, fAbsPerm = 10,
                fAvPorosity = 0.2, fLayerPressure = 5000, fLayerTemperature = 200, fLayerThickness = 10, fWellboreRadius = 0.354,
                fFVF = 1.2, fViscosity = 1.0, fSystemCompress = 1.0e-5, fInitZFactor = 1.0 });
            RTData = CFrmMain.RTData;
            PMData = CFrmMain.PMData;
            objC2DCalculation = CFrmMain.objC2DCalculation;

            PANMESH_GEOMETRY G = PMData.ResGeometry;
            double[,] dXY = { { 0, 0 }, { 100, 0 }, { 100, 50 }, { 0, 50 } };
            // Nodes run anticlockwise from the origin: (0,0), (100,0), (100,50), (0,50). Ids are
            // 1-based while array indices are 0-based, so grid row 1 is node 2 at (100,0).
            for (int i = 0; i < 4; i++)
            {
                G.Area[i].x = dXY[i, 0];
                G.Area[i].y = dXY[i, 1];
                G.Area[i].id = i + 1;
                G.Area[i].SetZ(1000);
                G.Area[i].thickness[0] = 10;
            }
            G.iNumNodes = 4;
            G.iNumSubLayers = 1;
            G.bDrawn = true;
            // One region whose node list holds array indices 0 to 3, not the ids.
            PMData.ReservoirAreal.iNumRegions = 1;
            PMData.ReservoirAreal.Regions[0].iNumNodes = 4;
            new[] { 0, 1, 2, 3 }.CopyTo(PMData.ReservoirAreal.Regions[0].Nodes, 0);
            // The well sits at the rectangle's centre, which the region colour test uses for its
            // distance check.
            PMData.WellConfig.dXPosition = 50;
            PMData.WellConfig.dYPosition = 25;
        }

        public void Dispose()
        {
            // The working folder is restored before the template folder is deleted, because
            // Windows will not remove a folder that is still the process's current directory.
            Environment.CurrentDirectory = szOldDir;
            // Timers are stopped before the window goes, so no pending tick drives a dialog of a
            // disposed window.
            Drivers.ForEach(tmr => tmr.Dispose());
            Drivers.Clear();
            objCFrmMain.Dispose();
            if (szRunTimeDir != null)
                Directory.Delete(szRunTimeDir, true);
        }

        T Get<T>(string szField)
        {
            // Reads an instance field of the main window, public or not, by name. GetField returns
            // null for an unknown name, so a misspelt name fails with NullReferenceException.
            return (T)typeof(CFrmMain).GetField(szField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(objCFrmMain);
        }

        static void Call(object obj, string szHandler, params object[] args)
        {
            // Only non-public instance methods are found with these flags. An exception thrown
            // inside the handler comes back wrapped in TargetInvocationException.
            obj.GetType().GetMethod(szHandler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(obj, args);
        }

        static T Find<T>(Form frm, string szName) where T : Control
        {
            // Searches all nested containers, not just direct children, and takes the first match.
            // No match throws IndexOutOfRangeException.
            return (T)frm.Controls.Find(szName, true)[0];
        }

        // Drives the modal dialog of type T once it is up; closes whatever is still open after 10 s so a test cannot hang
        static void OnOpen<T>(Action<T> drive) where T : Form
        {
            // A WinForms timer ticks on the UI thread, and ShowDialog's modal loop keeps pumping
            // messages, so ticks arrive while the handler that opened the dialog is still blocked.
            var tmr = new Timer { Interval = 20 };
            int iTicks = 0;
            Drivers.Add(tmr);
            tmr.Tick += delegate
            {
                foreach (Form frm in Application.OpenForms)
                {
                    // Only a visible form counts, so a form that has been created but not yet
                    // shown is not driven early.
                    if (frm is T && frm.Visible)
                    {
                        // The timer is disposed before drive runs, so the dialog is driven once.
                        // Drive may itself call OnOpen for a dialog it opens, as the help test
                        // does.
                        tmr.Dispose();
                        drive((T)frm);
                        return;
                    }
                }
                // 500 ticks of 20 ms give the 10 s limit. Setting DialogResult on a modal form
                // closes it, so each blocked ShowDialog returns and the test fails on its asserts
                // instead of hanging.
                if (++iTicks == 500)
                {
                    tmr.Dispose();
                    foreach (Form frm in Application.OpenForms)
                        if (frm.Modal)
                            frm.DialogResult = DialogResult.Abort;
                }
            };
            // Must be started before the handler that shows the dialog is called, because that
            // call does not return until the dialog closes.
            tmr.Start();
        }

        // The rectangle saved as standard template Box/box.ptl under the run-time folder (the working folder here)
        void MakeStandardTemplate()
        {
            // A new folder for each call, named with a 32-digit hex GUID, so tests never share
            // template files.
            szRunTimeDir = Path.Combine(Path.GetTempPath(), "DialogTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(szRunTimeDir, "StdTemplates", "Box"));
            // SaveTemplateFile writes to this fixed file under the user's application data. It is
            // moved rather than copied, so no saved file is left behind there.
            string szSaved = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Weatherford\PanSystem" + @"\data\SaveTemplateFile.ptl";
            new CFileManager(objC2DCalculation, RTData, PMData).SaveTemplateFile(PMData.WellConfig, PMData.ResGeometry, PMData.MaterialProperties, PMData.ReservoirAreal, PMData.IFPlanes, false);
            File.Move(szSaved, Path.Combine(szRunTimeDir, "StdTemplates", "Box", "box.ptl"));
            // Set last, once box.ptl is in place.
            Environment.CurrentDirectory = szRunTimeDir;
        }

        [Fact]
        public void NodeLayerTableShowsAndEditsNodesAndLayers()
        {
            // Handlers get a null sender and empty arguments. The node/layer window is fetched
            // afterwards through the main window's field.
            Call(objCFrmMain, "tBtnNodeLayerConfig_Click", null, EventArgs.Empty);
            var frm = Get<CFrmNodeLayerConfig>("objCFrmNodeLayerConfig");
            DataGridView grid = frm.dataGridView1;
            Assert.True(frm.Visible);
            Assert.Equal(4, grid.RowCount);
            Assert.Equal(100.0, Convert.ToDouble(grid.Rows[1].Cells["x"].Value));
            // Cell 6 holds node 2's first sub-layer thickness of 10.
            Assert.Equal(10.0, Convert.ToDouble(grid.Rows[1].Cells[6].Value));

            // node 2 moved to x = 150
            grid.Rows[1].Cells[2].Value = "150";
            // Setting a cell's Value raises no CellEndEdit, so the handler is called by hand for
            // column 2, row 1 to carry the edit into the geometry.
            Call(frm, "dataGridView1_CellEndEdit", grid, new DataGridViewCellEventArgs(2, 1));
            Assert.Equal(150.0, PMData.ResGeometry.Area[1].x);

            // node 1 selected, then its sub-layer made 20 ft thick
            Call(frm, "dataGridView1_CellClick", grid, new DataGridViewCellEventArgs(0, 0));
            Assert.True(PMData.ResGeometry.Area[0].selected);
            grid.Rows[0].Cells[6].Value = "20";
            Call(frm, "dataGridView1_CellEndEdit", grid, new DataGridViewCellEventArgs(6, 0));
            Assert.Equal(20.0, PMData.ResGeometry.Area[0].thickness[0]);

            // Setting Value raises ValueChanged at once, and the asserts check that the change
            // reached the geometry and the columns without any handler call.
            frm.numericUpDown1.Value = 3;
            Assert.Equal(3, PMData.ResGeometry.iNumSubLayers);
            Assert.Equal(9, grid.ColumnCount);
        }

        // Text that is no number in an x cell reads as 0, as it does in the z and thickness cells
        [Fact]
        public void NodeLayerTableReadsTextThatIsNoNumberAsZero()
        {
            Call(objCFrmMain, "tBtnNodeLayerConfig_Click", null, EventArgs.Empty);
            var frm = Get<CFrmNodeLayerConfig>("objCFrmNodeLayerConfig");
            DataGridView grid = frm.dataGridView1;
            grid.Rows[1].Cells[2].Value = "abc";
            Call(frm, "dataGridView1_CellEndEdit", grid, new DataGridViewCellEventArgs(2, 1));
            // Had the text been rejected instead, x would still read 100.
            Assert.Equal(0.0, PMData.ResGeometry.Area[1].x);
        }

        [Fact]
        public void NodeLayerTableSetUpKeepsTheSubLayers()
        {
            Call(objCFrmMain, "tBtnNodeLayerConfig_Click", null, EventArgs.Empty);
            var frm = Get<CFrmNodeLayerConfig>("objCFrmNodeLayerConfig");
            frm.numericUpDown1.Value = 3;
            // Rebuilding the grid after a spinner change must keep three sub-layers in the
            // geometry, the columns and the spinner, rather than going back to one.
            frm.SetUpDataGrid();
            Assert.Equal(3, PMData.ResGeometry.iNumSubLayers);
            Assert.Equal(9, frm.dataGridView1.ColumnCount);
            Assert.Equal(3m, frm.numericUpDown1.Value);
        }

        [Fact]
        public void ModelScaleRescalesTheReservoir()
        {
            OnOpen<CFrmModelScale>(frm =>
            {
                // Only the maximum X changes, from 100 to 200. With the maximum Y left at 50, the
                // asserts check that x alone is stretched.
                Find<TextBox>(frm, "txtMax_X").Text = "200";
                Find<Button>(frm, "btn_OK").PerformClick();
            });
            Call(objCFrmMain, "tBtnScale_Click", null, EventArgs.Empty);
            // Compared to six decimal places, allowing for rounding in the rescale.
            Assert.Equal(200.0, objC2DCalculation.GetMaxReservoirXDimension(), 6);
            Assert.Equal(50.0, objC2DCalculation.GetMaxReservoirYDimension(), 6);
        }

        [Fact]
        public void RadialRegionIsSetForAVerticalWell()
        {
            PMData.WellConfig.iOrientation = 0;
            OnOpen<CFrmRadialConfiguration>(frm =>
            {
                Find<TextBox>(frm, "txtRadialRegion").Text = "20";
                Find<Button>(frm, "btnOK").PerformClick();
            });
            Call(objCFrmMain, "tBtnRadialRegion_Click", null, EventArgs.Empty);
            Assert.Equal(2, PMData.ResGeometry.iNumRadialRegions);
            Assert.Equal(20.0, PMData.ResGeometry.dRegionWidths[0]);
        }

        [Fact]
        public void NegativeRadialRegionWidthIsNotStored()
        {
            PMData.WellConfig.iOrientation = 0;
            // A width is already stored, so the assert shows that -5 left it unchanged rather than
            // overwriting it.
            PMData.ResGeometry.dRegionWidths[0] = 20;
            OnOpen<CFrmRadialConfiguration>(frm =>
            {
                Find<TextBox>(frm, "txtRadialRegion").Text = "-5";
                Find<Button>(frm, "btnOK").PerformClick();
            });
            Call(objCFrmMain, "tBtnRadialRegion_Click", null, EventArgs.Empty);
            Assert.Equal(20.0, PMData.ResGeometry.dRegionWidths[0]);
            Assert.Equal(2, PMData.ResGeometry.iNumRadialRegions);
        }

        [Fact]
        public void RegionOutsideTheRadialRegionIsDrawnInItsKeyColour()
        {
            OnOpen<CFrmRadialConfiguration>(frm =>
            {
                Find<TextBox>(frm, "txtRadialRegion").Text = "20";
                Find<Button>(frm, "btnOK").PerformClick();
            });
            Call(objCFrmMain, "tBtnRadialRegion_Click", null, EventArgs.Empty);
            // The view is fitted to the reservoir before the world point is turned into a bitmap
            // pixel.
            objC2DCalculation.ZoomExtents();
            Get<ToolStripMenuItem>("overwriteToolStripMenuItem").PerformClick();
            Get<ToolStripMenuItem>("byRegionIndexToolStripMenuItem").PerformClick();
            int iX = 0, iY = 0;
            // World point (80, 10) lies inside the rectangle but sqrt(30² + 15²) ≈ 33.5 ft from
            // the well at (50, 25), so it is outside the 20 ft radial region.
            objC2DCalculation.Trans2Screen(80, 10, ref iX, ref iY);
            // Region 2 of the key
            uint uColour = RTData.ColorArray[PMData.ReservoirAreal.Regions[1].iColourIndex[0]];
            // The alpha byte is forced to FF so the palette value can be compared with ToArgb,
            // which includes alpha.
            Assert.Equal((int)(0xFF000000 | uColour), objC2DCalculation.objBitmap.GetPixel(iX, iY).ToArgb());
        }

        [Fact]
        public void TemplateIsChosenPreviewedAndImported()
        {
            MakeStandardTemplate();
            objC2DCalculation.ClearReservoir(true);
            int iPreviewNodes = 0;
            object szChosen = null;
            // Both drivers are registered before the click. The first answers the template dialog,
            // whose OK should lead to the preview, and each timer waits for its own form type.
            OnOpen<CFrmImportTemplate>(frm => Find<Button>(frm, "btnOK").PerformClick());
            OnOpen<CFrmImportTemplatePreview>(frm =>
            {
                // SelectedItem is an object, so this concatenation yields a string. A missing
                // selection leaves an empty side and fails the Box/box.ptl check.
                szChosen = Find<ListBox>(frm, "lstTemplateDirectory").SelectedItem + "/" + Find<ListBox>(frm, "lstTemplateFile").SelectedItem;
                // Refresh forces the preview panel to paint before the node count is read.
                Find<Panel>(frm, "picBoxReservoirPanel").Refresh();
                iPreviewNodes = PMData.ResGeometry.iNumNodes;
                Find<Button>(frm, "btnImport").PerformClick();
            });
            Call(objCFrmMain, "tBtnImportTemplate_Click", null, EventArgs.Empty);
            Assert.Equal("Box/box.ptl", szChosen);
            Assert.Equal(4, iPreviewNodes);
            Assert.Equal(4, PMData.ResGeometry.iNumNodes);
            Assert.Equal(100.0, PMData.ResGeometry.Area[1].x, 6);
            Assert.True(PMData.ResGeometry.bDrawn);
        }

        [Fact]
        public void HelpOpensFromTheTemplatePreview()
        {
            MakeStandardTemplate();
            PMData.ResGeometry.bDrawn = false;
            bool bHelpShown = false;
            OnOpen<CFrmImportTemplate>(frm => Find<Button>(frm, "btnOK").PerformClick());
            OnOpen<CFrmImportTemplatePreview>(frm =>
            {
                // Registered inside the preview driver, just before the Help click, because that
                // click blocks in the modal help form.
                OnOpen<CFrmHelp>(hlp =>
                {
                    bHelpShown = true;
                    hlp.Close();
                });
                Find<Button>(frm, "btnHelp").PerformClick();
                // Cancel closes the preview after help is dismissed, so the import handler
                // returns.
                Find<Button>(frm, "btnCancel").PerformClick();
            });
            Call(objCFrmMain, "tBtnImportTemplate_Click", null, EventArgs.Empty);
            Assert.True(bHelpShown);
        }

        // A map just imported (origin 0, one unit a pixel): two clicks on it, each given its East/North, calibrate it
        [Fact]
        public void MapCoordinatesCalibrateTheMap()
        {
            // The window is shown so the panel has real bounds for rScreen and a handle for mouse
            // events.
            objCFrmMain.Show();
            Panel ReservoirPanel = Get<Panel>("ReservoirPanel");
            RTData.objMapBitmap = new Bitmap(400, 300);
            RTData.bMapPorted = true;
            RTData.bShowMap = true;
            objC2DCalculation.BMP_ScaleX = 1;
            objC2DCalculation.BMP_ScaleY = 1;
            objC2DCalculation.rScreen = ReservoirPanel.Bounds;
            objC2DCalculation.ZoomMapExtents();
            string[,] szWorld = { { "1000", "5000" }, { "3000", "6000" } };
            // The clicks are 200 pixels apart in x and 100 in y, with the second one higher.
            // Between them, East rises 2000 and North rises 1000.
            Point[] ptClick = { new Point(50, 150), new Point(250, 50) };
            for (int i = 0; i < 2; i++)
            {
                string szEast = szWorld[i, 0], szNorth = szWorld[i, 1];
                OnOpen<CFrmMapCoordinates>(frm =>
                {
                    Find<TextBox>(frm, "txtEast").Text = szEast;
                    Find<TextBox>(frm, "txtNorth").Text = szNorth;
                    Find<Button>(frm, "btnOK").PerformClick();
                });
                // OnMouseDown is protected on Control, so it is reached by reflection. Each click
                // opens the modal coordinates dialog, which is why every pass registers a fresh
                // driver.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(ReservoirPanel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, ptClick[i].X, ptClick[i].Y, 0) });
            }
            Assert.True(RTData.bMapCoordsInit);
            Assert.True(objCFrmMain.Enabled);
            CFrmMapCoordinates objMapCoordinates = objCFrmMain.objCFrmMapCoordinates;
            double dX = 0, dY = 0;
            // The stored bitmap pixels of both clicks, mapped back through the calibration, must
            // give the entered East and North to six places.
            objC2DCalculation.BMPtoWP(objMapCoordinates.ibmpx[0], objMapCoordinates.ibmpy[0], ref dX, ref dY);
            Assert.Equal(1000.0, dX, 6);
            Assert.Equal(5000.0, dY, 6);
            objC2DCalculation.BMPtoWP(objMapCoordinates.ibmpx[1], objMapCoordinates.ibmpy[1], ref dX, ref dY);
            Assert.Equal(3000.0, dX, 6);
            Assert.Equal(6000.0, dY, 6);
        }

        [Fact]
        public void BMPOptionsTurnTheMapOff()
        {
            RTData.objMapBitmap = new Bitmap(200, 100);
            RTData.bShowMap = true;
            OnOpen<BMPOptions>(frm =>
            {
                Find<CheckBox>(frm, "ckbMapOn").Checked = false;
                Find<Button>(frm, "btnClose").PerformClick();
            });
            Call(objCFrmMain, "tBtnImportImage_Click", null, EventArgs.Empty);
            Assert.False(RTData.bShowMap);
        }

        [Fact]
        public void AskUserAnswersYesAndNo()
        {
            foreach (var answer in new[] { Tuple.Create("BTYes", DialogResult.Yes), Tuple.Create("BTNo", DialogResult.No) })
            {
                var frm = new CFrmAskUser("Replace the model?");
                OnOpen<CFrmAskUser>(f => Find<Button>(f, answer.Item1).PerformClick());
                // The driver is registered first because ShowDialog blocks until a button closes
                // the form.
                Assert.Equal(answer.Item2, frm.ShowDialog());
                // A form closed after ShowDialog is hidden, not disposed, so its label can still
                // be read.
                Assert.Equal("Replace the model?", Find<Label>(frm, "label1").Text);
            }
        }
    }
}
