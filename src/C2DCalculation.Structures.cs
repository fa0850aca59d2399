/*
 * Builds, releases and reads the nested reservoir model held in PMData, and draws onto GDI+
 * surfaces using the display state in RTData. CreateReservoir allocates every model array at a
 * fixed size and DeleteReservoir takes them apart again, so the model methods here index into
 * arrays that CreateReservoir must have built first. The geometry methods derive values from that
 * model: dip and strike from an interface plane, control point positions along areal lines, and
 * display extents from node coordinates. GetNiceMinNumber, GetNiceBlockSize and RND2 turn raw
 * values into round numbers, and MeasureDisplayStringWidth measures text for layout.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;


namespace PMNumDataPrep
{
    // Represents the reservoir model being imported geometry in 2D, for the 
    // purpose of calculating the reservoir gridding and mesh geometry
    public partial class C2DCalculation : System.IDisposable
    {
        #region Private functions 
        /// <summary>
        /// This method draws the well into the window given by hWnd, using the device context of that window.
        /// </summary>
        /// <param name="hWnd"></param>
        private void DrawWell(System.IntPtr hWnd)
        {
            // Holds the Graphics for the window's screen area; the method does no drawing of its
            // own beyond obtaining it.
            System.Drawing.Graphics hDC = null;	// Used for the screen area

            // Draw into the screen window
            hDC = GetDeviceContext(hWnd);
            // Both the window handle and the Graphics from GetDeviceContext are handed on to
            // DrawWellDC.
            DrawWellDC(hWnd, hDC);
        }

        /// <summary>
        /// Draws the movement arrow from RTData.ptMovementArrowStart to ptMovementArrowEnd with the
        /// grey thin pen. It draws three parts: the shaft, a two-line head placed at the shaft's
        /// midpoint and pointing towards the end point, and a short cross bar at the start point
        /// that runs at right angles to the shaft.
        /// </summary>
        private void DrawMovementArrow(System.Drawing.Graphics objhDC)
        {
            // xDiff and yDiff hold the shaft's direction vector, and ratio scales that vector down
            // to the head size.
            double xDiff, yDiff, ratio;
            int moveRight, moveDown;
            Pen myPen = null;

            // The ratio determines here how big the head of the arrow should be (as distance from the array to 
            // the head of the arrow)
            int arrowheadSize = 10;

            // Set up the variable to use for the head of the arrow
            xDiff = RTData.ptMovementArrowEnd.X - RTData.ptMovementArrowStart.X;
            // The differences are taken as end minus start, so the vector points from the start
            // towards the end.
            yDiff = RTData.ptMovementArrowEnd.Y - RTData.ptMovementArrowStart.Y;
            // As long as we're not dealing with a zero-length arrow, continue...
            if (((xDiff == 0) && (yDiff == 0)))
            {
                // A zero-length arrow draws nothing and returns here, before the division that
                // computes ratio could divide by zero.
                return;
            }
            // Both points have integer coordinates and at least one difference is nonzero, so the
            // truncated length is at least 1.
            int arrowLength = (int)System.Math.Sqrt(xDiff * xDiff + yDiff * yDiff);
            // Multiplying the direction vector by ratio gives a vector about arrowheadSize (10)
            // pixels long, whatever the arrow's length. For example, a 100-pixel arrow gives a
            // ratio of 0.1.
            ratio = ((double)arrowheadSize) / ((double)arrowLength);
            // Using GDI to do the drawing (which would be the better option, long term, for that matter)
            myPen = DrawingTools.objGreyThinPen;
            // Draws the shaft between the two points.
            objhDC.DrawLine(myPen, RTData.ptMovementArrowStart.X, RTData.ptMovementArrowStart.Y, RTData.ptMovementArrowEnd.X, RTData.ptMovementArrowEnd.Y);

            // The head sits at the integer midpoint of the shaft rather than at the end point.
            int avgX = (RTData.ptMovementArrowEnd.X + RTData.ptMovementArrowStart.X) / 2;
            int avgY = (RTData.ptMovementArrowEnd.Y + RTData.ptMovementArrowStart.Y) / 2;
            // Each head line ends at the midpoint minus the scaled direction, which steps about 10
            // pixels back along the shaft, plus half a scaled perpendicular, which steps about 5
            // pixels to one side. For start (0,0) and end (100,0), ratio is 0.1, the midpoint is
            // (50,0) and this line ends at (40,-5).
            moveRight = avgX - (int)((xDiff - yDiff / 2.0) * ratio);
            moveDown = avgY - (int)((yDiff + xDiff / 2.0) * ratio);
            objhDC.DrawLine(myPen, avgX, avgY, moveRight, moveDown);

            // This is the mirror-image head line, with the perpendicular term flipped. In the same
            // example it ends at (40,5).
            moveRight = avgX - (int)((xDiff + yDiff / 2.0) * ratio);
            moveDown = avgY - (int)((yDiff - xDiff / 2.0) * ratio);
            objhDC.DrawLine(myPen, avgX, avgY, moveRight, moveDown);

            // Draw the start of the arrow
            moveRight = RTData.ptMovementArrowStart.X - (int)(ratio * yDiff);
            // The cross bar uses the perpendicular (-yDiff, xDiff) scaled by ratio, about 10
            // pixels each side of the start point. For start (0,0) and end (100,0) the two halves
            // end at (0,10) and (0,-10).
            moveDown = RTData.ptMovementArrowStart.Y + (int)(ratio * xDiff);
            objhDC.DrawLine(myPen, RTData.ptMovementArrowStart.X, RTData.ptMovementArrowStart.Y, moveRight, moveDown);
            moveRight = RTData.ptMovementArrowStart.X + (int)(ratio * yDiff);
            moveDown = RTData.ptMovementArrowStart.Y - (int)(ratio * xDiff);
            objhDC.DrawLine(myPen, RTData.ptMovementArrowStart.X, RTData.ptMovementArrowStart.Y, moveRight, moveDown);
            // Nothing is returned; the arrow has been drawn on objhDC.
            return;
        }

        /// <summary>
        /// Computes the dip (in degrees) and the strike (in degrees) of the
        /// interface plane belonging to the given sub-layer.
        /// </summary>
        /// <param name="dCalcDip"></param>
        /// <param name="dCalcStrike"></param>
        /// <param name="iSubLayer"></param>
        private void GetDipAndStrike(ref double dCalcDip, ref double dCalcStrike, int iSubLayer)
        {
            // Stays 0 only when both horizontal normal components are zero, which makes the final
            // strike 180.
            double strikeAngle = 0;

            // Local variables
            double dotprod, dipAngle, normX, normY;
            // Takes the squared length of the normal (a, b, c) of the plane at index iSubLayer +
            // 1. Because of the +1, iSubLayer must be at most 30 for the 32 planes that
            // CreateReservoir allocates.
            double modnorm = (PMData.IFPlanes[iSubLayer + 1].a * PMData.IFPlanes[iSubLayer + 1].a) + (PMData.IFPlanes[iSubLayer + 1].b * PMData.IFPlanes[iSubLayer + 1].b) + (PMData.IFPlanes[iSubLayer + 1].c * PMData.IFPlanes[iSubLayer + 1].c);
            // A zero normal would make the normalisation below divide by zero, so that case gets a
            // dip of 0.
            if (modnorm != 0)
            {
                // This is the cosine of the angle between the plane normal and the vertical axis,
                // so the arc cosine is the dip.
                dotprod = PMData.IFPlanes[iSubLayer + 1].c / Math.Sqrt(modnorm);
                dipAngle = Math.Acos(dotprod);
            }
            else
            {
                // A degenerate plane with a zero normal is treated as horizontal.
                dotprod = 0.0;
                dipAngle = 0;
            }
            // Converts from radians to degrees.
            dipAngle = dipAngle * 180.0 / Math.PI;
            // Normals pointing up and down describe the same plane, so angles above 90 are folded
            // back into the range 0..90. For example, a = 1, b = 0, c = -1 gives acos(-0.707) =
            // 135, which becomes a dip of 45.
            if (dipAngle > 90.0)
            {
                dipAngle = 180.0 - dipAngle;
            }
            // The horizontal part of the normal is (a, -b). The sign of b is flipped before the
            // bearing is taken.
            normX = PMData.IFPlanes[iSubLayer + 1].a;
            normY = -PMData.IFPlanes[iSubLayer + 1].b;
            // Axis-aligned cases are handled first. A normal along +normY gives 0, along -normY
            // gives 180, along +normX gives 90 and along -normX gives 270.
            if (normX == 0)
            {
                if (normY > 0)
                {
                    strikeAngle = 0.0;
                }
                else if (normY < 0)
                {
                    strikeAngle = 180.0;
                }
            }
            if (normY == 0)
            {
                if (normX > 0)
                {
                    strikeAngle = 90.0;
                }
                else if (normX < 0)
                {
                    strikeAngle = 270.0;
                }
            }
            // The four quadrant cases together give the bearing of (normX, normY), measured
            // clockwise from the +normY axis towards +normX, in the range 0..360. For example, a =
            // 1, b = -1 gives normX = 1 and normY = 1, so the bearing is 90 - 45 = 45.
            if (normX > 0 && normY > 0)
            {
                strikeAngle = 90.0 - Math.Atan2(normY, normX) * 180.0 / Math.PI;
            }
            if (normX > 0 && normY < 0)
            {
                strikeAngle = 90.0 + Math.Atan2(Math.Abs(normY), normX) * 180.0 / Math.PI;
            }
            if (normX < 0 && normY < 0)
            {
                strikeAngle = 270.0 - Math.Atan2(Math.Abs(normY), Math.Abs(normX)) * 180.0 / Math.PI;
            }
            if (normX < 0 && normY > 0)
            {
                strikeAngle = 270.0 + Math.Atan2(normY, Math.Abs(normX)) * 180.0 / Math.PI;
            }
            // Turn the strike round by half a circle and keep it within a full turn
            strikeAngle = strikeAngle + 180.0;
            // After the half turn the value lies in 180..540, and the modulus brings it back into
            // 0..360. The example bearing of 45 becomes 225, and a normal along +a (bearing 90)
            // becomes 270.
            strikeAngle = strikeAngle % 360.0;

            // Both results are returned through the ref parameters, in degrees.
            dCalcStrike = strikeAngle;
            dCalcDip = dipAngle;
        }

        /// <summary>
        /// Writes one principal X direction into every active region on one sub-layer row of the
        /// Regional array. The active region count is iNumRadialRegions + iNumRegions - 1, the same
        /// count that AssignColoursToRegionsByIndex uses.
        /// </summary>
        private void CopyPrincipalAxis(int iSubLayer, double dPrincipalX)
        {
            int i = 0;
            // For example, 3 radial regions and 4 areal regions give 6 entries, indices 0 to 5.
            // The count must not exceed NUM_MAX_REGIONS_MASTER, the second dimension of Regional.
            for (i = 0; (i < (PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1)); i++)
            {
                // Regional is indexed [layer, region], so iSubLayer must be below
                // MAX_NUMBER_OF_LAYER.
                PMData.MaterialProperties.Regional[iSubLayer, i].dXPrincipalDir = dPrincipalX;
            }
        }

        /// <summary>
        /// Places each control point on the straight line between its areal line's two end nodes.
        /// The control point's z value is the fractional position along that line: 0 at node pt1
        /// and 1 at node pt2.
        /// </summary>
        private void UpdateControlPoints()
        {
            int i = 0, j = 0;
            int pt1 = 0;
            int pt2 = 0;	// to make the processing easier to manage
            double dist, dx, xNew, yNew, dr;

            // Only the first iNoLines entries of Lines are visited. CreateReservoir allocates 400
            // of them.
            for (i = 0; i < PMData.ResGeometry.ArealConfig.iNoLines; i++)
            {
                // Lines with no control points are skipped, so their end nodes are never read.
                if (PMData.ResGeometry.ArealConfig.Lines[i].iNumControlPoints > 0)
                {
                    // pt1 and pt2 are node indices into ResGeometry.Area, and that is where the
                    // end coordinates come from.
                    pt1 = PMData.ResGeometry.ArealConfig.Lines[i].pt1;
                    double x1 = PMData.ResGeometry.Area[pt1].x;
                    double y1 = PMData.ResGeometry.Area[pt1].y;
                    pt2 = PMData.ResGeometry.ArealConfig.Lines[i].pt2;
                    double x2 = PMData.ResGeometry.Area[pt2].x;
                    double y2 = PMData.ResGeometry.Area[pt2].y;
                    dist = (x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2);
                    // This is the Euclidean length of the line. When the two end nodes coincide it
                    // is 0, and the divisions below then produce NaN for z, x and y.
                    dist = Math.Sqrt(dist);
                    // At most 10 control points are allocated per line, so iNumControlPoints must
                    // not exceed 10.
                    for (j = 0; j < PMData.ResGeometry.ArealConfig.Lines[i].iNumControlPoints; j++)
                    {
                        dr = PMData.ResGeometry.ArealConfig.Lines[i].ControlPoints[j].z;
                        // Turns the fraction into a distance along the line. The division that
                        // follows turns it back, so z keeps its fraction.
                        dx = dr * dist;
                        PMData.ResGeometry.ArealConfig.Lines[i].ControlPoints[j].z = dx / dist;
                        // Interpolates linearly from pt1 towards pt2. For pt1 (0,0), pt2 (10,20)
                        // and z = 0.25, the new point is (2.5, 5).
                        xNew = dx / dist * (x2 - x1) + x1;
                        yNew = dx / dist * (y2 - y1) + y1;
                        PMData.ResGeometry.ArealConfig.Lines[i].ControlPoints[j].x = xNew;
                        PMData.ResGeometry.ArealConfig.Lines[i].ControlPoints[j].y = yNew;
                    }
                }	// end of if Number of control points > 0
            }
        }	// end of UpdateControlPoints

        /// <summary>
        /// Sets the display extents in RTData and the spans between them. When a map is in use the
        /// map's bounds are used. Otherwise, when the geometry has been drawn, the node bounds plus
        /// a 20 percent margin are used. In any other case the existing extents are kept and only
        /// the cosmetic rounding is applied.
        /// </summary>
        private void MakeNewScales()
        {
            int i = 0;
            if (RTData.bUsingMap)
            {
                // The map bounds are copied as they are, with no margin added.
                RTData.dXMin = RTData.dMapMinX;
                RTData.dXMax = RTData.dMapMaxX;
                RTData.dYMin = RTData.dMapMinY;
                RTData.dYMax = RTData.dMapMaxY;
            }
            else if (PMData.ResGeometry.bDrawn)
            {
                // These sentinels make the first node replace both the minimum and the maximum.
                // When there are no nodes they stay at plus or minus Single.MaxValue, which still
                // fits in a double after the margin is added.
                RTData.dXMin = Single.MaxValue;
                RTData.dYMin = Single.MaxValue;
                RTData.dXMax = 0 - Single.MaxValue;
                RTData.dYMax = 0 - Single.MaxValue;

                // Get the maximum and minimum X and Y values in the grid, 
                // which is then used to determine the scales for the various model displays
                for (i = 0; i < PMData.ResGeometry.iNumNodes; i++)
                {
                    if (PMData.ResGeometry.Area[i].x < RTData.dXMin)
                    {
                        RTData.dXMin = PMData.ResGeometry.Area[i].x;
                    }
                    // Y values are negated before they are compared, so the Y extents describe -y
                    // rather than y.
                    if (((-PMData.ResGeometry.Area[i].y) < RTData.dYMin))
                    {
                        RTData.dYMin = -PMData.ResGeometry.Area[i].y;
                    }
                    if (PMData.ResGeometry.Area[i].x > RTData.dXMax)
                    {
                        RTData.dXMax = PMData.ResGeometry.Area[i].x;
                    }
                    if (((-PMData.ResGeometry.Area[i].y) > RTData.dYMax))
                    {
                        RTData.dYMax = -PMData.ResGeometry.Area[i].y;
                    }
                }
                // Each bound moves outwards by 20 percent of its own magnitude, not of the span.
                // For x from 100 to 500 this gives 80 to 600, and -y from -300 to -100 gives -360
                // to -80. A bound of 0 gets no margin.
                RTData.dXMin = RTData.dXMin - 0.20 * Math.Abs(RTData.dXMin);
                RTData.dXMax = RTData.dXMax + 0.20 * Math.Abs(RTData.dXMax);
                RTData.dYMin = RTData.dYMin - 0.20 * Math.Abs(RTData.dYMin);
                RTData.dYMax = RTData.dYMax + 0.20 * Math.Abs(RTData.dYMax);
            }
            // CosmeticScaling2 adjusts each pair of bounds through ref; X and Y are passed
            // different counts.
            CosmeticScaling2(ref RTData.dXMin, ref RTData.dXMax, 11);
            CosmeticScaling2(ref RTData.dYMin, ref RTData.dYMax, 6);
            // The spans are computed after the cosmetic adjustment, so they always match the final
            // extents.
            RTData.dXDistance = RTData.dXMax - RTData.dXMin;
            RTData.dYDistance = RTData.dYMax - RTData.dYMin;
        }

        /// <summary>
        /// Checks the areal configuration for control lines with control points, and returns
        /// true if any are found.
        /// </summary>
        /// <returns></returns>
        private bool bControlPointsPresent()
        {
            // Returns as soon as the first line with control points is found. When iNoLines is 0
            // the result is false.
            int iCount;
            for (iCount = 0; iCount < PMData.ResGeometry.ArealConfig.iNoLines; iCount++)
            {
                if (PMData.ResGeometry.ArealConfig.Lines[iCount].iNumControlPoints > 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Structure management functions 
        /// <summary>
        /// Once all of the structures are allocated, they need to be instantiated to create the individual
        /// elements in the respective structures.
        /// </summary>
        /// <returns></returns>
        private bool CreateReservoir()
        {
            // Local variables
            int i, j, n, v, x, y, z;
            // Becomes true only at the end of the allocation chain. It is false when PMData itself
            // is null.
            bool bResult;

            // PMData is not created here. It must already exist, or nothing is allocated and the
            // result is false.
            if (PMData == null)
            {
                bResult = false;
            }
            else
            {
                // Every sub-structure is replaced with a new one, so calling this again discards
                // any model data that was already loaded.
                PMData.WellConfig = new WELL_CONFIG();
                if (PMData.WellConfig == null)
                {
                    bResult = false;
                }
                else
                {
                    // Allocate an array for the perforations which are part of the WELL_CONFIG structure
                    PMData.WellConfig.perforations = new PERFORATION[6];
                    // Six perforation entries are allocated and each one is filled.
                    for (j = 0; j < 6; j++)
                    {
                        PMData.WellConfig.perforations[j] = new PERFORATION();
                    }
                    if (PMData.WellConfig.perforations == null)
                    {
                        bResult = false;
                    }
                    else
                    {
                        // ArealConfig is not created here, so it must come with the new
                        // PANMESH_GEOMETRY, because its Lines array is assigned below.
                        PMData.ResGeometry = new PANMESH_GEOMETRY();
                        if (PMData.ResGeometry == null)
                        {
                            bResult = false;
                        }
                        else
                        {
                            // One node object is created for every possible node, up to
                            // NUM_MAXIMUM_NODES, not just the nodes in use. DeleteReservoir walks
                            // this same count.
                            PMData.ResGeometry.Area = new NODE[puConstants.NUM_MAXIMUM_NODES];
                            for (y = 0; y < puConstants.NUM_MAXIMUM_NODES; y++)
                            {
                                PMData.ResGeometry.Area[y] = new NODE();
                            }
                            if (PMData.ResGeometry.Area == null)
                            {
                                bResult = false;
                            }
                            else
                            {
                                // Holds one width per layer, sized by MAX_NUMBER_OF_LAYER.
                                PMData.ResGeometry.dRegionWidths = new double[puConstants.MAX_NUMBER_OF_LAYER];
                                if (PMData.ResGeometry.dRegionWidths == null)
                                {
                                    bResult = false;
                                }
                                else
                                {
                                    ///////////////////////////////////////////////////////
                                    // Geometry management section
                                    for (i = 0; i < puConstants.NUM_MAXIMUM_NODES; i++)
                                    {
                                        // Each node gets a thickness for every layer.
                                        PMData.ResGeometry.Area[i].thickness = new double[puConstants.MAX_NUMBER_OF_LAYER];
                                        if (PMData.ResGeometry.Area[i].thickness == null)
                                        {
                                            return false;
                                        }
                                    }
                                    // There are 400 areal lines. DeleteReservoir clears exactly
                                    // 400, so the two counts must be kept in step.
                                    PMData.ResGeometry.ArealConfig.Lines = new AREAL_LINE[400];
                                    for (x = 0; x < 400; x++)
                                    {
                                        PMData.ResGeometry.ArealConfig.Lines[x] = new AREAL_LINE();
                                    }
                                    if (PMData.ResGeometry.ArealConfig.Lines == null)
                                    {
                                        bResult = false;
                                    }
                                    else
                                    {
                                        for (i = 0; i < 400; i++)
                                        {
                                            // Each line gets 11 flags and 10 control points.
                                            // UpdateControlPoints relies on no line having more
                                            // than 10 points.
                                            PMData.ResGeometry.ArealConfig.Lines[i].Flags = new bool[11];
                                            if (PMData.ResGeometry.ArealConfig.Lines[i].Flags == null)
                                            {
                                                return false;
                                            }
                                            PMData.ResGeometry.ArealConfig.Lines[i].ControlPoints = new DPOINT[10];
                                            for (v = 0; v < 10; v++)
                                            {
                                                PMData.ResGeometry.ArealConfig.Lines[i].ControlPoints[v] = new DPOINT();
                                            }
                                            if (PMData.ResGeometry.ArealConfig.Lines[i].ControlPoints == null)
                                            {
                                                return false;
                                            }
                                        }
                                        ///////////////////////////////////////////////////////
                                        // Reservoir regional management section
                                        PMData.ReservoirAreal = new RESERVOIR_AREAL_REGIONS();
                                        if (PMData.ReservoirAreal == null)
                                        {
                                            bResult = false;
                                        }
                                        else
                                        {
                                            // Every region slot up to NUM_MAX_REGIONS_MASTER is
                                            // filled. DeleteReservoir,
                                            // AssignColoursToRegionsByIndex and CopyPrincipalAxis
                                            // index into these slots without null checks.
                                            PMData.ReservoirAreal.Regions = new RESERVOIR_REGION[puConstants.NUM_MAX_REGIONS_MASTER];
                                            for (z = 0; z < puConstants.NUM_MAX_REGIONS_MASTER; z++)
                                            {
                                                PMData.ReservoirAreal.Regions[z] = new RESERVOIR_REGION();
                                            }
                                            if (PMData.ReservoirAreal.Regions == null)
                                            {
                                                bResult = false;
                                            }
                                            else
                                            {
                                                for (i = 0; i < puConstants.NUM_MAX_REGIONS_MASTER; i++)
                                                {
                                                    // Gives one colour index per layer for each region,
                                                    // as set by AssignColoursToRegionsByIndex.
                                                    PMData.ReservoirAreal.Regions[i].iColourIndex = new int[puConstants.MAX_NUMBER_OF_LAYER];
                                                    if (PMData.ReservoirAreal.Regions[i].iColourIndex == null)
                                                    {
                                                        return false;
                                                    }
                                                    // Each region can list up to 1010 node indices.
                                                    PMData.ReservoirAreal.Regions[i].Nodes = new int[1010];
                                                    if (PMData.ReservoirAreal.Regions[i].Nodes == null)
                                                    {
                                                        return false;
                                                    }
                                                }
                                                ///////////////////////////////////////////////////////
                                                // Material management section
                                                PMData.MaterialProperties = new MATERIAL_PROPERTIES();
                                                if (PMData.MaterialProperties == null)
                                                {
                                                    bResult = false;
                                                }
                                                else
                                                {
                                                    // Wellbore properties are kept per layer, with every
                                                    // slot filled.
                                                    PMData.MaterialProperties.Well = new WELLBORE_MATERIAL_PROPS[puConstants.MAX_NUMBER_OF_LAYER];
                                                    for (i = 0; i < puConstants.MAX_NUMBER_OF_LAYER; i++)
                                                    {
                                                        PMData.MaterialProperties.Well[i] = new WELLBORE_MATERIAL_PROPS();
                                                    }
                                                    if (PMData.MaterialProperties.Well == null)
                                                    {
                                                        bResult = false;
                                                    }
                                                    else
                                                    {
                                                        // Regional properties form a two-dimensional array
                                                        // [layer, region]. Every element is created in the
                                                        // loop below.
                                                        PMData.MaterialProperties.Regional = new REGIONAL_MATERIAL_PROPS[puConstants.MAX_NUMBER_OF_LAYER, puConstants.NUM_MAX_REGIONS_MASTER];
                                                        if (PMData.MaterialProperties.Regional == null)
                                                        {
                                                            bResult = false;
                                                        }
                                                        else
                                                        {
                                                            for (i = 0; i < puConstants.MAX_NUMBER_OF_LAYER; i++)
                                                            {
                                                                for (n = 0; n < puConstants.NUM_MAX_REGIONS_MASTER; n++)
                                                                {
                                                                    PMData.MaterialProperties.Regional[i, n] = new REGIONAL_MATERIAL_PROPS();
                                                                    if (PMData.MaterialProperties.Regional[i, n] == null)
                                                                    {
                                                                        return false;
                                                                    }
                                                                }
                                                            }
                                                            ///////////////////////////////////////////////////////
                                                            // This section deals with the management of mesh planes
                                                            PMData.IFPlanes = new PLANE[32];
                                                            // Creates 32 interface planes. GetDipAndStrike reads
                                                            // the plane at index iSubLayer + 1.
                                                            for (i = 0; i < 32; i++)
                                                            {
                                                                PMData.IFPlanes[i] = new PLANE();
                                                            }
                                                            if (PMData.IFPlanes == null)
                                                            {
                                                                bResult = false;
                                                            }
                                                            else
                                                            {
                                                                // Creates 21 complex parameter entries.
                                                                PMData.ComplexParameters = new COMPLEX_PARAMETERS[21];
                                                                for (j = 0; j < 21; j++)
                                                                {
                                                                    PMData.ComplexParameters[j] = new COMPLEX_PARAMETERS();
                                                                }
                                                                if (PMData.ComplexParameters == null)
                                                                {
                                                                    bResult = false;
                                                                }
                                                                else
                                                                {
                                                                    // Saved Models
                                                                    SavedModels = new RESERVOIR_SHAPE[30];
                                                                    // SavedModels belongs to this object rather than to
                                                                    // PMData. It is sized for 30 shapes.
                                                                    for (i = 0; i < 30; i++)
                                                                    {
                                                                        SavedModels[i] = new RESERVOIR_SHAPE();
                                                                    }

                                                                    // This point is reached only after every allocation
                                                                    // above has been made.
                                                                    bResult = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A caller treats false as meaning the model cannot be used.
            return bResult;
        }

        /// <summary>
        /// Takes apart the structures built by CreateReservoir, in the same order. Each array is
        /// dropped by setting its reference to null, and each owning sub-object, then PMData
        /// itself, is passed to DisposeObject.
        /// </summary>
        private bool DeleteReservoir()
        {
            // Local variables
            // Counter for the loops
            int i;
            // The result is true whether or not PMData existed.
            bool bResult = false;

            // PMData itself is not set to null, so it stays referenced with its arrays emptied.
            if (PMData != null)
            {
                if (PMData.WellConfig != null)
                {
                    if (PMData.WellConfig.perforations != null)
                    {
                        PMData.WellConfig.perforations = null;
                    }
                    // Disposal is attempted only for objects that implement IDisposable. Any other
                    // object simply loses its array references.
                    DisposeObject(PMData.WellConfig);
                }
                if (PMData.ResGeometry != null)
                {
                    if (PMData.ResGeometry.dRegionWidths != null)
                    {
                        PMData.ResGeometry.dRegionWidths = null;
                    }
                    if (PMData.ResGeometry.Area != null)
                    {
                        // Every slot up to NUM_MAXIMUM_NODES is dereferenced, so all of them must
                        // hold a node, as CreateReservoir ensures.
                        for (i = 0; i < puConstants.NUM_MAXIMUM_NODES; i++)
                        {
                            if (PMData.ResGeometry.Area[i].thickness != null)
                            {
                                PMData.ResGeometry.Area[i].thickness = null;
                            }
                        }
                        PMData.ResGeometry.Area = null;
                    }
                    if (PMData.ResGeometry.ArealConfig.Lines != null)
                    {
                        // Exactly 400 lines are walked, which matches the allocation in
                        // CreateReservoir.
                        for (i = 0; i < 400; i++)
                        {
                            if (PMData.ResGeometry.ArealConfig.Lines[i].Flags != null)
                            {
                                PMData.ResGeometry.ArealConfig.Lines[i].Flags = null;
                            }
                            if (PMData.ResGeometry.ArealConfig.Lines[i].ControlPoints != null)
                            {
                                PMData.ResGeometry.ArealConfig.Lines[i].ControlPoints = null;
                            }
                        }
                        PMData.ResGeometry.ArealConfig.Lines = null;
                    }
                    DisposeObject(PMData.ResGeometry);
                }
                if (PMData.ReservoirAreal != null)
                {
                    if (PMData.ReservoirAreal.Regions != null)
                    {
                        for (i = 0; i < puConstants.NUM_MAX_REGIONS_MASTER; i++)
                        {
                            // Regions[i] is used without a null check, which relies on
                            // CreateReservoir filling every region slot.
                            PMData.ReservoirAreal.Regions[i].iColourIndex = null;
                            PMData.ReservoirAreal.Regions[i].Nodes = null;
                        }
                        PMData.ReservoirAreal.Regions = null;
                    }
                    DisposeObject(PMData.ReservoirAreal);
                }
                if (PMData.MaterialProperties != null)
                {
                    if (PMData.MaterialProperties.Well != null)
                    {
                        PMData.MaterialProperties.Well = null;
                    }
                    if (PMData.MaterialProperties.Regional != null)
                    {
                        PMData.MaterialProperties.Regional = null;
                    }
                    DisposeObject(PMData.MaterialProperties);
                }
                if (PMData.IFPlanes != null)
                {
                    PMData.IFPlanes = null;
                }
                // PMData is passed to DisposeObject last, after each of its sub-objects.
                DisposeObject(PMData);
            }
            // Callers cannot tell from the result whether there was anything to delete.
            bResult = true;
            return bResult;
        }

        /// <summary>
        /// Disposes the given object if it supports disposal.
        /// </summary>
        /// <param name="obj"></param>
        private static void DisposeObject(object obj)
        {
            // The as cast gives null both for a null argument and for an object without
            // IDisposable, so in either case nothing happens and no exception is thrown.
            System.IDisposable disposable = obj as System.IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// This function returns the width in pixels of the passed string, drawn in the given font.
        /// </summary>
        /// <param name="pg"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <returns></returns>
        private int MeasureDisplayStringWidth(System.Drawing.Graphics pg, string text, System.Drawing.Font font)
        {
            // determines the width of a text string of a given font, by size and style
            Region[] ranges = null;
            // Measures the whole string as a single character range inside a 1000 by 1000 layout
            // box at the origin.
            CharacterRange[] characterRanges = null;
            StringFormat stringFormat = null;
            characterRanges = null;
            ranges = null;
            stringFormat = new StringFormat();
            Rectangle rect = new Rectangle(0, 0, 1000, 1000);
            // A null text throws here, when its Length is read.
            characterRanges = new CharacterRange[1] { new CharacterRange(0, text.Length) };
            ranges = new Region[1];
            stringFormat.SetMeasurableCharacterRanges(characterRanges);
            RectangleF rf = rect;
            // One region comes back for each character range, so ranges[0] covers the whole
            // string.
            ranges = pg.MeasureCharacterRanges(text, font, rf, stringFormat);
            RectangleF boundsF = ranges[0].GetBounds(pg);
            // The width is the right edge of the text's bounds plus half the font size in points,
            // truncated. For example, a right edge of 120.4 with a 10-point font gives 125.
            int textSizePixels = (int)(boundsF.Right + font.SizeInPoints / 2.0);
            // Only the region that is used gets disposed, along with the StringFormat.
            ranges[0].Dispose();
            stringFormat.Dispose();
            return textSizePixels;
        }

        private double RND2(double dVal, double dTickSize, int iDir, int @override)
        {
            double dExponent = 0, dNextTick, dLastTick, dRight;

            // The cast truncates towards zero, so a tick of 0.5 gives exponent 0 (step 1) and a
            // tick of 0.05 gives exponent -1 (step 0.1).
            dExponent = (int)System.Math.Log10(dTickSize);
            // An override of 0 cannot be told apart from no override, so it always falls back to
            // the tick size.
            if (@override != 0)
            {
                // Uses the tick size and a round specification to compute a
                // beginning number by rounding to a larger or smaller number
                // that is divisible by the tick size.
                dExponent = @override;
            }
            // dRight is the step that results are rounded to.
            dRight = System.Math.Pow(10.0, dExponent);

            if (iDir > 0)
            {
                // IEEERemainder measures distance to the nearest multiple and can be negative, so
                // its absolute value is tested. Values within 1e-14 of a multiple are returned
                // unchanged; for example, 130 with step 10 stays 130.
                if (System.Math.Abs(System.Math.IEEERemainder(dVal, dRight)) <= 0.10000000000000000E-13)
                {
                    return dVal;
                }
                // Rounds down to a multiple, then adds one step. For example, 123 / 10 floors to
                // 12, giving 120 + 10 = 130.
                dNextTick = System.Math.Floor((dVal / dRight)) * dRight + dRight;
                return dNextTick;
            }
            else
            {
                // This is the multiple at or below dVal. For example, 123 gives 120 and -123 gives
                // -130.
                dNextTick = System.Math.Floor((dVal / dRight)) * dRight;
                if (dNextTick <= dVal)
                {
                    return dNextTick;
                }
                if (dNextTick < 0)
                {
                    dLastTick = dNextTick - dRight;
                    return dLastTick;
                }
                return dVal;
            }
        }

        /// <summary>
        /// Finds a round lower bound for an axis running from dMin to dMax. The method works on the
        /// magnitude of dMin and keeps its sign in dir; for negative inputs it rounds the magnitude
        /// outwards, so the result stays at or below dMin. Worked examples: 123 with dMax 987 gives
        /// 100, -123 with dMax 987 gives -150, and 17.3 with dMax 500 gives 10.
        /// </summary>
        private double GetNiceMinNumber(double dMin, double dMax)
        {
            int dir;
            double exponent, base5_x, base5, base5_min, dPower, dRound;
            double tmpNumber, dFinalNumber, dLast, dTickSize, j;
            // IEEERemainder is 0 for exact multiples of ten, negative ones included, so -40 is
            // returned unchanged at the check below.
            j = System.Math.IEEERemainder(dMin, 10.0);
            if (dMin == 0.0)
            {
                return 0.0;
            }
            // Values that are already multiples of ten need no rounding.
            if (j == 0.0)
            {
                return dMin;
            }
            tmpNumber = dMin;
            if (tmpNumber < 0.0)
            {
                dir = -1;
                tmpNumber = -tmpNumber;
            }
            else
            {
                dir = 1;
            }
            // After the zero and sign handling, only a NaN input fails this test, and it is
            // returned as it is.
            if (!(tmpNumber > 0.0))
            {
                return dMin;
            }
            // This is the decimal order of magnitude of |dMin|. For 123 it is 2.
            exponent = System.Math.Floor(System.Math.Log10(tmpNumber));
            // A dMax of 0 is given order -1, so the logarithm of zero is never taken.
            if (dMax == 0.0)
            {
                dPower = -1.0;
            }
            else
            {
                dPower = System.Math.Floor(System.Math.Log10(dMax));
            }

            dRound = 5.0 * System.Math.Pow(10.0, exponent - 2);
            if (exponent >= 3.0)
            {
                exponent = exponent - 1.0;
            }
            // The tick is 5 x 10^(exponent-1), after the exponent has been reduced by one for
            // magnitudes of 1000 and above. 123 gets ticks of 50, and 4321 gets ticks of 50 as
            // well.
            dTickSize = 5.0 * System.Math.Pow(10.0, exponent - 1);
            base5_x = (int)(tmpNumber / dTickSize);
            // Truncates to whole ticks. For 123 this is 2 x 50 = 100, leaving 23 over.
            base5 = base5_x * dTickSize;
            base5_min = dMin * dir - base5;
            // Whenever a fraction of a tick is left over for a negative input, base5 steps one
            // tick further from zero. For -123, 100 becomes 150.
            if (base5_min > 0.10000000000000000E-11)
            {
                if (base5_min > dTickSize)
                {
                    if ((int)(System.Math.Abs(dPower) - System.Math.Abs(exponent)) <= 1)
                    {
                        if (dir < 1)
                        {
                            base5 = base5 + dTickSize;
                        }
                        else
                        {
                            base5 = base5 - dTickSize;
                        }
                    }
                }
                else if (dir < 1)
                {
                    base5 = base5 + dTickSize;
                }
            }
            // When dMin and dMax differ in order of magnitude and dMax is below 1000, the base is
            // coarsened. It goes to multiples of two ticks, or of 5 x 10^exponent for fractional
            // magnitudes, and exponent is reused here as a temporary. For 17.3 with dMax 500: 15
            // has 5 left over against the multiple 10, which is exactly one tick, so base5 becomes
            // 10.
            if (dPower != exponent && dPower < 3.0)
            {
                if (exponent < 0.0)
                {
                    dTickSize = 5.0 * System.Math.Pow(10.0, exponent);
                    base5_x = (int)(base5 / dTickSize);
                    exponent = base5_x * dTickSize;
                }
                else
                {
                    base5_x = (int)(base5 / (dTickSize * 2.0));
                    exponent = base5_x * (dTickSize * 2.0);
                }
                base5_min = base5 - exponent;
                if (base5_min == dTickSize)
                {
                    if (dir < 1)
                    {
                        base5 = base5 + dTickSize;
                    }
                    else
                    {
                        base5 = exponent;
                    }
                }
                else if (base5_min > 0.0)
                {
                    base5 = exponent;
                }
            }
            // A narrow positive range is simply truncated. For example, 3.7 to 4.2 gives 3.
            dRound = dMax - dMin;
            if (dRound < 1.0 && dMin > 0.0)
            {
                return (int)dMin;
            }

            exponent = System.Math.Floor(System.Math.Log10(dRound));
            // The leftover between |dMin| and the current base is recomputed for the span step
            // below.
            base5_min = dMin * dir - base5;
            // For spans under 100, whole tens of the leftover are added back, moving the base
            // towards |dMin|.
            if (exponent <= 1.0)
            {
                dRound = (int)(base5_min / 10.0);
                if (dir < 1)
                {
                    base5 = base5 - (dRound * 10.0);
                }
                else
                {
                    base5 = base5 + (dRound * 10.0);
                }
            }
            // The order of magnitude of |dMin| is taken afresh for the final snapping.
            exponent = System.Math.Floor(System.Math.Log10(tmpNumber));
            // For negative inputs the base is scaled to a two-digit count and snapped up to 4, 5,
            // 7 or 10 x 10^exponent. Small bases are widened to 1 or 10 when dMax is orders of
            // magnitude larger.
            if (dir < 1)
            {
                dTickSize = System.Math.Pow(10.0, (exponent + 1.0));
                dLast = System.Math.Pow(10.0, exponent);
                base5_min = (int)(dTickSize * base5);
                if (base5_min > 30.0 && base5_min < 40.0)
                {
                    base5 = 4.0 * dLast;
                }
                if (base5_min >= 40.0 && base5_min < 50.0)
                {
                    base5 = 5.0 * dLast;
                }
                if (base5_min > 60.0 && base5_min < 70.0)
                {
                    base5 = 7.0 * dLast;
                }
                if (base5_min >= 80.0 && base5_min < 100.0)
                {
                    base5 = 10.0 * dLast;
                }
                if (base5 >= 1.0 && base5 < 10.0)
                {
                    if (dPower - exponent >= 2.0)
                    {
                        base5 = 10.0;
                    }
                }
                if (base5 >= 0.5 && base5 < 1.0)
                {
                    if (dPower - exponent >= 1.0)
                    {
                        base5 = 1.0;
                    }
                }
            }
            else
            {
                // For positive inputs with an order of 2 or more, the base's remainder against
                // 10^(exponent-1) decides the result: it is either snapped to a half or whole
                // step, or cut to whole hundreds when the span is wide.
                dTickSize = System.Math.Pow(10.0, exponent - 1.0);
                dLast = System.Math.Pow(10.0, exponent - 2.0);
                base5_min = System.Math.IEEERemainder(base5, dTickSize);
                if (base5_min > 5.0 * dLast && base5_min < 8.0 * dLast)
                {
                    if (exponent >= 2.0)
                    {
                        base5 = ((int)(base5 / dTickSize) * dTickSize) + 5.0 * dLast;
                    }
                }
                if (base5_min > 1.0 * dLast && base5_min <= 2.0 * dLast)
                {
                    if (exponent >= 2.0)
                    {
                        base5 = (int)(base5 / dTickSize) * dTickSize;
                    }
                }
                if (base5_min == 5.0 * dLast)
                {
                    if ((int)(dMax - dMin) >= 300)
                    {
                        base5 = (int)(base5 / dTickSize) * dTickSize;
                    }
                }
                else if (base5 >= 300.0)
                {
                    if ((base5 - (int)(base5 / 100.0) * 100) > 0.0)
                    {
                        if ((dMax - dMin) > 1000.0)
                        {
                            base5 = (int)(base5 / 100.0) * 100;
                        }
                    }
                }
            }
            // Restores the sign that was held in dir.
            dFinalNumber = base5 * dir;
            return dFinalNumber;
        }

        /// <summary>
        /// This method cosmetically scales the values to yield a reasonable looking number.
        /// </summary>
        /// <param name="block"></param>
        /// <param name="Range"></param>
        /// <returns></returns>
        private double GetNiceBlockSize(double block, double Range)
        {
            // Rounds a block size up to a neat step, using a separate rule for each of three
            // bands: up to 2, above 2 up to 200, and above 200. A non-positive input matches no
            // band and is returned unchanged.
            int iFixedNum;
            double x, y, d, dFixedNum, dFractPart, Scaling, dTickSize;
            Scaling = block;
            // For sizes up to 2, the value is cut to tenths of its decade and then to half-decade
            // multiples d. If more than one tenth is left over, it moves up by d. For example, 1.3
            // has d = 0.5 and gives 1.5.
            if (Scaling > 0.0 && Scaling <= 2.0)
            {
                x = System.Math.Floor(System.Math.Log10(Scaling));
                dTickSize = System.Math.Pow(10.0, x - 1.0);
                y = System.Math.Pow(10.0, x);
                d = 5.0 * System.Math.Pow(10.0, x - 1.0);
                dFixedNum = (int)(Scaling / dTickSize);
                dFractPart = System.Math.IEEERemainder(Scaling, dTickSize);
                block = dFixedNum * dTickSize;
                iFixedNum = (int)(block / d);
                dFixedNum = (iFixedNum * d);
                dFractPart = Scaling - dFixedNum;
                if (dFractPart > 0.10000000000000000E-11 && dFractPart > dTickSize)
                {
                    block = dFixedNum + d;
                }
                // For sizes below 1, the block is also scaled to a two-digit count and snapped
                // into bands. For example, a block of 0.35 gives 35, which becomes 4 x 0.1 = 0.4.
                if (x < 0.0)
                {
                    d = System.Math.Pow(10.0, -x + 1.0);
                    iFixedNum = (int)(d * block);
                    if (iFixedNum > 30 && iFixedNum < 40)
                    {
                        block = 4.0 * y;
                    }
                    if (iFixedNum >= 40 && iFixedNum < 50)
                    {
                        block = 5.0 * y;
                    }
                    if (iFixedNum > 60 && iFixedNum < 70)
                    {
                        block = 7.0 * y;
                    }
                    if (iFixedNum >= 75 && iFixedNum < 100)
                    {
                        block = 10.0 * y;
                    }
                }
                Scaling = block;
            }
            else if (Scaling > 2.0 && Scaling <= 200.0)
            {
                // A Range under 2 keeps sizes just above 2 on a finer scale, rounding up to the
                // next tenth. For example, 2.13 gives 2.2.
                if (Range < 2.0)
                {
                    if (Scaling > 2.0 && Scaling <= 2.1)
                    {
                        return 2.1;
                    }
                    if (Scaling > 2.1 && Scaling <= 2.2)
                    {
                        return 2.2;
                    }
                    if (Scaling > 2.2 && Scaling <= 2.3)
                    {
                        return 2.3;
                    }
                    if (Scaling > 2.3 && Scaling <= 2.4)
                    {
                        return 2.4;
                    }
                    if (Scaling > 2.4 && Scaling <= 2.5)
                    {
                        return 2.5;
                    }
                }
                // A fixed ladder of steps covers sizes up to 25: each value goes up to the next of
                // 2.5, 3, 4, 5, 6, 7, 8, 10, 12, 15, 20 and 25.
                if (Scaling > 2.0 && Scaling <= 2.5)
                {
                    block = 2.5;
                }
                else if (Scaling > 2.5 && Scaling <= 3.0)
                {
                    block = 3.0;
                }
                else if (Scaling > 3.0 && Scaling <= 4.0)
                {
                    block = 4.0;
                }
                else if (Scaling > 4.0 && Scaling <= 5.0)
                {
                    block = 5.0;
                }
                else if (Scaling > 5.0 && Scaling <= 6.0)
                {
                    block = 6.0;
                }
                else if (Scaling > 6.0 && Scaling <= 7.0)
                {
                    block = 7.0;
                }
                else if (Scaling > 7.0 && Scaling <= 8.0)
                {
                    block = 8.0;
                }
                else if (Scaling > 8.0 && Scaling <= 10.0)
                {
                    block = 10.0;
                }
                else if (Scaling > 10.0 && Scaling <= 12.0)
                {
                    block = 12.0;
                }
                else if (Scaling > 12.0 && Scaling <= 15.0)
                {
                    block = 15.0;
                }
                else if (Scaling > 15.0 && Scaling <= 20.0)
                {
                    block = 20.0;
                }
                else if (Scaling > 20.0 && Scaling <= 25.0)
                {
                    block = 25.0;
                }
                else if (Scaling > 25.0 && Scaling <= 200.0)
                {
                    iFixedNum = (int)(Scaling / 10.0);
                    // IEEERemainder measures from the nearest multiple of ten and is negative in
                    // the upper half of a ten. In that case block keeps the lower ten; for
                    // example, 87 gives 80.
                    dFractPart = System.Math.IEEERemainder(Scaling, 10.0);
                    block = (iFixedNum * 10.0);
                    if (dFractPart > 0.10000000000000000E-10)
                    {
                        // A positive remainder moves up by 5 below 40 and by 10 from 40 upwards.
                        // For example, 33 gives 35 and 43 gives 50.
                        if (dFractPart > 5.0)
                        {
                            block = block + 10.0;
                        }
                        else if (Scaling < 40.0)
                        {
                            block = block + 5.0;
                        }
                        else
                        {
                            block = block + 10.0;
                        }
                    }
                }
                // Block values close under 50, 100, 150 or 200 are raised to those values. For
                // example, 95 first becomes 90 and then 100.
                if (block > 40.0 && block < 50.0)
                {
                    Scaling = 50.0;
                }
                else if (block >= 85.0 && block < 100.0)
                {
                    Scaling = 100.0;
                }
                else if (block >= 140.0 && block < 150.0)
                {
                    Scaling = 150.0;
                }
                else if (block >= 180.0 && block < 200.0)
                {
                    Scaling = 200.0;
                }
                else
                {
                    Scaling = block;
                }
            }
            else
            {
                if (Scaling > 200.0)
                {
                    // Every value above 200 has an order of at least 2, so it is always reduced by
                    // one. For example, 456 gets a step y of 10 and a tick of 5.
                    x = (int)System.Math.Log10(Scaling);
                    if (x >= 2.0)
                    {
                        x = x - 1.0;
                    }
                    dTickSize = 5.0 * System.Math.Pow(10.0, x - 1.0);
                    y = System.Math.Pow(10.0, x);
                    dFixedNum = (int)(Scaling / y);
                    // As above, this remainder is taken about the nearest multiple of y, so an
                    // upper-half remainder adds nothing. 456 becomes 450, while 234 becomes 230 +
                    // 5 = 235.
                    dFractPart = System.Math.IEEERemainder(Scaling, y);
                    block = (dFixedNum * y);
                    if (dFractPart > 0.10000000000000000E-10)
                    {
                        if (dFractPart > dTickSize)
                        {
                            block = block + dTickSize * 2.0;
                        }
                        else
                        {
                            block = block + dTickSize;
                        }
                    }
                    // Blocks of 300 and more go to the next whole hundred, so 450 gives 500.
                    // Blocks between 200 and 300 go up to the next half hundred, so 235 gives 250.
                    if (block >= 300.0)
                    {
                        block = ((int)(block / 100.0) * 100.0) + 100.0;
                    }
                    else if (block > 200.0)
                    {
                        if ((block - (int)(block / 100.0) * 100) > 0)
                        {
                            if ((block - (int)(block / 100.0) * 100) < 50)
                            {
                                block = ((int)(block / 100.0) * 100) + 50.0;
                            }
                            else
                            {
                                block = ((int)(block / 100.0) * 100.0) + 100.0;
                            }
                        }
                    }
                    else
                    {
                        dFractPart = System.Math.IEEERemainder(block, 100.0);
                        if (dFractPart >= 40.0 && dFractPart < 50.0)
                        {
                            block = ((int)(block / 100.0) * 100.0) + 50.0;
                        }
                        if (dFractPart >= 80.0)
                        {
                            block = ((int)(block / 100.0) * 100.0) + 100.0;
                        }
                    }
                }
                Scaling = block;
            }
            return Scaling;
        }

        /// <summary>
        /// Assigns a colour index to every region and layer, cycling through 50 colours by region
        /// </summary>
        public void AssignColoursToRegionsByIndex()
        {
            // Colour indices repeat every 50 regions. For example, regions 3 and 53 share colour
            // 3, and all layers of a region get the same index.
            int x, y;
            // Preliminary setting for the colours by region
            for (x = 0; x < (PMData.ReservoirAreal.iNumRegions + PMData.ResGeometry.iNumRadialRegions - 1); x++)
            {
                // The region count is iNumRegions + iNumRadialRegions - 1, the same one
                // CopyPrincipalAxis uses. It must not exceed the number of region slots allocated
                // by CreateReservoir.
                for (y = 0; y < puConstants.MAX_NUMBER_OF_LAYER; y++)
                {
                    PMData.ReservoirAreal.Regions[x].iColourIndex[y] = (x % 50);
                }
            }
        }
        #endregion
    }
}
