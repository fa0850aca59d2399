/*
 * Editing, hit-testing and validation helpers for a plan view reservoir and well editor. Model
 * data lives in PMData, and view and runtime state lives in RTData. Hit tests read the pointer
 * position RTData.ptStart and convert between screen pixels and world coordinates with
 * Trans2Screen and Trans2World. They report what they find through RTData fields or ref
 * parameters. The outline is a ring of nodes in PMData.ResGeometry.Area: edge i runs from node i
 * to node i + 1, and edge no_external_bnds closes back to node 0; areal lines and regions refer to
 * nodes by index, with indices at or above iNumNodes standing for control point pseudo nodes.
 * ClearReservoir and InitialiseReservoir return this state to an empty model, while
 * CheckWellConfig and CalculateRD check the well against the geometry and derive its damaged zone.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;


namespace PMNumDataPrep
{
    public partial class C2DCalculation : IDisposable
    {
        /// <summary>
        /// Switching on makes the given outline edge the only highlighted item by clearing the
        /// well, node and line flags and storing its index. Switching off clears just the edge
        /// flag, so iHighlightEdge and bSomethingWasHighlighted keep their old values until
        /// NoHighLight runs. bHighlightAllEdges is not touched here.
        /// </summary>
        public void HighLightEdge([MarshalAs(UnmanagedType.U1)] bool bState, int iEdge)
        {
            if (bState == true)
            {
                bHighlightWell = false;
                bHighlightNode = false;
                bHighlightEdge = true;
                bHighlightLine = false;
                bSomethingWasHighlighted = true;
                iHighlightEdge = iEdge;
            }
            else
            {
                bHighlightEdge = false;
            }
        }
        /// <summary>
        /// Turning the move on makes the reservoir the only thing being moved and records the edge
        /// index; turning it off clears only bMovingRes. In both cases the whole outline highlight
        /// is set to match, so starting a move lights every edge and ending it drops that
        /// highlight.
        /// </summary>
        public void MovingReservoir([MarshalAs(UnmanagedType.U1)] bool bState, int iEdge)
        {
            if (bState == true)
            {
                bMovingRes = true;
                bMovingWell = false;
                bMovingNode = false;
                bMovingEdge = false;
                bMovingLine = false;
                bMovingSomething = true;
                iMovingEdge = iEdge;
            }
            else
            {
                bMovingRes = false;
            }
            HighLightReservoirOutline(bState);
        }
        /// <summary>
        /// When switched on, the all-edges highlight replaces any single well, node, edge or line
        /// highlight; switching off clears only that one flag.
        /// </summary>
        public void HighLightReservoirOutline([MarshalAs(UnmanagedType.U1)] bool bState)
        {
            if (bState == true)
            {
                bHighlightWell = false;
                bHighlightNode = false;
                bHighlightAllEdges = true;
                bHighlightEdge = false;
                bHighlightLine = false;
                bSomethingWasHighlighted = true;
            }
            else
            {
                bHighlightAllEdges = false;
            }
        }
        /// <summary>
        /// Clears every highlight flag; the stored highlight edge index is left as is and only
        /// matters again once a flag is set.
        /// </summary>
        public void NoHighLight()
        {
            bHighlightWell = false;
            bHighlightNode = false;
            bHighlightEdge = false;
            bHighlightLine = false;
            bHighlightAllEdges = false;
            bSomethingWasHighlighted = false;
        }
        /// <summary>
        /// A value of -1 in each index marks that nothing of that kind is selected.
        /// </summary>
        public void UnSelectAll()
        {
            bSomethingSelected = false;
            iSelectedNode = -1;
            iSelectedEdge = -1;
            iSelectedLine = -1;
            iSelectedWell = -1;
        }
        /// <summary>
        /// Returns false when the well's direction line, extended from the well position, meets the
        /// top interface plane (index 0) or the bottom plane (index iNumSubLayers) at a point that
        /// lies inside an areal region in plan view. Otherwise it returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool bCheckHorzWellSlant()
        {
	        Int32 iresult = 0;
	        double dx, dy, dz;
	        double x,y, z,d,t;
	        bool result;
	        // The well's Z position enters the plane equations negated.
	        double inv_z=1.0;
	        inv_z=-1.0;
	        dx = PMData.WellConfig.dXPosition;
	        dy = PMData.WellConfig.dYPosition;
	        dz = inv_z * PMData.WellConfig.dZPosition;

	        double ui,uj,uk;
	        // u is the well position plus one unit step along the azimuth in plan (sin for X,
	        // minus cos for Y) with a vertical rise of tan(dip), so u minus the position is the
	        // line's direction vector.
	        ui = dx + Math.Sin(Math.PI * PMData.WellConfig.dAzimuth / 180d);
	        uj = dy - Math.Cos(Math.PI * PMData.WellConfig.dAzimuth / 180d);
	        uk = dz + Math.Tan(Math.PI * PMData.WellConfig.dDip / 180d);


	        // For a plane a·x + b·y + c·z = d, the local d is the plane normal dotted with the
	        // direction and z is the plane's signed value at the well, giving the crossing
	        // parameter t = -z / d. A zero dot product means the line runs parallel to the plane,
	        // and the test is skipped. Example: with a flat plane (0,0,1,0) and dip 0 the dot
	        // product is tan 0 = 0, so no crossing is tested.
	        d=(PMData.IFPlanes[0].a*(ui - dx) + PMData.IFPlanes[0].b*(uj - dy) + PMData.IFPlanes[0].c*(uk - dz));
	        z=(PMData.IFPlanes[0].a*dx + PMData.IFPlanes[0].b*dy + PMData.IFPlanes[0].c*dz - PMData.IFPlanes[0].d);
	        if (d != 0)
	        {
		        t = (-1) * z / d;
		        y = dy + (uj - dy) * t;
		        x = dx + (ui - dx) * t;

		        // Only X and Y of the crossing are used: the plan view region test decides whether
		        // the crossing lies inside the reservoir outline.
		        if (bCheckIfInReservoir(x, y, puConstants.CHECKIF_UPPERPLANE, ref iresult))
		        {
			        result = false;
                    goto quit;
		        }
	        }
	        // Same crossing test against the bottom interface plane.
	        d=(PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].a*(ui - dx) + PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].b*(uj - dy) + PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].c*(uk - dz));
	        z=(PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].a*dx + PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].b*dy + PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].c * dz - PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].d);
	        if (d != 0)
	        {
		        t = (-1) * z / d;
		        y = dy + (uj - dy) * t;
		        x = dx + (ui - dx) * t;

		        if (bCheckIfInReservoir(x, y, puConstants.CHECKIF_UPPERPLANE, ref iresult))
		        {
			        result = false;
                    goto quit;
		        }
	        }
	        result = true;
        quit:
	        return result;
        }

        /// <summary>
        /// Pixel hit test of RTData.ptStart against the well, drawn as a screen segment from
        /// (iXPosition, iYPosition) to (iXPositionEnd, iYPositionEnd). Always false while the
        /// reservoir outline is not yet drawn.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool bCheckIfWell()
        {
	        bool bResult;
	        VECTOR2D Normal;
	        VECTOR2D Line=null;
	        Normal=null;
	        double dDistance;
            Point lTest,lPerforationStart,lPerforationEnd;
            lTest = new Point();
            lPerforationStart = new Point();
            lPerforationEnd = new Point();
	        if (!PMData.ResGeometry.bDrawn)
		        bResult = false;
	        else
	        {
    		    
		        lPerforationStart.X = PMData.WellConfig.iXPosition;
		        lPerforationStart.Y = PMData.WellConfig.iYPosition;
		        lPerforationEnd.X = PMData.WellConfig.iXPositionEnd;
		        lPerforationEnd.Y = PMData.WellConfig.iYPositionEnd;
		        lTest = RTData.ptStart;

		        // A click within 6 pixels of either end on both axes counts as a hit at once, even
		        // outside the segment's span.
		        if ((Math.Abs(lPerforationStart.X - lTest.X) < 6) && 
			        (Math.Abs(lPerforationStart.Y - lTest.Y) < 6))
                    bResult = true;
		        else if ((Math.Abs(lPerforationEnd.X - lTest.X) < 6) && 
				        (Math.Abs(lPerforationEnd.Y - lTest.Y) < 6))
                    bResult = true;

		        else
		        {
			        // Cheap rejection first: the click must lie within the segment's X range
			        // widened by 6 pixels. A segment whose ends share the same X needs the click
			        // within 6 pixels of that X.
			        if (lPerforationStart.X < lPerforationEnd.X)
			        {
				        if (lTest.X < lPerforationStart.X - 6)
				        {
					        bResult = false;
					        goto quit;
				        }

				        if (lTest.X > lPerforationEnd.X + 6)
				        {
					        bResult = false;
					        goto quit;
				        }
			        }
			        else if (lPerforationStart.X > lPerforationEnd.X)
			        {
				        if (lTest.X < lPerforationEnd.X - 6)
			            {
				           bResult = false;
				           goto quit;
				        }

				        if (lTest.X > lPerforationStart.X + 6)
				        {
					        bResult = false;
					        goto quit;
				        }
			        }
			        else
			        {
				        if (Math.Abs(lTest.X - lPerforationEnd.X) > 6)
				        {
					        bResult = false;
					        goto quit;
				        }
			        }

			        // The same range rejection is applied on Y, with the same handling for ends
			        // that share the same Y.
			        if (lPerforationStart.Y < lPerforationEnd.Y)
			        {
				        if (lTest.Y < lPerforationStart.Y - 6)
				        {
					        bResult = false;
					        goto quit;
				        }

				        if (lTest.Y > lPerforationEnd.Y + 6)
				        {
					        bResult = false;
					        goto quit;
				        }
			        }
			        else if (lPerforationStart.Y > lPerforationEnd.Y)
			        {
				        if (lTest.Y < lPerforationEnd.Y - 6)
				        {
					        bResult = false;
					        goto quit;
				        }

				        if (lTest.Y > lPerforationStart.Y + 6)
				        {
					        bResult = false;
					        goto quit;
				        }
			        }
			        else
			        {
				        if (Math.Abs(lTest.Y - lPerforationEnd.Y) > 6)
				        {
					        bResult = false;
					        goto quit;
				        }
			        }

			        // Line runs from start to end and Normal is the click's offset from the start;
			        // the click hits when vGetLengthOfNormal of these is under 7. Example: ends
			        // (100,100) and (200,100) with a click at (150,104) pass both range checks,
			        // and the offset (50,4) lies 4 pixels off the horizontal segment.
			        Line=new VECTOR2D();
			        Normal=new VECTOR2D();
			        Line.x = lPerforationEnd.X-lPerforationStart.X;
			        Line.y = lPerforationEnd.Y-lPerforationStart.Y;
			        Normal.x = lTest.X - lPerforationStart.X;
			        Normal.y = lTest.Y - lPerforationStart.Y;
                    dDistance = vGetLengthOfNormal(Normal, Line);
                    if (dDistance < 7.0)
                        bResult = true;
			        else
				        bResult=false;
		        }
	        }

	        quit:
	        return bResult;
        }

        /// <summary>
        /// Moves outline edge iEdge without changing its length or direction so that its midpoint
        /// becomes (dmidX, dmidY). The first node keeps its offset from the old midpoint and the
        /// second node takes the opposite offset, which holds because the midpoint lies exactly
        /// halfway. Example: nodes (0,0) and (10,0) give midpoint (5,0) and offset (-5,0); a new
        /// midpoint (20,20) puts them at (15,20) and (25,20). Neighbouring edges share these nodes,
        /// so they stretch to follow.
        /// </summary>
        public void SetEdgePositionUsingMidPoint(Int32 iEdge, double dmidX, double dmidY)
        {
	        double x_old=0, y_old=0;
	        Int32 iNextNode;

	        // The edge numbered no_external_bnds is the closing edge, whose second node wraps back
	        // to node 0.
	        if(iEdge==RTData.no_external_bnds) iNextNode = 0;
             else			iNextNode = iEdge + 1;

	        GetEdgeMidPoint(iEdge, ref x_old, ref y_old);

    	    // From here x_old and y_old no longer hold the old midpoint but the first node's
    	    // offset from it.
    	    x_old=PMData.ResGeometry.Area[iEdge].x - x_old;
	        y_old = PMData.ResGeometry.Area[iEdge].y - y_old;

	        PMData.ResGeometry.Area[iEdge].x = dmidX + x_old;
	        PMData.ResGeometry.Area[iEdge].y = dmidY + y_old;

	        PMData.ResGeometry.Area[iNextNode].x = dmidX - x_old;
    	    PMData.ResGeometry.Area[iNextNode].y = dmidY - y_old;
        }

        /// <summary>
        /// Midpoint of edge iEdge as the average of its two nodes, using the same wrap to node 0
        /// for the closing edge.
        /// </summary>
        public void GetEdgeMidPoint(Int32 iEdge, ref double dmidX, ref double dmidY)
        {
    	    Int32 iNextNode;

    	    if(iEdge==RTData.no_external_bnds) 
                iNextNode = 0;
    	    else	
                iNextNode = iEdge + 1;

	        dmidX = 0.5*(PMData.ResGeometry.Area[iEdge].x+PMData.ResGeometry.Area[iNextNode].x);
	        dmidY = 0.5*(PMData.ResGeometry.Area[iEdge].y+PMData.ResGeometry.Area[iNextNode].y);
        }

        /// <summary>
        /// Moves areal line iLine rigidly so that its end-node midpoint becomes (dmidX, dmidY),
        /// using the same offset method as SetEdgePositionUsingMidPoint. Only the two end nodes in
        /// Area change; the line's control points keep their coordinates.
        /// </summary>
        public void SetLinePositionUsingMidPoint(Int32 iLine, double dmidX, double dmidY)
        {
	        double x_old=0, y_old=0;
	        Int32 iNodeOne, iNodeTwo;
	        iNodeOne = PMData.ResGeometry.ArealConfig.Lines[iLine].pt1;
	        iNodeTwo = PMData.ResGeometry.ArealConfig.Lines[iLine].pt2;

	        GetLineMidPoint(iLine, ref x_old, ref y_old);

	        x_old = PMData.ResGeometry.Area[iNodeOne].x - x_old;
	        y_old = PMData.ResGeometry.Area[iNodeOne].y - y_old;

	        PMData.ResGeometry.Area[iNodeOne].x = dmidX + x_old;
	        PMData.ResGeometry.Area[iNodeOne].y = dmidY + y_old;

	        PMData.ResGeometry.Area[iNodeTwo].x = dmidX - x_old;
	        PMData.ResGeometry.Area[iNodeTwo].y = dmidY - y_old;
        }
        
        /// <summary>
        /// Midpoint of the line's two end nodes only; control points along the line play no part.
        /// </summary>
        public void GetLineMidPoint(Int32 iLine, ref double dmidX, ref double dmidY)
        {
	        Int32 iNodeOne, iNodeTwo;

	        iNodeOne = PMData.ResGeometry.ArealConfig.Lines[iLine].pt1;
	        iNodeTwo = PMData.ResGeometry.ArealConfig.Lines[iLine].pt2;

	        dmidX = 0.5*(PMData.ResGeometry.Area[iNodeOne].x + PMData.ResGeometry.Area[iNodeTwo].x);
	        dmidY = 0.5*(PMData.ResGeometry.Area[iNodeOne].y + PMData.ResGeometry.Area[iNodeTwo].y);
        }

        public Int32 GetLineFirstNode(Int32 iLine)
        {
	        Int32 iNodeOne;

	        iNodeOne = PMData.ResGeometry.ArealConfig.Lines[iLine].pt1;

	        return (iNodeOne);
        }

        public Int32 GetLineSecondNode(Int32 iLine)
        {
	        Int32 iNodeTwo;

	        iNodeTwo = PMData.ResGeometry.ArealConfig.Lines[iLine].pt2;

	        return (iNodeTwo);
        }

        /// <summary>
        /// Second node of an outline edge is i + 1, except for the closing edge no_external_bnds,
        /// which returns 0. Example: with no_external_bnds = 4, edge 2 ends at node 3 and edge 4
        /// ends at node 0.
        /// </summary>
        public Int32 GetEdgeSecondNode(Int32 iEdge)
        {
	        Int32 iNextNode;
  
	        if(iEdge==RTData.no_external_bnds) 
	            iNextNode = 0;
	        else
	            iNextNode = iEdge + 1;

	        return(iNextNode);
        }

        /// <summary>
        /// Tests RTData.ptStart against the outline edges and writes the index of the edge hit into
        /// RTData.iCurrentNode; this works because edge i starts at node i.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool bCheckIfEdge()
        {
	        bool bResult;
	        if (bTestForLineHit(RTData.ptStart, ref RTData.iCurrentNode))
                bResult = true;
	        else
		        bResult=false;

	        return (bResult);
        }

        /// <summary>
        /// Even-odd test of a world point against each areal region's node polygon in turn. The
        /// first region that contains the point is written to iRegion and true is returned. When no
        /// region contains it, iRegion is left unchanged and the result is false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool bCheckIfInReservoir(double dX, double dY, Int32 iMode, ref Int32 iRegion)
        {
	        // iMode CHECKIF_UPPERPLANE: plan view test of the point against every areal region
	        Int32 i, j, k, iNode, iPrevNode;
	        bool bInside;

	        for (k = 0; k < PMData.ReservoirAreal.iNumRegions; k++)
	        {
		        bInside = false;
		        iPrevNode = -1;
		        // Uses the last real node as the previous node so the polygon closes back on
		        // itself. A region with no real node leaves iPrevNode at -1 and can never match.
		        for (j = PMData.ReservoirAreal.Regions[k].iNumNodes - 1; j >= 0 && iPrevNode < 0; j--)
		        {
			        if (PMData.ReservoirAreal.Regions[k].Nodes[j] < PMData.ResGeometry.iNumNodes)
				        iPrevNode = PMData.ReservoirAreal.Regions[k].Nodes[j];
		        }
		        for (i = 0; i < PMData.ReservoirAreal.Regions[k].iNumNodes && iPrevNode >= 0; i++)
		        {
			        iNode = PMData.ReservoirAreal.Regions[k].Nodes[i];
			        if (iNode >= PMData.ResGeometry.iNumNodes)
				        continue;	// control point pseudo node
			        NODE A = PMData.ResGeometry.Area[iNode];
			        NODE B = PMData.ResGeometry.Area[iPrevNode];
			        // An edge toggles the state when it straddles the horizontal line through dY
			        // and its crossing X lies to the right of dX; the straddle check also keeps
			        // B.y - A.y from being zero. Example: for the square
			        // (0,0),(10,0),(10,10),(0,10) and point (5,5), only the right edge crosses at
			        // X 10 > 5, giving one toggle, so the point is inside.
			        if (((A.y > dY) != (B.y > dY)) &&
				        (dX < (B.x - A.x) * (dY - A.y) / (B.y - A.y) + A.x))
				        bInside = !bInside;
			        iPrevNode = iNode;
		        }
		        if (bInside)
		        {
			        iRegion = k;
			        return true;
		        }
	        }
	        return false;
        }

        /// <summary>
        /// Region hit test for RTData.ptStart in world coordinates, storing the region found in
        /// RTData.iCurrentRegion.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool bCheckIfInRegion()
        {
	        double dX = 0, dY = 0;

	        // the radial composite zone round the well is region 1, not an areal region
	        if (bCheckIfInRadial())
		        return false;

	        Trans2World(RTData.ptStart.X, RTData.ptStart.Y, ref dX, ref dY);
	        return bCheckIfInReservoir(dX, dY, puConstants.CHECKIF_UPPERPLANE, ref RTData.iCurrentRegion);
        }

        /// <summary>
        /// True when RTData.ptStart, converted to world coordinates, falls within the radial zone
        /// width of the well for the current sublayer. A radial zone exists only when
        /// iNumRadialRegions is 2.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool bCheckIfInRadial()
        {
	        double dX = 0, dY = 0, dWidth;
	        VECTOR2D Well, Test;

	        if (PMData.ResGeometry.iNumRadialRegions != 2)
		        return false;

	        Trans2World(RTData.ptStart.X, RTData.ptStart.Y, ref dX, ref dY);
	        // The width is divided by the cosine of the deviation, so a deviated well gets a wider
	        // zone in plan: width 10 at 60 degrees becomes 20.
	        dWidth = PMData.ResGeometry.dRegionWidths[RTData.iCurrentSubLayer] / Math.Cos(PMData.WellConfig.dDeviation * Math.PI / 180);

	        Well = new VECTOR2D();
	        Test = new VECTOR2D();
	        Test.x = dX - PMData.WellConfig.dXPosition;
	        Test.y = dY - PMData.WellConfig.dYPosition;
	        if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_vertical && PMData.WellConfig.dDeviation != 0)
	        {
		        // deviated well: distance from the well path
		        Well.x = PMData.WellConfig.dXPositionExit - PMData.WellConfig.dXPosition;
		        Well.y = PMData.WellConfig.dYPositionExit - PMData.WellConfig.dYPosition;
		        // dT is the click's projection onto the well path as a fraction of the path
		        // length. Past the exit (above 1) the distance is taken from the exit point;
		        // between 0 and 1 it comes from the path itself via vGetLengthOfNormal; at or
		        // before 0 the final test measures from the well's entry position.
		        double dT = vDotProduct(Test, Well) / vDotProduct(Well, Well);
		        if (dT > 1)
		        {
			        Test.x = dX - PMData.WellConfig.dXPositionExit;
			        Test.y = dY - PMData.WellConfig.dYPositionExit;
		        }
		        else if (dT > 0)
			        return vGetLengthOfNormal(Test, Well) <= dWidth;
	        }
	        return vVectorMagnitude(Test) <= dWidth;
        }

        /// <summary>
        /// Scans nodes in index order and takes the first whose screen position is within 6 pixels
        /// of RTData.ptStart on both axes, so where nodes overlap the lowest index wins. The index
        /// goes to RTData.iCurrentNode.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool bCheckIfNode()
        {
	        Int32 i, iX = 0, iY = 0;

	        for (i = 0; i < PMData.ResGeometry.iNumNodes; i++)
	        {
		        Trans2Screen(PMData.ResGeometry.Area[i].x, PMData.ResGeometry.Area[i].y, ref iX, ref iY);
		        if ((Math.Abs(iX - RTData.ptStart.X) < 6) && (Math.Abs(iY - RTData.ptStart.Y) < 6))
		        {
			        RTData.iCurrentNode = i;
			        return true;
		        }
	        }
	        return false;
        }

        /// <summary>
        /// Converts a world segment to screen pixels and tests whether lTest is near it. The click
        /// is rejected if it lies outside the segment's bounding box widened by 6 pixels; otherwise
        /// it must be closer than 7 pixels.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool bCheckIfNearLine(Point lTest, double dX1, double dY1, double dX2, double dY2)
        {
	        // same pixel tolerance as bCheckIfWell
	        Point lStart = new Point(), lEnd = new Point();
	        VECTOR2D Line, Normal;
	        Int32 iX = 0, iY = 0;

	        Trans2Screen(dX1, dY1, ref iX, ref iY);
	        lStart.X = iX;
	        lStart.Y = iY;
	        Trans2Screen(dX2, dY2, ref iX, ref iY);
	        lEnd.X = iX;
	        lEnd.Y = iY;

	        if (lTest.X < Math.Min(lStart.X, lEnd.X) - 6 || lTest.X > Math.Max(lStart.X, lEnd.X) + 6)
		        return false;
	        if (lTest.Y < Math.Min(lStart.Y, lEnd.Y) - 6 || lTest.Y > Math.Max(lStart.Y, lEnd.Y) + 6)
		        return false;

	        Line = new VECTOR2D();
	        Normal = new VECTOR2D();
	        Line.x = lEnd.X - lStart.X;
	        Line.y = lEnd.Y - lStart.Y;
	        Normal.x = lTest.X - lStart.X;
	        Normal.y = lTest.Y - lStart.Y;
	        // A segment whose ends map to the same pixel has no direction, so the click is
	        // measured straight from that point.
	        if (Line.x == 0 && Line.y == 0)
		        return vVectorMagnitude(Normal) < 7.0;
	        return vGetLengthOfNormal(Normal, Line) < 7.0;
        }

        /// <summary>
        /// Returns the first outline edge near pt, testing edges from 0 up to no_external_bnds.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool bTestForLineHit(Point pt, ref Int32 iEdge)
        {
	        Int32 i, iLast;

	        // the closing edge only exists once the outline is drawn
	        iLast = RTData.no_external_bnds;
	        // Example: with no_external_bnds = 3, a drawn outline tests edges 0 to 3, with edge 3
	        // joining node 3 to node 0, while an outline still being drawn tests only edges 0 to
	        // 2.
	        if (!PMData.ResGeometry.bDrawn)
		        iLast--;
	        for (i = 0; i <= iLast; i++)
	        {
		        NODE A = PMData.ResGeometry.Area[i];
		        NODE B = PMData.ResGeometry.Area[GetEdgeSecondNode(i)];
		        if (bCheckIfNearLine(pt, A.x, A.y, B.x, B.y))
		        {
			        iEdge = i;
			        return true;
		        }
	        }
	        return false;
        }

        /// <summary>
        /// Areal lines are polylines running from node pt1 through their control points to node
        /// pt2. Each piece is tested in order, and the first line with a piece near pt is returned
        /// in iLine.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool bCheckIfRegionLine(Point pt, ref Int32 iLine)
        {
	        Int32 i, j;
	        double dX1, dY1, dX2, dY2;

	        for (i = 0; i < PMData.ResGeometry.ArealConfig.iNoLines; i++)
	        {
		        AREAL_LINE Line = PMData.ResGeometry.ArealConfig.Lines[i];
		        dX1 = PMData.ResGeometry.Area[Line.pt1].x;
		        dY1 = PMData.ResGeometry.Area[Line.pt1].y;
		        // A line has iNumControlPoints + 1 pieces; control points hold world coordinates
		        // directly, while the ends are looked up in Area. Example: 2 control points give
		        // the pieces pt1 to CP0, CP0 to CP1 and CP1 to pt2.
		        for (j = 0; j <= Line.iNumControlPoints; j++)
		        {
			        if (j < Line.iNumControlPoints)
			        {
				        dX2 = Line.ControlPoints[j].x;
				        dY2 = Line.ControlPoints[j].y;
			        }
			        else
			        {
				        dX2 = PMData.ResGeometry.Area[Line.pt2].x;
				        dY2 = PMData.ResGeometry.Area[Line.pt2].y;
			        }
			        if (bCheckIfNearLine(pt, dX1, dY1, dX2, dY2))
			        {
				        iLine = i;
				        return true;
			        }
			        // The end of this piece becomes the start of the next.
			        dX1 = dX2;
			        dY1 = dY2;
		        }
	        }
	        return false;
        }

        /// <summary>
        /// Draws a small 4 by 4 pixel circle centred on point in the window's device context: green
        /// when on, the WindowFrame colour when off.
        /// </summary>
        public void DrawMarker(IntPtr hWnd, Point point, [MarshalAs(UnmanagedType.U1)] bool bOn)
        {
	        SolidBrush NewBrush=null;
            Pen NewPen = null;
            Graphics dc = null;
	        Color tempCol;

	        NewBrush = null;

	        NewPen = DrawingTools.objGeneralPen;
	        dc = GetDeviceContext(hWnd);
	        if (bOn)
		    {
		        NewBrush = DrawingTools.objGreenBrush;
		    }

	        else
	        {
		        // Setting the colour changes the DrawingTools.objRegionBrush object itself, so
		        // later users of that brush also see WindowFrame.
		        NewBrush = DrawingTools.objRegionBrush;
                tempCol = System.Drawing.Color.FromKnownColor(KnownColor.WindowFrame);
		        NewBrush.Color = tempCol;
	        }

	        // The brush only supplies a colour. The outline is drawn with
	        // DrawingTools.objGeneralPen, whose own colour is changed to match.
	        tempCol=NewBrush.Color;
            NewPen.Color = tempCol;
            dc.DrawEllipse(NewPen, point.X - 2, point.Y - 2, 4, 4);
        }

        /// <summary>
        /// Resets map state to no map file, UTM coordinates and a default map extent of -10000 to
        /// 10000 in X and -5000 to 5000 in Y; ClearReservoir calls this before rebuilding the
        /// reservoir.
        /// </summary>
        public void InitUTMSystem()
        {
	        RTData.szMapFileName = "No-map-file";
	        RTData.bUsingMap = false;
            RTData.bShowMap = false ;
	        RTData.bUsingUTM = true;
            RTData.bMapCoordsInit = false;
	        RTData.bMapPorted = false;
	        RTData.dMapMinX = -10000;
	        RTData.dMapMaxX = 10000;
            RTData.dMapMinY = -5000;
            RTData.dMapMaxY = 5000;
        }

        public void DoGraphScalesAuto()
        {
	        ZoomExtents();
            // The map redo flag is set before painting so the repaint rebuilds the map for the new
            // extents.
            RTData.bMapRedo = true;
	        DoPaint();
        }

        /// <summary>
        /// Resets the whole model and view to an empty reservoir. Unless bAuto is set the user must
        /// confirm, and Cancel leaves everything unchanged.
        /// </summary>
        public void ClearReservoir([MarshalAs(UnmanagedType.U1)] bool bAuto)
        {
	        bool bUsePanSettings=false;

	        if (!bAuto)
	        {
		        if (MessageBox.Show(RTData.resManager.GetString("ST_CLEAR_RESERVOIR"), RTData.resManager.GetString("ST_WARNING"), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
				        goto qreturn;
	        }
	        RTData.bPanMeshDataInit = false;

	        // A drawn reservoir shown in elevation is switched back to the plan view before its
	        // data is wiped.
	        if (PMData.ResGeometry.bDrawn)
	        {
		        if (RTData.bElevation)
			        SetView(puConstants.PLANAR);
	        }

	        // Map, reservoir, material and well data are reset in turn, with the material and well
	        // resets not taking the pan settings. The view angle, zoom and pan then return to
	        // their defaults.
	        InitUTMSystem();
	        InitialiseReservoir();
	        InitialiseMaterial(bUsePanSettings);
	        InitialiseWell(bUsePanSettings);

	        RTData.bViewingTemplate = false;

	        RTData.dViewHeight = 0;
	        RTData.dViewZoom = 0;
	        RTData.dWellZoom = 1.0;
	        RTData.dViewAngle.x = 45.0;
	        RTData.dViewAngle.z = 0.0;
	        RTData.dViewAngle.y = 0.0;
	        RTData.dPanUpDown =0.0;
	        RTData.dPanRightLeft=0.0;
	        RTData.iCsGLViewType = 0;
	        RTData.bCsGLHiddenLineRemoval=false;
        qreturn: ;
        }

        /// <summary>
        /// Empties the reservoir geometry: no nodes or lines, one sublayer, one radial region, zero
        /// region widths, every Area slot a fresh NODE with id -1, and one empty areal region.
        /// </summary>
        public void InitialiseReservoir()
        {
	        Int32 i, k;

	        // fresh lines, regions and control point tables
	        bAllocateReservoirDataArrays();

	        PMData.ResGeometry.iNumNodes = 0;
	        PMData.ResGeometry.iNumInternalNodes = 0;
	        PMData.ResGeometry.bDrawn = false;
	        PMData.ResGeometry.iStandardShape = 0;
	        PMData.ResGeometry.iNumSubLayers = 1;
	        PMData.ResGeometry.iNumRadialRegions = 1;
	        PMData.ResGeometry.iDirection = 0;
	        for (k = 0; k < puConstants.MAX_NUMBER_OF_LAYER; k++)
		        PMData.ResGeometry.dRegionWidths[k] = 0;
	        for (i = 0; i < puConstants.NUM_MAXIMUM_NODES; i++)
	        {
		        PMData.ResGeometry.Area[i] = new NODE();
		        PMData.ResGeometry.Area[i].id = -1;
	        }
	        PMData.ResGeometry.ArealConfig.iNoLines = 0;

	        PMData.ReservoirAreal.iNumRegions = 1;
	        // Areal region ids start after the radial regions, so with one radial region the
	        // single areal region gets id 1; UpdateArealRegionsID reads this numbering.
	        PMData.ReservoirAreal.Regions[0].id = PMData.ResGeometry.iNumRadialRegions;
	        PMData.ReservoirAreal.Regions[0].iNumNodes = 0;

	        // flat planes, so the plane evaluations (d - a*x - b*y)/c stay defined
	        for (i = 0; i < PMData.IFPlanes.Length; i++)
	        {
		        PMData.IFPlanes[i].a = 0;
		        PMData.IFPlanes[i].b = 0;
		        PMData.IFPlanes[i].c = 1;
		        PMData.IFPlanes[i].d = 0;
	        }

	        // Runtime cursors and drawing state are reset too, and selection and highlight are
	        // cleared, so no stored index points into the cleared arrays.
	        RTData.iCurrentRegion = 0;
	        RTData.iCurrentSubLayer = 0;
	        RTData.iCurrentLine = 0;
	        RTData.iCurrentNode = 0;
	        RTData.no_external_bnds = 0;
	        RTData.bDrawing = false;
	        RTData.bUsingTemplate = false;

	        bDrawingLine = false;
	        bLineDrawn = false;
	        UnSelectAll();
	        NoHighLight();
	        bCanBackSpace = false;
        }

        /// <summary>
        /// Computes the pixel position of the world origin in the map bitmap, scaled from the map
        /// extent. Example: X from -10000 to 10000 on 800 pixels gives 10000 / 20000 × 800 = 400.
        /// </summary>
        public void UpdateMapAxisShift()
        {

            if (RTData.dMapMinX <= 0)
                RTData.iXAxisShift = (Int32)(Math.Abs(RTData.dMapMinX) / (RTData.dMapMaxX - RTData.dMapMinX) * (double)RTData.lMapWidth);
            else
                RTData.iXAxisShift = (Int32)(-(RTData.dMapMinX / (RTData.dMapMaxX - RTData.dMapMinX) * (double)RTData.lMapWidth));

            // Y is counted from the bitmap's bottom because screen Y grows downward. Example: Y
            // from -5000 to 5000 on 600 pixels gives 600 - 300 = 300, while Y from 1000 to 3000
            // gives 600 + 300 = 900, below the bitmap.
            if (RTData.dMapMinY <= 0)
                RTData.iYAxisShift = RTData.lMapHeight - (int)(Math.Abs(RTData.dMapMinY) / (RTData.dMapMaxY - RTData.dMapMinY) * (double)RTData.lMapHeight);
            else
                RTData.iYAxisShift = RTData.lMapHeight + (int)(Math.Abs(RTData.dMapMinY) / (RTData.dMapMaxY - RTData.dMapMinY) * (double)RTData.lMapHeight);

        }

        public void UpdateAxisShift()
        {
	        // pixel position of the world axes x = 0 and y = 0
	        WPtoDPX(0.0, ref RTData.iXAxisShift);
	        WPtoDPY(0.0, ref RTData.iYAxisShift);
        }

        /// <summary>
        /// Copies the rBMP_Portion part of the map bitmap into the rScreenBMP_Position area. Both
        /// are converted from left, top, right, bottom to position and size, and the image is
        /// scaled where the sizes differ.
        /// </summary>
        public void DrawMapBitmap(IntPtr hdc, IntPtr hBitmap)
        {
            RTData.bUsingDirectDraw = true;
            Rectangle rSRCRECT = new Rectangle(rBMP_Portion.left, rBMP_Portion.top, rBMP_Portion.right - rBMP_Portion.left, rBMP_Portion.bottom - rBMP_Portion.top);
            Rectangle rDESTRECT = new Rectangle(rScreenBMP_Position.left, rScreenBMP_Position.top, rScreenBMP_Position.right - rScreenBMP_Position.left, rScreenBMP_Position.bottom - rScreenBMP_Position.top);
            Graphics dc = GetDeviceContext(System.IntPtr.Zero);
            dc.DrawImage(RTData.objMapBitmap, rDESTRECT, rSRCRECT, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Removes control point pseudo nodes (indices at or above iNumNodes) from every areal
        /// region's node list, keeping the order of the real nodes and lowering the region's node
        /// count. Nothing changes for a template that uses internal regions.
        /// </summary>
        public void DeleteCPPoints()
        {
	        Int32 i, j;
            RESERVOIR_REGION CurrentReservoirRegion = null;
			CurrentReservoirRegion = new RESERVOIR_REGION();
			CurrentReservoirRegion.iColourIndex = new Int32[puConstants.MAX_NUMBER_OF_LAYER];
			CurrentReservoirRegion.Nodes = new Int32[1010];
	        if (RTData.bUsingTemplate && RTData.bUsingInternalRegions)
		        goto done;

	        for (i = 0; i < PMData.ReservoirAreal.iNumRegions; i++)
	        {
		        for (j = 0; j < PMData.ReservoirAreal.Regions[i].iNumNodes; j++)
		        {
			        CurrentReservoirRegion.Nodes[j] = PMData.ReservoirAreal.Regions[i].Nodes[j];
		        }
		        Int32 z = 0;
		        // Compaction reads from the scratch copy and writes back into the region. Example:
		        // nodes [0, 1, 12, 2] with 10 real nodes become [0, 1, 2] with a count of 3.
		        for (j = 0; j < PMData.ReservoirAreal.Regions[i].iNumNodes; j++)
		        {
			        if (CurrentReservoirRegion.Nodes[j] < PMData.ResGeometry.iNumNodes)
			        {
				        PMData.ReservoirAreal.Regions[i].Nodes[z] = CurrentReservoirRegion.Nodes[j];
				        z++;
			        }
		        }
		        PMData.ReservoirAreal.Regions[i].iNumNodes = z;
	        }
        done: ;
        }

        /// <summary>
        /// Leaves batch mode and resets the batch counter.
        /// </summary>
        public void InitialisePanMeshRunMode()
        {
            RTData.bBatchMode = false;
            RTData.iBatchNum = 0;
        }

        /// <summary>
        /// Reads the run-time folder from the LocalMachine registry key
        /// szKeyLocation\szIniFile\szConf, value szName, with all four names taken from
        /// CFrmMain.PMRegData. A missing key yields an empty string. If the key exists but the
        /// value does not, GetValue returns the null default, so the result is null.
        /// </summary>
        public string GetRunTimeFolder()
        {
	        string szRunTimeFolder="";
	        RegistryKey hRunKey;
	        string szName, szKeyLocation, szIniFile, szConf;
	        string szValue=null;
	        szKeyLocation=null;
	        szName=null;
	        szIniFile=null;
	        szConf=null;
	        szConf=CFrmMain.PMRegData.szConf;
	        szName=CFrmMain.PMRegData.szName;
	        szIniFile=CFrmMain.PMRegData.szIniFile;
	        szKeyLocation=CFrmMain.PMRegData.szKeyLocation;
	        hRunKey=Registry.LocalMachine.OpenSubKey(szKeyLocation + "\\" + szIniFile + "\\" + szConf);
	        if (hRunKey!=null)
	        {
		        szValue=(string)hRunKey.GetValue(szName,null);
		        hRunKey.Close();
		        szRunTimeFolder =szValue;
	        }
	        else
	        {
		        szValue="";
		        szRunTimeFolder =szValue;
	        }
	        return (szRunTimeFolder);
        }

        /// <summary>
        /// Returns false when either end node of the line is a boundary node. Otherwise it counts
        /// the set Flags at indices 0 to iNumControlPoints, which is iNumControlPoints + 1 entries,
        /// and returns true only when exactly iNumControlPoints of them are set. Example: 3 control
        /// points with flags T, T, F, T give 3 and true; all four set give 4 and false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool bReservoirCutOff(Int32 iNumControlPoints, Int32 iCurrentLine)
        {
			Int32 iPoint;
			bool bResult;

			Int32 sum=0;
			Int32 iNode_1, iNode_2;

			iNode_1=PMData.ResGeometry.ArealConfig.Lines[iCurrentLine].pt1;
			iNode_2=PMData.ResGeometry.ArealConfig.Lines[iCurrentLine].pt2;

			if (PMData.ResGeometry.Area[iNode_1].iType == (Int32)enArealLines.art_type_boundary || PMData.ResGeometry.Area[iNode_2].iType == (Int32)enArealLines.art_type_boundary)
				bResult = false;
			else
			{
				for (iPoint = 0; iPoint <= iNumControlPoints; iPoint++)
				{
					if (PMData.ResGeometry.ArealConfig.Lines[iCurrentLine].Flags[iPoint])
						sum = sum + 1;
				}
				if (sum == iNumControlPoints)
					bResult = true;
				else
					bResult = false;
			}

	        return (bResult);
        }

        /// <summary>
        /// Works out the damaged zone around the well for one sublayer from the mechanical skin s,
        /// the damaged permeability and an effective formation permeability p. It solves s = (p /
        /// damaged - 1) · ln(rd / rw) for the damage radius rd.
        /// </summary>
        public void CalculateRD(Int32 iSubLayer)
        {
	        double rw;
	        double alpha, beta, Dip = 0, Strike = 0, sinalpha, cosbeta, cosdip, x, y, z, s, p, q, t, c, cosc, xd, yd, zd;
	        rw = PMData.WellConfig.dWellBoreRadius;

	        yd = PMData.MaterialProperties.Well[iSubLayer].dDamagePerm;
	        s = PMData.MaterialProperties.Well[iSubLayer].dMechSkin;
	        // The well's region is 0 when there is a radial zone. Otherwise it is the areal region
	        // containing the well, and it stays 0 if no region does.
	        RTData.iWellRegion = 0;
	        if (PMData.ResGeometry.iNumRadialRegions < 2)
		        bCheckIfInReservoir(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, puConstants.CHECKIF_UPPERPLANE, ref RTData.iWellRegion);

	        x = PMData.MaterialProperties.Regional[iSubLayer, RTData.iWellRegion].dXPerm;
	        y = PMData.MaterialProperties.Regional[iSubLayer, RTData.iWellRegion].dYPerm;
	        z = PMData.MaterialProperties.Regional[iSubLayer, RTData.iWellRegion].dZPerm;
	        // alpha is the well azimuth plus 90 degrees minus the permeability principal X
	        // direction, converted to radians.
	        alpha = (PMData.WellConfig.dAzimuth) + (90.0 - PMData.MaterialProperties.Regional[iSubLayer, RTData.iWellRegion].dXPrincipalDir);
	        alpha = alpha * Math.PI / 180.0;
	        beta = PMData.WellConfig.dDeviation * Math.PI / 180.0;
	        if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_horizontal)
	        {
		        // Horizontal well: p = sqrt(kz · q), with q = sqrt(kx²·cos²α + ky²·sin²α).
		        q = Math.Sqrt(x * x * Math.Cos(alpha) * Math.Cos(alpha) + y * y * Math.Sin(alpha) * Math.Sin(alpha));
		        p = Math.Sqrt(z * q);
	        }
	        else
	        {
		        // Other wells: the strike is turned 180 degrees and folded into -180..180 by
		        // IEEERemainder; for example, 270 + 180 = 450 becomes 90.
		        GetDipAndStrike(ref Dip, ref Strike, iSubLayer);
		        Strike = Strike + 180.0;
		        Strike = Math.IEEERemainder(Strike, 360);
		        Strike = Strike * Math.PI / 180.0;
		        Dip = Dip * Math.PI / 180.0;

		        // cosdip and cosbeta hold secants, and t combines the tangents of deviation and
		        // dip with the strike-to-azimuth angle. The law of cosines on these three values
		        // gives the angle c, which weights the horizontal and vertical permeabilities into
		        // zd.
		        cosdip = 1.0 / Math.Cos(Dip);
		        cosbeta = 1.0 / Math.Cos(beta);
		        t = Math.Tan(beta) * Math.Tan(beta) + Math.Tan(Dip) * Math.Tan(Dip) - 2 * Math.Tan(beta) * Math.Tan(Dip) * Math.Cos(Strike - alpha);
		        cosc = (cosdip * cosdip + cosbeta * cosbeta - t) / (2 * cosdip * cosbeta);
		        c = Math.Acos(cosc);

		        sinalpha = y * Math.Cos(alpha) * Math.Cos(alpha) + x * Math.Sin(alpha) * Math.Sin(alpha);
		        zd = sinalpha * Math.Cos(c) * Math.Cos(c) + z * Math.Sin(c) * Math.Sin(c);
		        xd = x * y / sinalpha;
		        p = Math.Sqrt(zd * xd);
	        }

	        // Negative skin is handled by setting the damaged permeability above p, to (p + 1) ·
	        // 100, and storing it.
	        if (s < 0)
	        {
		        yd = (p + 1) * 100;
		        PMData.MaterialProperties.Well[iSubLayer].dDamagePerm = yd;
	        }

	        // Equal permeabilities would divide by zero in p / yd - 1, so nothing further is
	        // computed.
	        if (p == yd)
		        return;

	        // Example: with rw 0.1, s 2, p 100 and damaged permeability 50, p / yd - 1 = 1, so rd
	        // = 0.1 · e² ≈ 0.739. A radius within 0.01 of rw is pushed out by 0.1 so the zone has
	        // some thickness.
	        PMData.MaterialProperties.Well[iSubLayer].dDamageRadius = rw * Math.Exp(s / ((p / yd) - 1));
	        if (Math.Abs(PMData.MaterialProperties.Well[iSubLayer].dDamageRadius-rw)<0.01)
		        PMData.MaterialProperties.Well[iSubLayer].dDamageRadius=PMData.MaterialProperties.Well[iSubLayer].dDamageRadius + 0.1;
	        // For a horizontal well, the directional damaged permeabilities keep the formation's
	        // anisotropy, each scaled by damaged / p.
	        if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_horizontal)
	        {
		        t = PMData.MaterialProperties.Well[iSubLayer].dDamagePerm / p;
		        PMData.MaterialProperties.Well[iSubLayer].dDamagePermX = x * t;
		        PMData.MaterialProperties.Well[iSubLayer].dDamagePermY = y * t;
		        PMData.MaterialProperties.Well[iSubLayer].dDamagePermZ = z * t;
	        }
        }

        /// <summary>
        /// Keeps areal region ids and material slots in step with the number of radial regions:
        /// areal ids start at 2 when there is a radial zone and at 1 otherwise. The lowest current
        /// id, searched below a starting cap of 1000, shows which numbering is in use, and any
        /// other combination leaves the ids alone. Colours are reassigned in every case.
        /// </summary>
        public void UpdateArealRegionsID(Int32 iNumRadialComposite)
        {
		        Int32 i, iSubLayer;
		        Int32 oldID = 1000;

		        for (i = 0; i < PMData.ReservoirAreal.iNumRegions; i++)
		        {
			        if (PMData.ReservoirAreal.Regions[i].id < oldID)
				        oldID = PMData.ReservoirAreal.Regions[i].id;
		        }

		        // Example: ids 1, 2, 3 become 2, 3, 4 when a radial zone is added, and for each
		        // sublayer CopyRegionMaterials runs for the pairs (2,3), (1,2), (0,1), highest
		        // first.
		        if (iNumRadialComposite == 2 && oldID == 1)
		        {
			        for (i = 0; i < PMData.ReservoirAreal.iNumRegions; i++)
			        {
				        PMData.ReservoirAreal.Regions[i].id = PMData.ReservoirAreal.Regions[i].id + 1;
			        }
			        for (iSubLayer = 0; iSubLayer < PMData.ResGeometry.iNumSubLayers; iSubLayer++)
			        {
				        for (i = PMData.ReservoirAreal.iNumRegions - 1; i >= 0; i--)
				        {
					        CopyRegionMaterials(iSubLayer, i, i + 1);
				        }
			        }
		        }
		        else if (iNumRadialComposite == 1 && oldID == 2)
		        {
			        // Removing the radial zone shifts the ids down by one and runs the pairs (i +
			        // 1, i) from the lowest i up.
			        for (i = 0; i < PMData.ReservoirAreal.iNumRegions; i++)
			        {
				        PMData.ReservoirAreal.Regions[i].id = PMData.ReservoirAreal.Regions[i].id - 1;
			        }
			        for (iSubLayer = 0; iSubLayer < PMData.ResGeometry.iNumSubLayers; iSubLayer++)
			        {
				        for (i = 0; i < PMData.ReservoirAreal.iNumRegions; i++)
				        {
					        CopyRegionMaterials(iSubLayer, i + 1, i);
				        }
			        }
		        }
		        if (RTData.bShowColoursByMaterial)
			        AssignColoursToRegionsByMaterial();
		        else
			        AssignColoursToRegionsByIndex();
	
        }

        /// <summary>
        /// Validates the well and returns 0 when it passes, otherwise the code of the first failed
        /// check. The codes are: 5 well outside every areal region, 8 horizontal well not strictly
        /// between the top and bottom planes, 2 bore radius not positive, 4 bad perforations, 9
        /// azimuth outside 0..360, 10 deviation outside 0..87, 6 or 1 failed vertical slant or
        /// wellbore check, and 7 failed horizontal slant check. The region test also stores the
        /// well's region in RTData.iWellRegion.
        /// </summary>
        public Int32 CheckWellConfig()
        {
            Int32 result;
	        double x=0, y=0, Ht, Hb, inv_z=1.0;
	        inv_z=-1.0;
	        if (!bCheckIfInReservoir(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, puConstants.CHECKIF_UPPERPLANE, ref RTData.iWellRegion))
	        {
                result = 5;
                goto quit;
	        }
	        if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_horizontal)
	        {
		        // Here y holds the well's X and x its Y. Each plane's height at that point is (d -
		        // a·X - b·Y) / c, and the negated Z must lie strictly between the top and bottom
		        // heights.
		        y = PMData.WellConfig.dXPosition;
		        x = PMData.WellConfig.dYPosition;
		        Ht = (PMData.IFPlanes[0].d - (PMData.IFPlanes[0].a * y + PMData.IFPlanes[0].b * x)) / PMData.IFPlanes[0].c;
		        Hb = (PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].d - (PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].a * y + PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].b * x)) / PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].c;
		        if (inv_z * PMData.WellConfig.dZPosition <= Ht || inv_z * PMData.WellConfig.dZPosition >= Hb)
		        {
			        result = 8;
			        goto quit;
		        }
	        }
	        if (PMData.WellConfig.dWellBoreRadius <= 0)
	        {
		        result = 2;
	        }
	        else if (PMData.WellConfig.perforations[0].dStart < -0.001)
	        {
		        result = 4;
	        }
	        else if (PMData.WellConfig.perforations[0].dEnd <= PMData.WellConfig.perforations[0].dStart)
	        {
		        result = 4;
	        }
	        else
	        {
		        // Perforations must start at or after -0.001 and form ordered intervals of
		        // positive length, where touching intervals are allowed. Example: [0,5] then [5,8]
		        // passes, while [0,5] then [4,8] gives code 4.
		        for (int i = 1; i < PMData.WellConfig.iNumPerforations; i++)
		        {
			        if (PMData.WellConfig.perforations[i].dStart < PMData.WellConfig.perforations[i - 1].dEnd)
			        {
				        result = 4;
				        goto quit;
			        }
			        if (PMData.WellConfig.perforations[i].dEnd <= PMData.WellConfig.perforations[i].dStart)
			        {
				        result = 4;
				        goto quit;
			        }
		        }
		        if (PMData.WellConfig.dAzimuth < 0 || PMData.WellConfig.dAzimuth > 360)
		        {
			        result = 9;
		        }
		        else if (PMData.WellConfig.dDeviation < 0 || PMData.WellConfig.dDeviation > 87)
		        {
			        result = 10;
		        }
		        else
		        {
			        if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_vertical)
			        {
				        // bCheckVertWellSlant writes through y and x. Whatever it writes is then
				        // checked against the last sublayer, while the well's own position is
				        // checked against sublayer 0.
				        if (!bCheckVertWellSlant(ref y, ref x))
				        {
					        result = 6;
					        goto quit;
				        }
				        if (!bCheckWellBore(y, x, PMData.ResGeometry.iNumSubLayers - 1))
				        {
					        result = 1;
					        goto quit;
				        }
				        if (!bCheckWellBore(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, 0))
				        {
					        result = 1;
					        goto quit;
				        }
				        if (!bCheckVerticalPerforations(y, x))
				        {
					        result = 4;
					        goto quit;
				        }
			        }
			        if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_horizontal)
			        {
				        if (!bCheckHorzWellSlant())
				        {
					        result = 7;
					        goto quit;
				        }
				        if (!bCheckHorizontalPerforations())
				        {
					        result = 4;
					        goto quit;
				        }
			        }
			        result = 0;
		        }
	        }
	        quit:

	        return (result);
        }

        /// <summary>
        /// Zooms to the rubber band rectangle from RTData.ptStart to RTData.ptEnd. The first zoom
        /// keeps the original extents in the dOriginal fields.
        /// </summary>
        public void ZoomGraph(IntPtr hWnd)
        {			        
	        double tmp, dt_xmin = 0, dt_ymin = 0, dt_xmax = 0, dt_ymax = 0;

	        if (RTData.iZoomLevel == 0)
	        {
		        RTData.dOriginalXMin = RTData.dXMin;
		        RTData.dOriginalYMin = RTData.dYMin;
		        RTData.dOriginalXMax = RTData.dXMax;
		        RTData.dOriginalYMax = RTData.dYMax;
	        }
	        RTData.iZoomLevel = RTData.iZoomLevel + 1;
            Trans2World(RTData.ptStart.X, RTData.ptStart.Y, ref dt_xmin, ref dt_ymin);
	    
            // Without the new mapping, each corner is converted from SE to NE coordinates before
            // use.
            if (!UseNewMapping)
                ConvertFromSEtoNE(dt_xmin, dt_ymin, ref dt_xmin, ref dt_ymin);

            Trans2World(RTData.ptEnd.X, RTData.ptEnd.Y, ref dt_xmax, ref dt_ymax);

            if (!UseNewMapping)
                ConvertFromSEtoNE(dt_xmax, dt_ymax, ref dt_xmax, ref dt_ymax);

            // Corners are sorted so that each minimum is below its maximum, whichever way the band
            // was dragged.
            if (dt_xmin > dt_xmax)
            {
                tmp = dt_xmax;
                dt_xmax = dt_xmin;
                dt_xmin = tmp;
            }
            if (dt_ymin > dt_ymax)
            {
                tmp = dt_ymax;
                dt_ymax = dt_ymin;
                dt_ymin = tmp;
            }

            
            // A rectangle 1 world unit or less across on either axis is ignored, leaving the
            // extents as they were. Top takes the larger Y and bottom the smaller.
            if (dt_xmax - dt_xmin > 1.0 && dt_ymax - dt_ymin > 1.0)
            {
                rCurrentZoomRectangle.right = dt_xmax;
                rCurrentZoomRectangle.left = dt_xmin;
                rCurrentZoomRectangle.top = dt_ymax;
                rCurrentZoomRectangle.bottom = dt_ymin;

                RTData.dXMax = dt_xmax;
                RTData.dXMin = dt_xmin;
                RTData.dYMax = dt_ymax;
                RTData.dYMin = dt_ymin;
                RTData.dXDistance = RTData.dXMax - RTData.dXMin;
                RTData.dYDistance = RTData.dYMax - RTData.dYMin;
            }

            // Map redraw is flagged and zoom mode is ended in either case.
            RTData.bMapRedo = true;
	        RTData.bZooming = false;
        }
    }
}
