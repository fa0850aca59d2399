/*
 * Event handlers that tie the main form's toolbars, sliders, check boxes, fluid radio buttons and
 * model-check tree to the 2D plot object objC2DCalculation, the run-time state RTData, the model
 * data PMData and the static objPanSys. Edits in the material text boxes write straight into the
 * regional property arrays, and each one recomputes the damaged-zone value for display. Mouse-mode
 * buttons and zoom sliders change objC2DCalculation's mode and scale and then repaint. btn3D_Click
 * flips RTData.bElevation first, and every later view step reads that flag to decide which
 * toolbar, sliders and viewer are visible. The fluid-property buttons read the form into the
 * model, prepare PVT data, call CDataPrepInterface with objPanSys and reload PVT data when asked.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Reflection;

using PanSysData;
using System.Resources;

namespace PMNumDataPrep
{
    public partial class CFrmMain : Form
    {
        #region Events
        ///////////////////////////////////////////////////////////////////////////
        /// 3D Events for tooltip
        ///////////////////////////////////////////////////////////////////////////

        private void Handle3DEvents_MouseEnter(object sender, EventArgs e)
        {
            // Shared enter handler for the 3D toolbar buttons; a null sender sets the general
            // toolbar tooltip and skips the flag update, and any other sender must be a
            // ToolStripButton or the cast below throws.
            ToolStripButton btn = null;                   
            
            if (sender == null)
            {
                objToolTip.SetToolTip(toolStrip2, "3D Toolbar");
            }
            else
            {
                // Buttons are matched by comparing Name strings against the designer fields, so a
                // renamed button falls through and keeps the code -1.
                btn = (ToolStripButton)sender;              
                // Enable Tool tips                                          
                objToolTip.SetToolTip(toolStrip2, btn.ToolTipText);

                // Determine which event will occur when 
                // mouse is clicked                                       
                int iButton = -1;
                // Each branch turns one button into its PM3DViewerDigEvents code; the code is
                // passed to Toggle3DFlags, so the action follows whichever button the pointer is
                // over when the click comes.
                if (btn.Name == tBtnReservoirThicknessZoomIn.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.THICKNESS_ZOOM_IN;
                }
                else if (btn.Name == tBtnReservoirThicknessZoomOut.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.THICKNESS_ZOOM_OUT;
                }
                else if (btn.Name == tBtnReservoirZoomIn.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.RESERVOIR_ZOOM_IN;
                }
                else if (btn.Name == tBtnReservoirZoomOut.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.RESERVOIR_ZOOM_OUT;
                }
                else if (btn.Name == tBtnWellZoomIn.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.WELL_ZOOM_IN;
                }
                else if (btn.Name == tBtnWellZoomOut.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.WELL_ZOOM_OUT;
                }
                else if (btn.Name == tBtnRotateXUp.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.ROTATE_X_UP;
                }
                else if (btn.Name == tBtnRotateXDown.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.ROTATE_X_DOWN;
                }
                else if (btn.Name == tBtnRotateYLeft.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.ROTATE_Y_LEFT;
                }
                else if (btn.Name == tBtnRotateYRight.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.ROTATE_Y_RIGHT;
                }
                else if (btn.Name == tBtnRotateZLeft.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.ROTATE_Z_LEFT;
                }
                else if (btn.Name == tBtnRotateZRight.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.ROTATE_Z_RIGHT;
                }
                else if (btn.Name == tBtnPanUp.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.PAN_UP;
                }
                else if (btn.Name == tBtnPanDown.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.PAN_DOWN;
                }
                else if (btn.Name == tBtnPanLeft.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.PAN_LEFT;
                }
                else if (btn.Name == tBtnPanRight.Name)
                {
                    iButton = (int)PM3DViewerDigEvents.PAN_RIGHT;
                }

                // Arms the chosen 3D action; a button matching no branch arms -1.
                Toggle3DFlags(iButton, true);
            }
                       
        }

        /// <summary>
        /// Leaving any 3D button clears the armed action with the code -1 and false, so a click off
        /// a button starts nothing.
        /// </summary>
        private void Handle3DEvents_MouseLeave(object sender, EventArgs e)
        {
            Toggle3DFlags(-1, false);
        }

        private void rdOil_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on both check and uncheck; each call first resets the shared fluid type to oil
            // before reading the regional material record.
            REGIONAL_MATERIAL_PROPS mtrl = null;
            RTData.iFluidType = RTData.OIL;
            int iReg, iSubLay;

            // The spinners count from 1 and the array from 0, so layer 1 and region 3 read
            // Regional[0, 2].
            iSubLay = (int)numLAYERSPIN.Value - 1;
            iReg = (int)numREGIONSPIN.Value - 1;
            mtrl = PMData.MaterialProperties.Regional[iSubLay, iReg];            

            // Only the checked button refreshes the display: the skin box is disabled, and the
            // multiphase box is unchecked, which raises checkBox3_CheckedChanged if it was
            // checked.
            if (rdOil.Checked)
            {
                // Update display
                txtDSKINEDIT.Enabled = false;
                checkBox3.Enabled = false;
                checkBox3.Checked = false;           

                // Oil uses the liquid FVF and viscosity unit items, unlike the gas and condensate
                // handlers, which use the GAS_ items for the same stored values.
                CUnitConversion.DisplayParameterValue((int)PanSysData.DialogItems.FVF, txtFVFEDIT, lblFVFEDIT, mtrl.dFVF);
                CUnitConversion.DisplayParameterValue((int)PanSysData.DialogItems.VISCOSITY, txtVISCOSITYEDIT, lblVISCOSITYEDIT, mtrl.dViscosity);
                CUnitConversion.DisplayParameterValue((int)PanSysData.DialogItems.COMPRESSIBILITY, txtCOMPEDIT, lblCOMPEDIT, mtrl.dCompressibility);
            }
        }

        /// <summary>
        /// Same pattern as the oil handler: the fluid type is reset to oil on every call and moved
        /// to gas only in the checked branch.
        /// </summary>
        private void rdGas_CheckedChanged(object sender, EventArgs e)
        {
            REGIONAL_MATERIAL_PROPS mtrl = null;
            RTData.iFluidType = RTData.OIL;
            int iReg, iSubLay;

            iSubLay = (int)numLAYERSPIN.Value - 1;
            iReg = (int)numREGIONSPIN.Value - 1;
            mtrl = PMData.MaterialProperties.Regional[iSubLay, iReg];

            // Gas enables the skin box but keeps the multiphase box disabled and unchecked.
            if (rdGas.Checked)
            {
                txtDSKINEDIT.Enabled = true;
                checkBox3.Enabled = false;
                checkBox3.Checked = false;
                RTData.iFluidType = RTData.GAS;

                // The stored FVF and viscosity are shown through the gas unit items, so the same
                // numbers can show different text than under oil.
                CUnitConversion.DisplayParameterValue((int)PanSysData.DialogItems.GAS_FVF, txtFVFEDIT, lblFVFEDIT, mtrl.dFVF);
                CUnitConversion.DisplayParameterValue((int)PanSysData.DialogItems.GAS_VISCOSITY, txtVISCOSITYEDIT, lblVISCOSITYEDIT, mtrl.dViscosity);
                CUnitConversion.DisplayParameterValue((int)PanSysData.DialogItems.COMPRESSIBILITY, txtCOMPEDIT, lblCOMPEDIT, mtrl.dCompressibility);
            }
          
        }

        /// <summary>
        /// Condensate is the only fluid that enables checkBox3, so the multiphase pseudo options
        /// can be reached only from here.
        /// </summary>
        private void rdCondensate_CheckedChanged(object sender, EventArgs e)
        {
            REGIONAL_MATERIAL_PROPS mtrl = null;
            RTData.iFluidType = RTData.OIL;
            int iReg, iSubLay;

            iSubLay = (int)numLAYERSPIN.Value - 1;
            iReg = (int)numREGIONSPIN.Value - 1;
            mtrl = PMData.MaterialProperties.Regional[iSubLay, iReg];

            // Unlike gas, the multiphase box keeps its checked state and is not cleared.
            if (rdCondensate.Checked)
            {
                txtDSKINEDIT.Enabled = true;
                checkBox3.Enabled = true;
                // Fluid type is moved to condensate only while this button is checked; an uncheck
                // leaves the oil value set above.
                RTData.iFluidType = RTData.COND;

                CUnitConversion.DisplayParameterValue((int)PanSysData.DialogItems.GAS_FVF, txtFVFEDIT, lblFVFEDIT, mtrl.dFVF);
                CUnitConversion.DisplayParameterValue((int)PanSysData.DialogItems.GAS_VISCOSITY, txtVISCOSITYEDIT, lblVISCOSITYEDIT, mtrl.dViscosity);
                CUnitConversion.DisplayParameterValue((int)PanSysData.DialogItems.COMPRESSIBILITY, txtCOMPEDIT, lblCOMPEDIT, mtrl.dCompressibility);
            }
        }

        /// <summary>
        /// Runs on every text change, so each keystroke stores a value parsed through the
        /// permeability unit into the current sublayer and region.
        /// </summary>
        private void txtPERMXEDIT_TextChanged(object sender, EventArgs e)
        {
            // Update New values
            RTData.iWellRegion = RTData.iCurrentRegion;
            // Index order is [sublayer, region], the same as the spinner-based handlers above.
            PMData.MaterialProperties.Regional[RTData.iCurrentSubLayer, RTData.iCurrentRegion].dXPerm =
                CUnitConversion.fGetDialogValue(txtPERMXEDIT, (int)PanSysData.DialogItems.REGIONAL_PERMEABILITY);
            // Update Kd and then Display if its Well region
            objC2DCalculation.CalculateKD(PMData.MaterialProperties.Well[ RTData.iCurrentSubLayer].dDamageRadius, 
                                                                                            RTData.iCurrentSubLayer);
            // Update Display
            CUnitConversion.DisplayParameterValue((int)PanSysData.DialogItems.REGIONAL_PERMEABILITY, txtDAMAGEKEDIT, lblDAMAGEKEDIT, PMData.MaterialProperties.Well[ RTData.iCurrentSubLayer].dDamagePerm);
        }

        /// <summary>
        /// Same flow as the X permeability handler, for the Y component.
        /// </summary>
        private void txtPERMYEDIT_TextChanged(object sender, EventArgs e)
        {
            //Set the WellRegion to Current Region if it was this case
            RTData.iWellRegion = RTData.iCurrentRegion;
            // Update New values
            PMData.MaterialProperties.Regional[ RTData.iCurrentSubLayer, RTData.iCurrentRegion].dYPerm = 
                CUnitConversion.fGetDialogValue(txtPERMYEDIT, (int)PanSysData.DialogItems.REGIONAL_PERMEABILITY);
            // Update Kd and then Display if its Well region
            objC2DCalculation.CalculateKD(PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius,  
                                                                                                RTData.iCurrentSubLayer);
            // Update Display
            CUnitConversion.DisplayParameterValue((int)PanSysData.DialogItems.REGIONAL_PERMEABILITY, txtDAMAGEKEDIT, lblDAMAGEKEDIT, PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamagePerm);
        }

        /// <summary>
        /// Same flow as the X permeability handler, for the Z component.
        /// </summary>
        private void txtPERMZEDIT_TextChanged(object sender, EventArgs e)
        {
            //Set the WellRegion to Current Region if it was this case
            RTData.iWellRegion = RTData.iCurrentRegion;
            // Update New values
            PMData.MaterialProperties.Regional[RTData.iCurrentSubLayer, RTData.iCurrentRegion].dZPerm = 
                CUnitConversion.fGetDialogValue(txtPERMZEDIT, (int)PanSysData.DialogItems.REGIONAL_PERMEABILITY);
            // Update Kd and then Display if its Well region
            objC2DCalculation.CalculateKD(PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius,  
                                                                                                RTData.iCurrentSubLayer);
            // Update Display
            CUnitConversion.DisplayParameterValue((int)PanSysData.DialogItems.REGIONAL_PERMEABILITY, txtDAMAGEKEDIT, lblDAMAGEKEDIT, PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamagePerm);
        }

        /// <summary>
        /// Principal axis direction is parsed with the angular unit rather than a dialog item, yet
        /// the damaged value is recomputed and shown just as for the permeabilities.
        /// </summary>
        private void txtPRINCXAXISEDIT_TextChanged(object sender, EventArgs e)
        {
            //Set the WellRegion to Current Region if it was this case
            RTData.iWellRegion = RTData.iCurrentRegion;
            // Update New values
            PMData.MaterialProperties.Regional[RTData.iCurrentSubLayer, RTData.iCurrentRegion].dXPrincipalDir = 
                CUnitConversion.fGetDialogValue(txtPRINCXAXISEDIT, CUnitConversion.ANGULAR_UNIT);
            // Update Kd and then Display if its Well region
            objC2DCalculation.CalculateKD(PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius,  
                                                                                                RTData.iCurrentSubLayer);
            // Update Display
            CUnitConversion.DisplayParameterValue((int)PanSysData.DialogItems.REGIONAL_PERMEABILITY, txtDAMAGEKEDIT, lblDAMAGEKEDIT, PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamagePerm);
        }

        /// <summary>
        /// Fits the whole model into view, then repaints the plot and the annotation key window so
        /// both match the new extents.
        /// </summary>
        private void tBtnZoomExtents_Click(object sender, EventArgs e)
        {                       
            // Redraw
            objC2DCalculation.ZoomExtents();
            objC2DCalculation.DoPaint();
            objKeyWindow.DrawAnnotWnd();
        }
        
        /// <summary>
        /// Select and Move set their mode directly; like the other mode buttons they drop any
        /// current selection and then refresh the cursor and hint.
        /// </summary>
        private void tBtnSelect_Click(object sender, EventArgs e)
        {
            objC2DCalculation.iMouseMode = (int)MOUSE_MODE.SELECT;
            objC2DCalculation.bSomethingSelected = false;
            SetCheckCursorHint();
        }

        private void tBtnMove_Click(object sender, EventArgs e)
        {           
            objC2DCalculation.iMouseMode = (int)MOUSE_MODE.MOVE;
            objC2DCalculation.bSomethingSelected = false;
            SetCheckCursorHint();
        }

        /// <summary>
        /// Draw works as a toggle: a second press goes back to select mode.
        /// </summary>
        private void tBtnDraw_Click(object sender, EventArgs e)
        {
            // Default:
            // if in draw mode we go back to select mode
            if (objC2DCalculation.iMouseMode == (int)MOUSE_MODE.DRAW)
            {
                objC2DCalculation.iMouseMode = (int)MOUSE_MODE.SELECT;
            }
            else
            {
                objC2DCalculation.iMouseMode = (int)MOUSE_MODE.DRAW;
            }
            objC2DCalculation.bSomethingSelected = false;

            SetCheckCursorHint();
        }

        /// <summary>
        /// Zoom is a toggle as well, and a press during a pan is ignored so that one drag cannot be
        /// both.
        /// </summary>
        private void tBtnZoom_Click(object sender, EventArgs e)
        {
            // Default:
            // if in zoom mode we go back to select mode
            if (objC2DCalculation.IsPanning())
                return;

            if (objC2DCalculation.iMouseMode == (int)MOUSE_MODE.ZOOM)
            {
                objC2DCalculation.iMouseMode = (int)MOUSE_MODE.SELECT;
            }
            else
            {
                objC2DCalculation.iMouseMode = (int)MOUSE_MODE.ZOOM;
            }
            objC2DCalculation.bSomethingSelected = false;
            SetCheckCursorHint();
        }

        /// <summary>
        /// Pan is the mirror of zoom: toggles with select and is ignored while a zoom is in
        /// progress.
        /// </summary>
        private void tBtnPan_Click(object sender, EventArgs e)
        {
            // Default:
            // if in pan mode we go back to select mode
            if (objC2DCalculation.IsZooming())
                return;

            if (objC2DCalculation.iMouseMode == (int)MOUSE_MODE.PAN)
            {
                objC2DCalculation.iMouseMode = (int)MOUSE_MODE.SELECT;
            }
            else
            {
                objC2DCalculation.iMouseMode = (int)MOUSE_MODE.PAN;               
            }
            objC2DCalculation.bSomethingSelected = false;
            SetCheckCursorHint();
        }

        private void toolStrip3_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }


        /// <summary>
        /// Scales X from the value stored at mouse-down, not from the current scale, so one drag
        /// gives one steady zoom.
        /// </summary>
        private void tbrZoomX_Scroll(object sender, EventArgs e)
        {
            double   dScaleX;
            double   dRatio;   
            double dScaleBase;
            int iVal, iMax, iMiddle;

            // Set up initial values
            iMax = tbrZoomX.Maximum;            
            // The slider's middle is the neutral point; with a Maximum of 20 the middle is 10.
            iMiddle = iMax / 2;
            iVal = tbrZoomX.Value;
            dScaleBase = 0.90;

            // Each step right of the middle multiplies by 0.9 and each step left divides by it,
            // e.g. value 12 gives 0.9^2 = 0.81 and value 8 gives about 1.235.
            dRatio = Math.Pow(dScaleBase, (iVal - iMiddle));

            // Just set X           
            dScaleX = objC2DCalculation.PreZoomScaleX * dRatio;            
            // X scale is PreZoomScaleX times the ratio, so it relies on tbrZoomX_MouseDown having
            // stored that value first.
            objC2DCalculation.AlterScaleX(dScaleX);

            // Keep ratio Y in sink
            dScaleX = objC2DCalculation.YX_ratio * dScaleX;               
            objC2DCalculation.AlterScaleY(dScaleX);

            // Repaint the Reservoir Screen
            objC2DCalculation.DoPaint();
        }

        private void ResBackPanel_MouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Stores the starting X scale that the Scroll handler multiplies by during this drag.
        /// </summary>
        private void tbrZoomX_MouseDown(object sender, MouseEventArgs e)
        {
            // Store Scale
            objC2DCalculation.PreZoomScaleX = objC2DCalculation.CurrentScaleX;

        }

        /// <summary>
        /// Puts the slider back at the middle after each drag so the next drag starts at ratio 1;
        /// the new scale stays because Scroll is raised by user movement, not by setting Value.
        /// </summary>
        private void tbrZoomX_MouseUp(object sender, MouseEventArgs e)
        {
            // Reset to mid point            
            tbrZoomX.Value = tbrZoomX.Maximum / 2;           
        }
            

        /// <summary>
        /// The lock flag is flipped rather than read from Checked, so it matches the box only while
        /// the two start in agreement.
        /// </summary>
        private void ckbLockScales_CheckedChanged(object sender, EventArgs e)
        {
            // Change Mode
            objC2DCalculation.bLockXYScales = ! objC2DCalculation.bLockXYScales;

            // Right separation ratio between scales
            if (objC2DCalculation.bLockXYScales)
            {
                // Locking hides the Y slider and sets YX_ratio to 1.0, so later X drags give Y the
                // same scale as X.
                ToggleZoomY(false);

                objC2DCalculation.YX_ratio = 1.0;                

                // Update display
                objC2DCalculation.DoPaint();
            }
            else
            {
                // Unlocking only shows the Y slider; YX_ratio stays 1.0 until the Y slider is
                // moved.
                ToggleZoomY(true);
            }
        }

        /// <summary>
        /// Same 0.9-per-step scheme as the X slider, applied to Y from PreZoomScaleY.
        /// </summary>
        private void tbrZoomY_Scroll(object sender, EventArgs e)
        {
            double dScaleY;
            double dRatio;
            double dScaleBase;
            int iVal, iMax, iMiddle;

            // Set up initial values
            iMax = tbrZoomY.Maximum;
            iMiddle = iMax / 2;
            iVal = tbrZoomY.Value;
            dScaleBase = 0.90;

            dRatio = Math.Pow(dScaleBase, (iVal - iMiddle));

            // Just set Y
            dScaleY = objC2DCalculation.PreZoomScaleY * dRatio;            
            // Only Y is changed here; X stays as it was.
            objC2DCalculation.AlterScaleY(dScaleY);

            // Keep track of YX_ratio at all times                            
            objC2DCalculation.YX_ratio = dScaleY / objC2DCalculation.CurrentScaleX;

            // Update display
            objC2DCalculation.DoPaint();
        }

        /// <summary>
        /// Stores the starting Y scale for the Y Scroll handler.
        /// </summary>
        private void tbrZoomY_MouseDown(object sender, MouseEventArgs e)
        {
            // Store Scale
            objC2DCalculation.PreZoomScaleY = objC2DCalculation.CurrentScaleY;
        }

        /// <summary>
        /// Returns the Y slider to neutral after each drag, as for X.
        /// </summary>
        private void tbrZoomY_MouseUp(object sender, MouseEventArgs e)
        {
            // Reset to mid point            
            tbrZoomY.Value = tbrZoomY.Maximum / 2;

        }

        /// <summary>
        /// Snap flag is flipped rather than read from Checked, like the scale lock.
        /// </summary>
        private void chkSnap_CheckedChanged(object sender, EventArgs e)
        {
            // Enable/Disable Snap to grid
            objC2DCalculation.bSnapToGrid = !objC2DCalculation.bSnapToGrid;

            // Default value 
            if (objC2DCalculation.bSnapToGrid)
            {
                // Default value    
                objC2DCalculation.dSnapGridSpacing = CUnitConversion.fGetDialogValue(txtSnapGridSpacing, (int)PanSysData.DialogItems.SNAP_GRID);
            }
            // Repaints in both states so the grid appears or disappears at once.
            objC2DCalculation.DoPaint();
        }

        /// <summary>
        /// Checks and stores the snap spacing on every keystroke; zero is refused and a negative
        /// value is made positive.
        /// </summary>
        private void txtSnapGridSpacing_TextChanged(object sender, EventArgs e)
        {
            double dOldSpacing;
            string szEntry;

            // Sanity check
            szEntry = null;
            // Keeps the prior spacing so a zero entry can be undone.
            dOldSpacing = objC2DCalculation.dSnapGridSpacing;

            objC2DCalculation.dSnapGridSpacing = CUnitConversion.fGetDialogValue(txtSnapGridSpacing, (int)PanSysData.DialogItems.SNAP_GRID);

            // A zero spacing is refused: the prior value is restored and written back to the box,
            // which raises this handler again with that value.
            if (objC2DCalculation.dSnapGridSpacing == 0)
            { // Don't Accept an spacing of 0

                // Restore Former
                objC2DCalculation.dSnapGridSpacing = dOldSpacing;

                // Get Old Value And reset it
                szEntry = CUnitConversion.DisplayStringValue((int)PanSysData.DialogItems.SNAP_GRID, dOldSpacing);

                // Update Code                
                txtSnapGridSpacing.Text = szEntry;
            }
            else if (objC2DCalculation.dSnapGridSpacing < 0)
            {
                // Negative spacing is turned positive
                objC2DCalculation.dSnapGridSpacing = Math.Abs(objC2DCalculation.dSnapGridSpacing);

                // Reset to correct
                szEntry = CUnitConversion.DisplayStringValue((int)PanSysData.DialogItems.SNAP_GRID, objC2DCalculation.dSnapGridSpacing);

                // Update Code                
                txtSnapGridSpacing.Text = szEntry;
            }           

            // Paint Grid if needed
            if (!bTextChanged)                
            {
                // Redraw              
                objC2DCalculation.DoPaint();
            }
        }


        private void ResBackPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private void ReservoirPanel_Scroll(object sender, ScrollEventArgs e)
        {

        }

        /// <summary>
        /// Toggles between the 2D plan and the 3D elevation view; RTData.bElevation is changed
        /// before the view calls because they read it.
        /// </summary>
        private void btn3D_Click(object sender, EventArgs e)
        {
            StringBuilder szError = null;

            // Turn Off View
            if (RTData.bElevation == true)
            {
                // Leaving 3D clears the flag first so Switch2DControls restores the 2D controls.
                RTData.bElevation = false;

                // Turn Off Graphics
                TurnOff3DView();

                // Control Plot objects needed
                Switch2DControls();
            }
            else // Turn On View
            {
                // Before going ahead check state of updated arrangement
                // Elevation Condition Check                
                szError = new StringBuilder();
                // Before entering 3D the geometry is checked; only ELEVATION_INVALID stops the
                // switch, other return codes go ahead.
                int ret = objC2DCalculation.CheckGeometry(szError);

                // Without reservoir thicknesses there is nothing to draw in elevation, so the user
                // is warned and the flag stays off.
                if (ret == (int)RETURN_TYPE.ELEVATION_INVALID)
                {
                    MessageBox.Show("Must define reservoir thicknesses for elevation view",
                                          "Information",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Warning);
                    return;
                }

                // Going Ahead
                RTData.bElevation = true;

                // Turn On Graphics
                TurnOn3DView();

                // Control Plot objects needed
                Switch2DControls();
            }
        }

        /***************************************************************
        *                       Accesors
        ***************************************************************/
        public static CPanSysGlobalData GetPanSysGlobalData()
        {
            // Static accessors share one CPanSysGlobalData across the program; the same object is
            // later passed to CDataPrepInterface.
            return objPanSys;
        }

        public static void SetPanSysGlobalData(CPanSysGlobalData objGlobalPanSys)
        {
            objPanSys = objGlobalPanSys;
        }

        public static void SetPMRegData(PanSysData.PMRegistryData sPMRegData)
        {
            // Copies the four string fields one by one into the static PMRegData rather than
            // storing the passed value.
            PMRegData.szConf = sPMRegData.szConf;
            PMRegData.szName = sPMRegData.szName;
            PMRegData.szIniFile = sPMRegData.szIniFile;
            PMRegData.szKeyLocation = sPMRegData.szKeyLocation;
        }

        /// <summary>
        /// Shows or hides the 2D-only controls to match RTData.bElevation; call it after that flag
        /// changes.
        /// </summary>
        public void Switch2DControls()
        {
            // Layout is suspended so the many visibility changes below lay out once at
            // ResumeLayout.
            this.SuspendLayout();
            
            // Allow Backspace for deletion of items only in 2D
            objC2DCalculation.bCanBackSpace = !RTData.bElevation;

            // North/East labels and the mouse coordinate panel make sense only on the 2D plan.
            lblNorth.Visible = !RTData.bElevation;
            lblEast.Visible = !RTData.bElevation;
            MouseXYPanel.Visible = !RTData.bElevation;

            // Going to 3D saves the region key state in b2DRegionKeyState and hides the key, so it
            // can be put back on return.
            if (RTData.bElevation)
            {
                // Toggle back key active off
                objC2DCalculation.b2DRegionKeyState = objC2DCalculation.bShowRegionKey;
                objC2DCalculation.bShowRegionKey = false;

                objKeyWindow.Hide();
            }
            else
            {
                // Fill window
                ReservoirPanel.Dock = DockStyle.None;
                
                // Set back key to original state
                objC2DCalculation.bShowRegionKey = objC2DCalculation.b2DRegionKeyState;

                if (objC2DCalculation.bShowRegionKey)
                {
                    objKeyWindow.Show();
                }

                //Reactivate     
                this.Activate();                
            }
            
            // Default for View - check for this in 3D toggle call from menu
            Toggle2DControls();

            this.ResumeLayout();

            // In 2D the resize handler runs after layout resumes so the plot is fitted to the
            // undocked panel.
            if(! RTData.bElevation)
                CFrmMain_Resize(null, null);

        }

        /// <summary>
        /// Shows the 2D toolbar, hides the viewer and sets the button text to 3D so the next press
        /// turns 3D on.
        /// </summary>
        private void TurnOff3DView()
        {
            toolStrip2.Visible = false; //Turn off Main 3D toolbar
            toolStrip3.Visible = true;

            // Hide 3D Viewer
            PM3DViewer.Hide();
            ReservoirPanel.Refresh();
            btn3D.Text = "3D";

        }

        /// <summary>
        /// Switches the plot object to elevation, docks the viewer to fill the reservoir panel and
        /// adds it there before handing over the data.
        /// </summary>
        private void TurnOn3DView()
        {
            objC2DCalculation.SetView((int)RETURN_TYPE.ELEVATION);

            // Dock Window to Panel
            PM3DViewer.Dock = DockStyle.Fill;
            ReservoirPanel.Controls.Add(PM3DViewer);

            TurnOn3DViewDetail();
        }
               
        /// <summary>
        /// The viewer holds references to the 2D plot object and the model sections, so it draws
        /// the current model without its own copy.
        /// </summary>
        private void TurnOn3DViewDetail()
        {
            /////////////////////////////////////////////////////////////////
            // Send Stuff to the 3D Controls
            /////////////////////////////////////////////////////////////////
            PM3DViewer.PM2DVals = objC2DCalculation;
            PM3DViewer.ResGeometry = PMData.ResGeometry;
            PM3DViewer.ResRegions = PMData.ReservoirAreal;
            PM3DViewer.iOrientation = PMData.ResGeometry.iDirection;
            PM3DViewer.WellConfig = PMData.WellConfig;
            PM3DViewer.MaterialProperties = PMData.MaterialProperties;
            PM3DViewer.Enabled = true;

            // To avoid inconsistency between the 2D and 3D viewer. Wrote the InitGLContext() which will simulate
            // rearrangeEventsHandler() this.size_callback(this, null). 
            PM3DViewer.InitGLContext();

            // Show 3DViewer
            ReservoirPanel.Refresh();
            PM3DViewer.Show();

            // Place holder
            btn3D.Text = "2D";
        }
     
        /// <summary>
        /// Chooses the toolbar and slider set by RTData.bElevation: toolStrip3 and the zoom
        /// controls for 2D, toolStrip2 for 3D.
        /// </summary>
        private void Toggle2DControls()
        {
            if (! RTData.bElevation)
            {
                ToggleZoomX(true);
                // In 2D the Y slider is shown only while the scales are unlocked, matching
                // ckbLockScales_CheckedChanged.
                if (!ckbLockScales.Checked)
                {
                    ToggleZoomY(true);
                }

                numLayerView.Visible = true;
                label23.Visible = true;

                toolStrip2.Visible = false;
                toolStrip3.Visible = true;
            }
            else
            {
                ToggleZoomX(false);
                ToggleZoomY(false);

                numLayerView.Visible = false;
                label23.Visible = false;

                toolStrip2.Visible = true;
                toolStrip3.Visible = false;
            }
            // Hint and cursor are refreshed after the controls change so they match the view now
            // shown.
            SetHint();
            SetCursor();
        }

        /// <summary>
        /// Shows or hides the Y zoom slider together with its three labels.
        /// </summary>
        private void ToggleZoomY(bool On)
        {
            if (On)
            {
                tbrZoomY.Visible = true;
                lblZoomY.Visible = true;
                lblMinusY.Visible = true;
                lblPlusY.Visible = true;
            }
            else
            {
                tbrZoomY.Visible = false;
                lblZoomY.Visible = false;
                lblMinusY.Visible = false;
                lblPlusY.Visible = false;
            }
        }

        /// <summary>
        /// Besides the X slider, this also shows or hides the scale lock, snap controls, North/East
        /// labels and the hint label, and sets bCanBackSpace to match.
        /// </summary>
        private void ToggleZoomX(bool On)
        {
            if (On)
            {
                tbrZoomX.Visible = true;
                lblZoomX.Visible = true;
                label1.Visible = true;

                label21.Visible = true;
                lblZoomX.Visible = true;
                ckbLockScales.Visible = true;
                txtSnapGridSpacing.Visible = true;                
                chkSnap.Visible = true;
                label22.Visible = true;
                lblNorth.Visible = true;
                lblEast.Visible = true;
                lblHints.Visible = true;

                objC2DCalculation.bCanBackSpace = true;

            }
            else
            {
                tbrZoomX.Visible = false;
                lblZoomX.Visible = false;
                label1.Visible = false;

                label21.Visible = false;
                lblZoomX.Visible = false;
                ckbLockScales.Visible = false;
                txtSnapGridSpacing.Visible = false;
                chkSnap.Visible = false;
                label22.Visible = false;
                lblNorth.Visible = false;
                lblEast.Visible = false;
                lblHints.Visible = false;

                objC2DCalculation.bCanBackSpace = false;

            }
        }

        /// <summary>
        /// Clear button reuses the menu item's handler with null arguments, so both paths do the
        /// same thing.
        /// </summary>
        private void tBtnClear_Click(object sender, EventArgs e)
        {
            clearReservoirToolStripMenuItem_Click(null, null);
        }

        private void ReservoirPanel_Enter(object sender, EventArgs e)
        {
        }        

        /// <summary>
        /// Form values are read into the model before the display is rebuilt, so edits made before
        /// toggling are not lost.
        /// </summary>
        private void chkREGIONACTIVE_CheckedChanged(object sender, EventArgs e)
        {
            // Make sure we store the value before
            // making changes
            this.GetMaterialParameters();
            // Update Display
            this.DisplayMaterialParameters();
        }

        private void lblDAMAGERADEDIT_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Creates the model scale form once and reuses it; RetrieveValues refreshes it before each
        /// modal show.
        /// </summary>
        private void tBtnScale_Click(object sender, EventArgs e)
        {
            // Load
            if (objFrmModelScale == null)
            {
                objFrmModelScale = new CFrmModelScale(objC2DCalculation, objCFrmNodeLayerConfig);
            }
            objFrmModelScale.RetrieveValues();
            objFrmModelScale.ShowDialog(this);
        }

        /// <summary>
        /// Reads the form into the model and prepares PVT data before the multiphase pseudo
        /// relative permeability call, which works on objPanSys.
        /// </summary>
        private void button_Rel_Perm_Click(object sender, EventArgs e)
        {
            CDataPrepInterface objCDataPrepInterface = null;            

            // Make sure we store the value before
            // making changes
            GetMaterialParameters();      

            // PVT Datacheck
            SetupPVTData();

            // Compute ...
            objCDataPrepInterface = new CDataPrepInterface();
           
            objCDataPrepInterface.DoMphasePseudoRelPerms(objPanSys);            
        }

        private void lblPOROSITYEDIT_Click(object sender, EventArgs e)
        {

        }

        private void txtEnd1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Single click on the model-check tree shows the node's message and, for material property
        /// nodes, selects the matching sublayer and region.
        /// </summary>
        private void tvModelCheck_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Right clicks are ignored here and in the double-click handler.
            if (e.Button == MouseButtons.Right)
            {
                return;
            }

            if (tvModelCheck.SelectedNode != null)
            {
                // Check against right click
                txtModelErrorInfo.Text = e.Node.ToolTipText;
                // Remembers the clicked node for later handlers.
                tnSelectedNode = e.Node;

                if (bNotCheckNode(e.Node)) 
                    return;

                if (e.Node.FullPath.Contains(RTData.resManager.GetString("ST_MAT_PROPS")))
                {
                    // The region count used is radial regions plus areal regions minus one; when
                    // that is zero there is no region to select.
                    if (PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions-1 == 0)
                        return;

                    // Index is the region
                    if (e.Node.Index >= PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1)
                    {
                        RTData.iCurrentRegion = 0;
                    }
                    else
                    {
                        RTData.iCurrentRegion = e.Node.Index;
                    }

                    // GrandParent is the Well Details
                    // Parent is the SubLayer                       
                    RTData.iCurrentSubLayer = e.Node.Parent.Index;
                }
            } 
        }

        /// <summary>
        /// Double click goes to the same routing as Enter, passing the clicked node.
        /// </summary>
        private void tvModelCheck_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            tvModelCheck_NodeDblClk_OR_Enter(e.Node);
            
        }

        private void tvModelCheck_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Routes a model-check node to the tab or dialog that fixes it, by finding localized
        /// resource strings in the node's path or tooltip.
        /// </summary>
        private void tvModelCheck_NodeDblClk_OR_Enter(TreeNode Node)
        {
            CFrmRadialConfiguration objCFrmRadialConfiguration = null;

            if (tvModelCheck.SelectedNode != null)
            {
                // Non-check nodes and nodes without an error are left alone, and tnSelectedNode
                // then keeps its value.
                if (bNotCheckNode(Node)) return;
                if (bNoErrorAtCheckNode(Node)) return;

                if (Node.FullPath.Contains(RTData.resManager.GetString("ST_RES_GEO")))
                {                   
                    // Any reservoir geometry node brings up the reservoir tab before the matching
                    // sub-item is opened.
                    tbCtlPanMesh.SelectedIndex = (int)Panmesh_Module_Tab_Positions.RESERVOIR;

                    if (Node.FullPath.Contains(RTData.resManager.GetString("ST_PLANES")))
                    {
                        // The node/layer form is modeless and created once; later visits
                        // repopulate it with Update(true, 0, 0) before showing it again.
                        if (objCFrmNodeLayerConfig == null)
                        {
                            objCFrmNodeLayerConfig = new CFrmNodeLayerConfig(this, objC2DCalculation, RTData, PMData);
                        }
                        else
                        {
                            // Repopulate
                            objCFrmNodeLayerConfig.Update(true, 0,0);
                        }

                        objCFrmNodeLayerConfig.Show();
                        objCFrmNodeLayerConfig.BringToFront();
                    }

                    // This is drawn only
                    if (Node.FullPath.Contains(RTData.resManager.GetString("ST_RADIAL_REGION")))
                    {
                        // The radial configuration dialog is new on each visit, shown modal and
                        // disposed when it closes.
                        objCFrmRadialConfiguration = new CFrmRadialConfiguration(objC2DCalculation, RTData, PMData);                                               
                        objCFrmRadialConfiguration.ShowDialog(this);                        
                        objCFrmRadialConfiguration.Dispose();
                    }
                }
                else if (Node.FullPath.Contains(RTData.resManager.GetString("ST_WELL_CONFIG")))
                {

                    // Well nodes are told apart by tooltip text: exit and entry point messages
                    // zoom the plot to that point, other well messages open the well tab.
                    if (Node.ToolTipText.Contains(RTData.resManager.GetString("ST_EXIT_POINT")))
                    {
                        //Where is the exit point
                        tbCtlPanMesh.SelectedIndex = (int)Panmesh_Module_Tab_Positions.RESERVOIR;
                        objC2DCalculation.ZoomToExitPoint();
                        objC2DCalculation.DoPaint();
                    }
                    else if (Node.ToolTipText.Contains(RTData.resManager.GetString("ST_ENTRY_POINT")))
                    {
                        //Where is the entry point
                        tbCtlPanMesh.SelectedIndex = (int)Panmesh_Module_Tab_Positions.RESERVOIR;
                        objC2DCalculation.ZoomToEntryPoint();
                        objC2DCalculation.DoPaint();
                    }
                    else
                    {
                        //Where is the tube
                        tbCtlPanMesh.SelectedIndex = (int)Panmesh_Module_Tab_Positions.WELL;
                    }
                }
                else if (Node.FullPath.Contains(RTData.resManager.GetString("ST_MAT_PROPS")))
                {
                    // Same region count rule as the single-click handler, but the sublayer is set
                    // before the region.
                    if (PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions-1 == 0)
                        return;
                    // Parent is the SubLayer                       
                    RTData.iCurrentSubLayer = Node.Parent.Index;

                    // Index is the region
                    if (Node.Index >= PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1)
                    {
                        RTData.iCurrentRegion = 0;
                    }
                    else
                    {
                        RTData.iCurrentRegion = Node.Index;
                    }
                    // Focus on the element
                    tbCtlPanMesh.SelectedIndex = (int)Panmesh_Module_Tab_Positions.PVT;
                }

                // The stored node is cleared only when routing reaches this point; early returns
                // keep it.
                this.tnSelectedNode = null;
            }
        }


        private void gbOrientation_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Undo loads the prior model; the node/layer form is refreshed and the plot repainted only
        /// when that form exists.
        /// </summary>
        private void btnUndo_Click(object sender, EventArgs e)
        {
            if (objC2DCalculation.GetLastModel())
            {
                if (objCFrmNodeLayerConfig != null)
                {
                    objCFrmNodeLayerConfig.Update(true, 0, 0);
                    objCFrmNodeLayerConfig.Refresh();
                    objC2DCalculation.DoPaint();
                }
            }
        }

        /// <summary>
        /// Redo mirrors undo with the next stored model.
        /// </summary>
        private void bntRedo_Click(object sender, EventArgs e)
        {
            if (objC2DCalculation.GetNextModel())
            {
                if (objCFrmNodeLayerConfig != null)
                {
                    objCFrmNodeLayerConfig.Update(true, 0, 0);
                    objCFrmNodeLayerConfig.Refresh();
                    objC2DCalculation.DoPaint();
                }
            }   
        }       

        /// <summary>
        /// Computes fluid properties: reads the form, prepares PVT data into bReturn, copies the
        /// fluid type into objPanSys and calls the data-prep interface.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            // Call data prep DLL
            // Load fluid properties
            bool bError = false;
            CDataPrepInterface objCDataPrepInterface = null;

            bError = false;
            // Make sure we store the value before
            // making changes
            this.GetMaterialParameters();

            // PVT Datacheck
            this.bReturn = SetupPVTData();

            // Compute ...
            objCDataPrepInterface = new CDataPrepInterface();
            objPanSys.iFluidType = RTData.iFluidType;

            // Codes 0, 1 and 2 all make the same call and only when SetupPVTData returned true;
            // any other code sets bReturn to false and no call is made.
            switch (objPanSys.iFluidType)
            {
                // Oil
                case 0:
                    if (bReturn)
                        bError = objCDataPrepInterface.PanMeshFluidProperties(objPanSys);
                    break;
                case 1:
                    if (bReturn)
                        bError = objCDataPrepInterface.PanMeshFluidProperties(objPanSys);
                    break;
                case 2:
                    if (bReturn)
                        bError = objCDataPrepInterface.PanMeshFluidProperties(objPanSys);
                    break;
                default:
                    bReturn = false;
                    break;
            }
           
            // In the event that there is an error, then get the data back
            if (objPanSys.bgMultiphasePseudo || bError)
            {
                GetPVTData(objPanSys.iFluidType);
            }
            this.DisplayMaterialParameters();
        }

        /// <summary>
        /// Computes pseudo pressures: reads the form, copies the fluid type, prepares PVT data,
        /// sets the temporary multiphase flag and calls the interface.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            bool bError = false;
            CDataPrepInterface objCDataPrepInterface = null;
            bError = false;

            // Compute ...
            objCDataPrepInterface = new CDataPrepInterface();

            // Make sure we store the value before
            // making changes
            GetMaterialParameters();

            objPanSys.iFluidType = RTData.iFluidType;

            // PVT Datacheck
            this.bReturn = SetupPVTData();

            // get temp MP variable
            objPanSys.bgTempMPPseudo = true;
            bError = objCDataPrepInterface.PanMeshPseudoPressures(objPanSys);

            // Here PVT data is read back only when the call returns false, the opposite of the
            // fluid-property button's test.
            if (!bError)
            {
                GetPVTData(objPanSys.iFluidType);                
            }
            this.DisplayMaterialParameters();
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            // Both flags are flipped rather than set from Checked, so they follow this box only
            // while they start in agreement with it; unchecking it from the oil or gas handler
            // also flips them.
            objPanSys.bgMultiphasePseudo = !objPanSys.bgMultiphasePseudo;
            objPanSys.bgTempMPPseudo = !objPanSys.bgTempMPPseudo;

            // The relative permeability and pseudo pressure buttons are usable only while
            // multiphase pseudo mode is on.
            if (objPanSys.bgMultiphasePseudo)
            {                
                this.button_Rel_Perm.Enabled = true;
                this.button12.Enabled = true;
            }
            else
            {
                this.button_Rel_Perm.Enabled = false;
                this.button12.Enabled = false;
            }
        }

        /// <summary>
        /// Replaces a tool strip item's tooltip or text with a localized string, looked up by the
        /// item's Name plus ".ToolTipText" or ".Text" in the given resource base and assembly.
        /// </summary>
        private static void LoadResourceString(Object Control, int iCtrlType,
                                   string strBaseName, Assembly objAssembly)
        {
            string szReturn;
            ToolStripItem ButtonCtrl;
            ToolStripItem ToolStripDropDownCtrl;
            ToolStripItem ToolStripDropDownButtonCtrl;
            ToolStripItem ToolStripLabelCtrl;
            ToolStripItem item;
            
            szReturn = null;
            ButtonCtrl = null;
            ToolStripDropDownCtrl = null;
            ToolStripDropDownButtonCtrl = null;
            ToolStripLabelCtrl = null;
            szReturn = null;  
 

            switch (iCtrlType)
            {
                case (int)CTRL_TYPE.MENU:
                    // Every branch casts to ToolStripItem, so a control of another kind throws
                    // InvalidCastException.
                    item = (ToolStripItem)Control;
                    // Menu items swap only their tooltip, and only when they already have one.
                    if (String.IsNullOrEmpty(item.ToolTipText) == false)
                    {
                        szReturn = null;
                        szReturn = CUnitConversion.szLoadString(item.Name + ".ToolTipText", strBaseName, objAssembly);
                        // A null lookup keeps the current text, so a missing resource entry leaves
                        // the designer text.
                        if (szReturn != null)
                            item.ToolTipText = szReturn;
                    }
                    break;
                // The other item types share one rule: text is replaced only when it is not empty
                // and the lookup returns a value.
                case (int)CTRL_TYPE.BUTTON:
                    ButtonCtrl = (ToolStripItem)Control;                    
                    if (String.IsNullOrEmpty(ButtonCtrl.Text) == false)
                    {
                        szReturn = null;
                        szReturn = CUnitConversion.szLoadString(ButtonCtrl.Name + ".Text", strBaseName, objAssembly);
                        if (szReturn != null)
                            ButtonCtrl.Text = szReturn;
                    } 
                    break;
                case (int)CTRL_TYPE.TOOLSTRIP_DROPDOWN:
                    ToolStripDropDownCtrl = (ToolStripItem)Control;                                        
                    if (String.IsNullOrEmpty(ToolStripDropDownCtrl.Text) == false)
                    {
                        szReturn = null;
                        szReturn = CUnitConversion.szLoadString(ToolStripDropDownCtrl.Name + ".Text", strBaseName, objAssembly);
                        if (szReturn != null)
                            ToolStripDropDownCtrl.Text = szReturn;
                    }         
                    break;
                case (int)CTRL_TYPE.TOOLSTRIP_BUTTON:
                    ToolStripDropDownButtonCtrl = (ToolStripItem)Control;                    
                    if (String.IsNullOrEmpty(ToolStripDropDownButtonCtrl.Text) == false)
                    {
                        szReturn = null;
                        szReturn = CUnitConversion.szLoadString(ToolStripDropDownButtonCtrl.Name + ".Text", strBaseName, objAssembly);
                        if (szReturn != null)
                            ToolStripDropDownButtonCtrl.Text = szReturn;
                    }
                    break;
                case (int)CTRL_TYPE.COMBOBOX:
                // Both combo box kinds are handled by this branch.
                case (int)CTRL_TYPE.BUTTON_COMBOBOX:
                    ToolStripLabelCtrl = (ToolStripItem)Control;                    
                    if (String.IsNullOrEmpty(ToolStripLabelCtrl.Text) == false)
                    {
                        szReturn = null;
                        szReturn = CUnitConversion.szLoadString(ToolStripLabelCtrl.Name + ".Text", strBaseName, objAssembly);
                        if (szReturn != null)
                            ToolStripLabelCtrl.Text = szReturn;
                    }                    
                    break;
                // Unknown control type codes are left unchanged.
                default:
                    break;
            }            
        }


        private void chkHidden_CheckedChanged(object sender, EventArgs e)
        {
            // Hidden mode follows the check box state directly rather than flipping.
            RTData.bHiddenMode = chkHidden.Checked;
            
        }

        private void numREFLAYERSPIN_ValueChanged(object sender, EventArgs e)
        {
            // Takes the spinner value as the production layer; it is marked user-set only when it
            // differs from the default reference layer.
            objC2DCalculation.iProductionLayer = (int)this.numREFLAYERSPIN.Value;

            // Only if it changes manually
            if (objC2DCalculation.iProductionLayer != objC2DCalculation.GetReferenceLayer())
            {
                objC2DCalculation.bReferenceLayerSetByUser = true;
            }
        }

        /// <summary>
        /// Restores the default reference layer in the plot object, then in the spinner, and clears
        /// the user-set flag last so it ends false.
        /// </summary>
        private void btnDefRefLayer_Click(object sender, EventArgs e)
        {
            // Set Reference layer to default again in C2DCalculation
            objC2DCalculation.iProductionLayer = objC2DCalculation.GetReferenceLayer();

            // and back in display
            this.numREFLAYERSPIN.Value = objC2DCalculation.iProductionLayer;
            objC2DCalculation.bReferenceLayerSetByUser = false;
        }

        #endregion


    }    
}
