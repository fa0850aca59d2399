/*
 * Menu, toolbar and well-tab handlers of the main form, all working on the shared RTData, PMData
 * and objC2DCalculation objects. Menu and toolbar handlers toggle the region key, import a map
 * bitmap, clear or reshape the reservoir, import templates and open configuration dialogs, and
 * usually end by repainting through objC2DCalculation. The well tab runs a round trip:
 * DisplayWellParameters copies PMData.WellConfig into the text boxes and sets
 * bWellConfigurationChanged, and GetWellParameters reads the boxes back only while that flag is
 * set, then clears it. Both end in SetWellParametersColours, which colours the fields red or black
 * and then calls SetOpenIntervalsColours to colour the open-interval rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Resources;
using System.Windows.Forms;






namespace PMNumDataPrep
{
    public partial class CFrmMain : System.Windows.Forms.Form
    {
        //
        // This class is essentially the DataPreparation client.
        // This class - CfrmMain assumes control when the user instantiates
        // this application.
        //

        private void hideToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Clears both key flags, not just the visibility one, before hiding the key window;
            // showToolStripMenuItem1_Click sets the same pair back to true.
            objC2DCalculation.bShowRegionKey = false;
            objC2DCalculation.b2DRegionKeyState = false;
            objKeyWindow.Hide();
        }

        private void showToolStripMenuItem1_Click(System.Object sender, System.EventArgs e)
        {
            objC2DCalculation.bShowRegionKey = true;
            objC2DCalculation.b2DRegionKeyState = true;
            objKeyWindow.Show();

        }
        /// <summary>
        /// Refuses to delete regions while any line has control points. It shows the ST_DELETE2
        /// message and returns on the first such line, so the dialog never opens in that case.
        /// </summary>
        private void removeRegionsToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Check for lines...
            for (int i = 0; i < PMData.ResGeometry.ArealConfig.iNoLines; i++)
            {
                // Any line with one or more control points blocks the deletion; lines with zero
                // pass.
                if (PMData.ResGeometry.ArealConfig.Lines[i].iNumControlPoints > 0)
                {
                    MessageBox.Show(RTData.resManager.GetString("ST_DELETE2"));
                    return;
                }
            }

            // Modal dialog: the code after ShowDialog runs only once the user has closed it.
            var DelRegions = new CFrmRegionDelete(objC2DCalculation, RTData, PMData);
            DelRegions.ShowDialog(this);

            // If we were in 3D, then need to update everything

            if (RTData.bElevation)
            {
                // The region set may have changed in the dialog, so the 3D view detail is rebuilt
                // when elevation display is on.
                this.TurnOn3DViewDetail();
            }

        }

        private void internalNoFlowBoundariesToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            EditInternalNoFlowBoundaries();
        }
        private void saveTemplateFileToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // A template is saved only for a drawn geometry with at least three nodes. Otherwise
            // the menu item does nothing and shows no message.
            if ((PMData.ResGeometry.bDrawn) && (PMData.ResGeometry.iNumNodes > 2))
            {
                objCFileManager.SaveTemplateFile(PMData.WellConfig, PMData.ResGeometry, PMData.MaterialProperties, PMData.ReservoirAreal, PMData.IFPlanes, true);
            }
        }

        private void cancelToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            objContextMenu.Hide();
        }

        private void blendToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Blend mode pairs the drawing mode with an alpha of 200, so drawn shapes stay partly
            // transparent over the map.
            RTData.iDrawingMode = (int)SgTkCxModeConstants.SgTkCxCOMPLMENT;
            RTData.iAlphaBlending = 200;
        }

        private void overwriteToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Overwrite mode uses alpha 255, which is fully opaque, so drawing hides whatever lies
            // beneath.
            RTData.iDrawingMode = 13;
            RTData.iAlphaBlending = 255;
        }


        private void whiteToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            RTData.cPenColor = Color.White;
        }

        private void redToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            RTData.cPenColor = Color.Red;
        }


        private void manualToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
        }

        private void closeReservoirToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Closing the reservoir reuses the panel's right-button handling. A synthetic single
            // right click at (0,0) is passed to ReservoirPanel_MouseDown instead of repeating that
            // logic here.
            MouseEventArgs evt = null;
            evt = new System.Windows.Forms.MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0);
            this.ReservoirPanel_MouseDown(ReservoirPanel, evt);
        }

        private void tBtnImportImage_Click(System.Object sender, System.EventArgs e)
        {
            //If map has already been imported then we display the ReuseMap dialog.
            if (RTData.objMapBitmap != null)
            {
                // The options form is created on first use and then reused, so any state it holds
                // carries over between imports.
                if (objBMPOptions == null)
                    objBMPOptions = new BMPOptions(objC2DCalculation, RTData, PMData, this);
                objBMPOptions.ShowDialog(this);
                Enabled = true; // the form hides instead of closing; Mono then leaves its owner disabled
            }
            else
            {
                ImportMapImage();
            }
        }

        /// <summary>
        /// Loads a map image chosen by the user and makes it the drawing background. The import
        /// button is disabled while this runs and re-enabled at the end. The bitmap is read before
        /// the current map is released, so a file that fails to load leaves the previous map in
        /// place.
        /// </summary>
        public void ImportMapImage()
        {
            System.Windows.Forms.OpenFileDialog dlgOpenFile = null;
            System.Drawing.Bitmap objNewMapBitmap = null;
            tBtnImportImage.Enabled = false;
            Rectangle rScreen;
            Rectangle rNewScreen;
            bool bReImport;
            bReImport = false;
            dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
            // Offers four image types. new Bitmap(path) decides the real format from the file
            // contents, not from the extension.
            dlgOpenFile.Filter = "JPEG File(*.jpg)|*.jpg|GIF File(*.gif)|*.gif|Dib FIle(*.bmp)|*.bmp|TIFF File(*.tif)|*.tif";

            // Read the image before the current map is cleared: a file that is not a readable image leaves it as it is
            if (dlgOpenFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only ArgumentException, which Bitmap throws for unreadable image data, is
                // reported here; objNewMapBitmap then stays null and the block below is skipped.
                try
                {
                    objNewMapBitmap = new System.Drawing.Bitmap(dlgOpenFile.FileName);
                }
                catch (ArgumentException ex)
                {
                    CExceptionHandler.ShowErrors(ex);
                }
            }

            // Reached only when the user pressed OK and the file loaded as a bitmap; a cancelled
            // dialog skips straight to the repaint.
            if (objNewMapBitmap != null)
            {
                // The map is a 2D background, so the view is switched to 2D before the old bitmap
                // is disposed and replaced.
                SwitchTo2D();
                if (RTData.objMapBitmap != null)
                {
                    // The previous bitmap is disposed before the reference is dropped, so its GDI+
                    // resources are released at once.
                    RTData.objMapBitmap.Dispose();
                }
                RTData.objMapBitmap = null; //Clear our bitmap.
                RTData.bShowMap = false;
                RTData.bMapPorted = false;

                if (bReImport == true)
                {
                    objC2DCalculation.ClearReservoir(true);
                    objCFrmNodeLayerConfig.DeleteColumns();
                    objCFrmNodeLayerConfig.Update(true, 0, 0);
                }

                // A fresh map-coordinates form is built for each import and replaces any earlier
                // one.
                objCFrmMapCoordinates = new CFrmMapCoordinates(objC2DCalculation, RTData, PMData);
                RTData.szMapFileName = dlgOpenFile.FileName;
                RTData.objMapBitmap = objNewMapBitmap;
                RTData.bShowMap = true;

                // Origin 0 and scale 1 give an identity mapping between bitmap pixels and world
                // units, so ZoomMapExtents starts from a known state rather than the previous
                // map's transform.
                objC2DCalculation.BMP_WOriginX = 0; //Set the Origin and scale to a known state.
                objC2DCalculation.BMP_WOriginY = 0;
                objC2DCalculation.BMP_ScaleX = 1;
                objC2DCalculation.BMP_ScaleY = 1;
                rScreen = ReservoirPanel.Bounds;

                objC2DCalculation.rScreen = rScreen;
                objC2DCalculation.ZoomMapExtents();

                // Map size is taken from the bitmap itself in pixels, after the zoom has been set
                // from the panel bounds.
                RTData.lMapHeight = RTData.objMapBitmap.Height;
                RTData.lMapWidth = RTData.objMapBitmap.Width;

                RTData.lStartDisplayX = 0;
                RTData.lStartDisplayY = 0;
                rNewScreen = objC2DCalculation.ReservoirPanel.Bounds;
                objC2DCalculation.rScreen = rNewScreen;
                RTData.bUsingMap = true;
                RTData.bShowMap = true;
                RTData.bDrawingAllowed = true;
                // The display extents are copied from the map extents and the spans derived from
                // them. For example, dMapMinX 100 and dMapMaxX 600 give dXDistance 500.
                RTData.dXMax = RTData.dMapMaxX;
                RTData.dXMin = RTData.dMapMinX;
                RTData.dYMax = RTData.dMapMaxY;
                RTData.dYMin = RTData.dMapMinY;
                RTData.dXDistance = RTData.dXMax - RTData.dXMin;
                RTData.dYDistance = RTData.dYMax - RTData.dYMin;
                RTData.bUsingDirectDraw = false;
                RTData.bMapRedo = true;
                RTData.bMapPorted = true;
                RTData.bShowMap = true;
                // Refreshes the panel with the new map, then opens the review box as a modeless
                // window over the form.
                ReservoirPanel.Refresh();
                OpenCFrmReviewMsgBox();
            }
            // The file dialog is disposed and the view repainted on every path, including a
            // cancelled dialog or a failed load.
            dlgOpenFile.Dispose();

            objC2DCalculation.DoPaint();
            tBtnImportImage.Enabled = true;
        }

        /// <summary>
        /// Builds a new review box each call and places it near the centre of the main form,
        /// shifted 30 pixels right and down. For example, Left 100, Width 800 and box width 300
        /// give left = 100 + (400 - 150) + 30 = 380. Show is modeless, so the caller carries on at
        /// once.
        /// </summary>
        public void OpenCFrmReviewMsgBox()
        {
            objCFrmReviewMsgBox = new CFrmReviewMsgBox();
            Point g;
            int top;

            int left = this.Left + ((this.Width / 2) - (objCFrmReviewMsgBox.Width / 2)) + 30;
            top = this.Top + ((this.Height / 2) - (objCFrmReviewMsgBox.Height / 2)) + 30;
            g = new Point(left, top);
            objCFrmReviewMsgBox.Location = g;
            objCFrmReviewMsgBox.Show();
        }


        private void clearReservoirToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            const bool clearNodeLayers = true;

            // Asks for confirmation through bHandleError with code 104 and the MESSAGE3 text.
            // Nothing is cleared unless it returns true, but the repaint at the end still runs.
            bool result = objC2DCalculation.bHandleError(this, 104, RTData.resManager.GetString("MESSAGE3"));
            if (result)
            {
                // In elevation mode the 3D view is taken down first, so the clear happens in a 2D
                // state.
                if (RTData.bElevation)
                {
                    RTData.bElevation = false;
                    TurnOff3DView();
                    Switch2DControls();
                    // Swaps which of the first two child controls is visible in the container
                    // three levels above the 3D viewer, then hides the viewer and removes it from
                    // ReservoirPanel.
                    PM3DViewer.Parent.Parent.Parent.Controls[0].Visible = false;
                    PM3DViewer.Parent.Parent.Parent.Controls[1].Visible = true;
                    PM3DViewer.Hide();
                    PM3DViewer.Refresh();
                    ReservoirPanel.Controls.Remove(PM3DViewer);
                }
                // Passing true also clears the node layers. The emptied model is then saved as the
                // current model.
                objC2DCalculation.ClearReservoir(clearNodeLayers);
                objC2DCalculation.SaveCurrentModel();

                // The node-layer grid is emptied and rebuilt so it matches the cleared model.
                objCFrmNodeLayerConfig.DeleteColumns();
                objCFrmNodeLayerConfig.Update(true, 0, 0);

                // The imported map is released and its coordinates are marked uninitialised.
                // Map-dependent buttons then fall through their bMapCoordsInit guards again after
                // a new import.
                RTData.bMapPorted = false;
                if (RTData.objMapBitmap != null)
                {
                    RTData.objMapBitmap.Dispose();
                }
                RTData.objMapBitmap = null;
                RTData.bMapCoordsInit = false;
            }
            objC2DCalculation.DoPaint();
        }

        private void autoToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            objC2DCalculation.DoGraphScalesAuto();
        }



        //
        // Standard Shape Buttons
        //
        private void StandardShapeButtonEvent(System.Object sender, System.EventArgs e)
        {
            // Adds a preset outline to an empty reservoir. It does nothing once any node exists,
            // so an existing shape is never replaced.
            ToolStripButton tb = null;
            MouseEventArgs evt = null;
            if (PMData.ResGeometry.iNumNodes == 0)
            {
                // The sender is cast directly, so this handler must only be attached to
                // ToolStripButton controls.
                tb = (ToolStripButton)sender;
                if (tb.Name == this.tBtnTriangle.Name)
                {
                    // The buttons map in order to codes 1 to 5: triangle, rectangle, pentagon,
                    // hexagon, octagon. A button matching none of them leaves iStandardShape at
                    // its previous value.
                    PMData.ResGeometry.iStandardShape = 1;
                }
                else if (tb.Name == this.tBtnRectangle.Name)
                {
                    PMData.ResGeometry.iStandardShape = 2;
                }
                else if (tb.Name == this.tBtnPentagon.Name)
                {
                    PMData.ResGeometry.iStandardShape = 3;
                }
                else if (tb.Name == this.tBtnHexagon.Name)
                {
                    PMData.ResGeometry.iStandardShape = 4;
                }
                else if (tb.Name == this.tBtnOctagon.Name)
                {
                    PMData.ResGeometry.iStandardShape = 5;
                }
                // A synthetic left click at (0,0) lets ReservoirPanel_MouseDown create the chosen
                // shape. The model is then saved, zoomed to its extents and repainted.
                evt = new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                this.ReservoirPanel_MouseDown(ReservoirPanel, evt);
                objC2DCalculation.SaveCurrentModel();
                objC2DCalculation.ZoomExtents();
                objC2DCalculation.DoPaint();
            }
        }

        private void tBtnRadialRegion_Click(System.Object sender, System.EventArgs e)
        {

            // When a map has been imported but its coordinates are not set yet, the click is
            // silently ignored.
            if ((RTData.bMapPorted) && (RTData.bMapCoordsInit == false)) { }
            else if (PMData.WellConfig.iOrientation == RTData.HORIZONTAL)
            {
                // Radial composite regions are not offered for horizontal wells; a message is
                // shown instead of the dialog.
                MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_NORADCOMPOSITE_HOR"));
            }
            else
            {
                var lFormRad = new CFrmRadialConfiguration(objC2DCalculation, RTData, PMData);
                lFormRad.ShowDialog(this);
            }
        }

        //
        // Import an existing template file
        //

        private void tBtnImportTemplate_Click(System.Object sender, System.EventArgs e)
        {
            // Imports a template with a way back. The current model is copied into PreChangeShape
            // before the dialogs open and put back if the preview is cancelled.
            CFrmImportTemplate dlgImport = null;
            CFrmImportTemplatePreview dlgPreview = null;

            SwitchTo2D();
            if (PMData.ResGeometry.bDrawn)
            {
                // Overwriting a drawn geometry needs confirmation; Cancel returns before any
                // dialog opens or the snapshot is taken.
                if (MessageBox.Show(RTData.resManager.GetString("MESSAGE4"), RTData.resManager.GetString("ST_GENERAL_STRING1"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
            }

            dlgImport = new CFrmImportTemplate(RTData);

            // A snapshot left from an earlier import is disposed before it is replaced.
            if (PreChangeShape != null)
            {
                // If the object is disposable, simply call Dispose()
                if (PreChangeShape is IDisposable)
                {
                    ((IDisposable) PreChangeShape).Dispose();
                }
            }
            // Snapshot of the current model, taken before the import dialog can change it.
            PreChangeShape = new RESERVOIR_SHAPE(PMData);
            if (dlgImport.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                BringToFront();
                dlgPreview = new CFrmImportTemplatePreview(objC2DCalculation, PMData, RTData, dlgImport.iSelectedTemplateView);
                // The preview works on the template picked in the import dialog. Cancel there
                // means the model is to be put back as it was.
                if (dlgPreview.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
                {
                    //User decided not to import the model so restore it //

                    if (PreChangeShape.ValidModel())
                    {
                        // The snapshot is copied back only if it holds a valid model; otherwise
                        // whatever the preview left in PMData stays.
                        PreChangeShape.CopyModelTo(PMData);
                        objC2DCalculation.ZoomExtents();
                        objC2DCalculation.DoPaint();
                        objKeyWindow.DrawAnnotWnd();
                    }
                }
                else
                {
                    //User imported this model, so save it
                    objC2DCalculation.SaveCurrentModel();
                }

                // The view layer is set up after both outcomes of the preview, but not when the
                // import dialog itself was cancelled.
                this.SetUpViewLayer();
            }

            // If the object is disposable, simply call Dispose()
            {
                // The snapshot is disposed on every path that reaches here, whether or not an
                // import happened.
                IDisposable disposable = PreChangeShape as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            // The node-layer grid is refreshed even when nothing was imported.
            objCFrmNodeLayerConfig.Update(true, 0, 0);
        }

        private void tBtnNodeLayerConfig_Click(System.Object sender, System.EventArgs e)
        {

            // Same guard as the radial button: with a map imported but its coordinates not set,
            // nothing opens.
            if ((RTData.bMapPorted) && (RTData.bMapCoordsInit == false)) { }
            else
            {
                // The node-layer form is created once and then refreshed on later clicks. It is
                // shown modelessly and brought to the front.
                if (objCFrmNodeLayerConfig == null)
                    objCFrmNodeLayerConfig = new CFrmNodeLayerConfig(this, objC2DCalculation, RTData, PMData);
                else
                    objCFrmNodeLayerConfig.Update(true, 0, 0);

                objCFrmNodeLayerConfig.Show();
                objCFrmNodeLayerConfig.BringToFront();
            }
        }





        private void boundaryDialogToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            CFrmBoundaryParamaterConfig BPC = null;

            // The boundary dialog opens only when bCheckIfEdge returns true, otherwise the click
            // is ignored.
            if (!objC2DCalculation.bCheckIfEdge())
                return;
            BPC = new CFrmBoundaryParamaterConfig(RTData, PMData);
            BPC.ShowDialog(this);

            // After the modal dialog closes, the node-layer grid and reservoir panel are redrawn
            // to show any edited boundary values.
            objCFrmNodeLayerConfig.Update(true, 0, 0);
            objCFrmNodeLayerConfig.Refresh();
            ReservoirPanel.Refresh();
        }


        private void txt_PreviewKeyDown(Object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            // Enter in the text box acts as a click on the OK button.
            if ((e.KeyCode == Keys.Return))
            {
                btnOK.PerformClick();
            }
        }

        //
        // Well Parameters
        //


        private void DisplayWellParameters()
        {
            // With UTM on, the stored well position is passed by ref as both input and output of
            // the conversion, so it can be rewritten in place. GetWellParameters applies the
            // reverse conversion, so the two calls must be paired.
            if (RTData.bUsingUTM)
            {
                objC2DCalculation.ConvertFromNEtoSE(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, ref PMData.WellConfig.dXPosition, ref PMData.WellConfig.dYPosition);
            }

            // Conversions required for well geometry parameters
            CUnitConversion.DisplayParameterValue(5, txtXCoordinate, lblXCoordinate, PMData.WellConfig.dXPosition);
            CUnitConversion.DisplayParameterValue(6, txtYCoordinate, lblYCoordinate, PMData.WellConfig.dYPosition);
            CUnitConversion.DisplayParameterValue(5, txtZCoordinate, lblZCoordinate, PMData.WellConfig.dZPosition);
            CUnitConversion.DisplayParameterValue(5, txtMDTopOfReservoir, lblMDTopOfReservoir, PMData.WellConfig.dCompletionsOffset);
            CUnitConversion.DisplayParameterValue(CUnitConversion.ANGULAR_UNIT, txtDeviationFromVertical, lblDeviationFromVertical, PMData.WellConfig.dDeviation);
            CUnitConversion.DisplayParameterValue(CUnitConversion.ANGULAR_UNIT, txtDipFromHorizontal, lblDipFromHorizontal, PMData.WellConfig.dDip);
            CUnitConversion.DisplayParameterValue(CUnitConversion.ANGULAR_UNIT, txtAzimunthCWNorth, lblAzimunthCWNorth, PMData.WellConfig.dAzimuth);
            CUnitConversion.DisplayParameterValue(CUnitConversion.LENGTH_UNIT_SMALL, txtWellBoreRadius, lblWellBoreRadius, PMData.WellConfig.dWellBoreRadius);

            // Number of Open Intervals
            this.numDropCompletion.Value = PMData.WellConfig.iNumPerforations;

            // Enables the open-interval boxes to match the count. All six rows are still filled
            // below, including unused ones.
            ToggleWellBoreOpenIntervalTextBox(PMData.WellConfig.iNumPerforations);
            for (int i = 0; i < 6; i++)
            {
                // Intervals are stored relative to the reservoir top and shown as measured depth
                // by adding dCompletionsOffset. For example, offset 1500 and dStart 10 display as
                // 1510.
                CUnitConversion.DisplayParameterValue(CUnitConversion.LENGTH_UNIT_SMALL, txtStart[i], lblOpenIntervals[i], PMData.WellConfig.perforations[i].dStart + PMData.WellConfig.dCompletionsOffset);
                CUnitConversion.DisplayParameterValue(CUnitConversion.LENGTH_UNIT_SMALL, txtEnd[i], lblOpenIntervals[i], PMData.WellConfig.perforations[i].dEnd + PMData.WellConfig.dCompletionsOffset);
            }

            // Orientation

            if (PMData.WellConfig.iOrientation == RTData.HORIZONTAL)
            {
                // Setting the vertical button true and then false makes its CheckedChanged event
                // fire with Checked false whatever its prior state. The horizontal button is then
                // checked.
                this.rbOrientationVertical.Checked = true;
                this.rbOrientationVertical.Checked = false;
                this.rbOrientationHorizontal.Checked = true;
            }
            else
            {
                this.rbOrientationVertical.Checked = true;
                this.rbOrientationHorizontal.Checked = false;
            }

            // Marks the text boxes as showing current values, which is what allows
            // GetWellParameters to read them back.
            bWellConfigurationChanged = true;
            SetWellParametersColours();
        }

        private void GetWellParameters()
        {
            // Only when the well tab shows the current values (DisplayWellParameters)
            if (!bWellConfigurationChanged)
                return;
            // The flag is cleared at once, so a second call without a new display reads nothing
            // and does not repeat the UTM conversion.
            bWellConfigurationChanged = false;

            PMData.WellConfig.dXPosition = CUnitConversion.fGetDialogValue(txtXCoordinate, 5);
            PMData.WellConfig.dYPosition = CUnitConversion.fGetDialogValue(txtYCoordinate, 6);
            PMData.WellConfig.dZPosition = CUnitConversion.fGetDialogValue(txtZCoordinate, 5);
            // The offset is read before the intervals so that they are made relative to the newly
            // entered reservoir top.
            PMData.WellConfig.dCompletionsOffset = CUnitConversion.fGetDialogValue(txtMDTopOfReservoir, 5);
            PMData.WellConfig.dDeviation = CUnitConversion.fGetDialogValue(txtDeviationFromVertical, CUnitConversion.ANGULAR_UNIT);
            PMData.WellConfig.dDip = CUnitConversion.fGetDialogValue(txtDipFromHorizontal, CUnitConversion.ANGULAR_UNIT);
            PMData.WellConfig.dAzimuth = CUnitConversion.fGetDialogValue(txtAzimunthCWNorth, CUnitConversion.ANGULAR_UNIT);
            PMData.WellConfig.dWellBoreRadius = CUnitConversion.fGetDialogValue(txtWellBoreRadius, CUnitConversion.LENGTH_UNIT_SMALL);

            // Open intervals are shown from the measured depth of the reservoir top
            for (int i = 0; i < 6; i++)
            {
                // Inverse of the display step: a shown 1510 with offset 1500 is stored as 10.
                PMData.WellConfig.perforations[i].dStart = CUnitConversion.fGetDialogValue(txtStart[i], CUnitConversion.LENGTH_UNIT_SMALL) - PMData.WellConfig.dCompletionsOffset;
                PMData.WellConfig.perforations[i].dEnd = CUnitConversion.fGetDialogValue(txtEnd[i], CUnitConversion.LENGTH_UNIT_SMALL) - PMData.WellConfig.dCompletionsOffset;
            }

            if (RTData.bUsingUTM)
            {
                // Converts the position back after the reverse conversion in
                // DisplayWellParameters, so PMData holds the original coordinate form again.
                objC2DCalculation.ConvertFromSEtoNE(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, ref PMData.WellConfig.dXPosition, ref PMData.WellConfig.dYPosition);
            }

            SetWellParametersColours();
        }

        //
        // Well Parameter Functions
        //
        //
        private void SetWellParametersColours()
        {
            // Recolours the well fields from the values in PMData.WellConfig, not from the text
            // boxes. It must therefore run after those values are updated, as both Display and Get
            // do.
            bool bMessage = false;
            int iRadiusDamaged = 0;
            var sb = new System.Text.StringBuilder();

            // Check if the Well Radius is negative //
            if (PMData.WellConfig.dWellBoreRadius <= 0)
            {
                // A radius of zero counts as invalid along with negative values; each check
                // colours its text box, caption and unit label together.
                txtWellBoreRadius.ForeColor = Color.Red;
                this.lblWellBoreRadius.ForeColor = Color.Red;
                label9.ForeColor = Color.Red; //unit
            }
            else
            {
                txtWellBoreRadius.ForeColor = Color.Black;
                lblWellBoreRadius.ForeColor = Color.Black;
                label9.ForeColor = Color.Black;
            }

            // Check if the azimuth is valid
            if ((PMData.WellConfig.dAzimuth < 0) || (PMData.WellConfig.dAzimuth > 360))
            {
                // Valid azimuths run from 0 to 360 inclusive, so both 0 and 360 stay black.
                txtAzimunthCWNorth.ForeColor = Color.Red;
                this.lblAzimunthCWNorth.ForeColor = Color.Red;
                label8.ForeColor = Color.Red; //unit
            }
            else
            {
                txtAzimunthCWNorth.ForeColor = Color.Black;
                lblAzimunthCWNorth.ForeColor = Color.Black;
                label8.ForeColor = Color.Black;
            }

            // Checks on coordinates
            if (PMData.WellConfig.iOrientation == RTData.HORIZONTAL) 	/* Horizonal Configuration */
            {
                // Check if model has no defined well geometry
                if (objC2DCalculation.bCheckIfInReservoir(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, puConstants.CHECKIF_UPPERPLANE, ref RTData.iWellRegion) == false)
                {
                    // The in-reservoir test is done on the upper plane and also writes the well's
                    // region into RTData.iWellRegion.
                    txtXCoordinate.ForeColor = Color.Red;
                    this.lblXCoordinate.ForeColor = Color.Red;
                    this.lbWellGeoXCoordinate.ForeColor = Color.Red;
                    txtYCoordinate.ForeColor = Color.Red;
                    this.lblYCoordinate.ForeColor = Color.Red;
                    this.lbWellGeoYCoord.ForeColor = Color.Red;
                }
                else
                {
                    txtXCoordinate.ForeColor = Color.Black;
                    this.lblXCoordinate.ForeColor = Color.Black;
                    this.lbWellGeoXCoordinate.ForeColor = Color.Black;
                    txtYCoordinate.ForeColor = Color.Black;
                    this.lblYCoordinate.ForeColor = Color.Black;
                    this.lbWellGeoYCoord.ForeColor = Color.Black;
                }

                // Check z coordinate for horizontal testing purposes
                bMessage = false;
                // A layer result of -1 or iNumSubLayers + 1 is flagged at once; only other values
                // go on to the within-layer check.
                int i = GetHorizontalWellAxisLayer();
                if (i == -1 || i == PMData.ResGeometry.iNumSubLayers + 1)
                {
                    bMessage = true;
                }
                else if (bCheckHorizontalWellWithinLayer(i) == false)
                {
                    bMessage = true;
                }

                if (bMessage)
                {
                    txtZCoordinate.ForeColor = Color.Red;
                    this.lblZCoordinate.ForeColor = Color.Red;
                    this.label4.ForeColor = Color.Red; // unit
                }
                else
                {
                    txtZCoordinate.ForeColor = Color.Black;
                    this.lblZCoordinate.ForeColor = Color.Black;
                    this.label4.ForeColor = Color.Black; // unit
                }
            }
            else // Vertical Configuration
            {
                bool bBadPosition;
                bool bMaxDamagedRadius;
                bool bToShowRedFlag;

                bBadPosition = false;
                bMaxDamagedRadius = false;
                bToShowRedFlag = false;

                // Check if the well lies outside the model //
                if (objC2DCalculation.bCheckIfInReservoir(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, puConstants.CHECKIF_UPPERPLANE, ref RTData.iWellRegion) == false)
                {
                    // Any one of three failures marks the X and Y fields red: outside the
                    // reservoir, damage radius off the model at the top position, or at the point
                    // from the slant check.
                    bBadPosition = true;
                }

                // Check if the MAX damaged radius lies on model
                objC2DCalculation.GetMaxDamageRadius(ref iRadiusDamaged);
                // The largest damage radius is fetched by ref and tested around the well's X and
                // Y.
                if (objC2DCalculation.bCheckDamageRadius(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, iRadiusDamaged) == false)
                {
                    bBadPosition = true;
                }
                // Check slanted vertical well
                double dX_PrevLayer = 0;
                // The slant check returns a second position through these refs. A failed slant
                // check marks the deviation field red, not the coordinates.
                double dY_PrevLayer = 0;
                if (objC2DCalculation.bCheckVertWellSlant(ref dX_PrevLayer, ref dY_PrevLayer) == false)
                {
                    bMaxDamagedRadius = true;
                }

                // The damage radius is tested again at the position from the slant check, so a
                // slanted well must keep the radius on the model at both points.
                if (objC2DCalculation.bCheckDamageRadius(dX_PrevLayer, dY_PrevLayer, iRadiusDamaged) == false)
                {
                    bBadPosition = true;
                }

                if (bBadPosition)
                {
                    txtXCoordinate.ForeColor = Color.Red;
                    this.lblXCoordinate.ForeColor = Color.Red;
                    this.lbWellGeoXCoordinate.ForeColor = Color.Red;
                    txtYCoordinate.ForeColor = Color.Red;
                    this.lblYCoordinate.ForeColor = Color.Red;
                    this.lbWellGeoYCoord.ForeColor = Color.Red;
                }
                else
                {
                    // The form is valid
                    txtXCoordinate.ForeColor = Color.Black;
                    this.lblXCoordinate.ForeColor = Color.Black;
                    this.lbWellGeoXCoordinate.ForeColor = Color.Black;
                    txtYCoordinate.ForeColor = Color.Black;
                    this.lblYCoordinate.ForeColor = Color.Black;
                    this.lbWellGeoYCoord.ForeColor = Color.Black;
                }

                // Check deviation from vertical
                bToShowRedFlag = false;
                // Valid deviation runs from 0 to 87 degrees inclusive. The field also turns red
                // when the slant check failed.
                if ((PMData.WellConfig.dDeviation < 0) || (PMData.WellConfig.dDeviation > 87))
                {
                    bToShowRedFlag = true;
                }
                if (bToShowRedFlag || bMaxDamagedRadius)
                {
                    txtDeviationFromVertical.ForeColor = Color.Red;
                    this.lblDeviationFromVertical.ForeColor = Color.Red;
                    this.label6.ForeColor = Color.Red;
                }
                else
                {
                    txtDeviationFromVertical.ForeColor = Color.Black;
                    this.lblDeviationFromVertical.ForeColor = Color.Black;
                    this.label6.ForeColor = Color.Black;
                }
            }


            // Check open intervals
            SetOpenIntervalsColours();
        }

        /// <summary>
        /// Colours the start and end box of each active open interval and greys the unused rows.
        /// Start is red for errors and orange for a later interval starting before the reservoir.
        /// End is red when it is not after start and orange when it runs past the reservoir. The
        /// horizontal and vertical branches differ only in which reservoir checks they call.
        /// </summary>
        private void SetOpenIntervalsColours()
        {
            int i;

            // iNumPerforations sets how many rows are checked; the rows from that count up to
            // index 5 are handled by the loop at the end.
            if (PMData.WellConfig.iOrientation == RTData.HORIZONTAL)
            {
                // Horizontal
                for (i = 0; i < PMData.WellConfig.iNumPerforations; i++)
                {
                    // Flags are reset for each interval, so one row's colours never depend on
                    // another row's flags, only on the previous row's values.
                    bool bError;
                    bool bWarning_BeforeReservoir;
                    bool bEndNegative;
                    bool bAfterReservoir;

                    bError = false;
                    bWarning_BeforeReservoir = false;
                    bEndNegative = false;
                    bAfterReservoir = false;

                    // Check the start of the interval
                    if (objC2DCalculation.bCheckHorizontalPerforationStart(i) == false)
                    {
                        // A start before the reservoir is an error for the first interval but only
                        // a warning for later ones.
                        if (i > 0)
                        {
                            bWarning_BeforeReservoir = true;
                        }
                        else
                        {
                            bError = true;
                        }
                    }

                    // Check ordering of intervals (overlap or before Start...)
                    if (i > 0)
                    {
                        // Intervals must not overlap: a start below the previous end is an error.
                        // For example, [0,10] followed by [8,20] colours the second start red.
                        if (PMData.WellConfig.perforations[i].dStart < PMData.WellConfig.perforations[i - 1].dEnd)
                        {
                            bError = true;
                        }
                    }
                    else if (PMData.WellConfig.perforations[i].dStart < (0 - 0.001))
                    {
                        // The first interval must start at or after the reservoir top, with a
                        // 0.001 tolerance, so -0.0005 passes and -0.002 fails.
                        bError = true;
                    }

                    // Check the end of the interval
                    if (objC2DCalculation.bCheckHorizontalPerforationEnd(i) == false)
                    {
                        // Ending past the reservoir is only a warning and colours just the end
                        // box.
                        bAfterReservoir = true;
                    }

                    if (PMData.WellConfig.perforations[i].dEnd <= PMData.WellConfig.perforations[i].dStart)
                    {
                        bError = true;
                        bEndNegative = true;
                    }

                    // Now modify the boxes to reflect required data
                    {

                        // Red takes precedence over orange, which takes precedence over the normal
                        // black-on-white colours.
                        if (bError)
                        {
                            {
                                this.txtStart[i].ForeColor = Color.White;
                                this.txtStart[i].BackColor = Color.Red;
                            }
                        }
                        else if (bWarning_BeforeReservoir)
                        {
                            this.txtStart[i].ForeColor = Color.White;
                            this.txtStart[i].BackColor = Color.Orange;
                        }
                        else
                        {
                            this.txtStart[i].ForeColor = Color.Black;
                            this.txtStart[i].BackColor = Color.White;
                        }

                        if (bEndNegative)
                        {
                            this.txtEnd[i].ForeColor = Color.White;
                            this.txtEnd[i].BackColor = Color.Red;
                        }
                        else if (bAfterReservoir)
                        {
                            this.txtEnd[i].ForeColor = Color.White;
                            this.txtEnd[i].BackColor = Color.Orange;
                        }
                        else
                        {
                            this.txtEnd[i].ForeColor = Color.Black;
                            this.txtEnd[i].BackColor = Color.White;
                        }
                    }
                }
            }
            else
            {
                // Vertical
                for (i = 0; i < PMData.WellConfig.iNumPerforations; i++)
                {
                    // Same rules as the horizontal branch, using the vertical start and end
                    // checks.
                    bool bError;
                    bool bWarning_BeforeReservoir;
                    bool bEndNegative;
                    bool bAfterReservoir;
                    bError = false;
                    bWarning_BeforeReservoir = false;
                    bEndNegative = false;
                    bAfterReservoir = false;


                    // Check the Start of the interval

                    if (objC2DCalculation.bCheckVerticalPerforationStart(i) == false)
                    {
                        // A failed start check is a warning from the second interval on, but an
                        // error for the first.
                        if (i > 0)
                        {
                            bWarning_BeforeReservoir = true;
                        }
                        else
                        {
                            bError = true;
                        }
                    }

                    // Check ordering of intervals (overlap or before Start...)
                    if (i > 0)
                    {
                        // Overlap check: each start must be at or after the previous interval's
                        // end.
                        if (PMData.WellConfig.perforations[i].dStart < PMData.WellConfig.perforations[i - 1].dEnd)
                        {
                            bError = true;
                        }
                    }
                    else if (PMData.WellConfig.perforations[i].dStart < (0 - 0.001))
                    {
                        // The first interval may start no more than 0.001 above the reservoir top.
                        bError = true;
                    }



                    // Check the end of the interval
                    if (objC2DCalculation.bCheckVerticalPerforationEnd(i) == false)
                    {
                        // Past the reservoir only warns; the end box turns orange unless it is
                        // already red.
                        bAfterReservoir = true;
                    }

                    if (PMData.WellConfig.perforations[i].dEnd <= PMData.WellConfig.perforations[i].dStart)
                    {
                        bError = true;
                        bEndNegative = true;
                    }

                    // Now modify the boxes to reflect required data


                    if (bError)
                    {
                        // Any error, from the reservoir check, overlap or an end not after start,
                        // turns the start box red.
                        this.txtStart[i].ForeColor = Color.White;
                        this.txtStart[i].BackColor = Color.Red;
                    }
                    else if (bWarning_BeforeReservoir)
                    {
                        this.txtStart[i].ForeColor = Color.White;
                        this.txtStart[i].BackColor = Color.Orange;
                    }
                    else
                    {
                        this.txtStart[i].ForeColor = Color.Black;
                        this.txtStart[i].BackColor = Color.White;
                    }

                    if (bEndNegative)
                    {
                        this.txtEnd[i].ForeColor = Color.White;
                        this.txtEnd[i].BackColor = Color.Red;
                    }
                    else if (bAfterReservoir)
                    {
                        this.txtEnd[i].ForeColor = Color.White;
                        this.txtEnd[i].BackColor = Color.Orange;
                    }
                    else
                    {
                        this.txtEnd[i].ForeColor = Color.Black;
                        this.txtEnd[i].BackColor = Color.White;
                    }
                }
            }

            // Now handle the case where Some Coordinates are ignored...
            for (i = PMData.WellConfig.iNumPerforations; i < 6; i++)
            {
                // Unused rows take the count box's background colour with black text, which clears
                // any red or orange left from earlier checks.
                this.txtStart[i].ForeColor = Color.Black;
                this.txtStart[i].BackColor = this.numDropCompletion.BackColor;

                this.txtEnd[i].ForeColor = Color.Black;
                this.txtEnd[i].BackColor = this.numDropCompletion.BackColor;
            }

        }

        private void rbOrientationVertical_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the orientation straight into PMData as soon as the button changes, without
            // waiting for GetWellParameters.
            if (this.rbOrientationVertical.Checked)
            {
                {
                    // A vertical well takes its depth from elsewhere, so the Z box is disabled and
                    // the label is given the MESSAGE5 text.
                    txtZCoordinate.Enabled = false;
                    label5.Text = RTData.resManager.GetString("MESSAGE5");
                }

                // The deviation box is active only for vertical wells, matching the deviation
                // check in SetWellParametersColours, which runs only in the vertical branch.
                txtDeviationFromVertical.Enabled = true; //Enable the deviation box.
                PMData.WellConfig.iOrientation = puConstants.VERTICAL_WELL;
            }
            else
            {
                {
                    // A horizontal well needs Z for its axis layer, so the box is enabled and the
                    // label is given the MESSAGE6 text.
                    txtZCoordinate.Enabled = true;
                    label5.Text = RTData.resManager.GetString("MESSAGE6");
                }

                txtDeviationFromVertical.Enabled = false; //and disable it
                PMData.WellConfig.iOrientation = RTData.HORIZONTAL;
            }
        }


        private void numDropCompletion_ValueChanged(object sender, System.EventArgs e)
        {
            // The count is stored at once and the interval boxes enabled to match. Setting this
            // control's Value in DisplayWellParameters raises this handler too whenever the value
            // changes.
            PMData.WellConfig.iNumPerforations = (int)this.numDropCompletion.Value;
            ToggleWellBoreOpenIntervalTextBox(PMData.WellConfig.iNumPerforations);
        }

    }


}
