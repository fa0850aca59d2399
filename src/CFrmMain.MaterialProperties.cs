/*
 * Checks and edits reservoir material properties for each sub-layer and region, and handles the
 * form's resizing and closing. The check methods build status nodes under a layer tree node: one
 * child per region, then optional wellbore-damage and fluid nodes. Each node gets image 0 for a
 * pass, 1 for a failure or 2 for an inactive region, plus a tooltip. Editing works both ways:
 * DisplayMaterialParameters fills the text boxes from PMData for RTData.iCurrentSubLayer and
 * RTData.iCurrentRegion and sets bMaterialPropertiesChanged, and GetMaterialParameters reads the
 * boxes back only while that flag is set. OK and Cancel both set iFormClosing before closing, so
 * the FormClosing handler can tell whether a button has already handled the close.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using System.Text;
using Microsoft.Win32;
namespace PMNumDataPrep
{
	public partial class CFrmMain :System.Windows.Forms.Form
	{
        #region Check required data fields

        /// <summary>
        /// Adds one child node per region under the layer node, then a damage node when the layer's
        /// mechanical skin is non-zero, then a fluid node for any fluid except oil, and returns
        /// false if any of these checks fails. The layer node must start with no children, because
        /// children are found by position: region nodes sit at index = region number, and the later
        /// nodes follow them.
        /// </summary>
        private bool bCheckMaterialPropertiesInLayer(TreeNode pMaterialPropsNodeLayer, int iLayer)
        {
            int iNodeNo = 0;
            int iRegion;
            String pString = null;
            REGIONAL_MATERIAL_PROPS pMaterial = null;
            pString = null;
            bool bReturnValue = true;
            iNodeNo = 0;
            // With two radial regions, region 0 is labelled and checked as the radial composite.
            // It has no active/inactive test, and the loop below then starts at region 1, so node
            // index and region index stay equal.
            if (PMData.ResGeometry.iNumRadialRegions == 2)
            {
                pMaterial = PMData.MaterialProperties.Regional[iLayer, 0];

                pString = String.Format(RTData.resManager.GetString("ST_RADIAL_COMP"));
                pMaterialPropsNodeLayer.Nodes.Add(new TreeNode(pString));
                if (!bCheckMaterialPropertiesInLayerAndRegion(pMaterialPropsNodeLayer.Nodes[iNodeNo], pMaterial, iLayer, 0))
                {
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].ImageIndex = 1;
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].SelectedImageIndex = 1;
                    bReturnValue = false;
                }
                else
                {
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].ImageIndex = 0;
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].SelectedImageIndex = 0;
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].ToolTipText = String.Format(RTData.resManager.GetString("ST_PANMESH_MATPROPS_OK"), 1.ToString(), (iLayer + 1).ToString());
                }
                iNodeNo = 1;
            }
            // Covers iNumRadialRegions + iNumRegions - 1 regions. For example, 2 radial and 3
            // areal regions give regions 0 to 3, with 0 handled above. 1 radial and 3 areal
            // regions give regions 0 to 2, all handled here.
            for (iRegion = iNodeNo; iRegion < PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1; iRegion++)
            {
                pMaterial = PMData.MaterialProperties.Regional[iLayer, iRegion];
                pString = String.Format(RTData.resManager.GetString("ST_REGION_NUM"), (iRegion + 1).ToString());
                pMaterialPropsNodeLayer.Nodes.Add(new TreeNode(pString));
                // An inactive region is marked with image 2 and is not validated, so it never
                // makes the layer fail.
                if (pMaterial.bActive == false)
                {
                    pMaterialPropsNodeLayer.Nodes[iRegion].ImageIndex = 2;
                    pMaterialPropsNodeLayer.Nodes[iRegion].SelectedImageIndex = 2;
                    pMaterialPropsNodeLayer.Nodes[iRegion].ToolTipText = RTData.resManager.GetString("ST_REGION_INACTIVE")
                            + Environment.NewLine + Environment.NewLine + RTData.resManager.GetString("ST_OPEN_MATPROPS")
                            ;

                }
                else if (!bCheckMaterialPropertiesInLayerAndRegion(pMaterialPropsNodeLayer.Nodes[iRegion], pMaterial,
                    iLayer, iRegion))
                {
                    pMaterialPropsNodeLayer.Nodes[iRegion].ImageIndex = 1;
                    pMaterialPropsNodeLayer.Nodes[iRegion].SelectedImageIndex = 1;
                    bReturnValue = false;
                }
                else
                {
                    pMaterialPropsNodeLayer.Nodes[iRegion].ImageIndex = 0;
                    pMaterialPropsNodeLayer.Nodes[iRegion].SelectedImageIndex = 0;
                    pMaterialPropsNodeLayer.Nodes[iRegion].ToolTipText = String.Format(RTData.resManager.GetString("ST_PANMESH_MATPROPS_OK"), (iRegion + 1).ToString(), (iLayer + 1).ToString());

                }
            }
            // The damage node goes right after the last region node, so its index equals the
            // number of region nodes added above.
            iNodeNo = PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions-1;
            // For a positive skin, CalculateKD is called with the layer's damage radius, and for a
            // negative skin CalculateRD is called. Both run before bCheckLayerDamage reads the
            // well data for this layer, and a zero skin calls neither.
            if (PMData.MaterialProperties.Well[iLayer].dMechSkin > 0.0)
            {
                objC2DCalculation.CalculateKD(PMData.MaterialProperties.Well[iLayer].dDamageRadius, iLayer);
            }
            if (PMData.MaterialProperties.Well[iLayer].dMechSkin < 0.0)
            {
                objC2DCalculation.CalculateRD(iLayer);
            }

            if (PMData.MaterialProperties.Well[iLayer].dMechSkin != 0.0)
            {
                pString = RTData.resManager.GetString("ST_DAMAGE_CHK");
                pMaterialPropsNodeLayer.Nodes.Add(new TreeNode(pString));
                if (!bCheckLayerDamage(iLayer))
                {
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].ImageIndex = 1;
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].SelectedImageIndex = 1;
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].ToolTipText = String.Format(RTData.resManager.GetString("ST_PANMESH_MAT_ERR_13"), (iLayer + 1).ToString());
                    bReturnValue = false;
                }
                else
                {
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].ImageIndex = 0;
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].SelectedImageIndex = 0;
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].ToolTipText = String.Format(RTData.resManager.GetString("ST_DAMAGE_OK"), (iLayer + 1).ToString());
                }
                // The fluid node goes one place further on only when a damage node was added, so
                // it stays the last child either way.
                iNodeNo++;
            }
            if (RTData.iFluidType != RTData.OIL)
            {
                pString = RTData.resManager.GetString("ST_FLUIDPARAMS_CHK");
                pMaterialPropsNodeLayer.Nodes.Add(new TreeNode(pString));

                if (!bCheckFluidParameters(pMaterialPropsNodeLayer.Nodes[iNodeNo], iLayer))
                {
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].ImageIndex = 1;
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].SelectedImageIndex = 1;
                    bReturnValue = false;
                }
                else
                {
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].ImageIndex = 0;
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].SelectedImageIndex = 0;
                    pMaterialPropsNodeLayer.Nodes[iNodeNo].ToolTipText = String.Format(RTData.resManager.GetString("ST_FLUID_OK"), (iLayer + 1).ToString());
                }
            }
            return bReturnValue;

        }
        /// <summary>
        /// Runs every field check without stopping at the first failure, so the tooltip lists all
        /// invalid fields together. Each failure adds its error string and a blank line to one
        /// shared builder.
        /// </summary>
        private bool bCheckMaterialPropertiesInLayerAndRegion(TreeNode pMaterialPropsNodeLayerAndRegion, REGIONAL_MATERIAL_PROPS pMaterial, int iLayer, int iRegion)
        {
            StringBuilder sMessage = null;
            bool bCheckValue;
            bool bReturnValue = true;
            bCheckValue = false;
            sMessage = new StringBuilder();
            if (!CUnitConversion.bValidateTitleValue(CUnitConversion.POROSITY_UNIT, pMaterial.dPorosity, ref sMessage))
            {
                bCheckValue = true;
                sMessage.Append( RTData.resManager.GetString("ST_PANMESH_MAT_ERR_1"));
                sMessage.Append(Environment.NewLine);
                sMessage.Append(Environment.NewLine);
            }
            if (!CUnitConversion.bValidateTitleValue(CUnitConversion.PRESSURE_UNIT, pMaterial.dPressure, ref sMessage))
            {
                bCheckValue = true;
                sMessage.Append(RTData.resManager.GetString("ST_PANMESH_MAT_ERR_3"));
                sMessage.Append(Environment.NewLine);
                sMessage.Append(Environment.NewLine);

            }

            if (!CUnitConversion.bValidateTitleValue(CUnitConversion.COMPRESSIBILITY_UNIT, pMaterial.dCompressibility, ref sMessage))
            {
                bCheckValue = true;
                sMessage.Append(RTData.resManager.GetString("ST_PANMESH_MAT_ERR_4"));
                sMessage.Append(Environment.NewLine);
                sMessage.Append(Environment.NewLine);

            }

            // The FVF and viscosity units depend on the fluid type, and the pairing (oil uses
            // FOURTH_FVF_UNIT and THIRD_VISCOSITY_UNIT) must match GetMaterialParameters and
            // DisplayMaterialParameters. Otherwise a value is checked in a different unit from the
            // one it was entered and shown in.
            if (!CUnitConversion.bValidateTitleValue(RTData.iFluidType == RTData.OIL ? CUnitConversion.FOURTH_FVF_UNIT : CUnitConversion.THIRD_FVF_UNIT, pMaterial.dFVF, ref sMessage))
            {
                bCheckValue = true;
                sMessage.Append(RTData.resManager.GetString("ST_PANMESH_MAT_ERR_5"));
                sMessage.Append(Environment.NewLine);
                sMessage.Append(Environment.NewLine);
            }

            if (!CUnitConversion.bValidateTitleValue(RTData.iFluidType == RTData.OIL ? CUnitConversion.THIRD_VISCOSITY_UNIT : CUnitConversion.FOURTH_VISCOSITY_UNIT, pMaterial.dViscosity, ref sMessage))
            {
                bCheckValue = true;
                sMessage.Append(RTData.resManager.GetString("ST_PANMESH_MAT_ERR_6"));
                sMessage.Append(Environment.NewLine);
                sMessage.Append(Environment.NewLine);

            }

            if (!CUnitConversion.bValidateTitleValue(puConstants.eXPerm, pMaterial.dXPerm, ref sMessage))
            {
                bCheckValue = true;
                sMessage.Append(RTData.resManager.GetString("ST_PANMESH_MAT_ERR_7"));
                sMessage.Append(Environment.NewLine);
                sMessage.Append(Environment.NewLine);

            }

            if (!CUnitConversion.bValidateTitleValue(puConstants.eXPerm, pMaterial.dYPerm, ref sMessage))
            {
                bCheckValue = true;
                sMessage.Append(RTData.resManager.GetString("ST_PANMESH_MAT_ERR_7Y"));
                sMessage.Append(Environment.NewLine);
                sMessage.Append(Environment.NewLine);

            }

            if (!CUnitConversion.bValidateTitleValue(puConstants.eXPerm, pMaterial.dZPerm, ref sMessage))
            {
                bCheckValue = true;
                sMessage.Append(RTData.resManager.GetString("ST_PANMESH_MAT_ERR_7Z"));
                sMessage.Append(Environment.NewLine);
                sMessage.Append(Environment.NewLine);

            }

            // On failure the tooltip holds a heading with the 1-based region and layer numbers, a
            // separator line, the collected messages, and a hint to open the material properties.
            // On success the tooltip is left for the caller to set.
            if (bCheckValue == true)
            {
                
                pMaterialPropsNodeLayerAndRegion.ToolTipText = string.Format(RTData.resManager.GetString("ST_PANMESH_MATPROPS_ERR2"), (iRegion+1).ToString(), (iLayer+1).ToString()) + Environment.NewLine +
                                                               RTData.resManager.GetString("ST_LINE_SEPARATOR") + Environment.NewLine +
                                                               Environment.NewLine +
                                                               sMessage.ToString() + Environment.NewLine +
                                                               Environment.NewLine + RTData.resManager.GetString("ST_OPEN_MATPROPS");
                bReturnValue = false;
            }
            return bReturnValue;
        }
        /// <summary>
        /// Fails only when the skin is non-zero and the damage radius is not beyond 1.5 times the
        /// wellbore radius. For example, with a wellbore radius of 0.3 the minimum is 0.45: a
        /// radius of 0.4 fails and 0.45 passes, because the 1e-5 tolerance lets a value equal to
        /// the minimum through.
        /// </summary>
        private bool bCheckLayerDamage(int iLayer)
        {
            bool bReturnValue = true;
            double dMinDamageRadious;
            double dDuplicateWellRadius=1.5; // to avoid overlaping when zoomed
            dMinDamageRadious = dDuplicateWellRadius * PMData.WellConfig.dWellBoreRadius;
            if (PMData.MaterialProperties.Well[iLayer].dMechSkin != 0.0 && PMData.MaterialProperties.Well[iLayer].dDamageRadius + 1.0e-5 <= dMinDamageRadious)
            {
                   bReturnValue = false;
            }
            return bReturnValue;
        }

        /// <summary>
        /// Validates the form's fInitZFactor field as a unitless value. iLayer is used only to
        /// number the layer in the tooltip, so every layer checks the same value.
        /// </summary>
        private bool bCheckFluidParameters(TreeNode pMaterialPropsCheckFluidinLayer, int iLayer)
        {
            bool bReturnValue;
            StringBuilder sMessage=null;
            bReturnValue = true;
            sMessage = new StringBuilder();
            if( !CUnitConversion.bValidateTitleValue(CUnitConversion.UNITLESS_OTHER_UNIT, fInitZFactor, ref sMessage))
            {
                pMaterialPropsCheckFluidinLayer.ToolTipText = String.Format(RTData.resManager.GetString("ST_PANMESH_MAT_ERR_11"),(iLayer+1).ToString()) + Environment.NewLine +
                                                              RTData.resManager.GetString("ST_LINE_SEPARATOR") +
                                                              Environment.NewLine +
                                                              Environment.NewLine +
                                                              sMessage.ToString() + Environment.NewLine +
                                                               Environment.NewLine + RTData.resManager.GetString("ST_OPEN_MATPROPS");

                bReturnValue = false;
            }
            return bReturnValue;
            
        }

        /// <summary>
        /// Returns true when the node has at least one descendant at any depth (GetNodeCount(true)
        /// counts whole subtrees), and false for a leaf.
        /// </summary>
        private bool bNotCheckNode(TreeNode pNode)
        {
            return (pNode.GetNodeCount(true) ==0)? false: true;
        }
        /// <summary>
        /// Image index 0 is the pass marker set by the check methods above, so any other image
        /// (error or inactive) counts as not passed.
        /// </summary>
        private bool bNoErrorAtCheckNode(TreeNode pNode)
        {
            return (pNode.ImageIndex == 0) ? true : false;
        }

        #endregion

        #region Diaply data fields at Edit textboxes

        
        /// <summary>
        /// Takes the panel height less a 75-pixel margin and rounds it up to an even number. For
        /// example, 476 becomes 401, then 402. An even height that is already even is left
        /// unchanged.
        /// </summary>
        private int CheckEvenOddNumber()
        {
            int iModResoult = ResBackPanel.Height - 75;
            iModResoult = iModResoult + iModResoult%2;
            return iModResoult ;
        }
        /// <summary>
        /// Snaps the panel width less a 100-pixel margin to a value 733 plus or minus a multiple of
        /// 10, rounding a leftover of 6 to 9 away from 733 and 0 to 5 toward it. For example, width
        /// 900 gives 800: the distance is 67, the leftover 7, so the result is 733 + 70 = 803.
        /// Width 780 gives 680: the distance is 53, so the result is 733 - 50 = 683.
        /// </summary>
        private int CheckWidth()
        {
            int iPlus;
            int iR;
            int iX1;
            int iModREsult = (ResBackPanel.Width - 100);
            iX1 = 733;//591+142;
            iR = Math.Abs(iModREsult - iX1) % 10;
            if (iR > 5)
                iPlus = Math.Abs(iModREsult - iX1) / 10 + 1;
            else
                iPlus = Math.Abs(iModREsult - iX1) / 10;
            if (iModREsult > iX1)
                return iX1 + iPlus * 10;
            else
                return iX1 - iPlus * 10;
        }


       /// <summary>
       /// Keeps the layer spinner's 1-based value in step with the 0-based RTData.iCurrentSubLayer.
       /// The index is clamped first, because assigning a NumericUpDown value outside its
       /// Minimum–Maximum range throws.
       /// </summary>
       public void SetUpViewLayer()
        {
                // After the sub-layer count shrinks, the current sub-layer moves to the last one
                // that exists, and the view is repainted for it.
                if (RTData.iCurrentSubLayer >= PMData.ResGeometry.iNumSubLayers)
                {
                    RTData.iCurrentSubLayer = PMData.ResGeometry.iNumSubLayers - 1;
                    objC2DCalculation.DoPaint();
                }
                if ( PMData.ResGeometry.iNumNodes > 0 )
                {
                    if ( PMData.ResGeometry.iNumSubLayers >0 )
                    {
                         numLayerView.Minimum = 1;
                         numLayerView.Maximum = PMData.ResGeometry.iNumSubLayers;
                         if ( numLayerView.Maximum == 0 )
                            numLayerView.Maximum = 1;
                        
                        // The spinner is usable only when there is more than one sub-layer to
                        // choose from.
                        numLayerView.Enabled = true;
                       if ( numLayerView.Maximum == 1 )
                           numLayerView.Enabled = false;

                       if (RTData.iCurrentSubLayer < 0)
                           RTData.iCurrentSubLayer = 0;
                        numLayerView.Value = RTData.iCurrentSubLayer + 1;

                    }
                }
                else
                {
                    // With no mesh nodes, the spinner is pinned to the single value 1, whatever
                    // the sub-layer count.
                    numLayerView.Minimum = 1;
                    numLayerView.Maximum = 1;
                    if (RTData.iCurrentSubLayer < 0)
                        RTData.iCurrentSubLayer = 0;
                    numLayerView.Value = 1;
                }
        }
        #endregion


        /// <summary>
        /// Resizes the drawing panel to the snapped width and even height and tells the 2D
        /// calculation to rebuild its grid spacing for the new screen rectangle.
        /// </summary>
        private void CFrmMain_Resize(object sender, System.EventArgs e)
        {
            // Nothing to lay out while minimised, too small, in 3D or already laying out
            if (bResizing || WindowState == FormWindowState.Minimized || RTData.bElevation)
                return;
            // Returns early when the margins would leave a zero or negative size for CheckWidth
            // and CheckEvenOddNumber.
            if (ResBackPanel.Width <= 100 || ResBackPanel.Height <= 75)
                return;
            // Set while the panel is resized, so a Resize raised during this work returns at once
            // instead of running the layout again.
            bResizing = true;

            ReservoirPanel.Size = new System.Drawing.Size(CheckWidth(), CheckEvenOddNumber());
            objC2DCalculation.rScreen = ReservoirPanel.Bounds;
            objC2DCalculation.NeedNewGridSpacing = true;

            if (Visible)
            {
                // Painting is skipped while the form is hidden, but the new bounds and the spacing
                // flag are still stored for the next paint.
                objC2DCalculation.DoPaint();
                objKeyWindow.DrawAnnotWnd();
            }
            bResizing = false;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            string szTmp = null;

            // Keep the edits of the open tab
            GetMaterialParameters();
            // The well parameters are collected too, so CheckAllParameters sees the values from
            // both the material and the well boxes.
            GetWellParameters();

            // Check the model and write the files; on a fault the model check stays in view
            if (!CheckAllParameters())
                return;

            // In batch setup the current parameters are stored in slot iBatchNum, the count goes
            // up by one and is shown, and the form stays open for the next run.
            if (RTData.bSettingUpBatch)
            {
                // Add this run to the batch
                SetupComplexParameters(RTData.iBatchNum);
                RTData.iBatchNum++;
                szTmp = RTData.resManager.GetString("ST_PANMESH_GEN_23") + System.Convert.ToString(RTData.iBatchNum);
                txtRunsInBatch.Text = szTmp;
                return;
            }

            // Setting iFormClosing to 1 before Close stops the FormClosing handler from sending
            // this close down the Cancel path.
            SaveRestoreBatchSetting((int)(RDPConstants.ACTION_SAVE));
            iFormClosing = 1;
            this.DialogResult = DialogResult.OK;
            this.objKeyWindow.bMainFormClosed = true;
            this.Close();
        }

        /// <summary>
        /// Drops the edit session: clears the data-initialised flag, calls PM3DViewer.CsGLDelete,
        /// and puts the fluid type and multiphase option back to the values saved in
        /// RTData.iOriginalFluidType and RTData.bOriginalMutliphaseOption, so changes from the
        /// radio buttons are not kept.
        /// </summary>
        public void btnCancel_Click( object sender,System.EventArgs e)
		{
            RTData.bPanMeshDataInit=false;
			PM3DViewer.CsGLDelete();
			SaveRestoreBatchSetting( (int)(RDPConstants.NO_ACTION));
            RTData.iFluidType = RTData.iOriginalFluidType;
            RTData.bgMultiphasePseudo = RTData.bOriginalMutliphaseOption;
            // A value of 2 marks the close as already handled, so the FormClosing handler does not
            // call this method a second time.
            iFormClosing = 2;
            this.DialogResult = DialogResult.Cancel;
            this.objKeyWindow.bMainFormClosed = true ;
            this.Close();
		}

        // Closing from the title bar takes the Cancel path
        private void CFrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Zero means neither OK nor Cancel started the close, so the Cancel clean-up is run
            // here.
            if (iFormClosing == 0)
                btnCancel_Click(sender, e);
        }

        /// <summary>
        /// Stores the typed skin for the current sub-layer and sets the damage boxes to match its
        /// sign. A negative skin locks the radius box and shows the layer's damage radius and
        /// permeability after CalculateRD. A positive skin unlocks the radius box. A zero skin
        /// clears both stored values.
        /// </summary>
        public void txtMECHSKINEDIT_TextChanged(object sender, System.EventArgs e)
        {
            PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dMechSkin = CUnitConversion.fGetDialogValue(txtMECHSKINEDIT, CUnitConversion.MECH_SKIN_UNIT);
            if (PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dMechSkin < 0.0)
            {
                txtDAMAGERADEDIT.Enabled = false;
                objC2DCalculation.CalculateRD(RTData.iCurrentSubLayer);
                CUnitConversion.DisplayParameterValue(CUnitConversion.LENGTH_UNIT_SMALL,
                                             txtDAMAGERADEDIT,
                                             lblDAMAGERADEDIT,
                                             PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius);
                CUnitConversion.DisplayParameterValue(CUnitConversion.DARCY_PERMEABILITY_UNIT,
                                             txtDAMAGEKEDIT,
                                             lblDAMAGEKEDIT,
                                              PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamagePerm);
            }
            else if (PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dMechSkin > 0.0)
            {
                // A positive skin with no stored radius takes the radius from its box. If that is
                // also zero, 2.0 is shown as the default, but the stored radius stays zero.
                if (PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius == 0.0)
                    PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius = CUnitConversion.fGetDialogValue(txtDAMAGERADEDIT, CUnitConversion.LENGTH_UNIT_SMALL);
                if (PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius == 0.0)
                    CUnitConversion.DisplayParameterValue(CUnitConversion.LENGTH_UNIT_SMALL,
                                                 txtDAMAGERADEDIT,
                                                 lblDAMAGERADEDIT,
                                                2.0);
                else
                    CUnitConversion.DisplayParameterValue(CUnitConversion.LENGTH_UNIT_SMALL,
                                                  txtDAMAGERADEDIT,
                                                  lblDAMAGERADEDIT,
                                                 PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius);
                txtDAMAGERADEDIT.Enabled = true;
                // Calls the damage-radius handler directly, with null sender and args, so that
                // handler must not use either of them.
                txtDAMAGERADEDIT_TextChanged(null, null);

            }
            else
            {
                txtDAMAGERADEDIT.Enabled = false;
                PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius = 0.0;
                PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamagePerm = 0.0;   
         
                CUnitConversion.DisplayParameterValue(CUnitConversion.LENGTH_UNIT_SMALL,
                                             txtDAMAGERADEDIT,
                                             lblDAMAGERADEDIT,
                                             PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius);
                CUnitConversion.DisplayParameterValue(CUnitConversion.DARCY_PERMEABILITY_UNIT,
                                             txtDAMAGEKEDIT,
                                             lblDAMAGEKEDIT,
                                              PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamagePerm);
            }
        }

        #region Get Material parameters from textboxes
        /// <summary>
        /// Reads porosity, temperature and pressure for the current layer and region, then copies
        /// them into that layer's rock properties in objPanSys. The test pressure and test
        /// temperature are set equal to the layer values. It always returns true.
        /// </summary>
        bool SetupPVTData()
        {
            REGIONAL_MATERIAL_PROPS pMaterial = null;
            pMaterial = PMData.MaterialProperties.Regional[RTData.iCurrentSubLayer, RTData.iCurrentRegion];
            pMaterial.dPorosity = CUnitConversion.fGetDialogValue(txtPOROSITYEDIT,
                                                                     CUnitConversion.POROSITY_UNIT);
            pMaterial.dTemperature = CUnitConversion.fGetDialogValue(txtTEMPEDIT,
                                                                     CUnitConversion.TEMPERATURE_UNIT);
            pMaterial.dPressure = CUnitConversion.fGetDialogValue(txtPRESSEDIT,
                                                                  CUnitConversion.PRESSURE_UNIT);

            objPanSys.Reservoir.lpLayers[RTData.iCurrentSubLayer].RockProp.fAvPorosity = pMaterial.dPorosity;
            objPanSys.Reservoir.lpLayers[RTData.iCurrentSubLayer].RockProp.fLayerPressure = pMaterial.dPressure;
            objPanSys.Reservoir.lpLayers[RTData.iCurrentSubLayer].RockProp.fTestPressure = objPanSys.Reservoir.lpLayers[RTData.iCurrentSubLayer].RockProp.fLayerPressure;
            objPanSys.Reservoir.lpLayers[RTData.iCurrentSubLayer].RockProp.fLayerTemperature = pMaterial.dTemperature;
            objPanSys.Reservoir.lpLayers[RTData.iCurrentSubLayer].RockProp.fTestTemperature = objPanSys.Reservoir.lpLayers[RTData.iCurrentSubLayer].RockProp.fLayerTemperature;

            // For gas, the gas saturation is the rest of the pore space after water. For example,
            // a water saturation of 0.25 gives a gas saturation of 0.75.
            if (RTData.iFluidType == RTData.GAS)
            {
                objPanSys.Reservoir.lpLayers[RTData.iCurrentSubLayer].RockProp.fGasSaturation = 1.0 - objPanSys.Reservoir.lpLayers[RTData.iCurrentSubLayer].RockProp.fWaterSaturation;
            }
            return true;
        }
        /// <summary>
        /// Writes every box back into PMData for the current sub-layer and region, but only once
        /// for each DisplayMaterialParameters call: the flag is cleared first, so a second call
        /// before the next display does nothing.
        /// </summary>
        private void GetMaterialParameters()
        {
            REGIONAL_MATERIAL_PROPS pMaterial = null;
            if (!bMaterialPropertiesChanged)
                return;
            bMaterialPropertiesChanged = false;
            pMaterial = PMData.MaterialProperties.Regional[RTData.iCurrentSubLayer, RTData.iCurrentRegion];
            // If no fluid radio button is checked, RTData.iFluidType keeps its previous value, and
            // that value also chooses the FVF and viscosity units below.
            if (rdOil.Checked == true)
                RTData.iFluidType = RTData.OIL; 
            else if (rdGas.Checked == true)
                RTData.iFluidType = RTData.GAS; 
            else if (rdCondensate.Checked == true)
                RTData.iFluidType = RTData.COND; 

            if (RTData.iFluidType == RTData.OIL)
            {
                pMaterial.dFVF = CUnitConversion.fGetDialogValue(txtFVFEDIT, CUnitConversion.FOURTH_FVF_UNIT);

              
                pMaterial.dViscosity = CUnitConversion.fGetDialogValue(txtVISCOSITYEDIT, CUnitConversion.THIRD_VISCOSITY_UNIT);
          
            }
            else
            {
                pMaterial.dFVF = CUnitConversion.fGetDialogValue(txtFVFEDIT, CUnitConversion.THIRD_FVF_UNIT);
                pMaterial.dViscosity = CUnitConversion.fGetDialogValue(txtVISCOSITYEDIT, CUnitConversion.FOURTH_VISCOSITY_UNIT);
            }

                pMaterial.dCompressibility = CUnitConversion.fGetDialogValue(txtCOMPEDIT, CUnitConversion.COMPRESSIBILITY_UNIT);
            pMaterial.dTemperature = CUnitConversion.fGetDialogValue(txtTEMPEDIT,CUnitConversion.TEMPERATURE_UNIT);
            pMaterial.dPressure = CUnitConversion.fGetDialogValue(txtPRESSEDIT,CUnitConversion.PRESSURE_UNIT);
            pMaterial.dXPerm = CUnitConversion.fGetDialogValue(txtPERMXEDIT,CUnitConversion.DARCY_PERMEABILITY_UNIT);
            pMaterial.dYPerm = CUnitConversion.fGetDialogValue(txtPERMYEDIT, CUnitConversion.DARCY_PERMEABILITY_UNIT);
            pMaterial.dZPerm = CUnitConversion.fGetDialogValue(txtPERMZEDIT, CUnitConversion.DARCY_PERMEABILITY_UNIT);
            pMaterial.dXPrincipalDir = CUnitConversion.fGetDialogValue(txtPRINCXAXISEDIT,
                                                                  CUnitConversion.ANGULAR_UNIT);
            pMaterial.dPorosity = CUnitConversion.fGetDialogValue(txtPOROSITYEDIT,
                                                                  CUnitConversion.POROSITY_UNIT);
            pMaterial.bActive = chkREGIONACTIVE.Checked;
            PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dMechSkin = CUnitConversion.fGetDialogValue(txtMECHSKINEDIT, CUnitConversion.MECH_SKIN_UNIT);

            PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius = CUnitConversion.fGetDialogValue(txtDAMAGERADEDIT, CUnitConversion.LENGTH_UNIT_SMALL);
            PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamagePerm = CUnitConversion.fGetDialogValue(txtDAMAGEKEDIT, CUnitConversion.DARCY_PERMEABILITY_UNIT);

            int iLayer = 0;
            // The single rate-skin box is written to every sub-layer, not only the current one. An
            // empty box leaves all stored rate skins unchanged.
            for( iLayer = 0; iLayer < PMData.ResGeometry.iNumSubLayers; iLayer++)
                if (txtDSKINEDIT.Text != "")
                {
                    PMData.MaterialProperties.Well[iLayer].dRateSkin = CUnitConversion.fGetDialogValue(txtDSKINEDIT,CUnitConversion.RATE_SKIN_UNIT);
                }
            objC2DCalculation.bVerticalMeshRefinement[RTData.iCurrentSubLayer] = chkVERTICALMESHREFINE.Checked;
        }
     
        /// <summary>
        /// Loads the current sub-layer and region into the form: spinners, fluid radio button,
        /// unit-converted values, checkboxes and the enable state of the groups. It then arms
        /// bMaterialPropertiesChanged so the next GetMaterialParameters reads the boxes back.
        /// </summary>
        private void DisplayMaterialParameters()
        {
            REGIONAL_MATERIAL_PROPS pMaterial = null;
            pMaterial = PMData.MaterialProperties.Regional[RTData.iCurrentSubLayer, RTData.iCurrentRegion];
            // The spinners are 1-based, while the RTData indices are 0-based.
            numLAYERSPIN.Value = RTData.iCurrentSubLayer + 1;
            numREGIONSPIN.Value = RTData.iCurrentRegion + 1;

            if (RTData.iFluidType == RTData.OIL)
            {
                rdOil.Checked = true;
            }
            else if (RTData.iFluidType == RTData.GAS)
            {
                rdGas.Checked = true;
            }
            else if (RTData.iFluidType == RTData.COND)
            {
                rdCondensate.Checked = true;
            }

            if (RTData.iFluidType == RTData.OIL)
            {
                CUnitConversion.DisplayParameterValue(
                                             CUnitConversion.FOURTH_FVF_UNIT,
                                             txtFVFEDIT,
                                             lblFVFEDIT,
                                             pMaterial.dFVF);
                CUnitConversion.DisplayParameterValue( CUnitConversion.THIRD_VISCOSITY_UNIT,
                                             txtVISCOSITYEDIT,
                                             lblVISCOSITYEDIT,
                                             pMaterial.dViscosity);
            }
            else
            {
                CUnitConversion.DisplayParameterValue(
                                             CUnitConversion.THIRD_FVF_UNIT,
                                             txtFVFEDIT,
                                             lblFVFEDIT,
                                             pMaterial.dFVF);
                CUnitConversion.DisplayParameterValue(CUnitConversion.FOURTH_VISCOSITY_UNIT,
                                             txtVISCOSITYEDIT,
                                             lblVISCOSITYEDIT,
                                             pMaterial.dViscosity);
            }
                CUnitConversion.DisplayParameterValue(CUnitConversion.COMPRESSIBILITY_UNIT,
                                                  txtCOMPEDIT,
                                                  lblCOMPEDIT,
                                                  pMaterial.dCompressibility);
            CUnitConversion.DisplayParameterValue(CUnitConversion.TEMPERATURE_UNIT,
                                         txtTEMPEDIT,
                                         lblTEMPEDIT,
                                         pMaterial.dTemperature);
            CUnitConversion.DisplayParameterValue(CUnitConversion.PRESSURE_UNIT,
                                         txtPRESSEDIT,
                                         lblPRESSEDIT,
                                         pMaterial.dPressure);
            CUnitConversion.DisplayParameterValue(CUnitConversion.POROSITY_UNIT,
                                         txtPOROSITYEDIT,
                                         lblPOROSITYEDIT,
                                         pMaterial.dPorosity);
            CUnitConversion.DisplayParameterValue(CUnitConversion.DARCY_PERMEABILITY_UNIT,
                                         txtPERMXEDIT,
                                         lblPERMXEDIT,
                                         pMaterial.dXPerm);
            

            CUnitConversion.DisplayParameterValue(CUnitConversion.DARCY_PERMEABILITY_UNIT,
                                         txtPERMYEDIT,
                                         lblPERMYEDIT,
                                         pMaterial.dYPerm);

            CUnitConversion.DisplayParameterValue(CUnitConversion.DARCY_PERMEABILITY_UNIT,
                                         txtPERMZEDIT,
                                         lblPERMZEDIT,
                                         pMaterial.dZPerm);

            CUnitConversion.DisplayParameterValue(CUnitConversion.ANGULAR_UNIT,
                                         txtPRINCXAXISEDIT,
                                         lblPRINCXAXISEDIT,
                                         pMaterial.dXPrincipalDir);
            CUnitConversion.DisplayParameterValue(CUnitConversion.MECH_SKIN_UNIT,
                                         txtMECHSKINEDIT,
                                         lblMECHSKINEDIT,
                                         PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dMechSkin);
            CUnitConversion.DisplayParameterValue(CUnitConversion.LENGTH_UNIT_SMALL,
                                         txtDAMAGERADEDIT,
                                         lblDAMAGERADEDIT,
                                         PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius);
            CUnitConversion.DisplayParameterValue(CUnitConversion.DARCY_PERMEABILITY_UNIT,
                                         txtDAMAGEKEDIT,
                                         lblDAMAGEKEDIT,
                                          PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamagePerm);
            CUnitConversion.DisplayParameterValue(CUnitConversion.RATE_SKIN_UNIT,
             txtDSKINEDIT,
             lblDSKINEDIT,
             PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dRateSkin);
            
            chkREGIONACTIVE.Enabled = true;
            chkREGIONACTIVE.Checked = pMaterial.bActive; 
            // With two radial regions, region 0 is the radial composite that the layer check never
            // tests for activity, so its active checkbox cannot be changed.
            if (PMData.ResGeometry.iNumRadialRegions == 2 && RTData.iCurrentRegion == 0)
                chkREGIONACTIVE.Enabled = false;
            else chkREGIONACTIVE.Enabled = true;
            chkVERTICALMESHREFINE.Checked = objC2DCalculation.bVerticalMeshRefinement[RTData.iCurrentSubLayer];
            if (RTData.iFluidType == RTData.OIL)
                txtDSKINEDIT.Enabled= false;

            // Uses the same three skin cases as txtMECHSKINEDIT_TextChanged. When the skin is
            // zero, showing the layer also clears its stored damage radius and permeability in
            // PMData.
            if (PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dMechSkin < 0.0)
            {
                txtDAMAGERADEDIT.Enabled = false;
                objC2DCalculation.CalculateRD(RTData.iCurrentSubLayer);
                CUnitConversion.DisplayParameterValue(CUnitConversion.LENGTH_UNIT_SMALL,
                                             txtDAMAGERADEDIT,
                                             lblDAMAGERADEDIT,
                                             PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius);
                CUnitConversion.DisplayParameterValue(CUnitConversion.DARCY_PERMEABILITY_UNIT,
                                             txtDAMAGEKEDIT,
                                             lblDAMAGEKEDIT,
                                              PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamagePerm);
            }
            else if (PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dMechSkin > 0.0)
            {
                // Here the default radius is written straight into the box as "2", without a unit
                // conversion, and only when the stored radius is zero.
                if (PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius == 0.0)
                    txtDAMAGERADEDIT.Text = "2";
                txtDAMAGERADEDIT.Enabled = true;
            }
            else
            {
                txtDAMAGERADEDIT.Enabled = false;
                PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius = 0.0;
                PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamagePerm = 0.0;
                CUnitConversion.DisplayParameterValue(CUnitConversion.LENGTH_UNIT_SMALL,
                                             txtDAMAGERADEDIT,
                                             lblDAMAGERADEDIT,
                                             PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius);
                CUnitConversion.DisplayParameterValue(CUnitConversion.DARCY_PERMEABILITY_UNIT,
                                             txtDAMAGEKEDIT,
                                             lblDAMAGEKEDIT,
                                              PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamagePerm);

            }

            bMaterialPropertiesChanged = true;
            // In all four cases btnCopyToAllSublayers ends up visible only when there is more than
            // one sub-layer and more than one areal region, the same rule as
            // btnCopyActivateToLayer.
            if (PMData.ResGeometry.iNumSubLayers == 1 && PMData.ReservoirAreal.iNumRegions == 1)
                btnCopyToAllSublayers.Visible = false;
            else
            {
                if (PMData.ResGeometry.iNumSubLayers > 1 && PMData.ReservoirAreal.iNumRegions > 1)
                    btnCopyToAllSublayers.Visible = true;
                else
                    btnCopyToAllSublayers.Visible = false;
            }
            if (PMData.ResGeometry.iNumSubLayers > 1 && PMData.ReservoirAreal.iNumRegions > 1)
                btnCopyActivateToLayer.Visible = true;
            else
                btnCopyActivateToLayer.Visible = false;

            if (pMaterial.bActive)
                SetMaterialParametersColours(pMaterial, RTData.iCurrentSubLayer);
            else
                DisableMaterialParametersTextboxes();
            // Runs last, so its setting for groupBox3 overrides the one made just above. The
            // damage group can therefore be usable even in an inactive region, if that region
            // holds the well.
            DisplayWellboreDamageTextboxes();
        }

        /// <summary>
        /// Shows and enables the wellbore-damage group only for the region that holds the well and,
        /// for a horizontal well, only on the layer of the well axis.
        /// </summary>
        private void DisplayWellboreDamageTextboxes()
        {
            // The well region starts at 0 and stays 0 with two radial regions, which makes region
            // 0 the well region in that case. Otherwise bCheckIfInReservoir writes the region at
            // the well's position into RTData.iWellRegion.
            RTData.iWellRegion = 0;
            bool bFoundRegion = true;
            if (PMData.ResGeometry.iNumRadialRegions < 2)
                objC2DCalculation.bCheckIfInReservoir(PMData.WellConfig.dXPosition,
                                                      PMData.WellConfig.dYPosition,
                                                      puConstants.CHECKIF_UPPERPLANE,
                                                      ref RTData.iWellRegion);
            if (RTData.iCurrentRegion != RTData.iWellRegion)
                bFoundRegion = false;
            if (PMData.WellConfig.iOrientation == RTData.HORIZONTAL)
            {
                int iWellLayer = GetHorizontalWellAxisLayer();
                if (iWellLayer != RTData.iCurrentSubLayer)
                    bFoundRegion = false;
            }
            groupBox3.Enabled = bFoundRegion;
            if (bFoundRegion == true)
                groupBox3.Show();
            else
                groupBox3.Hide();
        }

        /// <summary>
        /// Turns all three parameter groups off together. EnableMaterialParametersTextboxes below
        /// turns the same three back on.
        /// </summary>
        private void DisableMaterialParametersTextboxes()
        {
            groupBox1.Enabled = false;
            groupBox2.Enabled = false;
            groupBox3.Enabled = false;
        }

        private void EnableMaterialParametersTextboxes()
        {
            groupBox1.Enabled = true;
            groupBox2.Enabled = true;
            groupBox3.Enabled = true;
        }
        #endregion
	}
}
