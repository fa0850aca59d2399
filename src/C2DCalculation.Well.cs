/*
 * Builds and checks the reservoir outline and draws the well over it, for a 2D reservoir model
 * held in PMData and RTData. Outline nodes enter the model through SetReservoirGeometry, either
 * one per screen point, with bCheckForContinuity and bCheckForClosure testing the pixel positions,
 * or all at once from DrawStandardShape; each node is also appended to region 0. Drawing goes into
 * a back-buffer bitmap that ClearScreen sizes and clears, the DC methods fill, and FlipBuffers
 * copies onto the window. The check methods test region convexity, the well's distance from region
 * edges and how far its perforations reach, and the Update methods shift stored node numbers down
 * by one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Imaging;
using System.Drawing;

namespace PMNumDataPrep
{
    public partial class C2DCalculation : IDisposable
    {
        /// <summary>
        /// Sets the line capacity to 400 and replaces the areal lines, the per-line control point
        /// counts, the NoFlowCPs grid and the region array with new arrays, so any data held in
        /// them before is lost. Each line gets 11 flags and 10 control points. The first
        /// NUM_MAX_REGIONS_MASTER regions get a colour index per layer and 1010 node slots. It
        /// returns false only from the null tests after each allocation; otherwise it returns true.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool bAllocateReservoirDataArrays()
        {
            int i;

            // Every line array below is sized from this value, so it must be set first.
            RTData.iCurrentMaxLines = 400;

            if (PMData.ResGeometry.ArealConfig.Lines != null)
            {
                PMData.ResGeometry.ArealConfig.Lines = null;
            }

            // Each element is filled with its own AREAL_LINE so the Flags and ControlPoints
            // assignments below have an object to write into.
            PMData.ResGeometry.ArealConfig.Lines = new AREAL_LINE[RTData.iCurrentMaxLines];
            for (i = 0; i < RTData.iCurrentMaxLines; ++i)
            {
                PMData.ResGeometry.ArealConfig.Lines[i] = new AREAL_LINE();
            }

            if (PMData.ResGeometry.ArealConfig.Lines == null)
            {
                return false;
            }

            for(i=0;i<RTData.iCurrentMaxLines;++i)
            {                              
                // Eleven flags per line.
                PMData.ResGeometry.ArealConfig.Lines[i].Flags = new bool[11];
                if(PMData.ResGeometry.ArealConfig.Lines[i].Flags == null)
                {
                    return false;
                }

                // Ten fixed control point slots per line, each filled with a new DPOINT.
                PMData.ResGeometry.ArealConfig.Lines[i].ControlPoints = new DPOINT[10];
                for(int k=0;k<10;++k)
                {
                    PMData.ResGeometry.ArealConfig.Lines[i].ControlPoints[k] = new DPOINT();
                }

                if(PMData.ResGeometry.ArealConfig.Lines[i].ControlPoints == null)
                {
                    return false;
                }
            }

            if (RTData.iNumControlPoints != null)
            {
                RTData.iNumControlPoints = null;
            }

            // One control point count per line, indexed like Lines.
            RTData.iNumControlPoints = new int[RTData.iCurrentMaxLines];
            if (RTData.iNumControlPoints == null)
            {
                return false;
            }

            if (RTData.NoFlowCPs != null)
            {
                Array.Clear(RTData.NoFlowCPs, 0, RTData.iCurrentMaxLines);
            }

            // A row of 12 entries for each of the 400 lines.
            RTData.NoFlowCPs = new int[RTData.iCurrentMaxLines, 12];

            if (PMData.ReservoirAreal.Regions != null)
            {
                PMData.ReservoirAreal.Regions = null;
            }

            PMData.ReservoirAreal.Regions = new RESERVOIR_REGION[RTData.iCurrentMaxRegions];
            for (i = 0; i < RTData.iCurrentMaxRegions; ++i)
            {
                PMData.ReservoirAreal.Regions[i] = new RESERVOIR_REGION();
            }

            if (PMData.ReservoirAreal.Regions == null)
            {
                return false;
            }

            // The array has iCurrentMaxRegions entries, so iCurrentMaxRegions must be at least
            // NUM_MAX_REGIONS_MASTER or this loop indexes past its end.
            for (i = 0; i < puConstants.NUM_MAX_REGIONS_MASTER; ++i)
            {
                PMData.ReservoirAreal.Regions[i].iColourIndex = new int[puConstants.MAX_NUMBER_OF_LAYER];
                if(PMData.ReservoirAreal.Regions[i].iColourIndex == null)
                {
                    return false;
                }

                // SetReservoirGeometry appends every outline node to region 0's list, so region 0
                // can hold at most 1010 nodes before the append goes out of range.
                PMData.ReservoirAreal.Regions[i].Nodes = new int[1010];
                if(PMData.ReservoirAreal.Regions[i].Nodes == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Converts the world point to integer screen coordinates and hands it to
        /// SetReservoirGeometry, which converts it back. A standard-shape vertex is therefore
        /// stored exactly as a node placed at that pixel would be, including snapping when
        /// bSnapToGrid is on.
        /// </summary>
        private void SetStandardGeometry(int iNode, double x, double y)
        {
            int iX = 0, iY = 0;
            Trans2Screen(x,y,ref iX,ref iY);
            SetReservoirGeometry(iNode,iX,iY);
        }

        /// <summary>
        /// Gives every outline node a first-layer thickness of 10% of the diagonal of the
        /// reservoir's maximum x and y extent. Only thickness[0] is written; other layers keep
        /// their values.
        /// </summary>
        private void SetStandardThickness()
        {
            int i;
            double d;
            double margin = 0.1;
            double a, b;

            a = GetMaxReservoirXDimension();
            b = GetMaxReservoirYDimension();
            // Example: extents 300 and 400 give a diagonal of 500 and a thickness of 50.
            d = margin * Math.Sqrt(a*a+b*b);

            // A zero extent (no spread of nodes) leaves the thicknesses as they were.
            if(d <= 0.0)
            {
                return;
            }

            for(i=0;i<PMData.ResGeometry.iNumNodes;++i)
            {
                PMData.ResGeometry.Area[i].thickness[0] = d;
            }
        }

        /// <summary>
        /// Replaces the outline with a regular polygon centred in the window. iStandardShape 1 to 5
        /// selects 3, 4, 5, 6 or 8 vertices; any other value draws nothing. The centre and radius
        /// are kept in RTData.iSTDXCentre, RTData.iSTDYCentre and dSTDRadius, so later calls reuse
        /// them once set.
        /// </summary>
        public void DrawStandardShape(IntPtr hWnd)
        {
            int i, iNumVertices;
            int[] iVertices = { 3, 4, 5, 6, 8 };
            double dXCentre = 0.0, dYCentre = 0.0, dAngle, dStartAngle;
            System.Drawing.Rectangle rect = (System.Drawing.Rectangle)rScreen;

            if (PMData.ResGeometry.iStandardShape < 1 || PMData.ResGeometry.iStandardShape > 5)
            {
                return;
            }
            // Example: iStandardShape 5 picks index 4, giving an octagon.
            iNumVertices = iVertices[PMData.ResGeometry.iStandardShape - 1];

            // centre of the drawing window unless one was read from the ini file
            if (RTData.iSTDXCentre == 0 && RTData.iSTDYCentre == 0)
            {
                RTData.iSTDXCentre = rect.Width / 2;
                RTData.iSTDYCentre = rect.Height / 2;
            }
            Trans2World(RTData.iSTDXCentre, RTData.iSTDYCentre, ref dXCentre, ref dYCentre);
            // The radius defaults to 0.4 of the smaller window side in world units. Example: a 500
            // x 400 window at scale 1 gives 0.4 * 400 = 160.
            if (dSTDRadius <= 0.0)
            {
                dSTDRadius = 0.4 * Math.Min(rect.Width * CurrentScaleX, rect.Height * CurrentScaleY);
            }

            // apex up for odd shapes, flat top for even ones
            dStartAngle = Math.PI / 2.0;
            if (iNumVertices % 2 == 0)
            {
                // Even shapes turn by half a sector: a square starts at 90 + 45 = 135 degrees,
                // putting vertices at 135, 225, 315 and 45 degrees and a flat edge on top.
                dStartAngle = dStartAngle + Math.PI / iNumVertices;
            }

            for (i = 0; i < iNumVertices; ++i)
            {
                dAngle = dStartAngle + 2.0 * Math.PI * i / iNumVertices;
                // The node count is raised before the node is stored so that SetReservoirGeometry
                // computes no_external_bnds from a count that includes this vertex.
                PMData.ResGeometry.iNumNodes = i + 1;
                SetStandardGeometry(i, dXCentre + dSTDRadius * Math.Cos(dAngle), dYCentre + dSTDRadius * Math.Sin(dAngle));
            }
            // bDrawn is set before the thickness pass; the well and radial drawing methods do
            // nothing while it is false.
            PMData.ResGeometry.bDrawn = true;
            SetStandardThickness();
        }

        /// <summary>
        /// Stores one outline node at index iNode from a screen point. The caller sets iNumNodes;
        /// this method only writes the node, appends its index to region 0 and recomputes
        /// no_external_bnds. Any NODE already at that index is replaced by a new one.
        /// </summary>
        public void SetReservoirGeometry(int iNode, int iX, int iY)
        {
            double dX = 0.0, dY = 0.0;
            int i;

            // Screen to world first, then optional grid snapping, so the stored position is the
            // snapped world point.
            Trans2World(iX, iY, ref dX, ref dY);
            if (bSnapToGrid)
            {
                SnapToGrid(ref dX, ref dY);
            }

            PMData.ResGeometry.Area[iNode] = new NODE();
            PMData.ResGeometry.Area[iNode].x = dX;
            PMData.ResGeometry.Area[iNode].y = dY;
            PMData.ResGeometry.Area[iNode].id = iNode;
            PMData.ResGeometry.Area[iNode].iType = puConstants.BOUNDARY_NODE;
            PMData.ResGeometry.Area[iNode].selected = false;
            PMData.ResGeometry.Area[iNode].flow = false;
            // a new outline node takes the depth and layers of the previous one
            if (iNode > 0)
            {
                PMData.ResGeometry.Area[iNode].z = PMData.ResGeometry.Area[iNode - 1].z;
                for (i = 0; i < puConstants.MAX_NUMBER_OF_LAYER; ++i)
                {
                    PMData.ResGeometry.Area[iNode].thickness[i] = PMData.ResGeometry.Area[iNode - 1].thickness[i];
                }
            }

            // the outline is region 0 while it is drawn
            PMData.ReservoirAreal.Regions[0].Nodes[PMData.ReservoirAreal.Regions[0].iNumNodes] = iNode;
            // Region 0's node count grows with every call, including calls for an index already in
            // its list.
            PMData.ReservoirAreal.Regions[0].iNumNodes++;

            // Example: 5 nodes with no internal nodes give 5 - 0 - 1 = 4.
            RTData.no_external_bnds = PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes - 1;
        }

        /// <summary>
        /// Accepts a new outline segment only if its start point lies within 5 pixels, on each
        /// axis, of the last stored node. The test is a square of pixels, not a circle, and is
        /// measured in screen pixels, so the tolerance in world units changes with zoom.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool bCheckForContinuity()
        {
            int iX = 0, iY = 0;
            NODE LastNode;

            // the first node can go anywhere
            if (PMData.ResGeometry.iNumNodes == 0)
            {
                return true;
            }

            // otherwise the outline goes on from its last node
            LastNode = PMData.ResGeometry.Area[PMData.ResGeometry.iNumNodes - 1];
            Trans2Screen(LastNode.x, LastNode.y, ref iX, ref iY);
            // Example: last node at (100,100) and start at (105,94): the x gap 5 passes, the y gap
            // 6 fails, so the result is false.
            return (Math.Abs(iX - RTData.ptStart.X) < 6) && (Math.Abs(iY - RTData.ptStart.Y) < 6);
        }

        /// <summary>
        /// Reports the outline closed when the newest node lies within 5 pixels, on each axis, of
        /// node 0, using the same square pixel test as bCheckForContinuity.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool bCheckForClosure()
        {
            int iX = 0, iY = 0, iX0 = 0, iY0 = 0;
            NODE LastNode;

            // three distinct nodes and a fourth back on the first
            if (PMData.ResGeometry.iNumNodes < 4)
            {
                return false;
            }

            LastNode = PMData.ResGeometry.Area[PMData.ResGeometry.iNumNodes - 1];
            Trans2Screen(LastNode.x, LastNode.y, ref iX, ref iY);
            // Both nodes are compared in screen coordinates, so the test follows the current zoom.
            Trans2Screen(PMData.ResGeometry.Area[0].x, PMData.ResGeometry.Area[0].y, ref iX0, ref iY0);
            return (Math.Abs(iX - iX0) < 6) && (Math.Abs(iY - iY0) < 6);
        }

        /// <summary>
        /// Rotates a point about the z axis by a.z, then about y by a.y, then about x by a.x, with
        /// the angles in radians. The order matters because the rotations do not commute. Example:
        /// (1,0,0) with a.z = pi/2 and the other angles 0 gives (0,1,0).
        /// </summary>
        private DPOINT RotPoint(DPOINT i, DPOINT a)
        {
            DPOINT op=null;

            // work on a copy: the caller's point stays as it was
            i = new DPOINT().op_Assign(i);
            op = new DPOINT();
            op.x = Math.Cos(a.z) * i.x - Math.Sin(a.z) * i.y;
            op.y = Math.Sin(a.z) * i.x + Math.Cos(a.z) * i.y;
            op.z = i.z;
            // Second turn, about y, mixes x and z of the first result; y is carried over
            // unchanged.
            i.x = Math.Cos(a.y) * op.x - Math.Sin(a.y) * op.z;
            i.z = Math.Sin(a.y) * op.x + Math.Cos(a.y) * op.z;
            i.y = op.y;
            // Third turn, about x, mixes y and z; x is carried over from the second step.
            op.y = Math.Sin(a.x) * i.z + Math.Cos(a.x) * i.y;
            op.z = Math.Cos(a.x) * i.z - Math.Sin(a.x) * i.y;
            op.x = i.x;
            // The point's id travels with the rotated copy.
            op.id = i.id;
            return op;
        }

        private void ReleaseDeviceContext(IntPtr hWnd, Graphics hDC)
        {            
        }

        /// <summary>
        /// When buffered drawing is on, this returns the shared back-buffer Graphics, which the
        /// class owns and callers must not dispose. Otherwise it returns a new Graphics for the
        /// window, which the caller must dispose, as DrawRadialComposite does.
        /// </summary>
        private Graphics GetDeviceContext(IntPtr hWnd)
        {            
            Graphics hDC=null;
        
            hDC = null;

            if(RTData.bUsingDirectDraw)
            {
                hDC = objBitmapHdc;
            }
            else
            {
                hDC = Graphics.FromHwnd(hWnd);
            }
            return hDC;
        }

        /// <summary>
        /// Makes sure a back buffer exists at the window's size and clears it to the background
        /// colour. The first call outside template preview switches on buffered drawing, and
        /// nothing here switches it off again.
        /// </summary>
        public void ClearScreen(IntPtr hWnd)
        {
            System.Drawing.Rectangle rect = (System.Drawing.Rectangle)rScreen;
            // Sizes are held at 1 or more because System.Drawing.Bitmap rejects a zero width or
            // height.
            int iWidth = Math.Max(rect.Width, 1);
            int iHeight = Math.Max(rect.Height, 1);

            // (re)create the back buffer at the size of the drawing window
            if (objBitmap == null || objBitmap.Width != iWidth || objBitmap.Height != iHeight)
            {
                // The old Graphics is disposed before the bitmap it draws on.
                if (objBitmapHdc != null)
                {
                    objBitmapHdc.Dispose();
                }
                if (objBitmap != null)
                {
                    objBitmap.Dispose();
                }
                // A new bitmap is made only when the size has changed, so repeated clears at the
                // same size reuse the buffer.
                objBitmap = new Bitmap(iWidth, iHeight);
                objBitmapHdc = Graphics.FromImage(objBitmap);
            }
            objBitmapHdc.Clear(DrawingTools.BackGround);

            // from now on the picture (and a print) is drawn into the back buffer and FlipBuffers shows it;
            // the template preview draws straight into its picture box
            if (!RTData.bTemplatePreview)
            {
                RTData.bUsingDirectDraw = true;
            }
            else if (!RTData.bUsingDirectDraw)
            {
                // In template preview, before buffering is on, the window itself is cleared; this
                // temporary Graphics is disposed at once.
                using (Graphics hDC = Graphics.FromHwnd(hWnd))
                {
                    hDC.Clear(DrawingTools.BackGround);
                }
            }
        }

        /// <summary>
        /// Disposes both bitmap/Graphics pairs and nulls them, so the next ClearScreen builds a
        /// fresh back buffer. Each Graphics is disposed before its bitmap.
        /// </summary>
        private void ClearBufferedBitmap()
        {
            if (objBitmapHdc != null)
            {
                objBitmapHdc.Dispose();
                objBitmapHdc = null;
            }
            if (objBitmap != null)
            {
                objBitmap.Dispose();
                objBitmap = null;
            }
            if (objTempHdc != null)
            {
                objTempHdc.Dispose();
                objTempHdc = null;
            }
            if (objTempBitmap != null)
            {
                objTempBitmap.Dispose();
                objTempBitmap = null;
            }
        }

        /// <summary>
        /// Releases the drawing buffers; it is the only clean-up step here.
        /// </summary>
        private void Cleanup()
        {
            ClearBufferedBitmap();
        }

        /// <summary>
        /// Copies the whole back buffer to the window's top-left corner. hWnd must belong to a
        /// Windows Forms Control in this process, and ClearScreen must already have made objBitmap.
        /// </summary>
        private void FlipBuffers(IntPtr hWnd)
        {
            System.Windows.Forms.Control p = System.Windows.Forms.Control.FromHandle(hWnd);
            using (Graphics hDC = p.CreateGraphics())
            {
                hDC.DrawImage(objBitmap, 0, 0);
            }
        }

        /// <summary>
        /// Draws the well over the reservoir in a fixed order: the exit point, the well path and
        /// perforations, the damage zone, and the entry point last, so the entry marker sits on
        /// top. Nothing is drawn until the reservoir outline exists.
        /// </summary>
        private void DrawWellDC(IntPtr hWnd, Graphics hDC)
        {
            int iWellDrawingDiameter,minwell;
            int iDamageDrawingDiameter;
            bool bDrawToScale;
            double inc = 0.0, azi = 0.0;
            int v = 0;
            double dMaxRadius;

            // not if no reservoir at present
            if(PMData.ResGeometry.bDrawn == false)
            {
                return;
            }

            // minwell is the smallest marker size in pixels. It also sets the cross size used by
            // the entry and exit markers.
            minwell = 10;
            bDrawToScale = false;          

            // The well is drawn to scale only when the size returned for the bore diameter exceeds
            // minwell.
            iWellDrawingDiameter = GetObjectDrawingSize(2 * PMData.WellConfig.dWellBoreRadius, minwell);
            if (iWellDrawingDiameter > minwell)
            {
                bDrawToScale = true;
            }

            DrawWellExitPointDC(hWnd, hDC, iWellDrawingDiameter, bDrawToScale, minwell);
            // inc and azi come back from DrawCompletionsDC and are passed on to DrawDamageZoneDC,
            // so the completions must be drawn first. They are set even when a straight vertical
            // well returns early.
            DrawCompletionsDC(hWnd, hDC,bDrawToScale,ref inc,ref azi);
                      
            //Now check damage zone size and draw accordingly

            dMaxRadius = GetMaxDamageRadius(ref v);
            // The damage zone is drawn only when its diameter, sized the same way as the bore,
            // exceeds minwell.
            iDamageDrawingDiameter = GetObjectDrawingSize(2 * dMaxRadius,minwell);
            if(iDamageDrawingDiameter > minwell)
            {
                DrawDamageZoneDC(hWnd,hDC,inc,azi);
            }        
           
            DrawWellEntryPointDC(hWnd, hDC, iWellDrawingDiameter,bDrawToScale,minwell);                   
        }

        /// <summary>
        /// Draws the well path in plan and its perforated intervals. It also returns the well
        /// inclination and plan angle used by the damage zone, and writes the screen positions of
        /// the wellhead and the path end into WellConfig.
        /// </summary>
        private void DrawCompletionsDC(IntPtr hWnd, Graphics hDC, bool bDrawToScale, ref double inc, ref double azi)
        {
            int i, x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            double dXEnd = 0.0, dYEnd = 0.0, dLength, dDirX, dDirY;
            Pen objPen;

            // inclination (radians) and plan direction of the well path (degrees from x)
            inc = (90.0 - PMData.WellConfig.dDeviation) * Math.PI / 180.0;
            // Example: deviation 30 gives an inclination of 60 degrees (pi/3 radians). Azimuth 0
            // gives a plan angle of 90 degrees (along +y), and azimuth 90 gives 0 degrees (along
            // +x).
            azi = 90.0 - PMData.WellConfig.dAzimuth;

            // Moving, highlighted or selected wells get the thicker pen.
            if (bMovingWell || bHighlightWell || iSelectedWell > -1)
            {
                objPen = DrawingTools.objForeGroundPen_5;
            }
            else
            {
                objPen = DrawingTools.objForeGroundPen_3;
            }

            Trans2Screen(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, ref x1, ref y1);
            PMData.WellConfig.iXPosition = x1;
            PMData.WellConfig.iYPosition = y1;

            if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_vertical)
            {
                if (PMData.WellConfig.dDeviation == 0.0)
                {
                    // vertical well: seen from above the completions are the well itself
                    PMData.WellConfig.iXPositionEnd = x1;
                    PMData.WellConfig.iYPositionEnd = y1;
                    return;
                }
                // bCheckVertWellSlant fills in the end point of a deviated vertical well. The
                // length used below is the penetration length along the hole.
                bCheckVertWellSlant(ref dXEnd, ref dYEnd);
                dLength = PMData.WellConfig.dPenetrationLength;
            }
            else
            {
                // A horizontal well lies flat, so its inclination is 90 degrees. Its length is the
                // end of the last perforation, so the perforation list must not be empty and is
                // expected to end with the deepest interval.
                inc = Math.PI / 2.0;
                dLength = PMData.WellConfig.perforations[PMData.WellConfig.iNumPerforations - 1].dEnd;
                dXEnd = PMData.WellConfig.dXPosition + dLength * Math.Cos(azi * Math.PI / 180.0);
                dYEnd = PMData.WellConfig.dYPosition + dLength * Math.Sin(azi * Math.PI / 180.0);
            }

            // the well path
            Trans2Screen(dXEnd, dYEnd, ref x2, ref y2);
            PMData.WellConfig.iXPositionEnd = x2;
            PMData.WellConfig.iYPositionEnd = y2;
            // The full path is a thin grey line from the wellhead to the end point.
            hDC.DrawLine(DrawingTools.objGreyThinPen, x1, y1, x2, y2);

            // A zero length would make the direction below divide by zero.
            if (dLength <= 0.0)
            {
                return;
            }

            // the open intervals along it
            dDirX = (dXEnd - PMData.WellConfig.dXPosition) / dLength;
            // dDirX and dDirY are the plan offset per unit of measured length. Example: an end 50
            // east of the wellhead with a length of 100 gives dDirX 0.5, so a perforation from 20
            // to 40 is drawn from 10 to 20 east.
            dDirY = (dYEnd - PMData.WellConfig.dYPosition) / dLength;
            for (i = 0; i < PMData.WellConfig.iNumPerforations; ++i)
            {
                Trans2Screen(PMData.WellConfig.dXPosition + dDirX * PMData.WellConfig.perforations[i].dStart, PMData.WellConfig.dYPosition + dDirY * PMData.WellConfig.perforations[i].dStart, ref x1, ref y1);
                Trans2Screen(PMData.WellConfig.dXPosition + dDirX * PMData.WellConfig.perforations[i].dEnd, PMData.WellConfig.dYPosition + dDirY * PMData.WellConfig.perforations[i].dEnd, ref x2, ref y2);
                hDC.DrawLine(objPen, x1, y1, x2, y2);
            }
        }

        /// <summary>
        /// Draws a marker at the bottom-hole point, only for a deviated vertical well, since a
        /// straight vertical well's exit coincides with its entry. A to-scale well gets a grey
        /// disc, a cross and a dotted ring; a small one gets three rings inset by 1, 2 and 3
        /// pixels.
        /// </summary>
        private void DrawWellExitPointDC(IntPtr hWnd,Graphics hDC,int iWellDrawingDiameter,bool bDrawToScale, int min_welldimension)
        {
            int iXp = 0, iYp = 0;
            double xexit = 0.0, yexit = 0.0;

            // draw well exit point
            if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_vertical)
            {
                if (PMData.WellConfig.dDeviation == 0.0)
                {
                    return;
                }

                bCheckVertWellSlant(ref xexit,ref yexit);
                Trans2Screen(xexit, yexit, ref iXp, ref iYp);

                if(bDrawToScale)
                {
                    hDC.FillEllipse(DrawingTools.objGreyBrush, iXp - (iWellDrawingDiameter / 2 - 1), iYp - (iWellDrawingDiameter / 2 - 1), iWellDrawingDiameter - 2, iWellDrawingDiameter - 2);  
                    // The cross arms reach min_welldimension / 2 pixels either side: 5 for the
                    // usual 10.
                    hDC.DrawLine(DrawingTools.objForeGroundPen_2, iXp, iYp - min_welldimension / 2, iXp, iYp + min_welldimension / 2);
                    hDC.DrawLine(DrawingTools.objForeGroundPen_2, iXp - min_welldimension / 2, iYp, iXp + min_welldimension / 2, iYp);                    
                    hDC.DrawEllipse(DrawingTools.objThinBlackDottedPen, iXp - (iWellDrawingDiameter / 2 - 2), iYp - (iWellDrawingDiameter / 2 - 2), iWellDrawingDiameter - 4, iWellDrawingDiameter - 4);  
                }
                else
                {
                    // to make a nicer edge do not draw inside the bound                    
                    hDC.DrawEllipse(DrawingTools.objThickBlackPen, iXp - (iWellDrawingDiameter / 2 - 1), iYp - (iWellDrawingDiameter / 2 - 1), iWellDrawingDiameter - 2, iWellDrawingDiameter - 2);                                   
                    // Example: a diameter of 10 gives rings 8, 6 and 4 pixels across.
                    hDC.DrawEllipse(DrawingTools.objWhitePenThin, iXp - (iWellDrawingDiameter / 2 - 2), iYp - (iWellDrawingDiameter / 2 - 2), iWellDrawingDiameter - 4, iWellDrawingDiameter - 4);                    
                    hDC.DrawEllipse(DrawingTools.objGreyPen, iXp - (iWellDrawingDiameter / 2 - 3), iYp - (iWellDrawingDiameter / 2 - 3), iWellDrawingDiameter-6, iWellDrawingDiameter-6);
                }
            }             
        }

        /// <summary>
        /// Draws the wellhead marker. Its outline is one pixel larger and drawn with a thick white
        /// pen when the well is moving, highlighted or selected. A to-scale well is then filled
        /// with the background and given a cross. A thin red ring inset by 2 pixels is always drawn
        /// last.
        /// </summary>
        private void DrawWellEntryPointDC(IntPtr hWnd,Graphics hDC,int iWellDrawingDiameter, bool bDrawToScale, int min_welldimension)
        {
            int iXp = 0,iYp = 0;

            // draw well entry point

            Trans2Screen(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, ref iXp,ref iYp);

            if (bMovingWell || bHighlightWell || iSelectedWell > -1)
            {
                hDC.DrawEllipse(DrawingTools.objThickBlackPen, iXp - (iWellDrawingDiameter / 2 + 1), iYp - (iWellDrawingDiameter / 2 + 1), iWellDrawingDiameter+2, iWellDrawingDiameter +2);
                hDC.DrawEllipse(DrawingTools.objWhitePenThick, iXp - (iWellDrawingDiameter / 2), iYp - (iWellDrawingDiameter / 2), iWellDrawingDiameter, iWellDrawingDiameter);                                
            }
            else
            {
                hDC.DrawEllipse(DrawingTools.objThickBlackPen, iXp - (iWellDrawingDiameter / 2), iYp - (iWellDrawingDiameter / 2), iWellDrawingDiameter, iWellDrawingDiameter);
                hDC.DrawEllipse(DrawingTools.objWhitePenThin, iXp - (iWellDrawingDiameter / 2 - 1), iYp - (iWellDrawingDiameter / 2 - 1), iWellDrawingDiameter-2, iWellDrawingDiameter-2);              
            }

            if(bDrawToScale)
            {
                // The fill comes after the outline rings, so it covers their inner edge but leaves
                // the outermost pixel.
                hDC.FillEllipse(DrawingTools.objBackgroundBrush, iXp - (iWellDrawingDiameter / 2 - 1), iYp - (iWellDrawingDiameter / 2 - 1), iWellDrawingDiameter - 2, iWellDrawingDiameter - 2);
                if (bMovingWell || bHighlightWell || iSelectedWell > -1)
                {
                    hDC.DrawLine(DrawingTools.objForeGroundPen_5, iXp, iYp - min_welldimension / 2, iXp, iYp + min_welldimension / 2);
                    hDC.DrawLine(DrawingTools.objForeGroundPen_5, iXp - min_welldimension / 2, iYp, iXp + min_welldimension / 2, iYp);
                }
                else
                {
                    hDC.DrawLine(DrawingTools.objForeGroundPen_2, iXp, iYp - min_welldimension / 2, iXp, iYp + min_welldimension / 2);
                    hDC.DrawLine(DrawingTools.objForeGroundPen_2, iXp - min_welldimension / 2, iYp, iXp + min_welldimension / 2, iYp);
                }
            }
            // Drawn after the fill so the red ring stays visible.
            hDC.DrawEllipse(DrawingTools.objRedPenVeryThin, iXp - (iWellDrawingDiameter / 2 - 2), iYp - (iWellDrawingDiameter / 2 - 2), iWellDrawingDiameter - 4, iWellDrawingDiameter - 4);
                        
        }

        /// <summary>
        /// Draws the damage zone as an ellipse around the wellhead, and at the exit point of a
        /// deviated vertical well. Its minor axis is the largest damage radius and its major axis
        /// is that radius divided by the sine of the inclination. While the well is moved, a larger
        /// outline shows its reach.
        /// </summary>
        private void DrawDamageZoneDC(IntPtr hWnd,Graphics hDC,double dinclination,double dazimuth)
        {
            double dr;
            int v = 0;
            int iSteps;

            // 36 segments, 10 degrees each.
            iSteps = 36;            

            dr = GetMaxDamageRadius(ref v);

            // Non-vertical wells use 90 degrees, so the ellipse becomes a circle and its angle no
            // longer matters.
            if (PMData.WellConfig.iOrientation != (int)enPMNumWellOrientation.well_orientation_vertical)
            {
                dinclination = Math.PI / 2.0;
                dazimuth = 0.0;
            }

            //Now damage zone at heel of well 

            if (dr > 0.0)
            {
                // Example: deviation 30 gives an inclination of 60 degrees, sin 0.866; a radius of
                // 2 gives a major axis of about 2.31.
                DrawEllipseDC(hWnd, hDC,DrawingTools.objWhiteDottedPen, PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, dr / Math.Sin(dinclination), dr, dazimuth, iSteps);

                // While moving, a second outline 1.2 times the zone is drawn.
                if (bMovingWell)
                {
                    DrawEllipseDC(hWnd, hDC, DrawingTools.objThinBlackPen, PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, 1.2 * dr / Math.Sin(dinclination), 1.2 * dr, dazimuth, iSteps);
                }
            }
            else
            {
                if (bMovingWell)
                {
                    // With no damage zone, the moving outline is sized at 12 bore radii.
                    DrawEllipseDC(hWnd, hDC, DrawingTools.objThinBlackPen, PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, 12.0 * PMData.WellConfig.dWellBoreRadius / Math.Sin(dinclination), 12.0 * PMData.WellConfig.dWellBoreRadius, dazimuth, iSteps);
                }
            }

            // Damage zone at exit point of deviated well

            if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_vertical)
            {
                if (PMData.WellConfig.dDeviation == 0.0)
                {
                    return;
                }

                if (dr > 0.0)
                {
                    // The exit ellipse is centred on dXPositionExit and dYPositionExit.
                    DrawEllipseDC(hWnd, hDC, DrawingTools.objWhiteDottedPen, PMData.WellConfig.dXPositionExit, PMData.WellConfig.dYPositionExit, dr / Math.Sin(dinclination), dr, dazimuth, iSteps);

                    if (bMovingWell)
                    {
                        DrawEllipseDC(hWnd, hDC, DrawingTools.objThinBlackDottedPen, PMData.WellConfig.dXPositionExit, PMData.WellConfig.dYPositionExit, 1.2 * dr / Math.Sin(dinclination), 1.2 * dr, dazimuth, iSteps);
                    }
                }
                else
                {
                    if (bMovingWell)
                    {
                        DrawEllipseDC(hWnd, hDC, DrawingTools.objThinBlackDottedPen, PMData.WellConfig.dXPositionExit, PMData.WellConfig.dYPositionExit, 12.0 * PMData.WellConfig.dWellBoreRadius / Math.Sin(dinclination), 12.0 * PMData.WellConfig.dWellBoreRadius, dazimuth, iSteps);
                    }
                }
            }
        }

        /// <summary>
        /// For a two-region radial model, outlines the inner region around the wellhead, and around
        /// the exit point of a deviated vertical well, using the current sub-layer's region width.
        /// The ellipse is stretched along the well's plan direction by 1 over the cosine of the
        /// deviation.
        /// </summary>
        private void DrawRadialComposite(IntPtr hWnd)
        {
            Graphics hDC;
            double dr, dMajor, dAngle;
            int iSteps = 36;

            if (PMData.ResGeometry.iNumRadialRegions != 2 || PMData.ResGeometry.bDrawn == false)
            {
                return;
            }
            // The width is taken from the current sub-layer; a width of zero or less draws
            // nothing.
            dr = PMData.ResGeometry.dRegionWidths[RTData.iCurrentSubLayer];
            if (dr <= 0.0)
            {
                return;
            }

            hDC = GetDeviceContext(hWnd);

            // stretched along the plan direction of a deviated well
            dMajor = dr / Math.Cos(PMData.WellConfig.dDeviation * Math.PI / 180.0);
            // Example: deviation 60 gives cos 0.5, so a width of 10 becomes a major axis of 20 in
            // the plan direction.
            dAngle = 90.0 - PMData.WellConfig.dAzimuth;
            DrawEllipseDC(hWnd, hDC, DrawingTools.objGreyDottedPen, PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, dMajor, dr, dAngle, iSteps);

            if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_vertical && PMData.WellConfig.dDeviation != 0.0)
            {
                DrawEllipseDC(hWnd, hDC, DrawingTools.objGreyDottedPen, PMData.WellConfig.dXPositionExit, PMData.WellConfig.dYPositionExit, dMajor, dr, dAngle, iSteps);
            }
            // A Graphics owned by the back buffer is kept; only a window Graphics made by
            // GetDeviceContext is disposed.
            if (!RTData.bUsingDirectDraw)
            {
                hDC.Dispose();
            }
        }

        /// <summary>
        /// Draws a closed ellipse as iSteps straight segments, rotated by dAngle degrees about the
        /// world point (dXc, dYc). Each point is converted to screen pixels before drawing.
        /// </summary>
        private void DrawEllipseDC(IntPtr hWnd,Graphics hDC,Pen objPen,double dXc,double dYc,double dMajorDim,double dMinorDim,double dAngle,int iSteps)
        {
            int i, x1, y1, x0 = 0, y0 = 0;
            double dx, dy, ca, sa, da;
            int iXc = 0, iYc = 0;

            dAngle = Math.PI * dAngle / 180.0;         
            ca = Math.Cos(dAngle);
            sa = Math.Sin(dAngle);
            // Simplifies to 2 * pi / iSteps: 36 steps gives 10 degrees.
            da = (2.0 * Math.PI * 180.0) / (180.0 * iSteps);
        
            // The first point is at parameter 0, one major radius along the rotation angle. It is
            // kept so the last segment can close the shape.
            dx = dXc + (dMajorDim * ca);
            dy = dYc + (dMajorDim * sa);
            Trans2Screen(dx, dy, ref iXc,ref iYc);
            x1 = iXc;
            y1 = iYc;

            for (i = 1; i < iSteps; ++i)
            {
                var sb = Math.Sin(i * da);
                var cb = Math.Cos(i * da);
                // A point on the unrotated ellipse, rotated by the angle and moved to the centre.
                dx = dXc + (dMajorDim * cb * ca - dMinorDim * sb * sa);
                dy = dYc + (dMajorDim * cb * sa + dMinorDim * sb * ca);
                Trans2Screen(dx, dy, ref x0,ref y0);
                hDC.DrawLine(objPen, x1, y1, x0, y0);
                x1 = x0;
                y1 = y0;
            }

            // The loop draws iSteps - 1 segments; this one closes the ellipse, making iSteps in
            // all.
            hDC.DrawLine(objPen, x1, y1, iXc, iYc);
        }
  
        /// <summary>
        /// Copies the reservoir nodes that belong to region iRegion into the matching slots of
        /// Geometry.Area. Those slots must already hold NODE objects, since op_Assign writes into
        /// them. Slots of other nodes keep what they held; callers read back only this region's
        /// indices.
        /// </summary>
        public void MakeAReservoirRegion(PANMESH_GEOMETRY Geometry, int iRegion)
        {
            int i, iNode;

            // copy the nodes of the region into the caller's geometry, at the same index
            for (i = 0; i < PMData.ReservoirAreal.Regions[iRegion].iNumNodes; ++i)
            {
                iNode = PMData.ReservoirAreal.Regions[iRegion].Nodes[i];
                // Node numbers outside the target array are skipped rather than causing an
                // exception.
                if (iNode < 0 || iNode >= Geometry.Area.Length)
                {
                    continue;
                }
                Geometry.Area[iNode].op_Assign(PMData.ResGeometry.Area[iNode]);
            }
        }

        /// <summary>
        /// Returns the smallest value vGetLengthOfNormal gives between the test point and each edge
        /// of the region containing it. An edge is taken from one region node to the next, wrapping
        /// from the last node to the first. It returns 0 when there are fewer than 2 nodes or the
        /// point is outside the reservoir. It returns double.MaxValue when the region has no nodes.
        /// </summary>
        private double dGetMinDistance(double dTestX, double dTestY)
        {            
            double dDist,dRetVal;
            PANMESH_GEOMETRY Geometry;
            int iRegion = 0, iBoundary1,iBoundary2;
            VECTOR2D vBoundary=null,vTestVector=null;
            Geometry = null;

            // The minimum starts at the largest double so that the first edge always replaces it.
            dDist = double.MaxValue;
            vBoundary = new VECTOR2D();
            vTestVector = new VECTOR2D();            
            Geometry = new PANMESH_GEOMETRY();
            // A scratch geometry of full node capacity is built on every call and filled by
            // MakeAReservoirRegion.
            Geometry.Area = new NODE[puConstants.NUM_MAXIMUM_NODES];
            for(int i=0;i<puConstants.NUM_MAXIMUM_NODES;++i)
            {
                Geometry.Area[i] = new NODE();
            }
            Geometry.dRegionWidths = new double[puConstants.MAX_NUMBER_OF_LAYER];

            if (PMData.ResGeometry.iNumNodes < 2)
            {
                return 0.0;
            }

            // check that point is within reservoir extents

            if (! bCheckIfInReservoir(dTestX,dTestY,puConstants.CHECKIF_UPPERPLANE,ref iRegion))
            {
                return 0.0;
            }
            
            // check that there is no overlap with boundaries of reservoir

            MakeAReservoirRegion(Geometry, iRegion);
            
            for (int i = 0; i < PMData.ReservoirAreal.Regions[iRegion].iNumNodes; ++i)
            {
                iBoundary1 = PMData.ReservoirAreal.Regions[iRegion].Nodes[i];
                // The modulo closes the ring: with 4 nodes, i = 3 pairs node 3 with node 0.
                iBoundary2 = PMData.ReservoirAreal.Regions[iRegion].Nodes[(i + 1) % PMData.ReservoirAreal.Regions[iRegion].iNumNodes];

                double x1, y1, x2, y2;
                x1 = Geometry.Area[iBoundary1].x;
                y1 = Geometry.Area[iBoundary1].y;
                x2 = Geometry.Area[iBoundary2].x;
                y2 = Geometry.Area[iBoundary2].y;                
                vBoundary.x = x2 - x1;
                vBoundary.y = y2 - y1;
                vTestVector.x = dTestX - x1;
                vTestVector.y = dTestY - y1;
                // The vector from the edge's first node to the test point, measured against the
                // edge vector.
                double dl = vGetLengthOfNormal(vTestVector, vBoundary);
                if (dl < dDist)
                {
                    dDist = dl;
                }

            }

            dRetVal = dDist;
            return dRetVal;
        }

        /// <summary>
        /// Checks that the well at (dX, dY) keeps at least 1.2 damage radii from every edge of its
        /// region. The radius is the sub-layer's damage radius divided by the cosine of the
        /// deviation. Example: radius 1 at deviation 60 gives 2, so edges must be at least 2.4
        /// away.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool bCheckWellBore(double dX, double dY,int iSubLayer)
        {
            double d,dMinDist;
            bool bRetVal;

            d = PMData.MaterialProperties.Well[iSubLayer].dDamageRadius / Math.Cos(PMData.WellConfig.dDeviation*Math.PI/180.0);
            // A point outside the reservoir yields 0 here. That fails the test whenever the radius
            // is above zero, but passes it when the radius is 0, since 0 < 0 is false.
            dMinDist = dGetMinDistance(dX, dY);
            //check there is no penetration of bore by other regions
            if (dMinDist < 1.2*d)
            {
                return false;
            }

            // Once the distance test passes, both branches return true.
            if (d == 0)
            {
                bRetVal = true;
            }
            else
            {
                bRetVal = true;
            }
            return bRetVal;
        }

        /// <summary>
        /// Checks that every region with 3 or more nodes turns the same way at each corner, putting
        /// one message per failing region into Error. Error is cleared first and must not be null
        /// if a region fails. Turns under 1 degree count as straight. The turn sense of the last
        /// region that has any turn is left in PMData.ResGeometry.iDirection.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool bCheckForConvexity(StringBuilder Error)
        {
            VECTOR2D u, v;
            int iRegion;
            PANMESH_GEOMETRY Geometry=null;
            int iDir, iRegionDir;
            DPOINT t1=null,t2=null,t3=null;
            double dAngle;
            int iNoRegionNodes,iCurrentRegion;
            int iNoNodes;
            string sTmp=null;
            u=null;
            v=null;
            sTmp=null;

            double dSign;
            double fAngleTolerance = 1.0;
            bool bRetVal;
            
            bRetVal = true;
            dSign = -1.0;

            // Without the new mapping, y is negated. This mirrors the shape and swaps the two turn
            // senses; the convexity result is unaffected, but the value stored in iDirection
            // changes.
            if (UseNewMapping)
            {
                dSign = 1.0;
            }
            if ((Error != null) && (Error.Length > 0))
            {
                Error.Remove(0, Error.Length);
            }

            Geometry = new PANMESH_GEOMETRY();
            Geometry.Area = new NODE[puConstants.NUM_MAXIMUM_NODES];
            for(int i=0;i<puConstants.NUM_MAXIMUM_NODES;++i)
            {
                Geometry.Area[i] = new NODE();
            }
            Geometry.dRegionWidths = new double[puConstants.MAX_NUMBER_OF_LAYER];
        
            t1 = new DPOINT();
            t2 = new DPOINT();
            t3 = new DPOINT();
            u = new VECTOR2D();
            v = new VECTOR2D();
                        
            // all we need to do is compare the sign of the cross product of the unit vectors
            // defined by the normals of the lines made up of consecutive triplets of vertices
            // along each boundary
        
            for (iRegion = 0; iRegion < PMData.ReservoirAreal.iNumRegions; ++iRegion)
            {
                MakeAReservoirRegion(Geometry, iRegion);
            
                iNoRegionNodes = PMData.ReservoirAreal.Regions[iRegion].iNumNodes;
                if(iNoRegionNodes < 3)
                {
                    continue;
                }
                // When the reservoir is not yet drawn, the last corner is skipped: with n nodes
                // only n - 1 corners are tested.
                if(PMData.ResGeometry.bDrawn)
                {
                    iNoNodes = iNoRegionNodes;
                }
                else
                {
                    iNoNodes = iNoRegionNodes - 1;
                }
                
                // The turn sense is reset for each region, so regions may turn opposite ways from
                // one another.
                iRegionDir = 0;
                iDir = iRegionDir;                
                for (int i = 0; i < iNoNodes; ++i)
                {
                    t1.x = Geometry.Area[PMData.ReservoirAreal.Regions[iRegion].Nodes[i]].x;
                    t1.y = dSign * Geometry.Area[PMData.ReservoirAreal.Regions[iRegion].Nodes[i]].y;
                    // Triplets wrap round the region: with 4 nodes, i = 3 uses nodes 3, 0 and 1.
                    t2.x = Geometry.Area[PMData.ReservoirAreal.Regions[iRegion].Nodes[(i + 1) % iNoRegionNodes]].x;
                    t2.y = dSign * Geometry.Area[PMData.ReservoirAreal.Regions[iRegion].Nodes[(i + 1) % iNoRegionNodes]].y;
                    t3.x = Geometry.Area[PMData.ReservoirAreal.Regions[iRegion].Nodes[(i + 2) % iNoRegionNodes]].x;
                    t3.y = dSign * Geometry.Area[PMData.ReservoirAreal.Regions[iRegion].Nodes[(i + 2) % iNoRegionNodes]].y;
                    u.x = t2.x - t1.x;
                    u.y = t2.y - t1.y;
                    v.x = t3.x - t2.x;
                    v.y = t3.y - t2.y;
                    // The scaled cross product is the sine of the turn angle. Example: u = (1,0)
                    // and v = (0,1) give 1, a 90 degree turn. A zero-length edge gives NaN, which
                    // fails both comparisons below, so the corner counts as straight.
                    dAngle = Math.Asin((u.x * v.y - v.x * u.y) / (Math.Sqrt(u.x * u.x + u.y * u.y) * Math.Sqrt(v.x * v.x + v.y * v.y)));
                    dAngle = dAngle * 180 / Math.PI;
                    dAngle = Math.Abs(dAngle);
                                          
                    // A negative cross product gives iDir 1 and a positive one gives iDir 2.
                    if(u.x*v.y - v.x*u.y < 0.0 && dAngle >  fAngleTolerance)
                    {
                        iDir=1;
                    }
                    else if(u.x*v.y - v.x*u.y > 0.0 && dAngle >  fAngleTolerance)
                    {
                        iDir=2;
                    }
                    else
                    {
                        iDir=0;
                    }
                                        
                    // The first real turn fixes the region's sense; later turns are compared with
                    // it.
                    if (iRegionDir == 0 && iDir != 0)
                    {
                        iRegionDir = iDir;
                        PMData.ResGeometry.iDirection = iRegionDir;
                    }
                    else
                    {
                        if (iDir != 0 && iDir != iRegionDir)
                        {
                            // The failing region's index is left in RTData.iCurrentRegion.
                            RTData.iCurrentRegion = iRegion;
                            bRetVal = false;
                            sTmp = string.Empty;

                            // The message numbers regions from 1, with one more added when there
                            // are two radial regions. Example: index 1 is reported as region 3 in
                            // a two-radial-region model.
                            if(PMData.ResGeometry.iNumRadialRegions == 2)
                            {
                                iCurrentRegion = RTData.iCurrentRegion + 2;
                            }
                            else
                            {
                                iCurrentRegion = RTData.iCurrentRegion + 1;
                            }
                            sTmp = string.Format("Reservoir region {0} must be convex",iCurrentRegion);
                            // Messages after the first are separated by "\n\r" and are added only
                            // while the total stays under 2048 characters.
                            if (Error.Length == 0)
                            {
                                Error.Append(sTmp);                                                                    
                            }
                            else if((Error.Length + sTmp.Length) < 2048)
                            {
                                Error.Append("\n\r" + sTmp);
                            }
                            // One message per region; checking moves on to the next region.
                            break;
                        }
                    }
                }
            }                           
            return bRetVal;
        }

        /// <summary>
        /// Returns true when the tip of a horizontal well lies inside the reservoir's upper plane.
        /// The tip is the wellhead moved, along the plan direction, by the end of the last
        /// perforation, which must exist.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool bCheckHorizontalPerforations()
        {
            bool bRetVal;
            double dAngle;
            double distToTip;
            double xworld,yworld;
            int iRegion = 0;

            // IEEERemainder maps the plan angle into -180 to 180. Example: azimuth 300 gives 150,
            // and azimuth 45 gives 405, which becomes 45.
            dAngle = Math.IEEERemainder(360.0 + (90.0 - PMData.WellConfig.dAzimuth), 360.0);          

            // find position of deepest completion

            distToTip = PMData.WellConfig.perforations[PMData.WellConfig.iNumPerforations - 1].dEnd;

            // Example: wellhead (0,0), azimuth 90 and a tip distance of 100 put the tip at
            // (100,0).
            xworld = PMData.WellConfig.dXPosition + distToTip * Math.Cos(dAngle * Math.PI / 180.0);
            yworld = PMData.WellConfig.dYPosition + distToTip * Math.Sin(dAngle * Math.PI / 180.0);  
    

            // no need to check layers again as they don't extend

            if (!bCheckIfInReservoir(xworld, yworld, puConstants.CHECKIF_UPPERPLANE, ref iRegion))
            {
                bRetVal = false ;
            }
            else
            {
                bRetVal = true ;
            }

            return bRetVal;
        }

        /// <summary>
        /// Compares the deepest perforation end with the straight 3D length from the top plane at
        /// the wellhead to the bottom plane at (dX, dY). When the perforations are longer by more
        /// than 0.1, an OK/Cancel warning is shown; Cancel returns false and OK returns true.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool bCheckVerticalPerforations(double dX, double dY)
        {
            double dT;
            bool bRetVal;

            double dTopZ, dBottomZ, dLength;
            // Solves a*x + b*y + c*z = d for z, so the plane's c must be non-zero.
            dTopZ = (PMData.IFPlanes[0].d - (PMData.IFPlanes[0].a * PMData.WellConfig.dXPosition + PMData.IFPlanes[0].b * PMData.WellConfig.dYPosition)) / PMData.IFPlanes[0].c;
            // The bottom plane is at index iNumSubLayers, so IFPlanes needs iNumSubLayers + 1
            // entries.
            dBottomZ = (PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].d - (PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].a * dX + PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].b * dY)) / PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].c;

            // Example: an offset of (30,40) and a depth difference of 120 give sqrt(900 + 1600 +
            // 14400) = 130.
            dLength = (PMData.WellConfig.dXPosition - dX) * (PMData.WellConfig.dXPosition - dX) + (PMData.WellConfig.dYPosition - dY) * (PMData.WellConfig.dYPosition - dY) + (dTopZ - dBottomZ) * (dTopZ - dBottomZ);
            dLength = Math.Sqrt(dLength);

            dT = PMData.WellConfig.perforations[PMData.WellConfig.iNumPerforations - 1].dEnd;

            // With a length of 130, a perforation end of 130.05 passes silently and 130.2 raises
            // the warning.
            if (dT > dLength + 0.1)
            {
                if (System.Windows.Forms.MessageBox.Show(String.Format("{0}\n{1}",RTData.resManager.GetString("ST_ERROR_TEMP7"),RTData.resManager.GetString("ST_ERROR_TEMP8")), RTData.resManager.GetString("ST_WARNING"), System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                {
                    bRetVal = false;
                }

                else
                {
                    bRetVal = true;
                }
            }
            else
            {
                bRetVal = true;
            }

            return bRetVal;
        }
   
        /// <summary>
        /// Finds the largest total thickness over the selected nodes, and the largest x and y
        /// spreads over all nodes. All three start at 0, so with no selected nodes the thickness
        /// stays 0.
        /// </summary>
        private void GetMaximumDimensions(ref double dMaxThickness, ref double dMaxLength, ref double dMaxBreadth)
        {
            int i, k;
            double dT = 0.0, dL, dW;
            dMaxBreadth = 0.0;
            dMaxLength = 0.0;
            dMaxThickness = 0.0;
            for (i = 0; i < PMData.ResGeometry.iNumNodes; ++i)
            {
                // consider only thickness if node is selected
                if (PMData.ResGeometry.Area[i].selected == true)
                {
                    dT = 0.0;
                    // Thickness is the sum over the active sub-layers only.
                    for (k = 0; k < PMData.ResGeometry.iNumSubLayers; ++k)
                    {
                        dT = dT + PMData.ResGeometry.Area[i].thickness[k];
                    }

                    if (dT > dMaxThickness)
                    {
                        dMaxThickness = dT;
                    }
                }

                // Every pair of nodes is compared, so the cost grows with the square of the node
                // count. Example: x values 0, 5 and 12 give a length of 12.
                for (k = 0; k < PMData.ResGeometry.iNumNodes; ++k)
                {
                    // L and W are independent of the holes
                    dL = Math.Abs(PMData.ResGeometry.Area[i].x - PMData.ResGeometry.Area[k].x);
                    dW = Math.Abs(PMData.ResGeometry.Area[i].y - PMData.ResGeometry.Area[k].y);

                    if (dL > dMaxLength)
                    {
                        dMaxLength = dL;
                    }

                    if (dW > dMaxBreadth)
                    {
                        dMaxBreadth = dW;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the first areal line whose two end nodes appear as neighbours (in
        /// either order, wrapping at the end) exactly twice across the node lists of the two
        /// regions, usually once in each. It returns -1 when no line matches, including when there
        /// are no lines.
        /// </summary>
        private int GetBoundary(int iRegion1,int iRegion2)
        {
            int i,k;
            int iPt1,iPt2,iBoundary = -1;
            int iNodeA, iNodeB;

            k = 0;

            for (i = 0; i < PMData.ResGeometry.ArealConfig.iNoLines; ++i)
            {
                iPt1 = PMData.ResGeometry.ArealConfig.Lines[i].pt1; 
                iPt2 = PMData.ResGeometry.ArealConfig.Lines[i].pt2;

                //find boundary line consisting of nodes i and j

                int regionNodeCount1 = PMData.ReservoirAreal.Regions[iRegion1].iNumNodes;
                int regionNodeCount2 = PMData.ReservoirAreal.Regions[iRegion2].iNumNodes;
                // The count restarts for each line, so matches from different lines never add up.
                k= 0;
                for (int j = 0; j <  PMData.ReservoirAreal.Regions[iRegion1].iNumNodes; ++j)
                {
                    iNodeA = PMData.ReservoirAreal.Regions[iRegion1].Nodes[j];
                    // The modulo makes the last node and the first node an edge too.
                    iNodeB = PMData.ReservoirAreal.Regions[iRegion1].Nodes[(j + 1) % regionNodeCount1];
                    if ((iNodeA == iPt1 && iNodeB == iPt2) ||
                    (iNodeA == iPt2 && iNodeB == iPt1))
                    {
                        ++k;
                    }
                    
                }

                for (int j = 0; j < regionNodeCount2; ++j)
                {
                    iNodeA = PMData.ReservoirAreal.Regions[iRegion2].Nodes[j];
                    iNodeB = PMData.ReservoirAreal.Regions[iRegion2].Nodes[(j + 1) % regionNodeCount2];
                    if ((iNodeA == iPt1 && iNodeB == iPt2) ||
                            (iNodeA == iPt2 && iNodeB == iPt1))
                    {
                        ++k;
                    }
                }

                if (k == 2)
                {
                    iBoundary = i;
                    break;
                }
            }

            // After the loop, k belongs to the last line examined; a match breaks out with k equal
            // to 2.
            if (k != 2)
            {
                return -1;
            }

            return iBoundary;
        }
            
        /// <summary>
        /// Lowers by one every region node number at or above iNode1. An entry equal to iNode1 is
        /// lowered too. Example with iNode1 = 5: 5 becomes 4, 7 becomes 6, and 3 stays.
        /// </summary>
        private void UpdateRegions(int iNode1)
        {
            int i,k;
            for (i = 0; i < PMData.ReservoirAreal.iNumRegions; ++i)
            {
                for (k = 0; k < PMData.ReservoirAreal.Regions[i].iNumNodes; ++k)
                {
                    if (PMData.ReservoirAreal.Regions[i].Nodes[k] >= iNode1)
                    {
                        PMData.ReservoirAreal.Regions[i].Nodes[k] = PMData.ReservoirAreal.Regions[i].Nodes[k] - 1;
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Lowers by one each line end point above iNode. An end point equal to iNode is left as it
        /// is. Example with iNode = 5: 6 becomes 5, while 5 and 3 stay.
        /// </summary>
        private void UpdateLines(int iNode)
        {
            int i;
            for (i = 0; i < PMData.ResGeometry.ArealConfig.iNoLines; ++i)
            {
                if (PMData.ResGeometry.ArealConfig.Lines[i].pt1 > iNode)
                {
                    PMData.ResGeometry.ArealConfig.Lines[i].pt1 = PMData.ResGeometry.ArealConfig.Lines[i].pt1 - 1;
                }
                if (PMData.ResGeometry.ArealConfig.Lines[i].pt2 > iNode)
                {
                    PMData.ResGeometry.ArealConfig.Lines[i].pt2 = PMData.ResGeometry.ArealConfig.Lines[i].pt2 - 1;
                }
            }
        }      
    }
}
