/*
 * Validates a well's configuration against the reservoir's layered geometry and reports each
 * result on a TreeView node, setting its ImageIndex, SelectedImageIndex and a ToolTipText built
 * from resource strings. Interface planes in PMData.IFPlanes are read as a*x + b*y + c*z = d, and
 * the well's dZPosition is multiplied by -1 before it is compared with plane heights. For a
 * vertical well, bCheckVerticalWellConfiguration creates five child nodes in a fixed order, stores
 * them in form members and runs the position, radius, azimuth, deviation and perforation checks on
 * them. For a horizontal well, bCheckWellDepth finds the layer that holds the axis point with
 * GetHorizontalWellAxisLayer and then tests the axis against that layer's two bounding planes with
 * bCheckHorizontalWellWithinLayer. The perforation and material checks append one child node per
 * interval or layer and then address it by loop index, so the parent node must have no children
 * when they are called.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

namespace PMNumDataPrep
{
    public partial class CFrmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns false in three cases, tested in order: axis point above the reservoir or in no
        /// layer, axis point below it, or axis leaving its layer inside the reservoir. Each failure
        /// sets image 1 and a tooltip that ends with the hint to open the well configuration.
        /// Success sets image 0 and shows the layer number counted from 1.
        /// </summary>
        private bool bCheckWellDepth(TreeNode pWellDepthNode)
        {
            int iWellAxisLayer;         // layer of the well annulus
            bool bWellDepthCheck;       // flag for successful well depth check
            
            // Get layer of the well annulus
            iWellAxisLayer = GetHorizontalWellAxisLayer();
            // -1 covers both a point at or above the top plane and a point that lies strictly
            // inside no single layer, so both give the same message.
            if (iWellAxisLayer == -1)
            {
                pWellDepthNode.ImageIndex = 1;
                pWellDepthNode.SelectedImageIndex = 1;
                pWellDepthNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_WELLDEPTH_ERR1") +
                                             Environment.NewLine + System.Environment.NewLine + 
                                             RTData.resManager.GetString("ST_OPEN_WELLCONFIG");
                bWellDepthCheck = false;
            }
            else if (iWellAxisLayer == PMData.ResGeometry.iNumSubLayers + 1)
            {
                // iNumSubLayers + 1 is the sentinel GetHorizontalWellAxisLayer returns for a point
                // at or below the bottom plane.
                pWellDepthNode.ImageIndex = 1;
                pWellDepthNode.SelectedImageIndex = 1;
                pWellDepthNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_WELLDEPTH_ERR2") +
                                             Environment.NewLine + System.Environment.NewLine +
                                             RTData.resManager.GetString("ST_OPEN_WELLCONFIG");
                bWellDepthCheck = false;
            }
            // Check well axis center
            else if (!bCheckHorizontalWellWithinLayer(iWellAxisLayer))
            {
                // Reached only with a layer index from 0 to iNumSubLayers - 1, which guarantees
                // that IFPlanes[iWellAxisLayer + 1] used in the crossing test exists.
                pWellDepthNode.ImageIndex = 1;
                pWellDepthNode.SelectedImageIndex = 1;
                pWellDepthNode.ToolTipText = String.Format(RTData.resManager.GetString("ST_PANMESH_WELLDEPTH_ERR3"), iWellAxisLayer + 1) +
                                             Environment.NewLine + System.Environment.NewLine +
                                             RTData.resManager.GetString("ST_OPEN_WELLCONFIG");
                bWellDepthCheck = false;
            }
            else
            {
                // Formatting iWellAxisLayer + 1 shows layers counted from 1, so index 0 appears as
                // layer 1.
                pWellDepthNode.ImageIndex = 0;
                pWellDepthNode.SelectedImageIndex = 0;
                pWellDepthNode.ToolTipText = String.Format(RTData.resManager.GetString("ST_PANMESH_WELLDEPTH_OK"), iWellAxisLayer + 1);
                bWellDepthCheck = true;
            }
            return bWellDepthCheck;
        }
        /// <summary>
        /// The height of plane i at the well's x,y is z = (d - a*x - b*y) / c. The method first
        /// compares the negated well z with the top plane IFPlanes[0] and the bottom plane
        /// IFPlanes[iNumSubLayers], then scans the layers, where layer iLay lies between
        /// IFPlanes[iLay] above and IFPlanes[iLay + 1] below. IFPlanes therefore needs
        /// iNumSubLayers + 1 entries. Since c is a double divisor, a plane with c = 0 gives an
        /// infinite or NaN height instead of an exception.
        /// </summary>
        private int GetHorizontalWellAxisLayer()
        {
            double dXVal, dYVal;                // coordinates of point on well annulus axis to detect layer
            double dUpperZVal;                  // z coordinate of top of the current layer
            double dBottomZVal;                 // z coordinate of bottom of the current layer
            int iWellAxisLayer;                 // return value: well annulus layer, -1: above the reservoir or not found, iNumSubLayers + 1: below the reservoir
            double dInvSign = 1;                // sign of the z-axis
            int iLay;                           // auxiliary variable: sublayer index

            dXVal = PMData.WellConfig.dXPosition;
            dYVal = PMData.WellConfig.dYPosition;
            // Sets the sign applied to dZPosition in every comparison; for example dZPosition 1200
            // is compared as -1200.
            dInvSign = -1;

            // Example: a = 0, b = 0, c = 1, d = -1000 gives a top height of -1000 at any x,y, so a
            // well at dZPosition 1200 (-1200) is below the top.
            dUpperZVal = (PMData.IFPlanes[0].d -
                (PMData.IFPlanes[0].a * dXVal + PMData.IFPlanes[0].b * dYVal))
                / PMData.IFPlanes[0].c;
            dBottomZVal = (PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].d -
                           (PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].a * dXVal +
                            PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].b * dYVal)) /
                            PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].c;

            // The top uses >= and the bottom uses <=, so a point exactly on the top plane counts
            // as above (-1) and one exactly on the bottom plane counts as below (iNumSubLayers +
            // 1).
            if (dInvSign * PMData.WellConfig.dZPosition >= dUpperZVal)
                iWellAxisLayer = -1;
            else if (dInvSign * PMData.WellConfig.dZPosition <= dBottomZVal)
                iWellAxisLayer = PMData.ResGeometry.iNumSubLayers + 1;
            else
            {
                // Preset to -1 so the result stays -1 if no layer strictly brackets the point, for
                // example when the point lies exactly on an inner interface and both strict tests
                // fail for the layers on either side.
                iWellAxisLayer = -1;
                for (iLay = 0; iLay < PMData.ResGeometry.iNumSubLayers; iLay++)
                {
                    // Recomputes both bounding heights for each layer; the values from the top and
                    // bottom test above are overwritten here.
                    dUpperZVal = (PMData.IFPlanes[iLay].d -
                        (PMData.IFPlanes[iLay].a * dXVal + PMData.IFPlanes[iLay].b * dYVal))
                        / PMData.IFPlanes[iLay].c;
                    dBottomZVal = (PMData.IFPlanes[iLay + 1].d -
                        (PMData.IFPlanes[iLay + 1].a * dXVal + PMData.IFPlanes[iLay + 1].b * dYVal))
                        / PMData.IFPlanes[iLay + 1].c;

                    
                    // Example with planes at -1000, -1100 and -1300 (two layers): -1200 fails
                    // layer 0 because -1200 > -1100 is false, then passes layer 1, so 1 is
                    // returned and shown as layer 2.
                    if (dInvSign * PMData.WellConfig.dZPosition < dUpperZVal && dInvSign * PMData.WellConfig.dZPosition > dBottomZVal)
                    {
                        iWellAxisLayer = iLay;
                        break;
                    }
                }
            }
            return iWellAxisLayer;
        }
        /// <summary>
        /// Builds the straight well axis through the well point and intersects it with the upper
        /// plane IFPlanes[iWellAxisLayer] and the lower plane IFPlanes[iWellAxisLayer + 1]. If an
        /// intersection's x,y lies inside the reservoir according to bCheckIfInReservoir, the axis
        /// leaves its layer within the reservoir and false is returned. If the axis is parallel to
        /// a plane, that plane has no intersection and is skipped. Returns true only when neither
        /// plane gives a crossing inside the reservoir.
        /// </summary>
        private bool bCheckHorizontalWellWithinLayer(int iWellAxisLayer)
        {
            // Only serves as the by-ref argument that bCheckIfInReservoir requires; its value is
            // not read here.
            int iLayer = 0;                         // sublayer index
            double dXpt, dYpt, dZpt;                // auxiliary variables
            double dXvert, dYvert, dZvert;          // auxiliary variables
            double dAa;                             // auxiliary variable
            double dSuma;                           // auxiliary variable
            double dDistPtAB;                       // auxiliary variable
            double dXIntersect, dYIntersect;        // X, Y - coordinates of the point in which the well path crosses the IF-plane
            double dInvSign = 1;                    // sign of the z-axis
            
            // Uses the same sign convention as GetHorizontalWellAxisLayer, so the well z matches
            // the plane heights.
            dInvSign = -1;

            dXpt = PMData.WellConfig.dXPosition;
            dYpt = PMData.WellConfig.dYPosition;
            // P = (dXpt, dYpt, dZpt) is the point on the axis that both plane intersections are
            // measured from.
            dZpt = dInvSign * PMData.WellConfig.dZPosition;

            // Second point along the well axis
            dXvert = dXpt + Math.Sin(Math.PI * PMData.WellConfig.dAzimuth / 180.0);
            // Azimuth is measured from the y axis, with sin giving x and cos giving y; azimuth 90
            // gives the horizontal direction (1, 0). The step has unit horizontal length, and z
            // rises by tan(dip) over it, so dip 0 gives a level axis.
            dYvert = dYpt + Math.Cos(Math.PI * PMData.WellConfig.dAzimuth / 180.0);
            dZvert = dZpt + Math.Tan(Math.PI * PMData.WellConfig.dDip / 180.0);

            // dAa is the dot product of the plane normal (a, b, c) with the axis direction D. It
            // is zero when the axis runs parallel to the plane.
            dAa = PMData.IFPlanes[iWellAxisLayer].a * (dXvert - dXpt) +
                    PMData.IFPlanes[iWellAxisLayer].b * (dYvert - dYpt) +
                    PMData.IFPlanes[iWellAxisLayer].c * (dZvert - dZpt);
            // dSuma is the plane equation's residual at P: zero when P lies on the plane, with its
            // sign telling which side P is on.
            dSuma = PMData.IFPlanes[iWellAxisLayer].a * dXpt + 
                    PMData.IFPlanes[iWellAxisLayer].b * dYpt +
                    PMData.IFPlanes[iWellAxisLayer].c * dZpt - PMData.IFPlanes[iWellAxisLayer].d;

            if(dAa!= 0)
            {
                // t = -dSuma / dAa solves n·(P + t*D) = d. Example: plane z = -1000 (a = b = 0, c
                // = 1, d = -1000), P at z -1200 and dip 45 give dAa = 1, dSuma = -200 and t = 200,
                // a horizontal offset of 200 along the azimuth.
                dDistPtAB = -1.0 * dSuma / dAa;
                // t may be negative, so an intersection behind the well point along the infinite
                // line also counts. The intersection's z is not needed because only x,y go to the
                // reservoir test.
                dXIntersect = dXpt + (dXvert - dXpt) * dDistPtAB;
                dYIntersect = dYpt + (dYvert - dYpt) * dDistPtAB;
                if (objC2DCalculation.bCheckIfInReservoir(dXIntersect, dYIntersect, puConstants.CHECKIF_UPPERPLANE, ref iLayer))
                {
                    // Error: Well axis crosses current layer
                    return false;
                }
            }
            
            // Repeats the same intersection for the lower bounding plane of the layer.
            dAa = PMData.IFPlanes[iWellAxisLayer + 1].a * (dXvert - dXpt) +
                    PMData.IFPlanes[iWellAxisLayer + 1].b * (dYvert - dYpt) +
                    PMData.IFPlanes[iWellAxisLayer + 1].c * (dZvert - dZpt);
            dSuma = PMData.IFPlanes[iWellAxisLayer + 1].a * dXpt + 
                    PMData.IFPlanes[iWellAxisLayer + 1].b * dYpt +
                    PMData.IFPlanes[iWellAxisLayer + 1].c * dZpt - PMData.IFPlanes[iWellAxisLayer + 1].d;
            if (dAa != 0)
            {
                dDistPtAB = -1.0 * dSuma / dAa;
                dXIntersect = dXpt + (dXvert - dXpt) * dDistPtAB;
                dYIntersect = dYpt + (dYvert - dYpt) * dDistPtAB;
                if (objC2DCalculation.bCheckIfInReservoir(dXIntersect, dYIntersect, puConstants.CHECKIF_UPPERPLANE, ref iLayer))
                {
                    // Error: Well axis crosses current layer
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Accepts any azimuth in the inclusive range 0 to 360, so both 0 and 360 pass. The
        /// parameter shadows the form member of the same name, and only the node passed in is
        /// changed.
        /// </summary>
        private bool bCheckWellAzimuth(TreeNode pWellAzimuthNode)
        {
            bool bWellAzimuthCheck;              // flag for successful well azimuth check
            
            if ((PMData.WellConfig.dAzimuth < 0) ||
                (PMData.WellConfig.dAzimuth > 360))
            {
                pWellAzimuthNode.ImageIndex = 1;
                pWellAzimuthNode.SelectedImageIndex = 1;
                pWellAzimuthNode.ToolTipText = RTData.resManager.GetString("ST_AZIMUTH_ERR") +
                                               Environment.NewLine + System.Environment.NewLine +
                                               RTData.resManager.GetString("ST_OPEN_WELLCONFIG");
                bWellAzimuthCheck = false;
            }
            else
            {
                pWellAzimuthNode.ImageIndex = 0;
                pWellAzimuthNode.SelectedImageIndex = 0;
                pWellAzimuthNode.ToolTipText = RTData.resManager.GetString("ST_AZIMUTH_OK");
                bWellAzimuthCheck = true;
            }
            return bWellAzimuthCheck;
        }
        /// <summary>
        /// A well whose orientation is RTData.HORIZONTAL passes without any deviation test.
        /// Otherwise the deviation must lie in 0 to 87 inclusive, and bCheckVertWellSlant must then
        /// succeed. 87 is passed as the format argument to both error messages, so the limit shown
        /// in the text matches the test.
        /// </summary>
        private bool bCheckWellDeviation(TreeNode pWellDeviationNode)
        {
            bool bWellDeviationCheck;   // flag for successful well deviation check
            double dDepth0 = 0, dDepth1 = 0;    // values returned by the well slant check
            if (PMData.WellConfig.iOrientation == RTData.HORIZONTAL)
            {
                pWellDeviationNode.ImageIndex = 0;
                pWellDeviationNode.SelectedImageIndex = 0;
                pWellDeviationNode.ToolTipText = RTData.resManager.GetString("ST_DEVIATION_HOR");
                bWellDeviationCheck = true;
            }
            else if ((PMData.WellConfig.dDeviation < 0) ||
                     (PMData.WellConfig.dDeviation > 87))
            {
                pWellDeviationNode.ImageIndex = 1;
                pWellDeviationNode.SelectedImageIndex = 1;
                pWellDeviationNode.ToolTipText = String.Format(RTData.resManager.GetString("ST_DEVIATION_ERR"), 87) +
                                                 Environment.NewLine + System.Environment.NewLine +
                                                 RTData.resManager.GetString("ST_OPEN_WELLCONFIG");
                bWellDeviationCheck = false;
            }
            else if (!objC2DCalculation.bCheckVertWellSlant(ref dDepth1, ref dDepth0))
            {
                pWellDeviationNode.ImageIndex = 1;
                pWellDeviationNode.SelectedImageIndex = 1;
                pWellDeviationNode.ToolTipText = String.Format(RTData.resManager.GetString("ST_DEVIATION_ERR2"), 87) +
                                                 Environment.NewLine + System.Environment.NewLine +
                                                 RTData.resManager.GetString("ST_OPEN_WELLCONFIG");
                bWellDeviationCheck = false;
            }
            else
            {
                pWellDeviationNode.ImageIndex = 0;
                pWellDeviationNode.SelectedImageIndex = 0;
                pWellDeviationNode.ToolTipText = RTData.resManager.GetString("ST_DEVIATION_OK");
                bWellDeviationCheck = true;
            }
            return bWellDeviationCheck;
        }
        /// <summary>
        /// Checks the horizontal perforation intervals in index order. Each interval gets one child
        /// node labelled with its number counted from 1. A start error on the first interval, an
        /// overlap, and an end not beyond the start all set image 1 and clear the overall result. A
        /// start error on a later interval and any end error set image 2 and add text but leave the
        /// result unchanged. With iNumPerforations = 0 nothing is added and true is returned.
        /// </summary>
        private bool bCheckHorizontalPerforations(TreeNode pWellPerforationsNode)
        {
            int iPerf;                              // perforation interval index
            bool bPerforationOverlap;               // flag for overlapping well perforation intervals
            bool bPerfStartErr;                     // flag for error in start of perforation interval
            bool bPerfEndErr;                       // flag for error in end of perforation interval
            bool bRadErr;                           // flag for perforation interval end not beyond its start
            bool bPerforationsCheck = true;
            string strPerfNum = null;               // interval number as string

            for (iPerf = 0; iPerf < PMData.WellConfig.iNumPerforations; iPerf++)
            {
                // The flags are reset for each interval so that one interval's errors do not carry
                // over to the next.
                bPerfStartErr = bPerforationOverlap = bPerfEndErr = bRadErr = false;
                if (!objC2DCalculation.bCheckHorizontalPerforationStart(iPerf))
                    bPerfStartErr = true;
                if (iPerf > 0)
                {
                    // Intervals must be in ascending order along the well. A start equal to the
                    // previous end is allowed, so [0, 10] followed by [10, 20] does not overlap.
                    if (PMData.WellConfig.perforations[iPerf].dStart < PMData.WellConfig.perforations[iPerf - 1].dEnd)
                        bPerforationOverlap = true;
                }
                else
                {
                    // For the first interval the start only has to be no less than -0.001, a small
                    // tolerance: -0.0005 passes, -0.002 is flagged with the ERR2A text.
                    if (PMData.WellConfig.perforations[iPerf].dStart < -0.001)
                        bPerforationOverlap = true;
                }
                if (!objC2DCalculation.bCheckHorizontalPerforationEnd(iPerf))
                    bPerfEndErr = true;
                // Uses <=, so an interval of zero length (end equal to start) is an error.
                if (PMData.WellConfig.perforations[iPerf].dEnd <= PMData.WellConfig.perforations[iPerf].dStart)
                    bRadErr = true;

                // Show message in structure window
                strPerfNum = String.Format(RTData.resManager.GetString("ST_PERF_NUM"), iPerf + 1);
                // The node just added is then reached as Nodes[iPerf], which is that node only if
                // the parent had no children at the start.
                pWellPerforationsNode.Nodes.Add(new TreeNode(strPerfNum));

                if (bPerfStartErr)
                {
                    if (iPerf == 0)
                    {
                        // The start error is the first message written, so = starts the tooltip
                        // and each later condition appends with +=.
                        pWellPerforationsNode.Nodes[iPerf].ImageIndex = 1;
                        pWellPerforationsNode.Nodes[iPerf].SelectedImageIndex = 1;
                        pWellPerforationsNode.Nodes[iPerf].ToolTipText = RTData.resManager.GetString("ST_PERFORATION_ERR1A") +
                                                                         Environment.NewLine + System.Environment.NewLine;
                        bPerforationsCheck = false;
                    }
                    else
                    {
                        pWellPerforationsNode.Nodes[iPerf].ImageIndex = 2;
                        pWellPerforationsNode.Nodes[iPerf].SelectedImageIndex = 2;
                        pWellPerforationsNode.Nodes[iPerf].ToolTipText = RTData.resManager.GetString("ST_PERFORATION_ERR1B") +
                                                                         Environment.NewLine + System.Environment.NewLine;
                    }
                }
                if (bPerforationOverlap)
                {
                    // Icons are set in sequence, so the last matching condition decides the image,
                    // while the tooltip collects every message.
                    pWellPerforationsNode.Nodes[iPerf].ImageIndex = 1;
                    pWellPerforationsNode.Nodes[iPerf].SelectedImageIndex = 1;
                    if (iPerf > 0)
                        pWellPerforationsNode.Nodes[iPerf].ToolTipText += RTData.resManager.GetString("ST_PERFORATION_ERR2") +
                                                                                   Environment.NewLine + System.Environment.NewLine;
                    else
                        pWellPerforationsNode.Nodes[iPerf].ToolTipText += RTData.resManager.GetString("ST_PERFORATION_ERR2A") +
                                                                                   Environment.NewLine + System.Environment.NewLine;

                    bPerforationsCheck = false;
                }
                if (bPerfEndErr)
                {
                    pWellPerforationsNode.Nodes[iPerf].ImageIndex = 2;
                    pWellPerforationsNode.Nodes[iPerf].SelectedImageIndex = 2;
                    pWellPerforationsNode.Nodes[iPerf].ToolTipText += RTData.resManager.GetString("ST_PERFORATION_ERR3") +
                                                                               Environment.NewLine + System.Environment.NewLine;
                }
                if (bRadErr)
                {
                    pWellPerforationsNode.Nodes[iPerf].ImageIndex = 1;
                    pWellPerforationsNode.Nodes[iPerf].SelectedImageIndex = 1;
                    pWellPerforationsNode.Nodes[iPerf].ToolTipText += String.Format(RTData.resManager.GetString("ST_PERFORATION_ERR4")) +
                                                                               Environment.NewLine + System.Environment.NewLine;
                    bPerforationsCheck = false;
                }
                // With no flag set, the tooltip is replaced by the OK text. Otherwise the hint to
                // open the well configuration is appended once, after all error texts.
                if(!bPerfStartErr && !bPerforationOverlap && !bPerfEndErr && !bRadErr)
                {
                    pWellPerforationsNode.Nodes[iPerf].ImageIndex = 0;
                    pWellPerforationsNode.Nodes[iPerf].SelectedImageIndex = 0;
                    pWellPerforationsNode.Nodes[iPerf].ToolTipText = String.Format(RTData.resManager.GetString("ST_PERFORATION_OK"));
                }
                else
                    pWellPerforationsNode.Nodes[iPerf].ToolTipText += RTData.resManager.GetString("ST_OPEN_WELLCONFIG");
            }
            return bPerforationsCheck;
        }
        /// <summary>
        /// Creates the position, radius, azimuth, deviation and perforation nodes as children 0 to
        /// 4 and stores them in form members for later use. Fixed indices 0 to 4 assume
        /// pWellConfigNode has no children on entry. Every check runs even after an earlier one
        /// fails, so every node gets a status, and the return value is the AND of all five results.
        /// </summary>
        private bool bCheckVerticalWellConfiguration(TreeNode pWellConfigNode)
        {
            bool bWellConfigCheck = true;               // flag for successful well parameters check
            bool bWellPositionCheck;                    // flag for successful well position check
            bool bWellRadiusCheck;                      // flag for successful well radius check
            bool bWellAzimuthCheck;                     // flag for successful well azimuth check
            bool bWellDeviationCheck;                   // flag for successful well deviation check
            bool bWellPerfCheck;                        // flag for successful well perforation check

            // Add treenode for well position
            pWellConfigNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_WELL_POS")));
            pWellPositionNode = pWellConfigNode.Nodes[0];

            // Add treenode for well radius
            pWellConfigNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_WELL_RADIUS")));
            pWellRadiusNode = pWellConfigNode.Nodes[1];

            // Add treenode for well azimuth
            pWellConfigNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_AZIMUTH")));
            pWellAzimuthNode = pWellConfigNode.Nodes[2];

            // Add treenode for well deviation
            pWellConfigNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_DEVIATION")));
            pWellDeviationNode = pWellConfigNode.Nodes[3];

            // Add treenode for well perforations
            pWellConfigNode.Nodes.Add(new TreeNode(RTData.resManager.GetString("ST_PERFORATIONS")));
            pWellPerforationsNode = pWellConfigNode.Nodes[4];
            // This tooltip is set before the check. The check adds the per-interval children
            // beneath this node and leaves its icon and tooltip unchanged; this method sets its
            // icon from the result.
            pWellPerforationsNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_WELLPERF_CHK");
            
            // The checks are not short-circuited; each result only clears bWellConfigCheck.
            bWellPositionCheck = bCheckVerticalWellPosition(pWellPositionNode);
            if (!bWellPositionCheck)
                bWellConfigCheck = false;

            bWellRadiusCheck = bCheckWellRadius(pWellRadiusNode);
            if (!bWellRadiusCheck)
                bWellConfigCheck = false;

            bWellAzimuthCheck = bCheckWellAzimuth(pWellAzimuthNode);
            if (!bWellAzimuthCheck)
                bWellConfigCheck = false;

            bWellDeviationCheck = bCheckWellDeviation(pWellDeviationNode);
            if (!bWellDeviationCheck)
                bWellConfigCheck = false;

            bWellPerfCheck = bCheckVerticalPerforations(pWellPerforationsNode);
            // The parent perforation icon shows the combined result. On failure ExpandNode is
            // called on the node so the failing intervals can be seen.
            if (!bWellPerfCheck)
            {
                pWellPerforationsNode.ImageIndex = 1;
                pWellPerforationsNode.SelectedImageIndex = 1;
                ExpandNode(pWellPerforationsNode);
                bWellConfigCheck = false;
            }
            else
            {
                pWellPerforationsNode.ImageIndex = 0;
                pWellPerforationsNode.SelectedImageIndex = 0;
            }
            return bWellConfigCheck;
        }
        /// <summary>
        /// Applies three tests: the well's x,y must lie in the reservoir, the damage radius must
        /// fit around the well position, and it must fit around the position returned by
        /// bCheckVertWellSlant. All three always run. When the well is outside the reservoir only
        /// that message is shown; otherwise the width and depth messages can both appear. The
        /// reservoir test also stores a region in RTData.iWellRegion through its ref argument.
        /// </summary>
        private bool bCheckVerticalWellPosition(TreeNode pWellPositionNode)
        {
            bool bWellPosOutOfReservoir;        // flag for wrong well position
            bool bDamageRadiusWidth;            // flag for damage radius that is too large
            bool bDamageRadiusDepth;            // flag for damage radius that is too deep
            int iMaxLayerNumAffected = 0;       // maximum layer number affected by formation damage
            double dXWellheadPos = 0, dYWellheadPos = 0;// wellhead coordinates
            // All three flags start false and are set only by failed tests, so the success branch
            // needs every test to pass.
            bWellPosOutOfReservoir = false;
            bDamageRadiusWidth = false;
            bDamageRadiusDepth = false;

            // Check well position in reservoir
            if (!objC2DCalculation.bCheckIfInReservoir(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, puConstants.CHECKIF_UPPERPLANE, ref RTData.iWellRegion))
                bWellPosOutOfReservoir = true;

            // Check if damaged area will be outside reservoir
            objC2DCalculation.GetMaxDamageRadius(ref iMaxLayerNumAffected);
            // iMaxLayerNumAffected is filled by GetMaxDamageRadius just before this call and
            // passed to both damage-radius tests.
            if (!objC2DCalculation.bCheckDamageRadius(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, iMaxLayerNumAffected))
                bDamageRadiusWidth = true;

            // Get wellhead position
            objC2DCalculation.bCheckVertWellSlant(ref dXWellheadPos, ref dYWellheadPos);

            // Check damaged area around the wellhead position
            if (!objC2DCalculation.bCheckDamageRadius(dXWellheadPos, dYWellheadPos, iMaxLayerNumAffected))
                bDamageRadiusDepth = true;

            // Success returns at once with the OK tooltip and no hint text.
            if (!bWellPosOutOfReservoir && !bDamageRadiusWidth && !bDamageRadiusDepth)
            {
                pWellPositionNode.ImageIndex = 0;
                pWellPositionNode.SelectedImageIndex = 0;
                pWellPositionNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_WELLPOS_OK");
                return true;
            }
            else
            {
                pWellPositionNode.ImageIndex = 1;
                pWellPositionNode.SelectedImageIndex = 1;
                // The outside-reservoir message takes precedence, and any damage-radius failures
                // are not reported in this case.
                if (bWellPosOutOfReservoir)
                {
                    pWellPositionNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_WELLPOS_ERR1") +
                                                    Environment.NewLine + System.Environment.NewLine;
                }
                else
                {
                    // The width message is assigned with =, and the depth message below is
                    // appended with +=, so both are shown when both tests fail.
                    if (bDamageRadiusWidth)
                    {
                        // -1 selects the "A" message variants, which have no layer number. Any
                        // other value is shown counted from 1, so 0 appears as layer 1.
                        if (iMaxLayerNumAffected == -1)
                        {
                            pWellPositionNode.ToolTipText = RTData.resManager.GetString("ST_PANMESH_WELLPOS_ERR2A") +
                                                            Environment.NewLine + System.Environment.NewLine;
                        }
                        else
                        {
                            pWellPositionNode.ToolTipText = String.Format(RTData.resManager.GetString("ST_PANMESH_WELLPOS_ERR2B"),
                                                                          iMaxLayerNumAffected + 1) + 
                                                            Environment.NewLine + System.Environment.NewLine;
                        }
                    }
                    if (bDamageRadiusDepth)
                    {
                        if (iMaxLayerNumAffected == -1)
                        {
                            pWellPositionNode.ToolTipText += RTData.resManager.GetString("ST_PANMESH_WELLPOS_ERR3A") +
                                                             Environment.NewLine + System.Environment.NewLine;
                        }
                        else
                        {
                            pWellPositionNode.ToolTipText += String.Format(RTData.resManager.GetString("ST_PANMESH_WELLPOS_ERR3B"),
                                                                           iMaxLayerNumAffected + 1) +
                                                             Environment.NewLine + System.Environment.NewLine;
                        }
                    }
                }
                // Every failure path ends its tooltip with the hint to open the well
                // configuration.
                pWellPositionNode.ToolTipText += RTData.resManager.GetString("ST_OPEN_WELLCONFIG");
                return false;
            }
        }
        /// <summary>
        /// Uses the same per-interval logic as bCheckHorizontalPerforations, but with the vertical
        /// start and end tests from objC2DCalculation and the ERR1C text for a start error on the
        /// first interval. The same rules apply: intervals in ascending order, a -0.001 tolerance
        /// on the first start, zero-length intervals rejected, and start errors after the first
        /// interval and all end errors only marked with image 2 without failing the check.
        /// </summary>
        private bool bCheckVerticalPerforations(TreeNode pWellPerforationsNode)
        {
            int iPerf;                              // perforation interval index
            bool bPerforationOverlap;               // flag for overlapping well perforation intervals
            bool bPerfStartErr;                     // flag for error in start of perforation interval
            bool bPerfEndErr;                       // flag for error in end of perforation interval
            bool bRadErr;                           // flag for perforation interval end not beyond its start
            bool bPerforationsCheck = true;
            string strPerfNum = null;               // interval number as string

            for (iPerf = 0; iPerf < PMData.WellConfig.iNumPerforations; iPerf++)
            {
                bPerfStartErr = bPerforationOverlap = bPerfEndErr = bRadErr = false;
                if (!objC2DCalculation.bCheckVerticalPerforationStart(iPerf))
                    bPerfStartErr = true;
                if (iPerf > 0)
                {
                    if (PMData.WellConfig.perforations[iPerf].dStart < PMData.WellConfig.perforations[iPerf - 1].dEnd)
                        bPerforationOverlap = true;
                }
                else
                {
                    // Same tolerance as the horizontal check: the first start may be slightly
                    // negative, down to -0.001, without an overlap error.
                    if (PMData.WellConfig.perforations[iPerf].dStart < -0.001)
                        bPerforationOverlap = true;
                }
                if (!objC2DCalculation.bCheckVerticalPerforationEnd(iPerf))
                    bPerfEndErr = true;
                if (PMData.WellConfig.perforations[iPerf].dEnd <= PMData.WellConfig.perforations[iPerf].dStart)
                    bRadErr = true;

                // Show message in structure window
                strPerfNum = String.Format(RTData.resManager.GetString("ST_PERF_NUM"), iPerf + 1);
                // The new child is reached as Nodes[iPerf] below, so the parent must have no
                // children on entry.
                pWellPerforationsNode.Nodes.Add(new TreeNode(strPerfNum));

                if (bPerfStartErr)
                {
                    if (iPerf == 0)
                    {
                        pWellPerforationsNode.Nodes[iPerf].ImageIndex = 1;
                        pWellPerforationsNode.Nodes[iPerf].SelectedImageIndex = 1;
                        pWellPerforationsNode.Nodes[iPerf].ToolTipText = RTData.resManager.GetString("ST_PERFORATION_ERR1C") +
                                                                         Environment.NewLine + System.Environment.NewLine;
                        bPerforationsCheck = false;
                    }
                    else
                    {
                        pWellPerforationsNode.Nodes[iPerf].ImageIndex = 2;
                        pWellPerforationsNode.Nodes[iPerf].SelectedImageIndex = 2;
                        pWellPerforationsNode.Nodes[iPerf].ToolTipText = RTData.resManager.GetString("ST_PERFORATION_ERR1B") +
                                                                         Environment.NewLine + System.Environment.NewLine;
                    }
                }
                if (bPerforationOverlap)
                {
                    pWellPerforationsNode.Nodes[iPerf].ImageIndex = 1;
                    pWellPerforationsNode.Nodes[iPerf].SelectedImageIndex = 1;
                    if (iPerf > 0)
                        pWellPerforationsNode.Nodes[iPerf].ToolTipText += RTData.resManager.GetString("ST_PERFORATION_ERR2") +
                                                                                   Environment.NewLine + System.Environment.NewLine;
                    else
                        pWellPerforationsNode.Nodes[iPerf].ToolTipText += RTData.resManager.GetString("ST_PERFORATION_ERR2A") +
                                                                                   Environment.NewLine + System.Environment.NewLine;

                    bPerforationsCheck = false;
                }
                // An end error sets image 2 but leaves bPerforationsCheck unchanged, so on its own
                // it does not fail the check.
                if (bPerfEndErr)
                {
                    pWellPerforationsNode.Nodes[iPerf].ImageIndex = 2;
                    pWellPerforationsNode.Nodes[iPerf].SelectedImageIndex = 2;
                    pWellPerforationsNode.Nodes[iPerf].ToolTipText += RTData.resManager.GetString("ST_PERFORATION_ERR3") +
                                                                               Environment.NewLine + System.Environment.NewLine;
                }
                if (bRadErr)
                {
                    pWellPerforationsNode.Nodes[iPerf].ImageIndex = 1;
                    pWellPerforationsNode.Nodes[iPerf].SelectedImageIndex = 1;
                    pWellPerforationsNode.Nodes[iPerf].ToolTipText += String.Format(RTData.resManager.GetString("ST_PERFORATION_ERR4")) +
                                                                               Environment.NewLine + System.Environment.NewLine;
                    bPerforationsCheck = false;
                }
                // Only a fully clean interval gets image 0 and the OK tooltip in place of the
                // accumulated text.
                if(!bPerfStartErr && !bPerforationOverlap && !bPerfEndErr && !bRadErr)
                {
                    pWellPerforationsNode.Nodes[iPerf].ImageIndex = 0;
                    pWellPerforationsNode.Nodes[iPerf].SelectedImageIndex = 0;
                    pWellPerforationsNode.Nodes[iPerf].ToolTipText = String.Format(RTData.resManager.GetString("ST_PERFORATION_OK"));
                }
                else
                    pWellPerforationsNode.Nodes[iPerf].ToolTipText += RTData.resManager.GetString("ST_OPEN_WELLCONFIG");
            }
            return bPerforationsCheck;
        }
        /// <summary>
        /// Adds one child per sublayer, numbered from 1, and passes each child with its index to
        /// bCheckMaterialPropertiesInLayer. This method then sets the child's icon and tooltip from
        /// the result. A failing layer is expanded with both Expand and ExpandNode. Returns true
        /// when iNumSubLayers is 0, and addresses the children as Nodes[iLayer], which requires the
        /// parent to have no children on entry.
        /// </summary>
        private bool bCheckMaterialProperties(TreeNode pMaterialPropsNode)
        {
            int iLayer;            
            bool bMaterialPropertiesCheck = true;           // overall check result
            string strLayerNum = null;                      // string layer number

            for (iLayer = 0; iLayer < PMData.ResGeometry.iNumSubLayers; iLayer++)
            {
                strLayerNum = String.Format(RTData.resManager.GetString("ST_LAYER_NUM"), iLayer + 1);
                
                pMaterialPropsNode.Nodes.Add(new TreeNode(strLayerNum));
                // The layer check runs before this method sets the icon and tooltip, so any image
                // or tooltip it set on this node is replaced here.
                if (!bCheckMaterialPropertiesInLayer(pMaterialPropsNode.Nodes[iLayer], iLayer))
                {
                    pMaterialPropsNode.Nodes[iLayer].ImageIndex = 1;
                    pMaterialPropsNode.Nodes[iLayer].SelectedImageIndex = 1;
                    // The layer check's failure is reported with the layer number counted from 1
                    // and clears the overall result, while the loop continues so every layer is
                    // checked.
                    pMaterialPropsNode.Nodes[iLayer].ToolTipText = String.Format(RTData.resManager.GetString("ST_MATPROPS_ERR1"), iLayer + 1);
                    bMaterialPropertiesCheck = false;
                    pMaterialPropsNode.Nodes[iLayer].Expand();
                    ExpandNode(pMaterialPropsNode.Nodes[iLayer]);
                }
                else
                {
                    pMaterialPropsNode.Nodes[iLayer].ImageIndex = 0;
                    pMaterialPropsNode.Nodes[iLayer].SelectedImageIndex = 0;
                    pMaterialPropsNode.Nodes[iLayer].ToolTipText = String.Format(RTData.resManager.GetString("ST_PANMESH_MATPROPS_CHK"), iLayer + 1);
                }
            }
            return bMaterialPropertiesCheck;
        }
    }
}
