/*
 * Handles the main form's material-property editing, tab switching, keyboard shortcuts and
 * start-up. Material values for the current sublayer and region, held in RTData.iCurrentSubLayer
 * and RTData.iCurrentRegion, are read from the text boxes with GetMaterialParameters and shown
 * again with DisplayMaterialParameters. The cut, paste and bulk-paste buttons move data between
 * that cell and a buffer through CutPasteRegionalMaterials. Bulk pastes step those shared indices
 * themselves, so each CutPasteRegionalMaterials call is made with a different cell current, and
 * they restore the indices afterwards. Key presses on the reservoir tab draw, select, edit,
 * delete, undo and redo model items, and the load handler localises captions before initialising
 * the reservoir.
 */
using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32.SafeHandles;


namespace PMNumDataPrep
{
    public partial class CFrmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Enables the material text boxes, then colours each field's text box and its two labels
        /// black when bValidateTitleValue accepts the value and red when it rejects it. The same
        /// szMessageBuffer is passed to every check and is never read here. FVF and viscosity are
        /// checked against different units depending on whether the fluid is oil or gas. The
        /// damage-radius field is judged from the well data of iLayer rather than from pMaterial.
        /// </summary>
        private void SetMaterialParametersColours(REGIONAL_MATERIAL_PROPS pMaterial, int iLayer)
        {
            StringBuilder szMessageBuffer = new StringBuilder();
            EnableMaterialParametersTextboxes();

            if (CUnitConversion.bValidateTitleValue(CUnitConversion.POROSITY_UNIT, pMaterial.dPorosity, ref szMessageBuffer))
            {
                txtPOROSITYEDIT.ForeColor = Color.Black;
                lblPOROSITYEDIT.ForeColor = Color.Black;
                label16.ForeColor = Color.Black;
            }
            else
            {
                txtPOROSITYEDIT.ForeColor = Color.Red;
                lblPOROSITYEDIT.ForeColor = Color.Red;
                label16.ForeColor = Color.Red;
            }

            if (CUnitConversion.bValidateTitleValue(CUnitConversion.PRESSURE_UNIT, pMaterial.dPressure, ref szMessageBuffer))
            {
                txtPRESSEDIT.ForeColor = Color.Black;
                lblPRESSEDIT.ForeColor = Color.Black;
                label27.ForeColor = Color.Black;
            }
            else
            {
                txtPRESSEDIT.ForeColor = Color.Red;
                lblPRESSEDIT.ForeColor = Color.Red;
                label27.ForeColor = Color.Red;
            }

            if (CUnitConversion.bValidateTitleValue(CUnitConversion.COMPRESSIBILITY_UNIT, pMaterial.dCompressibility, ref szMessageBuffer))
            {
                txtCOMPEDIT.ForeColor = Color.Black;
                lblCOMPEDIT.ForeColor = Color.Black;
                label15.ForeColor = Color.Black;
            }
            else
            {
                txtCOMPEDIT.ForeColor = Color.Red;
                lblCOMPEDIT.ForeColor = Color.Red;
                label15.ForeColor = Color.Red;
            }

            // dFVF.
            if (RTData.iFluidType == RTData.OIL)
            { //OIL
                // Oil pairs FOURTH_FVF_UNIT with THIRD_VISCOSITY_UNIT, and the gas branch below
                // swaps the ordinals, pairing THIRD_FVF_UNIT with FOURTH_VISCOSITY_UNIT.
                if (CUnitConversion.bValidateTitleValue(CUnitConversion.FOURTH_FVF_UNIT, pMaterial.dFVF, ref szMessageBuffer))
                {
                    txtFVFEDIT.ForeColor = Color.Black;
                    lblFVFEDIT.ForeColor = Color.Black;
                    label13.ForeColor = Color.Black;
                }
                else
                {
                    txtFVFEDIT.ForeColor = Color.Red;
                    lblFVFEDIT.ForeColor = Color.Red;
                    label13.ForeColor = Color.Red;
                }

                if (CUnitConversion.bValidateTitleValue(CUnitConversion.THIRD_VISCOSITY_UNIT, pMaterial.dViscosity, ref szMessageBuffer))
                {
                    txtVISCOSITYEDIT.ForeColor = Color.Black;
                    lblVISCOSITYEDIT.ForeColor = Color.Black;
                    label14.ForeColor = Color.Black;
                }
                else
                {
                    txtVISCOSITYEDIT.ForeColor = Color.Red;
                    lblVISCOSITYEDIT.ForeColor = Color.Red;
                    label14.ForeColor = Color.Red;
                }
            }
            else
            { // Gas
                if (CUnitConversion.bValidateTitleValue(CUnitConversion.THIRD_FVF_UNIT, pMaterial.dFVF, ref szMessageBuffer))
                {
                    txtFVFEDIT.ForeColor = Color.Black;
                    lblFVFEDIT.ForeColor = Color.Black;
                    label13.ForeColor = Color.Black;
                }
                else
                {
                    txtFVFEDIT.ForeColor = Color.Red;
                    lblFVFEDIT.ForeColor = Color.Red;
                    label13.ForeColor = Color.Red;
                }

                if (CUnitConversion.bValidateTitleValue(CUnitConversion.FOURTH_VISCOSITY_UNIT, pMaterial.dViscosity, ref szMessageBuffer))
                {
                    txtVISCOSITYEDIT.ForeColor = Color.Black;
                    lblVISCOSITYEDIT.ForeColor = Color.Black;
                    label14.ForeColor = Color.Black;
                }
                else
                {
                    txtVISCOSITYEDIT.ForeColor = Color.Red;
                    lblVISCOSITYEDIT.ForeColor = Color.Red;
                    label14.ForeColor = Color.Red;
                }
            }

            // All three permeability components, X, Y and Z, are validated against
            // puConstants.eXPerm.
            if (CUnitConversion.bValidateTitleValue(puConstants.eXPerm, pMaterial.dXPerm, ref szMessageBuffer))
            {
                txtPERMXEDIT.ForeColor = Color.Black;
                lblPERMXEDIT.ForeColor = Color.Black;
                label17.ForeColor = Color.Black;
            }
            else
            {
                txtPERMXEDIT.ForeColor = Color.Red;
                lblPERMXEDIT.ForeColor = Color.Red;
                label17.ForeColor = Color.Red;
            }

            if (CUnitConversion.bValidateTitleValue(puConstants.eXPerm, pMaterial.dYPerm, ref szMessageBuffer))
            {
                txtPERMYEDIT.ForeColor = Color.Black;
                lblPERMYEDIT.ForeColor = Color.Black;
                label18.ForeColor = Color.Black;
            }
            else
            {
                txtPERMYEDIT.ForeColor = Color.Red;
                lblPERMYEDIT.ForeColor = Color.Red;
                label18.ForeColor = Color.Red;
            }

            if (CUnitConversion.bValidateTitleValue(puConstants.eXPerm, pMaterial.dZPerm, ref szMessageBuffer))
            {
                txtPERMZEDIT.ForeColor = Color.Black;
                lblPERMZEDIT.ForeColor = Color.Black;
                label19.ForeColor = Color.Black;
            }
            else
            {
                txtPERMZEDIT.ForeColor = Color.Red;
                lblPERMZEDIT.ForeColor = Color.Red;
                label19.ForeColor = Color.Red;
            }

            double dFactor;
            double dTestRad;

            // Damage radius turns red only when mechanical skin is nonzero and the radius, plus
            // 0.00001, is at most 1.5 wellbore radii; zero skin always leaves it black. Example: a
            // wellbore radius of 0.1 gives dTestRad 0.15. A damage radius of 0.15 becomes 0.15001,
            // which is not <= 0.15, so it stays black. A damage radius of 0.14 becomes 0.14001 and
            // turns red.
            dFactor = 1.5;
            dTestRad = dFactor * PMData.WellConfig.dWellBoreRadius;

            if (PMData.MaterialProperties.Well[iLayer].dMechSkin != 0 && PMData.MaterialProperties.Well[iLayer].dDamageRadius + 0.00001 <= dTestRad)
            {
                txtDAMAGERADEDIT.ForeColor = Color.Red;
                lblDAMAGERADEDIT.ForeColor = Color.Red;
                label37.ForeColor = Color.Red;
            }
            else
            {
                txtDAMAGERADEDIT.ForeColor = Color.Black;
                lblDAMAGERADEDIT.ForeColor = Color.Black;
                label37.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Gathers the text boxes into the current cell first, so the buffer receives what is on
        /// screen, then copies the current cell into the buffer with USE_REFTOBUFFER. The current
        /// cell is not cleared here.
        /// </summary>
        private void btnCut_Click(object sender, EventArgs e)
        {
            bMaterialPropertiesChanged = true;
            GetMaterialParameters();

            bMaterialPropertiesChanged = true;
            objC2DCalculation.CutPasteRegionalMaterials(puConstants.USE_REFTOBUFFER);
        }

        /// <summary>
        /// Copies the buffer into the current sublayer and region with USE_BUFFERTOREF, then
        /// redisplays so the text boxes show the pasted values.
        /// </summary>
        private void btnPaste_Click(object sender, EventArgs e)
        {
            objC2DCalculation.CutPasteRegionalMaterials(puConstants.USE_BUFFERTOREF);
            DisplayMaterialParameters();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {

            // Pastes the buffer into every region of the current sublayer, and only when
            // bHandleError returns true for the ST_PANMESH_MESSAGE1 text.
            if (objC2DCalculation.bHandleError(this, 102, RTData.resManager.GetString("ST_PANMESH_MESSAGE1")))
            {
                // RTData.iCurrentRegion serves as the loop counter, so the paste is repeated with
                // each region current, and the saved value is put back so the form returns to the
                // user's region. The region count is radial regions plus areal regions minus one:
                // 2 radial and 3 areal regions give indices 0 to 3.
                int i = RTData.iCurrentRegion;
                for (RTData.iCurrentRegion = 0; RTData.iCurrentRegion < PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1; RTData.iCurrentRegion++)
                {
                    objC2DCalculation.CutPasteRegionalMaterials(puConstants.USE_BUFFERTOREF);
                }

                RTData.iCurrentRegion = i;
                DisplayMaterialParameters();
            }
        }

        /// <summary>
        /// Same pattern as btnCopy_Click but along the other axis: RTData.iCurrentSubLayer runs
        /// from 0 to iNumSubLayers - 1 with the region fixed, and is then restored.
        /// </summary>
        private void btnPasteAllLayersInRegion_Click(object sender, EventArgs e)
        {
            if (objC2DCalculation.bHandleError(this, 102, RTData.resManager.GetString("ST_PANMESH_MESSAGE2")))
            {
                int i = RTData.iCurrentSubLayer;
                for (RTData.iCurrentSubLayer = 0; RTData.iCurrentSubLayer < PMData.ResGeometry.iNumSubLayers; RTData.iCurrentSubLayer++)
                {
                    objC2DCalculation.CutPasteRegionalMaterials(puConstants.USE_BUFFERTOREF);
                }

                RTData.iCurrentSubLayer = i;
                DisplayMaterialParameters();
            }
        }

 

        /// <summary>
        /// Sets bActive from the region-active check box on every region of the current sublayer.
        /// It writes PMData directly instead of going through the buffer, and nothing is
        /// redisplayed afterwards.
        /// </summary>
        private void btnCopyActivateToLayer_Click(object sender, EventArgs e)
        {
            int iSL;
            REGIONAL_MATERIAL_PROPS pRMat = null;

            if (objC2DCalculation.bHandleError(this, 102, RTData.resManager.GetString("ST_PANMESH_MESSAGE3")))
            {
            
                for (iSL = 0; iSL < PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1; iSL++)
                {
                    // pRMat can be set to null, so REGIONAL_MATERIAL_PROPS is a class, and setting
                    // bActive through pRMat changes the element stored in the array.
                    pRMat = PMData.MaterialProperties.Regional[RTData.iCurrentSubLayer, iSL];

                    pRMat.bActive = this.chkREGIONACTIVE.Checked;
                }
            }
        }

        /// <summary>
        /// Counterpart of the previous handler: bActive is set on the current region in every
        /// sublayer, after confirmation through bHandleError.
        /// </summary>
        private void btnCopyToAllSublayers_Click(object sender, EventArgs e)
        {
            int iSubLayer;
            REGIONAL_MATERIAL_PROPS pRMat = null;

            if (objC2DCalculation.bHandleError(this, 102, RTData.resManager.GetString("ST_PANMESH_MESSAGE4")))
            {
                // Copy to PMData.MaterialProperties.Regional.
                for (iSubLayer = 0; iSubLayer < PMData.ResGeometry.iNumSubLayers; iSubLayer++)
                {
                    pRMat = PMData.MaterialProperties.Regional[iSubLayer, RTData.iCurrentRegion];

                    pRMat.bActive = this.chkREGIONACTIVE.Checked;
                }
            }
        }

        /// <summary>
        /// Pastes the buffer into every sublayer and region after confirmation. Both current
        /// indices are saved, driven by the nested loops and restored. Each pasted cell then takes
        /// dXPrincipalDir from the cell that was current when the button was pressed, read from
        /// PMData at each step.
        /// </summary>
        private void btnPASTEALLRES_Click(object sender, EventArgs e)
        {
            int iSubLayer, iRegion;

            if (objC2DCalculation.bHandleError(this, 102, RTData.resManager.GetString("MESSAGE1")))
            {

                iRegion = RTData.iCurrentRegion;
                iSubLayer = RTData.iCurrentSubLayer;

                // The outer loop walks sublayers and the inner loop walks regions, so 3 sublayers
                // with 4 regions run the paste 12 times.
                for (RTData.iCurrentSubLayer = 0; RTData.iCurrentSubLayer < PMData.ResGeometry.iNumSubLayers; RTData.iCurrentSubLayer++)
                {
                    for (RTData.iCurrentRegion = 0; RTData.iCurrentRegion < PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1; RTData.iCurrentRegion++)
                    {
                        objC2DCalculation.CutPasteRegionalMaterials(puConstants.USE_BUFFERTOREF);

                        PMData.MaterialProperties.Regional[RTData.iCurrentSubLayer, RTData.iCurrentRegion].dXPrincipalDir = PMData.MaterialProperties.Regional[iSubLayer, iRegion].dXPrincipalDir;
                    }
                }

                RTData.iCurrentSubLayer = iSubLayer;
                RTData.iCurrentRegion = iRegion;
                DisplayMaterialParameters();
            }
        }

        private void numLAYERSPIN_ValueChanged(object sender, EventArgs e)
        {
            // The spin box is 1-based and iCurrentSubLayer is 0-based, so spin value 3 means
            // sublayer 2. Edits are gathered only when the layer really changes, and before the
            // index moves, so they are saved into the layer being left.
            if (Convert.ToInt32(numLAYERSPIN.Value) - 1 != RTData.iCurrentSubLayer)
            {
                bMaterialPropertiesChanged = true;
                GetMaterialParameters();
            }
            RTData.iCurrentSubLayer = Convert.ToInt32(numLAYERSPIN.Value) - 1;

            // Skin editing is enabled only on the first sublayer and only when the fluid is not
            // oil.
            if (RTData.iCurrentSubLayer == 0 && RTData.iFluidType != RTData.OIL)
            {
                this.txtDSKINEDIT.Enabled = true;
            }
            else
            {
                this.txtDSKINEDIT.Enabled = false;
            }

            DisplayMaterialParameters();

        }

        /// <summary>
        /// Switches only the layer shown in the drawing. No material edits are gathered, and the
        /// view and key window are repainted only when the layer actually changes.
        /// </summary>
        private void numLayerView_ValueChanged(object sender, EventArgs e)
        {
            if (Convert.ToInt32(numLayerView.Value) - 1 != RTData.iCurrentSubLayer)
            {
                RTData.iCurrentSubLayer = Convert.ToInt32(numLayerView.Value) - 1;

                objC2DCalculation.DoPaint();
                objKeyWindow.DrawAnnotWnd();
            }
        }

        /// <summary>
        /// Uses the same gather-then-switch order as numLAYERSPIN_ValueChanged, applied to the
        /// 0-based region index.
        /// </summary>
        private void numREGIONSPIN_ValueChanged(object sender, EventArgs e)
        {
            if (RTData.iCurrentRegion != Convert.ToInt32(numREGIONSPIN.Value) - 1)
            {
                bMaterialPropertiesChanged = true;
                GetMaterialParameters();
            }
            RTData.iCurrentRegion = Convert.ToInt32(numREGIONSPIN.Value) - 1;
            DisplayMaterialParameters();
        }

        /// <summary>
        /// Sets fonts and localises captions when the thread culture is not US English. It then
        /// fills default text fields and initialises the UTM system, reservoir, scales, ini
        /// settings, batch settings and view layer in a fixed sequence.
        /// </summary>
        private void CFrmMain_Load(object sender, EventArgs e)
        {
            // Only the form's direct child controls are visited. Controls does not include their
            // children, so nested controls are not reached by this loop.
            foreach (Control ctl in this.Controls)
            {
                ctl.Font = new Font("Calibri", 11);
            }

            // Load resource file.
            CultureInfo ci = new CultureInfo("en-US");

            // Cultures are compared by display name. When it matches en-US, the designer captions
            // are kept and none of the resource loading below runs.
            if (string.Compare(Thread.CurrentThread.CurrentCulture.DisplayName, ci.DisplayName) != 0) {
                foreach (Control ctl in this.Controls)
                {
                    // Strings are looked up in resources keyed by the form name CFrmMain in the
                    // executing assembly.
                    CUnitConversion.LoadResourceString(ctl, "CFrmMain", Assembly.GetExecutingAssembly());
                }
                // The form title is replaced only when a non-empty localised string exists;
                // otherwise the designer title stays.
                if (!String.IsNullOrEmpty(CUnitConversion.szLoadString("CFrmMain.Text", "CFrmMain", Assembly.GetExecutingAssembly())))
                    this.Text = CUnitConversion.szLoadString("CFrmMain.Text", "CFrmMain", Assembly.GetExecutingAssembly());
            
                // Tool strip, context menu and drop-down items go through the form's own
                // LoadResourceString overload. Each group passes its own integer from 1 to 6, and
                // the last six menus shown all pass 6.
                for (int i = 0; i < this.toolStrip1.Items.Count; i++) {
                    LoadResourceString(this.toolStrip1.Items[i], 1, "CFrmMain", Assembly.GetExecutingAssembly());
                }

                for (int i = 0; i < this.toolStrip2.Items.Count; i++)
                {
                    LoadResourceString(this.toolStrip2.Items[i], 1, "CFrmMain", Assembly.GetExecutingAssembly());
                }

                for (int i = 0; i < this.toolStrip3.Items.Count; i++)
                {
                    LoadResourceString(this.toolStrip3.Items[i], 1, "CFrmMain", Assembly.GetExecutingAssembly());
                }

                for (int i = 0; i < this.objContextMenu.Items.Count; i++)
                {
                    LoadResourceString(this.objContextMenu.Items[i], 2, "CFrmMain", Assembly.GetExecutingAssembly());
                }


                for (int i = 0; i < this.sketchDisplayToolStripMenuItem.DropDownItems.Count; i++)
                {
                    LoadResourceString(this.sketchDisplayToolStripMenuItem.DropDownItems[i], 3, "CFrmMain", Assembly.GetExecutingAssembly());
                }

                for (int i = 0; i < this.solidElevationToolStripMenuItem.DropDownItems.Count; i++)
                {
                    LoadResourceString(this.solidElevationToolStripMenuItem.DropDownItems[i], 4, "CFrmMain", Assembly.GetExecutingAssembly());
                }

                for (int i = 0; i < this.wireElevationToolStripMenuItem.DropDownItems.Count; i++)
                {
                    LoadResourceString(this.wireElevationToolStripMenuItem.DropDownItems[i], 5, "CFrmMain", Assembly.GetExecutingAssembly());
                }

                for (int i = 0; i < this.mapDisplayToolStripMenuItem.DropDownItems.Count; i++)
                {
                    LoadResourceString(this.mapDisplayToolStripMenuItem.DropDownItems[i], 6, "CFrmMain", Assembly.GetExecutingAssembly());
                }


                for (int i = 0; i < this.regionColoursToolStripMenuItem.DropDownItems.Count; i++)
                {
                    LoadResourceString(this.regionColoursToolStripMenuItem.DropDownItems[i], 6, "CFrmMain", Assembly.GetExecutingAssembly());
                }


                for (int i = 0; i < this.drawingModeToolStripMenuItem.DropDownItems.Count; i++)
                {
                    LoadResourceString(this.drawingModeToolStripMenuItem.DropDownItems[i], 6, "CFrmMain", Assembly.GetExecutingAssembly());
                }


                for (int i = 0; i < this.penColourToolStripMenuItem.DropDownItems.Count; i++)
                {
                    LoadResourceString(this.penColourToolStripMenuItem.DropDownItems[i], 6, "CFrmMain", Assembly.GetExecutingAssembly());
                }


                for (int i = 0; i < this.graphScalesToolStripMenuItem.DropDownItems.Count; i++)
                {
                    LoadResourceString(this.graphScalesToolStripMenuItem.DropDownItems[i], 6, "CFrmMain", Assembly.GetExecutingAssembly());
                }

                for (int i = 0; i < this.toolStripMenuItem1.DropDownItems.Count; i++)
                {
                    LoadResourceString(this.toolStripMenuItem1.DropDownItems[i], 6, "CFrmMain", Assembly.GetExecutingAssembly());
                }
            
            }

            // The snap grid box starts at 10, formatted with the current culture. bTextChanged is
            // raised only while the text is being assigned.
            double fSnapGridSpacing = 10;
            bTextChanged = true;
            string result = System.String.Format("{0}", fSnapGridSpacing);
            txtSnapGridSpacing.Text = result;
            bTextChanged = false;

            // Both DisplayParameterValue calls write a zero value of parameter type 5 through
            // txtX, each with a different label. txtX is then emptied, so the box starts blank
            // whatever they wrote to it.
            CUnitConversion.DisplayParameterValue(5, txtX, lblXYCurrentCoordinate, 0.0);
            CUnitConversion.DisplayParameterValue(5, txtX, label22, 0.0);

            txtX.Text = "";

            // The batch box shows a resource prefix followed by the current batch number.
            txtRunsInBatch.Text = RTData.resManager.GetString("ST_PANMESH_GEN_23") + Convert.ToString(RTData.iBatchNum);

            // Reservoir set-up runs in this order on every load: UTM system, reservoir, scale
            // reset, ini file, batch restore in mode 2, then the view layer.
            objC2DCalculation.InitUTMSystem();
            objC2DCalculation.InitialiseReservoir();
            objC2DCalculation.ResetReservoirScale();
            objCFileManager.ReadPanMeshIniFile();
            SaveRestoreBatchSetting(2);
            SetUpViewLayer();

            chkHidden.Checked = RTData.bHiddenMode;
            objC2DCalculation.NeedNewGridSpacing = true;

            // Scale locking is set on both the check box and the calculation object. The Y-to-X
            // ratio starts at 1.0.
            this.ckbLockScales.Checked = true;
            objC2DCalculation.bLockXYScales = true;

            objC2DCalculation.YX_ratio = 1.0;
          }

        /// <summary>
        /// Dispatches keys by the selected tab. On the model-check tab, Enter acts on the selected
        /// tree node if there is one. On the reservoir tab, Ctrl+Z and Ctrl+Y step through stored
        /// models, Backspace removes drawn nodes, and in select mode Enter opens an editor for the
        /// selection while Delete removes it. When RTData.bElevation is set, F5 to F9 are forwarded
        /// to the 3D viewer whatever the tab.
        /// </summary>
        private void tbCtlPanMesh_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && tbCtlPanMesh.SelectedIndex == (int)Panmesh_Module_Tab_Positions.MODEL_CHECK)
                {
                if (tnSelectedNode == null)
                    return;
                tvModelCheck_NodeDblClk_OR_Enter(tnSelectedNode);

                }
            // ModifierKeys must equal Control exactly, so Ctrl+Shift+Z does not match. The &&
            // chain short-circuits, so GetLastModel runs only for Ctrl+Z on the reservoir tab, and
            // the node form refreshes only when it returns true.
            if (e.KeyCode == Keys.Z && tbCtlPanMesh.SelectedIndex == (int)Panmesh_Module_Tab_Positions.RESERVOIR && ModifierKeys == Keys.Control && objC2DCalculation.GetLastModel() && objCFrmNodeLayerConfig != null)
            {
                objCFrmNodeLayerConfig.Update(true, 0, 0);
                objCFrmNodeLayerConfig.Refresh();
                objC2DCalculation.DoPaint();
                return;
            }

            if (e.KeyCode == Keys.Y && tbCtlPanMesh.SelectedIndex == (int)Panmesh_Module_Tab_Positions.RESERVOIR && ModifierKeys == Keys.Control && objC2DCalculation.GetNextModel() && objCFrmNodeLayerConfig != null)
            {
                objCFrmNodeLayerConfig.Update(true, 0, 0);
                objCFrmNodeLayerConfig.Refresh();
                objC2DCalculation.DoPaint();
                return;
            }

            // Backspace removes nodes only for a single-region reservoir that has nodes and is not
            // built from a template, and it sets bCanBackSpace true first. A closed outline
            // (bDrawn) is reopened, and at 20 nodes it also loses its last node. An open outline
            // loses its last node, and if only one node remains that node is removed too and
            // bCanBackSpace becomes false; for example, 2 nodes become 0.
            if (e.KeyCode == Keys.Back && tbCtlPanMesh.SelectedIndex == (int)Panmesh_Module_Tab_Positions.RESERVOIR)
            {
                objC2DCalculation.bCanBackSpace = true;
                if (PMData.ResGeometry.iNumNodes != 0 && RTData.bUsingTemplate == false)
                {
                    if (PMData.ReservoirAreal.iNumRegions == 1)
                    {
                        if (PMData.ResGeometry.bDrawn == true)
                        {
                            PMData.ResGeometry.bDrawn = false;
                            if (PMData.ResGeometry.iNumNodes == 20)
                            {
                                PMData.ResGeometry.iNumNodes = PMData.ResGeometry.iNumNodes - 1;
                                PMData.ReservoirAreal.Regions[0].iNumNodes = PMData.ReservoirAreal.Regions[0].iNumNodes - 1;
                                // Each removal decrements both the geometry count and region 0's
                                // count, then marks the vacated Area slot with id -1.
                                PMData.ResGeometry.Area[PMData.ResGeometry.iNumNodes].id = -1;
                            }
                        }
                        else
                        {
                            PMData.ResGeometry.iNumNodes = PMData.ResGeometry.iNumNodes - 1;
                            PMData.ReservoirAreal.Regions[0].iNumNodes = PMData.ReservoirAreal.Regions[0].iNumNodes - 1;
                            PMData.ResGeometry.Area[PMData.ResGeometry.iNumNodes].id = -1;

                            if (PMData.ResGeometry.iNumNodes == 1)
                            {
                                PMData.ResGeometry.iNumNodes = PMData.ResGeometry.iNumNodes - 1;
                                PMData.ReservoirAreal.Regions[0].iNumNodes = PMData.ReservoirAreal.Regions[0].iNumNodes - 1;
                                PMData.ResGeometry.Area[PMData.ResGeometry.iNumNodes].id = -1;
                                objC2DCalculation.bCanBackSpace = false;
                            }
                        }
                        objC2DCalculation.DoPaint();
                        objKeyWindow.DrawAnnotWnd();
                    }
                }

            }

            // Enter in select mode checks the selection in the order well, node, edge, line, so
            // only the first non-negative index acts. A well switches to the well tab, and a node
            // becomes RTData.iCurrentNode for the node form. An edge index is also stored in
            // RTData.iCurrentNode before the modal boundary dialog, which is disposed after
            // closing. A line goes to EditInternalNoFlowBoundaries.
            if (e.KeyCode == Keys.Return && tbCtlPanMesh.SelectedIndex == (int)Panmesh_Module_Tab_Positions.RESERVOIR)
                if (objC2DCalculation.iMouseMode == CPublic.Mouse_Select)
                {
                    if (!objC2DCalculation.bSomethingSelected)
                    {

                        MessageBox.Show(RTData.resManager.GetString("ST_NOOBJECT"), RTData.resManager.GetString("ST_NOTHING_SELECTED"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    if (objC2DCalculation.iSelectedWell > -1)
                    {
                        tbCtlPanMesh.SelectedIndex = (int)Panmesh_Module_Tab_Positions.WELL;
                    }
                    else if (objC2DCalculation.iSelectedNode > -1)
                    {
                        RTData.iCurrentNode = objC2DCalculation.iSelectedNode;
                        objCFrmNodeLayerConfig.ShowIndex();
                        objCFrmNodeLayerConfig.Refresh();
                    }
                    else if (objC2DCalculation.iSelectedEdge > -1)
                    {
                        RTData.iCurrentNode = objC2DCalculation.iSelectedEdge;
                        CFrmBoundaryParamaterConfig objCFrmBoundaryParamaterConfig = new CFrmBoundaryParamaterConfig(RTData, PMData);
                        objCFrmBoundaryParamaterConfig.ShowDialog(this);
                        objCFrmBoundaryParamaterConfig.Dispose();
                        objCFrmNodeLayerConfig.Update(true, 0, 0);
                        objCFrmNodeLayerConfig.Refresh();
                        ReservoirPanel.Refresh();
                    }
                    else if (objC2DCalculation.iSelectedLine > -1)
                    {
                        RTData.iCurrentLine = objC2DCalculation.iSelectedLine;
                        this.EditInternalNoFlowBoundaries();
                    }
                }

            // Delete in select mode gives nodes precedence over lines and lines over edges. For a
            // node, the model is saved, the node form refreshed and the selection cleared only
            // when DeleteNode succeeds. A line opens the modal region-delete dialog, and an edge
            // only shows an error.
            if (e.KeyCode == Keys.Delete && tbCtlPanMesh.SelectedIndex == (int)Panmesh_Module_Tab_Positions.RESERVOIR)
                if (objC2DCalculation.iMouseMode == CPublic.Mouse_Select)
                {

                    if (!objC2DCalculation.bSomethingSelected)
                    {

                        MessageBox.Show(RTData.resManager.GetString("ST_NOOBJECT2"), RTData.resManager.GetString("ST_NOTHING_SELECTED"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    if (objC2DCalculation.iSelectedNode > -1)
                    {

                        if (objC2DCalculation.DeleteNode(objC2DCalculation.iSelectedNode))
                        {
                            objC2DCalculation.SaveCurrentModel();
                            objCFrmNodeLayerConfig.Update(true, 0, 0);
                            objCFrmNodeLayerConfig.Refresh();
                            objC2DCalculation.iSelectedNode = -1;
                            objC2DCalculation.bSomethingSelected = false;
                            ReservoirPanel.Refresh();
                        }
                    }
                    else if (objC2DCalculation.iSelectedLine > -1)
                    {
						
                        RTData.iCurrentLine = objC2DCalculation.iSelectedLine;
                        CFrmRegionDelete objCFrmRegionDelete = new CFrmRegionDelete(objC2DCalculation, RTData, PMData);
                        objCFrmRegionDelete.ShowDialog(this);
                        objCFrmRegionDelete.Dispose();

                        objCFrmNodeLayerConfig.Update(true, 0, 0);
                        objCFrmNodeLayerConfig.Refresh();
                    }
                    else if (objC2DCalculation.iSelectedEdge > -1)
                    {
                        MessageBox.Show(RTData.resManager.GetString("ID_DELETE3"), RTData.resManager.GetString("ST_INDVALID_SEL"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }

            // F5 to F9 map in order to event codes 17 to 21, and only while the elevation flag is
            // set.
            if(RTData.bElevation == true)
            {
                if(e.KeyCode == Keys.F5)
                {
                    PM3DViewer.Handle3DEvents(17);
                }
                else if(e.KeyCode == Keys.F6)
                {
                    PM3DViewer.Handle3DEvents(18);
                }
                else if(e.KeyCode == Keys.F7)
                {
                    PM3DViewer.Handle3DEvents(19);
                }
                else if(e.KeyCode == Keys.F8)
                {
                    PM3DViewer.Handle3DEvents(20);
                }
                else if(e.KeyCode == Keys.F9)
                {
                    PM3DViewer.Handle3DEvents(21);
                }
            }

            
        }

        /// <summary>
        /// Gathers the edits of the tab being left before iLastSelectedTab moves, then shows the
        /// values of the tab entered. Only the well and PVT tabs save on leaving.
        /// </summary>
        private void tbCtlPanMesh_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keep the edits of the tab being left
            if (iLastSelectedTab == (int)Panmesh_Module_Tab_Positions.WELL)
                GetWellParameters();
            else if (iLastSelectedTab == (int)Panmesh_Module_Tab_Positions.PVT)
                GetMaterialParameters();
            iLastSelectedTab = tbCtlPanMesh.SelectedIndex;

            // Show the values of the tab entered
            if (tbCtlPanMesh.SelectedIndex == (int)Panmesh_Module_Tab_Positions.WELL)
            {
                DisplayWellParameters();
            }
            else if (tbCtlPanMesh.SelectedIndex == (int)Panmesh_Module_Tab_Positions.PVT)
            {
                // Math.Max keeps each spin maximum at least 1 even when counts are zero. For
                // example, 0 sublayers still gives a maximum of 1, and 1 radial plus 0 areal
                // regions gives 0 regions but a maximum of 1.
                numLAYERSPIN.Maximum = Math.Max(1, PMData.ResGeometry.iNumSubLayers);
                numREGIONSPIN.Maximum = Math.Max(1, PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1);
                DisplayMaterialParameters();
            }
            else if (tbCtlPanMesh.SelectedIndex == (int)Panmesh_Module_Tab_Positions.RUN)
            {
                numREFLAYERSPIN.Maximum = Math.Max(1, PMData.ResGeometry.iNumSubLayers);
            }
            else if (tbCtlPanMesh.SelectedIndex == (int)Panmesh_Module_Tab_Positions.MODEL_CHECK)
            {
                DisplayModelCheck();
            }
            // The key window is redrawn on every tab change, whichever tab is entered.
            objKeyWindow.DrawAnnotWnd();
        }

        /// <summary>
        /// Snapshots the reservoir shape into PreChangeShape before the modal internal no-flow
        /// dialog. On OK the edited model is saved. On any other result, the snapshot is copied
        /// back into PMData and the view repainted, but only if ValidModel accepts it. The dialog
        /// is disposed after either path.
        /// </summary>
        private void EditInternalNoFlowBoundaries()
        {
            CFrmInternalNoFlow objCFrmInternalNoFlow = null;
            this.PreChangeShape = new RESERVOIR_SHAPE (PMData);

            objCFrmInternalNoFlow = new CFrmInternalNoFlow(objC2DCalculation, RTData, PMData);
            if (objCFrmInternalNoFlow.ShowDialog(this) == DialogResult.OK)
                objC2DCalculation.SaveCurrentModel();
            else if (this.PreChangeShape.ValidModel())
            {
                this.PreChangeShape.CopyModelTo(PMData);
                objC2DCalculation.DoPaint();
            }
            objCFrmInternalNoFlow.Dispose();
           }
    }
}
