/*
 * Builds the model-check tree view on the main form and reports whether the current reservoir,
 * well and material input is consistent. Each call to DisplayModelCheck clears and rebuilds the
 * tree into three groups. Each group checker adds its child nodes and calls leaf checks that read
 * the shared PMData model, give each node a tick or cross icon with a tooltip, and return a bool
 * that rolls up to the parent. Child nodes are reached by index, so they must be added in the
 * order those indices assume. Some checks also write shared state: the convexity check sets
 * PMData.ResGeometry.iDirection, and the horizontal position check sets RTData.iWellRegion.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Text;

namespace PMNumDataPrep
{
    public partial class CFrmMain : Form
    {
        #region ModelCheckNodes

        /*
         * Methods for Reservoir Geometry Node
         */
        private void ToggleWellBoreOpenIntervalTextBox(int iCompletions)
        {
            // Colours are reset before the enabled states change. The loop runs over txtEnd.Length
            // and indexes txtStart with the same counter, so txtStart must have at least as many
            // boxes as txtEnd.
            SetOpenIntervalsColours();
            for (int iLoop = 0; iLoop < txtEnd.Length; iLoop++)
            {
                // The first iCompletions start/end pairs are enabled and the rest disabled. For
                // example, with 5 pairs and iCompletions = 2, boxes 0 and 1 are enabled and boxes
                // 2 to 4 are disabled. Zero or a negative count disables every pair.
                if (iLoop < iCompletions)
                {
                    txtStart[iLoop].Enabled = true;
                    txtEnd[iLoop].Enabled = true;
                }
                else
                {
                    txtStart[iLoop].Enabled = false;
                    txtEnd[iLoop].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Checks if current user input constitutes a
        /// valid reservoir/well/fluid configuration
        /// </summary>
        private bool DisplayModelCheck()
        {
            // Runs every group check even after one fails, so every node gets its icon. Returns
            // true only when all three groups pass, and always returns false when the reservoir
            // has not been drawn.
            ImageList pImgList = null, pOldImgList = null;
            System.ComponentModel.ComponentResourceManager pResourceManager = null;
            Image pTickImg = null, pCrossImg = null, pWarningImg = null;
            bool bResGeomOk, bWellConfOk, bMatPropOk, bReturnValue;

            // BeginUpdate is paired with an EndUpdate in both branches below, so redrawing stays
            // suspended while the nodes are built.
            tvModelCheck.BeginUpdate();

            txtModelErrorInfo.Text = string.Empty;
            bReturnValue = false;
            bWellConfOk = true;
            bMatPropOk = true;
            bResGeomOk = true;

            pResourceManager = new ComponentResourceManager(typeof(CFrmMain));
            pTickImg = (Image)pResourceManager.GetObject("tick");
            pCrossImg = (Image)pResourceManager.GetObject("cross");
            pWarningImg = (Image)pResourceManager.GetObject("warning");

            // The icon order sets the image indices used throughout this code: 0 is the tick, 1 is
            // the cross and 2 is the warning.
            pImgList = new ImageList();
            pImgList.Images.Add(pTickImg);
            pImgList.Images.Add(pCrossImg);
            pImgList.Images.Add(pWarningImg);

            // The new list is attached before the old one is disposed, so the tree never points at
            // a disposed list.
            pOldImgList = tvModelCheck.ImageList;
            tvModelCheck.ImageList = pImgList;
            if (pOldImgList != null)
            {
                pOldImgList.Dispose();
            }

            // The tree is rebuilt from empty on every call, so earlier results and child nodes do
            // not carry over.
            tvModelCheck.Nodes.Clear();
            int iResGeomNode, iWellConfigNode, iMaterialPropNode;
            iResGeomNode = 0;
            iWellConfigNode = 1;
            iMaterialPropNode = 2;

            // The three top-level groups are added in a fixed order so that indices 0, 1 and 2
            // match iResGeomNode, iWellConfigNode and iMaterialPropNode. The references are kept
            // in form fields.
            tvModelCheck.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_RES_GEO")));
            pResGeomNode = tvModelCheck.Nodes[iResGeomNode];
            tvModelCheck.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_WELL_CONFIG")));
            pWellConfigNode = tvModelCheck.Nodes[iWellConfigNode];
            tvModelCheck.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_MAT_PROPS")));
            pMaterialPropsNode = tvModelCheck.Nodes[iMaterialPropNode];

            // With no drawn reservoir, no sub-check runs. All three groups get the cross and the
            // same message, and no child nodes are added.
            if (!PMData.ResGeometry.bDrawn)
            {
                pResGeomNode.ImageIndex = 1;
                pWellConfigNode.ImageIndex = 1;
                pMaterialPropsNode.ImageIndex = 1;
                pResGeomNode.SelectedImageIndex = 1;
                pWellConfigNode.SelectedImageIndex = 1;
                pMaterialPropsNode.SelectedImageIndex = 1;

                txtModelErrorInfo.Text = RTData.resManager.GetString("ST_PANMESH_RES_ERR_1");
                pResGeomNode.ToolTipText = txtModelErrorInfo.Text;
                pWellConfigNode.ToolTipText = txtModelErrorInfo.Text;
                pMaterialPropsNode.ToolTipText = txtModelErrorInfo.Text;

                tvModelCheck.EndUpdate();
                tvModelCheck.Focus();

                bReturnValue = false;
            }
            else
            {
                // Each group starts with its descriptive tooltip. ExpandNode appends the error
                // line to it only if that group fails.
                pResGeomNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_GEO_CHK_1");
                pWellConfigNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_WELL_CHK_1");
                pMaterialPropsNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_MAT_CHK_1");

                // The three checks are called one after another, with no early exit, so every
                // failure is shown at once.
                if (!bCheckReservoirGeometry(pResGeomNode))
                {
                    bResGeomOk = false;
                }
                if (!bCheckWellConfiguration(pWellConfigNode))
                {
                    bWellConfOk = false;
                }
                if (!bCheckMaterialProperties(pMaterialPropsNode))
                {
                    bMatPropOk = false;
                }
                // Only failing groups get an explicit image index here; passing groups keep the
                // tree's default image.
                if (!bResGeomOk)
                {
                    pResGeomNode.ImageIndex = 1;
                    pResGeomNode.SelectedImageIndex = 1;
                    ExpandNode(pResGeomNode);
                }
                if (!bWellConfOk)
                {
                    pWellConfigNode.ImageIndex = 1;
                    pWellConfigNode.SelectedImageIndex = 1;
                    ExpandNode(pWellConfigNode);
                }
                if (!bMatPropOk)
                {
                    pMaterialPropsNode.ImageIndex = 1;
                    pMaterialPropsNode.SelectedImageIndex = 1;
                    ExpandNode(pMaterialPropsNode);
                }
                tvModelCheck.EndUpdate();
                tvModelCheck.Focus();

                if (bResGeomOk && bWellConfOk && bMatPropOk)
                {
                    bReturnValue = true;
                }
                else
                {
                    bReturnValue = false;
                }

                //display message in model check screen
                if (!bReturnValue)
                {
                    // The text box shows one general message; the details are in the node
                    // tooltips.
                    txtModelErrorInfo.Text = RTData.resManager.GetString("ST_GENERAL_ERROR_MSG");
                }
                else
                {
                    txtModelErrorInfo.Text = RTData.resManager.GetString("ST_GENERAL_OK_MSG");
                }
            }
            return bReturnValue;
        }

        /// <summary>
        /// Marks a node as failed for the reader: it adds a blank line and the general error
        /// message to the node's existing tooltip, then expands it. The caller sets the cross icon.
        /// </summary>
        private void ExpandNode(TreeNode pNode)
        {
            pNode.ToolTipText += Environment.NewLine + Environment.NewLine + RTData.resManager.GetString("ST_GENERAL_ERROR_MSG");
            pNode.Expand();
        }

        /// <summary>
        /// Adds the Planes and Convexity children, and also a Radial Region child for vertical
        /// wells only. It then runs each check. The group fails if any child fails.
        /// </summary>
        private bool bCheckReservoirGeometry(TreeNode pResGeomNode)
        {
            bool bReturnValue = true;
            int iPlaneNode, iConvexNode, iRadialRegionNode;
            iPlaneNode = 0;
            pResGeomNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_PLANES")));
            iConvexNode = 1;
            pResGeomNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_CONVEXITY")));
            // Index 2 is valid only when the vertical-well branch below has added the third child.
            // Both places test the same orientation condition.
            iRadialRegionNode = iConvexNode+1;
            if (PMData.WellConfig.iOrientation == puConstants.VERTICAL_WELL) // vertical - add 
            {
                pResGeomNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_RADIAL_REGION")));
            }

            pPlanesNode = pResGeomNode.Nodes[iPlaneNode];
            pPlanesNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_GEO_CHK_1_1");

            // The planes check fills its own sub-tree, and this node gets the summary icon.
            if (bCheckPlanes(pPlanesNode))
            {
                pPlanesNode.ImageIndex = 0;
                pPlanesNode.SelectedImageIndex = 0;
            }
            else
            {
                pPlanesNode.ImageIndex = 1;
                pPlanesNode.SelectedImageIndex = 1;
                ExpandNode(pPlanesNode);
                bReturnValue = false;
            }

            pConvexityNode = pResGeomNode.Nodes[iConvexNode];
            pConvexityNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_GEO_CHK_1_2");

            // The convexity check adds one child per region with at least three nodes.
            if (bCheckForConvexity(pConvexityNode))
            {
                pConvexityNode.ImageIndex = 0;
                pConvexityNode.SelectedImageIndex = 0;
            }
            else
            {
                pConvexityNode.ImageIndex = 1;
                pConvexityNode.SelectedImageIndex = 1;

                ExpandNode(pConvexityNode);
                bReturnValue = false;
            }

            // only on vertical wells
            if (PMData.WellConfig.iOrientation == puConstants.VERTICAL_WELL) // vertical
            {
                pRadialRegionNode = pResGeomNode.Nodes[iRadialRegionNode];
                pRadialRegionNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_GEO_CHK_1_3");

                // On failure this node is expanded directly instead of through ExpandNode, so no
                // general error line is added to its tooltip.
                if (bCheckRadialRegion(pRadialRegionNode))
                {
                    pRadialRegionNode.ImageIndex = 0;
                    pRadialRegionNode.SelectedImageIndex = 0;
                }
                else
                {
                    pRadialRegionNode.ImageIndex = 1;
                    pRadialRegionNode.SelectedImageIndex = 1;
                    pRadialRegionNode.Expand();
                    bReturnValue = false;
                }
            }
            return bReturnValue;
        }

        /// <summary>
        /// Adds three fixed children: selected node count, layer depths and plane inclination. Each
        /// child is evaluated, and the result is true only when all three pass.
        /// </summary>
        private bool bCheckPlanes(TreeNode pPlanesNode)
        {
            bool bReturnValue = true;
            int iValid3Node, iLayersNode, iPlaneInclinationNode;
            iValid3Node = 0;
            pPlanesNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_3_VALID_NODES")));
            iLayersNode = 1;
            pPlanesNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_LAYER_DEPTHS")));
            iPlaneInclinationNode = 2;
            pPlanesNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_PLANE_INCLINATION")));

            p3ValidNode = pPlanesNode.Nodes[iValid3Node];
            // Exactly three selected nodes are needed; both fewer and more fail.
            if (GetNumberOfSelectedNodes() != 3)
            {
                p3ValidNode.ImageIndex = 1;
                p3ValidNode.SelectedImageIndex = 1;
                p3ValidNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_GEO_CHK_1_1_1_ERR") + Environment.NewLine + Environment.NewLine + RTData.resManager.GetString("ST_OPEN_NODELAYER");
                p3ValidNode.Expand();
                
                bReturnValue = false;
            }
            else
            {
                p3ValidNode.ImageIndex = 0;
                p3ValidNode.SelectedImageIndex = 0;
                p3ValidNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_GEO_CHK_1_1_1_OK");
            }

            pLayersNode = pPlanesNode.Nodes[iLayersNode];
            pLayersNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_GEO_CHK_1_1_2");

            if (bCheckLayers(pLayersNode))
            {
                pLayersNode.ImageIndex = 0;
                pLayersNode.SelectedImageIndex = 0;
                
            }
            else
            {
                pLayersNode.ImageIndex = 1;
                pLayersNode.SelectedImageIndex = 1;
                ExpandNode(pLayersNode);
                bReturnValue = false;
            }

            pPlaneInclinationNode = pPlanesNode.Nodes[iPlaneInclinationNode];
            // The 45-degree limit is passed into the tooltip format and is the same threshold
            // bCheckPlaneInclinations tests against.
            pPlaneInclinationNode.ToolTipText = string.Format(RTData.resManager.GetString("ST_PANMESH_GEO_CHK_1_1_3"), 45);

            if (bCheckPlaneInclinations(pPlaneInclinationNode))
            {
                pPlaneInclinationNode.ImageIndex = 0;
                pPlaneInclinationNode.SelectedImageIndex = 0;
            }
            else
            {
                pPlaneInclinationNode.ImageIndex = 1;
                pPlaneInclinationNode.SelectedImageIndex = 1;
                ExpandNode(pPlaneInclinationNode);
                bReturnValue = false;
            }

            return bReturnValue;
        }

        /// <summary>
        /// With a single sublayer, at least one selected node must have a positive first-layer
        /// thickness. With more sublayers that pre-check is skipped. If it passes, every node,
        /// selected or not, gets a child entry that reports its first non-positive layer thickness.
        /// </summary>
        private bool bCheckLayers(TreeNode pLayersNode)
        {
            int iFailedLayer = 0, iLoop2, iLoop3;
            string strNodeNum = null;
            bool bFound, bLayerFailed, bResult, bReturnValue;
            bFound = false;
            bReturnValue = true;
            // If no selected node has a positive thickness, the method returns false without
            // adding any per-node children.
            if (PMData.ResGeometry.iNumSubLayers == 1)
            {
                for (iLoop2 = 0; iLoop2 < PMData.ResGeometry.iNumNodes; iLoop2++)
                {
                    if (PMData.ResGeometry.Area[iLoop2].selected == true)
                    {
                        if (PMData.ResGeometry.Area[iLoop2].thickness[0] > 0)
                        {
                            bFound = true;
                        }
                    }
                }
            }
            else
            {
                bFound = true;
            }
            if (!bFound)
            {
                pLayersNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_GEO_CHK_1_1_2_ERR");
                bResult = false;
            }
            else
            {
                // One child is added per node in order, so child index iLoop2 matches node index
                // iLoop2. pLayersNode was created empty by bCheckPlanes.
                for (iLoop2 = 0; iLoop2 < PMData.ResGeometry.iNumNodes; iLoop2++)
                {
                    bLayerFailed = false;

                    // Stops at the first bad layer and reports it 1-based. For example, a node
                    // with thicknesses {5, 0, 2} reports layer 2. A zero thickness fails as well
                    // as a negative one.
                    for (iLoop3 = 0; iLoop3 < PMData.ResGeometry.iNumSubLayers; iLoop3++)
                    {
                        if (PMData.ResGeometry.Area[iLoop2].thickness[iLoop3] <= 0)
                        {
                            bLayerFailed = true;
                            iFailedLayer = iLoop3 + 1;
                            bReturnValue = false;
                            break;
                        }
                    }

                    strNodeNum = string.Format(RTData.resManager.GetString("ST_NODE_NUM"), (iLoop2 + 1));
                    pLayersNode.Nodes.Add(new TreeNode(strNodeNum));

                    if (bLayerFailed == true)
                    {
                        pLayersNode.Nodes[iLoop2].ImageIndex = 1;
                        pLayersNode.Nodes[iLoop2].SelectedImageIndex = 1;
                        pLayersNode.Nodes[iLoop2].ToolTipText = string.Format(RTData.resManager.GetString("ST_NODE_DEPTH_ERR"), iFailedLayer) + Environment.NewLine + Environment.NewLine + RTData.resManager.GetString("ST_OPEN_NODELAYER");
                    }
                    else
                    {
                        pLayersNode.Nodes[iLoop2].ImageIndex = 0;
                        pLayersNode.Nodes[iLoop2].SelectedImageIndex = 0;
                        pLayersNode.Nodes[iLoop2].ToolTipText = string.Format(RTData.resManager.GetString("ST_NODE_DEPTH_OK"));
                    }
                }
                bResult = bReturnValue;
            }
            return bResult;
        }

        /// <summary>
        /// Checks iNumSubLayers + 1 interface planes, indices 0 to iNumSubLayers, each against a
        /// 45-degree tilt limit. Each plane gets its own child, added in order so that child index
        /// equals plane index.
        /// </summary>
        private bool bCheckPlaneInclinations(TreeNode pPlaneInclinationNode)
        {
            int iLoop;
            double dPlaneInclination;
            bool bFlagLastPlane;
            string strPlaneNum = null;
            bool bReturnValue = true;

            for (iLoop = 0; iLoop <= PMData.ResGeometry.iNumSubLayers; iLoop++)
            {
                // The plane is taken as a·x + b·y + c·z form, with (a, b, c) as its normal. c
                // divided by the normal's length is the cosine of the angle between the normal and
                // the vertical axis. For example, the normal (0, 0, 1) gives 0° and the normal (1,
                // 0, 1) gives 45°.
                dPlaneInclination = PMData.IFPlanes[iLoop].c / Math.Sqrt(PMData.IFPlanes[iLoop].a * PMData.IFPlanes[iLoop].a + PMData.IFPlanes[iLoop].b * PMData.IFPlanes[iLoop].b + PMData.IFPlanes[iLoop].c * PMData.IFPlanes[iLoop].c);
                dPlaneInclination = Math.Acos(dPlaneInclination);
                dPlaneInclination = dPlaneInclination * 180 / Math.PI;
                // Acos returns 0 to 180 degrees. Folding values above 90 makes a normal pointing
                // downward count the same as one pointing upward: 135° becomes 45°.
                if (dPlaneInclination > 90)
                {
                    dPlaneInclination = 180 - dPlaneInclination;
                }
                bFlagLastPlane = false;

                // The last plane is labelled with iLoop and a different format string. The others
                // use iLoop + 1, so with two sublayers the labels are 1 and 2 from the first
                // string, then 2 from the second.
                if (iLoop == PMData.ResGeometry.iNumSubLayers)
                {
                    bFlagLastPlane = true;
                }
                if (bFlagLastPlane)
                {
                    strPlaneNum = string.Format(RTData.resManager.GetString("ST_PLANE_NUM2"), (iLoop));
                }
                else
                {
                    strPlaneNum = string.Format(RTData.resManager.GetString("ST_PLANE_NUM1"), (iLoop + 1));
                }
                pPlaneInclinationNode.Nodes.Add(new TreeNode(strPlaneNum));
                // Exactly 45 degrees passes; only a steeper plane fails.
                if (dPlaneInclination > 45)
                {
                    pPlaneInclinationNode.Nodes[iLoop].ImageIndex = 1;
                    pPlaneInclinationNode.Nodes[iLoop].SelectedImageIndex = 1;

                    if (bFlagLastPlane)
                    {
                        pPlaneInclinationNode.Nodes[iLoop].ToolTipText = string.Format(RTData.resManager.GetString("ST_PLANE_INC_ERR2"), (iLoop), 45) + Environment.NewLine + Environment.NewLine + RTData.resManager.GetString("ST_OPEN_NODELAYER");
                    }
                    else
                    {
                        pPlaneInclinationNode.Nodes[iLoop].ToolTipText = string.Format(RTData.resManager.GetString("ST_PLANE_INC_ERR1"), (iLoop+1),45) + Environment.NewLine + Environment.NewLine + RTData.resManager.GetString("ST_OPEN_NODELAYER");
                    }
                    bReturnValue = false;
                }
                else
                {
                    pPlaneInclinationNode.Nodes[iLoop].ImageIndex = 0;
                    pPlaneInclinationNode.Nodes[iLoop].SelectedImageIndex = 0;

                    if (bFlagLastPlane)
                    {
                        pPlaneInclinationNode.Nodes[iLoop].ToolTipText = string.Format(RTData.resManager.GetString("ST_PLANE_INC_OK2"), (iLoop));
                    }
                    else
                    {
                        pPlaneInclinationNode.Nodes[iLoop].ToolTipText = string.Format(RTData.resManager.GetString("ST_PLANE_INC_OK1"), (iLoop + 1));
                    }
                }
            }
            return bReturnValue;
        }

        /// <summary>
        /// Checks if all polygons are convex. Needed for the mesh code
        /// </summary>
        private bool bCheckForConvexity(TreeNode pConvexityNode)
        {
            #region variables
            // Tests every reservoir region polygon for convexity by checking that all its corner
            // turns bend the same way. Each region with at least three nodes gets a child node,
            // and the first turn that reverses direction is reported in that region's tooltip.
            int iLoop, iLoop2;
            int iClockWiseCount;
            PANMESH_GEOMETRY pPolyGeometry = null;
            int iNumNodesInRegion;
            int iSign, iNewSign;
            double dMinAngle, dAngle, dYFactor;
            int iCurrentPoint;
            string RegionFailed = string.Empty;
            int iRegionNum;
            int iRegionNode;

            DPOINT s1 = null;
            DPOINT e = null;
            DPOINT s2 = null;
            VECTOR2D v1 = null;
            VECTOR2D v2 = null;

            
            string strRegionNum = null;
            bool bIsConvex, bReturnValue;
            #endregion 

            // Turns of 1 degree or less are treated as straight and do not count toward either
            // direction.
            dMinAngle = 1;
            bReturnValue = true;

            // The y sign depends on the mapping mode. Flipping y reverses the sign of every cross
            // product, which swaps which winding maps to direction 1 and which to 2, but does not
            // change the convexity result itself.
            dYFactor = -1;
            // If mesh is a new one
            if (objC2DCalculation.UseNewMapping)
            {
                dYFactor = 1;
            }

            #region initial allocation
            // The scratch geometry is sized for the maximum node count, and MakeAReservoirRegion
            // fills it for each region before its coordinates are read.
            pPolyGeometry = new PANMESH_GEOMETRY();
            pPolyGeometry.Area = new NODE[puConstants.NUM_MAXIMUM_NODES];

            for (int iLoop3 = 0; iLoop3 < puConstants.NUM_MAXIMUM_NODES; iLoop3++)
            {
                pPolyGeometry.Area[iLoop3] = new NODE();
            }

            pPolyGeometry.dRegionWidths = new double[puConstants.MAX_NUMBER_OF_LAYER];
            s1 = new DPOINT();
            e = new DPOINT();
            s2 = new DPOINT();
            v1 = new VECTOR2D();
            v2 = new VECTOR2D();
            #endregion 
            for (iLoop = 0; iLoop < PMData.ReservoirAreal.iNumRegions; iLoop++)
            {
                objC2DCalculation.MakeAReservoirRegion(pPolyGeometry, iLoop);
                iNumNodesInRegion = PMData.ReservoirAreal.Regions[iLoop].iNumNodes;
                // Regions with fewer than three nodes are skipped entirely and get no child node.
                if (iNumNodesInRegion < 3)
                {
                    continue;
                }

                // This runs n - 1 turns, or all n turns when the reservoir is drawn.
                // DisplayModelCheck reaches this only when it is drawn, so normally every
                // consecutive triple of nodes, wrapping modulo n, is tested.
                iCurrentPoint = iNumNodesInRegion - 1;
                if (PMData.ResGeometry.bDrawn == true)
                {
                    iCurrentPoint = iCurrentPoint + 1;
                }

                // iSign is 0 until the first clear turn is seen, and it resets for each region.
                bIsConvex = true;
                iClockWiseCount = 0;
                iSign = iClockWiseCount;
                for (iLoop2 = 0; iLoop2 < iCurrentPoint; iLoop2++)
                {
                    s1.x = pPolyGeometry.Area[PMData.ReservoirAreal.Regions[iLoop].Nodes[iLoop2]].x;
                    s1.y = dYFactor * pPolyGeometry.Area[PMData.ReservoirAreal.Regions[iLoop].Nodes[iLoop2]].y;
                    e.x = pPolyGeometry.Area[PMData.ReservoirAreal.Regions[iLoop].Nodes[(iLoop2 + 1) % iNumNodesInRegion]].x;
                    e.y = dYFactor * pPolyGeometry.Area[PMData.ReservoirAreal.Regions[iLoop].Nodes[(iLoop2 + 1) % iNumNodesInRegion]].y;
                    s2.x = pPolyGeometry.Area[PMData.ReservoirAreal.Regions[iLoop].Nodes[(iLoop2 + 2) % iNumNodesInRegion]].x;
                    s2.y = dYFactor * pPolyGeometry.Area[PMData.ReservoirAreal.Regions[iLoop].Nodes[(iLoop2 + 2) % iNumNodesInRegion]].y;

                    v1.x = e.x - s1.x;
                    v1.y = e.y - s1.y;
                    v2.x = s2.x - e.x;
                    v2.y = s2.y - e.y;

                    // v1 is the incoming edge and v2 the outgoing edge. Their cross product
                    // divided by both lengths is the sine of the turn. For example, (1, 0)
                    // followed by (0, 1) gives 1, so 90°. Only the magnitude is compared with
                    // dMinAngle; the cross product's sign sets the direction. A zero-length edge
                    // gives NaN, which fails the comparison, so that turn counts as straight.
                    dAngle = Math.Asin((v1.x * v2.y - v2.x * v1.y) / (Math.Sqrt(v1.x * v1.x + v1.y * v1.y) * Math.Sqrt(v2.x * v2.x + v2.y * v2.y)));
                    dAngle = dAngle * 180 / Math.PI;
                    dAngle = Math.Abs(dAngle);

                    if (((v1.x * v2.y - v2.x * v1.y) < 0) && (dAngle > dMinAngle))
                    {
                        iNewSign = 1;
                    }
                    else if (((v1.x * v2.y - v2.x * v1.y) > 0) && (dAngle > dMinAngle))
                    {
                        iNewSign = 2;
                    }
                    else
                    {
                        iNewSign = 0;
                    }

                    // The first clear turn fixes the region's direction and stores it in
                    // PMData.ResGeometry.iDirection. Because this happens for each region, the
                    // stored value ends up coming from the last region that had a clear turn.
                    if ((iSign == 0) && (iNewSign != 0))
                    {
                        iSign = iNewSign;
                        PMData.ResGeometry.iDirection = iSign;
                    }
                    else if ((iNewSign != 0) && (iNewSign != iSign))
                    {
                        RTData.iCurrentRegion = iLoop;
                        bReturnValue = false;                                                 
                        bIsConvex = false;                        

                        #region unclockwise reason
                        RegionFailed = string.Empty;
                        int iReason;
                        // With two radial regions, the displayed numbering is shifted by one more,
                        // so region 0 is reported as region 2. The offending edge's two node
                        // numbers are reported 1-based.
                        if(PMData.ResGeometry.iNumRadialRegions == 2)
                        {
                            iReason = RTData.iCurrentRegion + 2;
                        }
                        else
                        {
                            iReason = RTData.iCurrentRegion + 1;
                        }
                        RegionFailed = string.Format(RTData.resManager.GetString("ST_PANMESH_RES_ERR_7"),
                            iReason, PMData.ReservoirAreal.Regions[iLoop].Nodes[iLoop2 % iNumNodesInRegion] + 1,
                            PMData.ReservoirAreal.Regions[iLoop].Nodes[(iLoop2 + 1) % iNumNodesInRegion] + 1);
                        break;
                        #endregion
                    }
                }
                // handle radial outside region
                if (PMData.ResGeometry.iNumRadialRegions == 2)
                {
                    iRegionNum = iLoop+2;
                } 
                else
                {
                    iRegionNum = iLoop+1;    
                }
                strRegionNum = string.Format(RTData.resManager.GetString("ST_REGION_NUM"), iRegionNum);
                // Nodes.Add returns the new child's index, which is used below instead of assuming
                // the index equals iLoop, since skipped regions add no child.
                iRegionNode = pConvexityNode.Nodes.Add(new TreeNode(strRegionNum));
                if (bIsConvex)
                {
                    pConvexityNode.Nodes[iRegionNode].ImageIndex = 0;
                    pConvexityNode.Nodes[iRegionNode].SelectedImageIndex = 0;
                    pConvexityNode.Nodes[iRegionNode].ToolTipText = string.Format(RTData.resManager.GetString("ST_REGION_CONVEX"));
                }
                else
                {
                    pConvexityNode.Nodes[iRegionNode].ImageIndex = 1;
                    pConvexityNode.Nodes[iRegionNode].SelectedImageIndex = 1;                    
                        
                        pConvexityNode.Nodes[iRegionNode].ToolTipText = RegionFailed + Environment.NewLine + Environment.NewLine + RTData.resManager.GetString("ST_OPEN_RES_GEO");
                    
                }
            }
            return bReturnValue;
        }

        /// <summary>
        /// Check radial composite length constraints
        /// </summary>
        private bool bCheckRadialRegion(TreeNode pRadialRegionNode)
        {
            // With one or zero radial regions, this passes with an informational tooltip and adds
            // no children. Otherwise child 0 covers the composite polygon, and children 1 to
            // iNumSubLayers cover each layer's damage radius.
            double dWellZ = 0, dWellDev = 0;
            int iLoop;
            bool bRadialLengthFail, bRegionLengthFail, bReturnValue, bResult;
            string strPolyNode = null;
            bReturnValue = true;
            
            if (PMData.ResGeometry.iNumRadialRegions <= 1)
            {
                pRadialRegionNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_GEO_CHK_1_3_A");
                bResult = true;
            }
            else
            {
                strPolyNode = RTData.resManager.GetString("ST_RADIAL_REGION_POLYGON");
                pRadialRegionNode.Nodes.Add(new TreeNode(strPolyNode));

                bRadialLengthFail = false;
                bRegionLengthFail = false;
                // The slant check fills dWellDev and dWellZ by reference. If it returns false,
                // neither composite check runs and the polygon child passes.
                if (objC2DCalculation.bCheckVertWellSlant(ref dWellDev, ref dWellZ))
                {
                    // The composite is checked at the well position for layer 0, and at the
                    // deviated position for the last sublayer. The two failure flags select one of
                    // three messages.
                    if (!objC2DCalculation.bCheckRadialComposite(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, 0))
                    {
                        bRadialLengthFail = true;
                    }
                    if (!objC2DCalculation.bCheckRadialComposite(dWellDev, dWellZ, PMData.ResGeometry.iNumSubLayers - 1))
                    {
                        bRegionLengthFail = true;
                    }
                }

                if (bRadialLengthFail)
                {
                    if (bRegionLengthFail)
                    {
                        pRadialRegionNode.Nodes[0].ToolTipText = (RTData.resManager.GetString("ST_RADIALREGION_TOOBIG1"));
                    }
                    else
                    {
                        pRadialRegionNode.Nodes[0].ToolTipText = (RTData.resManager.GetString("ST_RADIALREGION_TOOBIG2"));
                    }
                }
                else if (bRegionLengthFail)
                {
                    pRadialRegionNode.Nodes[0].ToolTipText = (RTData.resManager.GetString("ST_RADIALREGION_TOOBIG3"));
                }
                
                if (bRadialLengthFail || bRegionLengthFail)
                {
                    pRadialRegionNode.Nodes[0].ImageIndex = 1;
                    pRadialRegionNode.Nodes[0].SelectedImageIndex = 1;
                    pRadialRegionNode.Nodes[0].ToolTipText += Environment.NewLine + Environment.NewLine + RTData.resManager.GetString("ST_OPEN_RADIALREGION");
                  
                    bReturnValue = false;
                }
                else
                {
                    pRadialRegionNode.Nodes[0].ImageIndex = 0;
                    pRadialRegionNode.Nodes[0].SelectedImageIndex = 0;
                    pRadialRegionNode.Nodes[0].ToolTipText = (RTData.resManager.GetString("ST_RADIALREGION_OK"));
                }

                // Layer children are added after the polygon child, so layer iLoop is at child
                // index iLoop + 1.
                for (iLoop = 0; iLoop < PMData.ResGeometry.iNumSubLayers; iLoop++)
                {
                    strPolyNode = string.Format(RTData.resManager.GetString("ST_RADIAL_REGION_LAYER"),iLoop+1);
                    pRadialRegionNode.Nodes.Add(new TreeNode(strPolyNode));
                   
                    // The damage radius must be strictly less than the first region width; an
                    // equal value fails.
                    if (PMData.MaterialProperties.Well[iLoop].dDamageRadius >= PMData.ResGeometry.dRegionWidths[0])
                    {
                        pRadialRegionNode.Nodes[iLoop+1].ToolTipText = RTData.resManager.GetString("ST_RADIAL_REGION_LAYER_ERR") + Environment.NewLine + Environment.NewLine + RTData.resManager.GetString("ST_OPEN_RADIALREGION");
                        pRadialRegionNode.Nodes[iLoop+1].ImageIndex = 1;
                        pRadialRegionNode.Nodes[iLoop+1].SelectedImageIndex = 1;
                        bReturnValue = false;
                    }
                    else
                    {
                        pRadialRegionNode.Nodes[iLoop+1].ToolTipText = RTData.resManager.GetString("ST_RADIAL_REGION_LAYER_OK");
                        pRadialRegionNode.Nodes[iLoop+1].ImageIndex = 0;
                        pRadialRegionNode.Nodes[iLoop+1].SelectedImageIndex = 0;
                    }
                }
                bResult = bReturnValue;
            }
            return bResult;
        }
        #endregion
        #region Well Config Nodes

        private bool bCheckWellConfiguration(TreeNode pWellConfigNode)
        {
            bool bReturnValue;
           
            // Any orientation other than horizontal is checked with the vertical-well rules.
            if (PMData.WellConfig.iOrientation == RTData.HORIZONTAL) // horizontal well
            {
               bReturnValue = bCheckHorizontalWellConfiguration(pWellConfigNode);
            }
            else
            {
                bReturnValue = bCheckVerticalWellConfiguration(pWellConfigNode);
            }
            return bReturnValue;
        }

        /// <summary>
        /// Adds six children in a fixed order: position, radius, depth, azimuth, deviation and
        /// perforations. Each one is stored in a form field and the matching check runs for each.
        /// All checks run, and any failure makes the result false.
        /// </summary>
        private bool bCheckHorizontalWellConfiguration(TreeNode pWellConfigNode)
        {
            bool bReturnValue = true;
            int iPerforationsNode, iDeviationNode, iAzimuthNode, iDepthNode, iRadiusNode, iPositionNode;
            iPositionNode = 0;
            pWellConfigNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_WELL_POS")));
            pWellPositionNode = pWellConfigNode.Nodes[iPositionNode];
            iRadiusNode = 1;
            pWellConfigNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_WELL_RADIUS")));
            pWellRadiusNode = pWellConfigNode.Nodes[iRadiusNode];
            iDepthNode = 2;
            pWellConfigNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_WELL_DEPTH")));
            pWellDepthNode = pWellConfigNode.Nodes[iDepthNode];
            iAzimuthNode = 3;
            pWellConfigNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_AZIMUTH")));
            pWellAzimuthNode = pWellConfigNode.Nodes[iAzimuthNode];
            iDeviationNode = 4;
            pWellConfigNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_DEVIATION")));
            pWellDeviationNode = pWellConfigNode.Nodes[iDeviationNode];
            iPerforationsNode = 5;
            pWellConfigNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_PERFORATIONS")));
            pWellPerforationsNode = pWellConfigNode.Nodes[iPerforationsNode];

            if (!bCheckHorizontalWellPosition(pWellPositionNode))
            {
                bReturnValue = false;
            }
            if (!bCheckWellRadius(pWellRadiusNode))
            {
                bReturnValue = false;
            }
            if (!bCheckWellDepth(pWellDepthNode))
            {
                bReturnValue = false;
            }
            if (!bCheckWellAzimuth(pWellAzimuthNode))
            {
                bReturnValue = false;
            }
            if (!bCheckWellDeviation(pWellDeviationNode))
            {
                bReturnValue = false;
            }
            // Only the perforations child is expanded here on failure. The other checks set their
            // own icons.
            if (!bCheckHorizontalPerforations(pWellPerforationsNode))
            {
                ExpandNode(pWellPerforationsNode);
            bReturnValue = false;
            }
            return bReturnValue;
        }

        private bool bCheckHorizontalWellPosition(TreeNode pWellPositionNode)
        {
            bool bReturnValue;
            // Checks the well point against the upper plane. The call also writes
            // RTData.iWellRegion by reference, so this check changes shared state as well as
            // setting the icon.
            if (!objC2DCalculation.bCheckIfInReservoir(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, puConstants.CHECKIF_UPPERPLANE, ref RTData.iWellRegion))
            {
                pWellPositionNode.ImageIndex = 1;
                pWellPositionNode.SelectedImageIndex = 1;
                pWellPositionNode.ToolTipText = (RTData.resManager.GetString("ST_PANMESH_WELLPOS_ERR")) + Environment.NewLine + Environment.NewLine + RTData.resManager.GetString("ST_OPEN_WELLCONFIG");
                bReturnValue = false;
            }
            else
            {
                pWellPositionNode.ImageIndex = 0;
                pWellPositionNode.SelectedImageIndex = 0;
                pWellPositionNode.ToolTipText = (RTData.resManager.GetString("ST_PANMESH_WELLPOS_OK"));
                bReturnValue = true;
            }
            return bReturnValue;
        }

        private bool bCheckWellRadius(TreeNode pWellRadiusNode)
        {
            bool bReturnValue;

            // A zero radius fails as well as a negative one.
            if (PMData.WellConfig.dWellBoreRadius <= 0)
            {
                pWellRadiusNode.ImageIndex = 1;
                pWellRadiusNode.SelectedImageIndex = 1;
                pWellRadiusNode.ToolTipText = (RTData.resManager.GetString("ST_PANMESH_WELLRAD_ERR")) + Environment.NewLine + Environment.NewLine + RTData.resManager.GetString("ST_OPEN_WELLCONFIG");
                bReturnValue = false;
            }
            else
            {
                pWellRadiusNode.ImageIndex = 0;
                pWellRadiusNode.SelectedImageIndex = 0;
                pWellRadiusNode.ToolTipText = (RTData.resManager.GetString("ST_PANMESH_WELLRAD_OK"));
                bReturnValue = true;
            }
            return bReturnValue;
        }
        #endregion
        #region MaterialProps nodes
        #endregion
}

}
