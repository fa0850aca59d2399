/*
 * Geometry helpers and the region-splitting step of the 2D areal model, all reading and writing
 * the shared PMData model and RTData run-time state. AddArealDefinition takes a line drawn in
 * screen points and converts it to world coordinates. It finds the one region whose outline the
 * line cuts exactly twice, creates nodes at the cuts, and passes those nodes to neighbouring
 * regions that share a cut internal line. It then splits the region's node ring in two with
 * bSplitRegion, records the new lines with bAddNewLines and copies materials to the new region.
 * Neighbours are updated while the cut lines still hold their old end nodes, and the lines are
 * split only after that. The other methods evaluate interface planes a*x+b*y+c*z=d for thickness
 * and layer lookups, test well and perforation positions, and provide small 2D vector routines.
 */
using System;

using PanSysData;

/*
 * This class takes the reservoir areal data from PanSystem and converts
 * it into a 2D mapping model.
 */

namespace PMNumDataPrep
{
	public partial class C2DCalculation : IDisposable
	{
		/// <summary>
		/// Tests whether three area nodes are collinear. The cross product of node1-&gt;node2 and
		/// node1-&gt;node3 is twice the area of their triangle, so a value below 1e-6 counts as a
		/// straight line. For example, (0,0), (1,1), (2,2) gives V0=(1,1), V1=(2,2), cross = 1*2 -
		/// 1*2 = 0, so the result is true. The threshold is absolute and in squared coordinate
		/// units, so it does not scale with the size of the model.
		/// </summary>
		public bool bCheckForStraightLine(int iNode1, int iNode2, int iNode3)
		{
			double dDist;

			VECTOR2D V0 = null, V1 = null;
			V0 = new VECTOR2D();
			V1 = new VECTOR2D();


			V0.x = PMData.ResGeometry.Area[iNode2].x - PMData.ResGeometry.Area[iNode1].x;
			V0.y = PMData.ResGeometry.Area[iNode2].y - PMData.ResGeometry.Area[iNode1].y;

			V1.x = PMData.ResGeometry.Area[iNode3].x - PMData.ResGeometry.Area[iNode1].x;
			V1.y = PMData.ResGeometry.Area[iNode3].y - PMData.ResGeometry.Area[iNode1].y;

			// The sign gives which side node3 lies on, so it is dropped and only the magnitude is
			// tested.
			dDist = Math.Abs(vCrossProduct(V0, V1));

			if (dDist < 0.000001)
				return true;
			else
				return false;
		}


		/// <summary>
		/// Each interface plane satisfies a*x + b*y + c*z = d, and is solved here for z at (dX,
		/// dY). Plane 0 is the reservoir top and plane iNumSubLayers the bottom, so IFPlanes needs
		/// iNumSubLayers + 1 entries. For example, top a=b=0, c=1, d=100 and bottom d=80 give 100
		/// and 80, so the thickness is 20. Math.Abs makes the result independent of which plane
		/// lies higher.
		/// </summary>
		public double DetermineThicknessAtPoint(double dX, double dY)
		{
			double dTopZ, dBottomZ, dThickness;
			double a, b, c, d;

			// get top of reservoir
			a = PMData.IFPlanes[0].a;
			b = PMData.IFPlanes[0].b;
			c = PMData.IFPlanes[0].c;
			d = PMData.IFPlanes[0].d;
			dTopZ = (d - (a * dX + b * dY)) / c;

			// get botom of reservoir
			a = PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].a;
			b = PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].b;
			c = PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].c;
			d = PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].d;
			dBottomZ = (d - (a * dX + b * dY)) / c;

			dThickness = Math.Abs(dTopZ - dBottomZ);

			return dThickness;
		}
		/// <summary>
		/// Thickness at the well's surface x,y position, found with the same plane evaluation as
		/// any other point.
		/// </summary>
		public double DetermineThicknessAtWellbore()
		{
			double dThickness;

			dThickness =
				DetermineThicknessAtPoint(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition);

			return dThickness;
		}

		/// <summary>
		/// Places the perforation start dStart along the well's horizontal direction and requires
		/// that point to be inside the reservoir on the upper plane. 90 - azimuth turns the azimuth
		/// into an angle measured anticlockwise from the x axis. IEEERemainder folds it into [-180,
		/// 180]: azimuth 30 gives 420, then 60; azimuth 0 gives 450, then 90.
		/// </summary>
		public bool bCheckHorizontalPerforationStart(int iPerf)
		{
			int iRegion = 0;
			double dX, dY;
			double dAngle = Math.IEEERemainder(360 + (90 - PMData.WellConfig.dAzimuth), 360);
			double dDist = PMData.WellConfig.perforations[iPerf].dStart;

			dX = PMData.WellConfig.dXPosition + dDist * Math.Cos(dAngle * Math.PI / 180.0);
			dY = PMData.WellConfig.dYPosition + dDist * Math.Sin(dAngle * Math.PI / 180.0);

			// The region index found by bCheckIfInReservoir is not used here; only the in/out
			// answer matters.
			if (!bCheckIfInReservoir(dX, dY, puConstants.CHECKIF_UPPERPLANE, ref iRegion))
				return false;

			return true;
		}
		/// <summary>
		/// Same test as the start check, but at the perforation end distance dEnd.
		/// </summary>
		public bool bCheckHorizontalPerforationEnd(int iPerf)
		{
			int iRegion = 0;
			double dX, dY;
			double dAngle = Math.IEEERemainder(360 + (90 - PMData.WellConfig.dAzimuth), 360);
			double dDist = PMData.WellConfig.perforations[iPerf].dEnd;

			dX = PMData.WellConfig.dXPosition + dDist * Math.Cos(dAngle * Math.PI / 180.0);
			dY = PMData.WellConfig.dYPosition + dDist * Math.Sin(dAngle * Math.PI / 180.0);

			if (!bCheckIfInReservoir(dX, dY, puConstants.CHECKIF_UPPERPLANE, ref iRegion))
				return false;

			return true;
		}

		/// <summary>
		/// Accepts a point only if it is far enough from whatever dGetMinDistance measures. The
		/// radius is divided by cos(deviation), which stretches it for a deviated well. With no
		/// positive damage radius, the wellbore radius is used and 12 times it is needed. Otherwise
		/// 1.2 times the damage radius is needed. Example: wellbore radius 0.1 at 60 degrees
		/// deviation gives 0.2, so dMinDist must be at least 2.4. A damage radius of 5 on a
		/// vertical well needs 6.
		/// </summary>
		public bool bCheckDamageRadius(double dX, double dY, int iMaxLayer)
		{
			double dMinDist, dDR;
			dMinDist = dGetMinDistance(dX, dY);

			// A negative iMaxLayer, as GetMaxDamageRadius returns when no layer has a positive
			// radius, takes the wellbore-radius branch.
			if (iMaxLayer >= 0)
				dDR = PMData.MaterialProperties.Well[iMaxLayer].dDamageRadius / Math.Cos(PMData.WellConfig.dDeviation * Math.PI / 180.0);
			else
				dDR = 0;

			// check for damage radius outside mapping model
			if (dDR <= 0)
			{
				dDR = PMData.WellConfig.dWellBoreRadius / Math.Cos(PMData.WellConfig.dDeviation * Math.PI / 180.0);
				if (dMinDist < 12.0 * dDR)
				{
					return false;
				}
			}
			else
			{
				if (dMinDist < 1.2 * dDR)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the largest per-sublayer damage radius and, through iMaxLayer, the first
		/// sublayer that reaches it. A tie leaves dMax unchanged, so the earlier layer is kept.
		/// Radii {0, 2, 2, 1} return 2 with iMaxLayer 1. If every radius is 0 or below, or there
		/// are no sublayers, the result is 0 with iMaxLayer -1.
		/// </summary>
		public double GetMaxDamageRadius(ref int iMaxLayer)
		{
			double dMax = 0;
			double dTest;

			// initialise
			iMaxLayer = -1;

			for (int i = 0; i < PMData.ResGeometry.iNumSubLayers; i++)
			{
				dTest = dMax;
				dMax = Math.Max(dMax, PMData.MaterialProperties.Well[i].dDamageRadius);
				// A change in dMax means this layer set a new maximum.
				if (dTest != dMax)
					iMaxLayer = i;
			}
			return dMax;
		}

		/// <summary>
		/// A vertical well's perforation may not start deeper along the well than its penetration
		/// length.
		/// </summary>
		public bool bCheckVerticalPerforationStart(int iPerf)
		{
			if (PMData.WellConfig.perforations[iPerf].dStart > PMData.WellConfig.dPenetrationLength)
				return false;

			return true;
		}
		/// <summary>
		/// Same limit for the perforation end.
		/// </summary>
		public bool bCheckVerticalPerforationEnd(int iPerf)
		{
			if (PMData.WellConfig.perforations[iPerf].dEnd > PMData.WellConfig.dPenetrationLength)
				return false;

			return true;
		}

		public bool bHorizontalWell()
		{
			int iHorizontal;
			if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_horizontal)	
				iHorizontal = 1;
			else
				iHorizontal = 0;

			return iHorizontal!=0;
		}

		/// <summary>
		/// Returns the 1-based sublayer containing the well reference point, or 1 if no sublayer
		/// contains it. Sublayer i lies between plane i (top) and plane i+1 (bottom), and a point
		/// on a top plane belongs to the sublayer below it. Example: plane heights 0, -10 and -25
		/// with dZ = -12. Sublayer 0 fails because -12 is not above -10. Sublayer 1 holds because
		/// -25 &lt; -12 &lt;= -10, so the method returns 2.
		/// </summary>
		public int GetReferenceLayer()
		{
			double dX = 0, dY = 0, dZ = 0;
			double dTopZ;
			double dBottomZ;
			double DZCutOff;
			double dSign;
			dSign = -1;
			if(UseNewMapping)
			{
				dSign = 1;
			}
			DZCutOff = 1.0;

			DZCutOff *= -(DZCutOff);

			// shift the z axis so z = 0 at reservoir top
			dSign = -1.0;
			int iLayer = 1;


			if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_horizontal)
			{
				dX = PMData.WellConfig.dXPosition;
				dY = PMData.WellConfig.dYPosition;
				// dSign is -1 by this point whatever UseNewMapping held, so the horizontal well's
				// dZPosition is negated before comparing with plane heights.
				dZ = dSign * PMData.WellConfig.dZPosition;
			}
			else
			{
				// Other wells use the midpoint of their open interval, found from deviation and
				// azimuth.
				GetWellReferencePosition(ref dX, ref dY, ref dZ);
			}

			for (int i = 0; i < PMData.ResGeometry.iNumSubLayers; i++)
			{
				dTopZ = (PMData.IFPlanes[i].d - (PMData.IFPlanes[i].a * dX + PMData.IFPlanes[i].b * dY)) / PMData.IFPlanes[i].c;
				dBottomZ = (PMData.IFPlanes[i + 1].d - (PMData.IFPlanes[i + 1].a * dX + PMData.IFPlanes[i + 1].b * dY)) / PMData.IFPlanes[i + 1].c;

				// if the depth falls in this sublayer
				if (dZ <= dTopZ && dZ > dBottomZ)
				{
					iLayer = i + 1;
					break;
				}
				else
				{
					continue;
				}
			}
			return iLayer;
		}

		/// <summary>
		/// Finds the point halfway between the first perforation's start and the last perforation's
		/// end, measured along a straight well. The well enters at the top plane below the well's
		/// x,y position. Deviation is taken from vertical. Azimuth turns from +y towards +x, since
		/// x uses sin(azimuth) and y uses cos(azimuth). Perforations 100 to 200 give MD 150. At
		/// deviation 0, x and y are unchanged and z is the top height minus 150. At deviation 90
		/// and azimuth 90, x grows by 150. At least one perforation must exist for iLast to be
		/// valid.
		/// </summary>
		void GetWellReferencePosition(ref double dX, ref double dY, ref double dZ)
		{
			double dDeviation, dAzimuth, dTopZ, dMD;
			int iLast = PMData.WellConfig.iNumPerforations - 1;

			// middle of the open interval, measured along the well from its entry point
			dMD = 0.5 * (PMData.WellConfig.perforations[0].dStart + PMData.WellConfig.perforations[iLast].dEnd);
			dDeviation = PMData.WellConfig.dDeviation * Math.PI / 180.0;
			dAzimuth = PMData.WellConfig.dAzimuth * Math.PI / 180.0;

			// entry point on the top of the reservoir
			dTopZ = (PMData.IFPlanes[0].d - (PMData.IFPlanes[0].a * PMData.WellConfig.dXPosition + PMData.IFPlanes[0].b * PMData.WellConfig.dYPosition)) / PMData.IFPlanes[0].c;

			dX = PMData.WellConfig.dXPosition + dMD * Math.Sin(dDeviation) * Math.Sin(dAzimuth);
			dY = PMData.WellConfig.dYPosition + dMD * Math.Sin(dDeviation) * Math.Cos(dAzimuth);
			dZ = dTopZ - dMD * Math.Cos(dDeviation);
		}

		public int GetReferenceRegion()
		{
			// Converts the zero-based well region index to the 1-based numbering used by callers.
			int iRet = RTData.iWellRegion+1;
			return iRet;
		}

		#region Private Member Functions

		/// <summary>
		/// Length of a 2D vector as the square root of its dot product with itself; null gives 0.
		/// </summary>
		private double vVectorMagnitude(VECTOR2D v0)
		{
			double dMagnitude;

			if (v0 == null)
				dMagnitude = 0;
			else
				dMagnitude = Math.Sqrt(vDotProduct(v0, v0));
			
			return dMagnitude;
		}

		/// <summary>
		/// Writes v0 - v1 into the caller's v and returns it, so v must be an existing object. If
		/// either input is null, the caller's object is left untouched and null is returned.
		/// </summary>
		private VECTOR2D vSubtractVectors(VECTOR2D v0, VECTOR2D v1, VECTOR2D v)
		{
			// Check for bad pointers
			if (v0 == null || v1 == null)
				v = null;
			else
			{
				v.x = v0.x - v1.x;
				v.y = v0.y - v1.y;
			}
			return v;
		}

		private double vDotProduct(VECTOR2D v0, VECTOR2D v1)
		{
			if (v0 == null || v1 == null)
				return 0;
			else
				return v0.x * v1.x + v0.y * v1.y;
		}

		/// <summary>
		/// This is the z component of the 3D cross product. It is positive when v1 turns
		/// anticlockwise from v0, and null inputs give 0.
		/// </summary>
		private double vCrossProduct(VECTOR2D v0, VECTOR2D v1)
		{
			if (v0 == null || v1 == null)
				return 0;
			else
				return v0.x * v1.y - v0.y * v1.x;
		}

		/// <summary>
		/// Distance from the point a to the line through the origin along b. It projects a onto b,
		/// subtracts the projection and takes the length. Example: a=(1,2), b=(1,0) gives
		/// projection (1,0), remainder (0,2) and a result of 2. When a is the zero vector, the
		/// length of b is returned instead.
		/// </summary>
		private double vGetLengthOfNormal(VECTOR2D a, VECTOR2D b)
		{
			double dLengthOfNormal;
			VECTOR2D PtoC, POR;
			PtoC = null; POR = null;


			PtoC = new VECTOR2D();
			POR = new VECTOR2D();
			if (a.x == 0 && a.y == 0)
			{
				dLengthOfNormal = vVectorMagnitude(b);
			}
			else
			{
				PtoC.x = b.x * (vDotProduct(a, b) / (vDotProduct(b, b)));
				PtoC.y = b.y * (vDotProduct(a, b) / (vDotProduct(b, b)));

				// The result is read from POR, which the call fills in place; the return value is
				// not needed.
				vSubtractVectors(a, PtoC, POR);
				dLengthOfNormal = vVectorMagnitude(POR);
			}
			return dLengthOfNormal;
		}


		/// <summary>
		/// Two material sets match only if all nine properties differ by no more than 1e-7. This is
		/// an absolute tolerance, so large values such as pressures must agree almost exactly.
		/// </summary>
		private bool bCompareMaterialProps(REGIONAL_MATERIAL_PROPS Material1,
										   REGIONAL_MATERIAL_PROPS Material2)
		{
			if (Math.Abs(Material1.dCompressibility - Material2.dCompressibility) > 0.0000001)
				return false;
			if (Math.Abs(Material1.dFVF - Material2.dFVF) > 0.0000001)
				return false;
			if (Math.Abs(Material1.dPorosity - Material2.dPorosity) > 0.0000001)
				return false;
			if (Math.Abs(Material1.dPressure - Material2.dPressure) > 0.0000001)
				return false;
			if (Math.Abs(Material1.dTemperature - Material2.dTemperature) > 0.0000001)
				return false;
			if (Math.Abs(Material1.dViscosity - Material2.dViscosity) > 0.0000001)
				return false;
			if (Math.Abs(Material1.dXPerm - Material2.dXPerm) > 0.0000001)
				return false;
			if (Math.Abs(Material1.dYPerm - Material2.dYPerm) > 0.0000001)
				return false;
			if (Math.Abs(Material1.dZPerm - Material2.dZPerm) > 0.0000001)
				return false;
			return true;
		}


		/// <summary>
		/// Intersects segment AB with segment CD by their parametric forms. dr is the position
		/// along AB (0 at A, 1 at B) and ds1 the position along CD. Both must be in [0,1] for a
		/// cut. Example: A(0,0), B(2,0), C(1,-1), D(1,1) give a denominator of 4 and numerators of
		/// 2 and 2, so dr = ds1 = 0.5, which is the point (1,0). dr is only written once both early
		/// checks pass.
		/// </summary>
		private bool bCheckCutsEdge(double dXA, double dYA, double dXB, double dYB,
			double dXC, double dYC, double dXD, double dYD, ref double dr)
		{
			double ds1;

			// check for parallel lines
			if ((dXB - dXA) * (dYD - dYC) - (dYB - dYA) * (dXD - dXC) == 0)
				return false;
			// check for colinear lined
			if ((dYA - dYC) * (dXD - dXC) - (dXA - dXC) * (dYD - dYC) == 0)
				return false;

			dr = ((dYA - dYC) * (dXD - dXC) - (dXA - dXC) * (dYD - dYC)) /
				  ((dXB - dXA) * (dYD - dYC) - (dYB - dYA) * (dXD - dXC));

			ds1 = ((dYA - dYC) * (dXB - dXA) - (dXA - dXC) * (dYB - dYA)) /
				  ((dXB - dXA) * (dYD - dYC) - (dYB - dYA) * (dXD - dXC));

			if (dr >= 0 && dr <= 1 && ds1 >= 0 && ds1 <= 1)
			{
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Linear search for a line joining the two nodes in either order. It returns the first
		/// matching line index through iLineNum and leaves iLineNum unchanged when none matches.
		/// </summary>
		private bool AreNodesPointsOfLine(int iNode1, int iNode2, ref int iLineNum)
		{
			for (int i = 0; i < PMData.ResGeometry.ArealConfig.iNoLines; i++)
			{
				if ((PMData.ResGeometry.ArealConfig.Lines[i].pt1 == iNode1 &&
					 PMData.ResGeometry.ArealConfig.Lines[i].pt2 == iNode2) ||
					(PMData.ResGeometry.ArealConfig.Lines[i].pt1 == iNode2 &&
					 PMData.ResGeometry.ArealConfig.Lines[i].pt2 == iNode1))
				{
					iLineNum = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// For each cut that fell on an existing internal line, the line is shortened to end at the
		/// new node. A line from the new node to the old second end is then appended with the same
		/// Flags[0]. Finally the cutting line between the two nodes is appended and its index kept
		/// in RTData.iCurrentLine. Storage grows by 400 lines whenever the count reaches the
		/// capacity, and a failed reallocation returns false.
		/// </summary>
		private bool bAddNewLines(int[] iInternalLine, int[] iNewNodes)
		{
			bool bFlag;
			int iSecondNode;

			// check for internal lines
			for (int i = 0; i < 2; i++)
			{
				if (iInternalLine[i] != -1)
				{
					bFlag = PMData.ResGeometry.ArealConfig.Lines[iInternalLine[i]].Flags[0];
					iSecondNode = PMData.ResGeometry.ArealConfig.Lines[iInternalLine[i]].pt2;
					// The old second end is saved first, because the appended half needs it after
					// this overwrite.
					PMData.ResGeometry.ArealConfig.Lines[iInternalLine[i]].pt2 = iNewNodes[i];

					if (PMData.ResGeometry.ArealConfig.iNoLines == RTData.iCurrentMaxLines)
					{
						if (!bReAllocLines(RTData.iCurrentMaxLines + 400))
							return false;
					}
					PMData.ResGeometry.ArealConfig.Lines[PMData.ResGeometry.ArealConfig.iNoLines].pt1 = iNewNodes[i];
					PMData.ResGeometry.ArealConfig.Lines[PMData.ResGeometry.ArealConfig.iNoLines].pt2 = iSecondNode;
					PMData.ResGeometry.ArealConfig.Lines[PMData.ResGeometry.ArealConfig.iNoLines].Flags[0] = bFlag;
					PMData.ResGeometry.ArealConfig.iNoLines++;
				}
			}

			if (PMData.ResGeometry.ArealConfig.iNoLines == RTData.iCurrentMaxLines)
			{
				if (!bReAllocLines(RTData.iCurrentMaxLines + 400))
					return false;
			}

			PMData.ResGeometry.ArealConfig.Lines[PMData.ResGeometry.ArealConfig.iNoLines].pt1 = iNewNodes[0];
			PMData.ResGeometry.ArealConfig.Lines[PMData.ResGeometry.ArealConfig.iNoLines].pt2 = iNewNodes[1];
			RTData.iCurrentLine = PMData.ResGeometry.ArealConfig.iNoLines;
			PMData.ResGeometry.ArealConfig.iNoLines++;
			return true;
		}

		/// <summary>
		/// Splits one internal line at iNewNode: the original keeps pt1 and ends at the new node,
		/// and the appended line runs from the new node to the old pt2 with the same flag.
		/// Afterwards RTData.iCurrentLine holds the line count, which is the slot after the
		/// appended line. Capacity is grown again there so that slot exists.
		/// </summary>
		private bool bSplitInternalLine(int iInternalLine, int iNewNode)
		{
			bool bFlag;
			int iSecondNode;

			bFlag = PMData.ResGeometry.ArealConfig.Lines[iInternalLine].Flags[0];
			iSecondNode = PMData.ResGeometry.ArealConfig.Lines[iInternalLine].pt2;
			PMData.ResGeometry.ArealConfig.Lines[iInternalLine].pt2 = iNewNode;

			if (PMData.ResGeometry.ArealConfig.iNoLines == RTData.iCurrentMaxLines)
			{
				if (!bReAllocLines(RTData.iCurrentMaxLines + 400))
					return false;
			}

			PMData.ResGeometry.ArealConfig.Lines[PMData.ResGeometry.ArealConfig.iNoLines].pt1 = iNewNode;
			PMData.ResGeometry.ArealConfig.Lines[PMData.ResGeometry.ArealConfig.iNoLines].pt2 = iSecondNode;
			PMData.ResGeometry.ArealConfig.Lines[PMData.ResGeometry.ArealConfig.iNoLines].Flags[0] = bFlag;
			PMData.ResGeometry.ArealConfig.iNoLines++;
			if (PMData.ResGeometry.ArealConfig.iNoLines == RTData.iCurrentMaxLines)
			{
				if (!bReAllocLines(RTData.iCurrentMaxLines + 400))
					return false;
			}

			RTData.iCurrentLine = PMData.ResGeometry.ArealConfig.iNoLines;

			return true;
		}

		private bool bUpdateNoSplitRegions(int iRegion,	int[] iLines, int[] iNewNodes)
		{
			int i, j, k, l;
			int iNumRegionNodes;
			int[] iNewRegionNodes = null;
            {
                iNewRegionNodes = new int[1010];
            }


			int iFirstNode, iSecondNode;

			// first check whether internal lines have been split. If so:
			//		i) update any other regions that contain this line
			//	   ii) update the line node references

			// split line exists
			// loop over regions to update
			for (l = 0; l < 2; l++)
			{
				iSecondNode = iLines[l];
				// -1 marks a cut that did not fall on an internal line.
				if (iSecondNode != -1)
				{
					iFirstNode = PMData.ResGeometry.ArealConfig.Lines[iSecondNode].pt1;
					iSecondNode = PMData.ResGeometry.ArealConfig.Lines[iSecondNode].pt2;

					for (i = 0; i < PMData.ReservoirAreal.iNumRegions; i++)
					{
						// dont need to do the ith region, as it has already been updated
						if (i == iRegion)
							continue;

						iNumRegionNodes = PMData.ReservoirAreal.Regions[i].iNumNodes;
						for (j = 0; j < iNumRegionNodes; j++)
						{
							k = 0;
							for (j = 0; j < iNumRegionNodes; j++)
							{
								// first store node ids up to the line split
								iNewRegionNodes[k] = PMData.ReservoirAreal.Regions[i].Nodes[j];
								k++;
								// check for oppositely ordered nodes
								if ((iFirstNode == PMData.ReservoirAreal.Regions[i].Nodes[j]) &&
									(iSecondNode == PMData.ReservoirAreal.Regions[i].Nodes[(j + 1) % iNumRegionNodes]) &&
									(iNewNodes[l] < int.MaxValue))
								{
									iNewRegionNodes[k] = iNewNodes[l];
									k++;
									// The stored count grows with each insertion, so the copy
									// below writes back the enlarged ring.
									PMData.ReservoirAreal.Regions[i].iNumNodes++;
								}
								// check also for similar orientated nodes
								if ((iSecondNode == PMData.ReservoirAreal.Regions[i].Nodes[j]) &&
									(iFirstNode == PMData.ReservoirAreal.Regions[i].Nodes[(j + 1) % iNumRegionNodes]) &&
									(iNewNodes[l] < int.MaxValue))
								{
									iNewRegionNodes[k] = iNewNodes[l];
									k++;
									PMData.ReservoirAreal.Regions[i].iNumNodes++;
								}
							}
							// update region pointers
							// k -> the new number of nodes in this region
							for (j = 0; j < PMData.ReservoirAreal.Regions[i].iNumNodes; j++)
								PMData.ReservoirAreal.Regions[i].Nodes[j] = iNewRegionNodes[j];
						}
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Single-line form of the update above: one line index and one new node, the same pair
		/// matching in either order, and the same 1010-node buffer limit.
		/// </summary>
		private bool bUpdateNoSplitRegions(int iRegion, int iLineSel, int iNewNode)
		{
			int i, j, k;
			int iNumRegionNodes;
			int[] iNewRegionNodes;
            {
                iNewRegionNodes = new int[1010];
            }

			int iFirstNode, iSecondNode;

			// first check whether internal lines have been split. If so:
			//		i) update any other regions that contain this line
			//	   ii) update the line node references
			// split line exists
			// loop over regions to update
			if (iLineSel != -1)
			{
				iFirstNode = PMData.ResGeometry.ArealConfig.Lines[iLineSel].pt1;
				iSecondNode = PMData.ResGeometry.ArealConfig.Lines[iLineSel].pt2;

				for (i = 0; i < PMData.ReservoirAreal.iNumRegions; i++)
				{
					// dont need to do the ith region, as it has already been updated
					if (i == iRegion)
						continue;

					iNumRegionNodes = PMData.ReservoirAreal.Regions[i].iNumNodes;
					for (j = 0; j < iNumRegionNodes; j++)
					{
						k = 0;
						for (j = 0; j < iNumRegionNodes; j++)
						{
							// first store node ids up to the line split
							iNewRegionNodes[k] = PMData.ReservoirAreal.Regions[i].Nodes[j];
							k++;

							// check for oppositely ordered nodes
							if ((iFirstNode == PMData.ReservoirAreal.Regions[i].Nodes[j]) &&
								(iSecondNode == PMData.ReservoirAreal.Regions[i].Nodes[(j + 1) % iNumRegionNodes]) &&
								(iNewNode < int.MaxValue))
							{
								iNewRegionNodes[k] = iNewNode;
								k++;
								PMData.ReservoirAreal.Regions[i].iNumNodes++;
							}
							// check also for similar orientated nodes
							if ((iSecondNode == PMData.ReservoirAreal.Regions[i].Nodes[j]) &&
								(iFirstNode == PMData.ReservoirAreal.Regions[i].Nodes[(j + 1) % iNumRegionNodes]) &&
								(iNewNode < int.MaxValue))
							{
								iNewRegionNodes[k] = iNewNode;
								k++;
								PMData.ReservoirAreal.Regions[i].iNumNodes++;
							}
						}
						// update region pointers
						// k -> the new number of nodes in this region
						for (j = 0; j < PMData.ReservoirAreal.Regions[i].iNumNodes; j++)
							PMData.ReservoirAreal.Regions[i].Nodes[j] = iNewRegionNodes[j];
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Inserts iNewNode at ring position iPos and moves later nodes one place along. For
		/// example, [3,5,8] with iPos 1 and node 10 becomes [3,10,5,8]. iPos may equal the node
		/// count, which appends the node. The region's node array must have room for one more
		/// entry.
		/// </summary>
		private bool bInsertNodeInRegion(int iRegion, int iPos, int iNewNode)
		{
			int i;
			int[] iTempRegionNodes;
			int[] iNewRegionNodes;
			iTempRegionNodes = null;
            {
                iTempRegionNodes = new int[1010];
            }
			iNewRegionNodes = new int[1010];
			int iInitNumRegionNodes = PMData.ReservoirAreal.Regions[iRegion].iNumNodes;

			// Copy nodes to local array
			for (i = 0; i < iInitNumRegionNodes;i++)
				iTempRegionNodes[i] = PMData.ReservoirAreal.Regions[iRegion].Nodes[i];

			// Insert new node into array
			for (i = 0; i < iPos; i++)
				iNewRegionNodes[i] = iTempRegionNodes[i];
			iNewRegionNodes[iPos] = iNewNode;
			for (i = iPos + 1; i < (iInitNumRegionNodes + 1); i++)
				iNewRegionNodes[i] = iTempRegionNodes[i - 1];

			// increment no of region nodes
			PMData.ReservoirAreal.Regions[iRegion].iNumNodes++;
			for (i = 0; i < PMData.ReservoirAreal.Regions[iRegion].iNumNodes; i++)
				PMData.ReservoirAreal.Regions[iRegion].Nodes[i] = iNewRegionNodes[i];

			return true;
		}

		/// <summary>
		/// Splits one region's node ring into two along the cut. iPos holds ring positions. For a
		/// new node, iPos is the position of its edge's end node, so the new node belongs just
		/// before it. The first ring (C1) stays in iRegion and the second (C2) becomes a new region
		/// at the end. Ring [a,b,c,d,e] with existing nodes at 1 and 3 gives C1 [b,c,d] and C2
		/// [d,e,a,b], both sharing the cut nodes. The rings are limited to the 1010-entry buffers.
		/// </summary>
		private bool bSplitRegion(int iRegion, int[] iPos, bool[] bNewNodes,
			int[] iNewNodes)
		{
			int i, iRegC1 = 0, iRegC2 = 0;
			int[] iTempRegionNodes = null;
			int iInitNumRegionNodes;
			int[] iRegC1Nodes;
			int[] iRegC2Nodes;

			iInitNumRegionNodes = PMData.ReservoirAreal.Regions[iRegion].iNumNodes;
			iRegC1Nodes =
                new int[1010];
			iRegC2Nodes =
               new int[1010];
			iTempRegionNodes =
               new int[1010];
            
            // Store initial nodes.
            for (i = 0; i < iInitNumRegionNodes; i++)
            {
                iTempRegionNodes[i] = PMData.ReservoirAreal.Regions[iRegion].Nodes[i];
            }
			int iFirstNode	 = iNewNodes[0];
			int iSecondNode  = iNewNodes[1];
			// Now use three possible node combinations to split region
			if ((bNewNodes[0] == false) && (bNewNodes[1] == false))
			{
				// Split from existing nodes.
				i = iPos[0];
				// Make new subcount 1 (Foreward Circulation)
				while (i != iPos[1])
				{
					iRegC1Nodes[iRegC1] = iTempRegionNodes[i];
					iRegC1++;
					i = (i + 1) % iInitNumRegionNodes;
				}

				iRegC1Nodes[iRegC1] = iTempRegionNodes[i];
				iRegC1++;

				i = iPos[1];
				// Make new subcount 2
				while (i != iPos[0])
				{
					iRegC2Nodes[iRegC2] = iTempRegionNodes[i];
					iRegC2++;
					i = (i + 1) % iInitNumRegionNodes;
				}

				iRegC2Nodes[iRegC2] = iTempRegionNodes[i];
				iRegC2++;

				// *****************************************************************
				// updates nodes to be split
				iNewNodes[0] = iTempRegionNodes[iPos[0]];
				iNewNodes[1] = iTempRegionNodes[iPos[1]];
			}
			// Split from existing node to new node
			else if ((bNewNodes[0] == false) && (bNewNodes[1] == true))
			{
				// Split from existing nodes.
				// Add new node into list
				i = iPos[0];	// point to first node
				// Make new subcount 1 (Foreward Circulation)
				while (i != iPos[1])
				{
					iRegC1Nodes[iRegC1] = iTempRegionNodes[i];
					iRegC1++;
					i = (i + 1) % iInitNumRegionNodes;
				}

				iRegC1Nodes[iRegC1] = iSecondNode;
				iRegC1++;

				iRegC2Nodes[iRegC2] = iSecondNode;
				iRegC2++;

				i = iPos[1] % iInitNumRegionNodes;
				// Make new subcount 2
				while (i != iPos[0])
				{
					iRegC2Nodes[iRegC2] = iTempRegionNodes[i];
					iRegC2++;
					i = (i + 1) % iInitNumRegionNodes;
				}

				iRegC2Nodes[iRegC2] = iTempRegionNodes[i];
				iRegC2++;
				// *****************************************************************
				// updates nodes to be split
				iNewNodes[0] = iTempRegionNodes[iPos[0]];
			}

			else if ((bNewNodes[0] == true) && (bNewNodes[1] == false))
			{
				// Split from existing nodes.
				// Add new node into list
				iRegC1Nodes[iRegC1] = iFirstNode;
				iRegC1++;

				i = iPos[0] % iInitNumRegionNodes;	// point to first node
				// Make new subcount 1 (Foreward Circulation)
				while (i != iPos[1])
				{
					iRegC1Nodes[iRegC1] = iTempRegionNodes[i];
					iRegC1++;
					i = (i + 1) % iInitNumRegionNodes;
				}

				iRegC1Nodes[iRegC1] = iTempRegionNodes[i];
				iRegC1++;

				i = iPos[1];
				// Make new subcount 2
				while (i != iPos[0])
				{
					iRegC2Nodes[iRegC2] = iTempRegionNodes[i];
					iRegC2++;
					i = (i + 1) % iInitNumRegionNodes;
				}

				iRegC2Nodes[iRegC2] = iFirstNode;
				iRegC2++;
				// *****************************************************************
				iNewNodes[1] = iTempRegionNodes[iPos[1]];
			}
			else if ((bNewNodes[0] == true) && (bNewNodes[1] == true))
			{
				iRegC1Nodes[iRegC1] = iFirstNode;
				iRegC1++;
				iRegC1Nodes[iRegC1] = iSecondNode;
				iRegC1++;
				i = iPos[1];
				// Make new subcount 1 (Foreward Circulation)
				while (i != iPos[0])
				{
					iRegC1Nodes[iRegC1] = iTempRegionNodes[i];
					iRegC1++;
					i = (i + 1) % iInitNumRegionNodes;
				}

				iRegC2Nodes[iRegC2] = iFirstNode;
				iRegC2++;

				i = iPos[0] % iInitNumRegionNodes;
				// Make new subcount 2
				while (i != iPos[1])
				{
					iRegC2Nodes[iRegC2] = iTempRegionNodes[i];
					iRegC2++;
					i = (i + 1) % iInitNumRegionNodes;
				}

				iRegC2Nodes[iRegC2] = iSecondNode;
				iRegC2++;
			}

			// Transfer back the two nodes list into the region data set.
			PMData.ReservoirAreal.Regions[iRegion].iNumNodes = iRegC1;
			for (i = 0; i < PMData.ReservoirAreal.Regions[iRegion].iNumNodes; i++)
				PMData.ReservoirAreal.Regions[iRegion].Nodes[i] = iRegC1Nodes[i];

			// add a region
			if (PMData.ReservoirAreal.iNumRegions == RTData.iCurrentMaxRegions)
			{
				// Region storage grows by 100 when full, and a failed reallocation returns false
				// before the new region is counted.
				if (!bReAllocRegions(RTData.iCurrentMaxRegions + 100))
					return false;
			}

			iRegion = PMData.ReservoirAreal.iNumRegions;
			PMData.ReservoirAreal.iNumRegions++;
			PMData.ReservoirAreal.Regions[iRegion].iNumNodes = iRegC2;
			for (i = 0; i < PMData.ReservoirAreal.Regions[iRegion].iNumNodes; i++)
				PMData.ReservoirAreal.Regions[iRegion].Nodes[i] = iRegC2Nodes[i];
			// The new region gets a 1-based id from its index and, on each layer, a colour index
			// equal to its index.
			PMData.ReservoirAreal.Regions[iRegion].id = (iRegion + 1);

			for (i = 0; i < puConstants.MAX_NUMBER_OF_LAYER; i++)
				PMData.ReservoirAreal.Regions[iRegion].iColourIndex[i] = iRegion;

			return true;
		}


		/// <summary>
		/// Splits an areal region along a line drawn between two screen points. It returns false if
		/// the points are the same, if no region is cut exactly twice, if the line runs along an
		/// edge, or if either split step fails. Regions are searched in order, and the first region
		/// with exactly two distinct cuts is the one split.
		/// </summary>
		public bool AddArealDefinition(System.Drawing.Point ptStart, System.Drawing.Point ptEnd)
		{
			double dXA = 0, dYA = 0, dXB = 0, dYB = 0, dXS, dYS, dXE, dYE, dX, dY, dr = 0, dS, dTolerance, dExtend;
			int iRegion, iNewRegion, iLayer, j, k, m, n, p, iFound = 0, iPosCut, iLine = 0;
			int iNode1, iNode2, iFirstNode;
			bool bNew, bBoundary, bSame;
			NODE C, D;
			int[] iPos = new int[2];
			int[] iEdge = new int[2];
			bool[] bNewNodes = new bool[2];
			int[] iNewNodes = new int[2];
			int[] iInternalLine = new int[] { -1, -1 };
			double[] dXCut = new double[2];
			double[] dYCut = new double[2];

			// the new line in world coordinates
			Trans2World(ptStart.X, ptStart.Y, ref dXA, ref dYA);
			// Trans2World converts each screen point to world coordinates before any geometry
			// test.
			Trans2World(ptEnd.X, ptEnd.Y, ref dXB, ref dYB);
			if (dXA == dXB && dYA == dYB)
				return false;

			// within the pick tolerance a cut snaps to a node, and an end reaches the edge it stops short of
			dTolerance = 6 * CurrentScaleX;
			dExtend = dTolerance / Math.Sqrt((dXB - dXA) * (dXB - dXA) + (dYB - dYA) * (dYB - dYA));
			dXS = dXA - dExtend * (dXB - dXA);
			dYS = dYA - dExtend * (dYB - dYA);
			dXE = dXB + dExtend * (dXB - dXA);
			dYE = dYB + dExtend * (dYB - dYA);
			RTData.no_external_bnds = PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes - 1;

			// find the region whose edges the line cuts twice
			for (iRegion = 0; iRegion < PMData.ReservoirAreal.iNumRegions; iRegion++)
			{
				n = PMData.ReservoirAreal.Regions[iRegion].iNumNodes;
				iFound = 0;
				// Counting stops at three because a third cut already rules this region out.
				for (j = 0; j < n && iFound < 3; j++)
				{
					iNode1 = PMData.ReservoirAreal.Regions[iRegion].Nodes[j];
					iNode2 = PMData.ReservoirAreal.Regions[iRegion].Nodes[(j + 1) % n];
					// Node references at or past iNumNodes have no entry in Area, so those edges
					// are not tested.
					if (iNode1 >= PMData.ResGeometry.iNumNodes || iNode2 >= PMData.ResGeometry.iNumNodes)
						continue;
					C = PMData.ResGeometry.Area[iNode1];
					D = PMData.ResGeometry.Area[iNode2];
					if (!bCheckCutsEdge(dXS, dYS, dXE, dYE, C.x, C.y, D.x, D.y, ref dr))
						continue;

					dX = dXS + dr * (dXE - dXS);
					dY = dYS + dr * (dYE - dYS);
					bNew = false;
					// A cut within the tolerance of an edge end snaps to that existing node.
					// Otherwise a new node is made on edge j, placed in the ring before position j
					// + 1.
					if (Math.Sqrt((dX - C.x) * (dX - C.x) + (dY - C.y) * (dY - C.y)) < dTolerance)
						iPosCut = j;
					else if (Math.Sqrt((dX - D.x) * (dX - D.x) + (dY - D.y) * (dY - D.y)) < dTolerance)
						iPosCut = (j + 1) % n;
					else
					{
						iPosCut = (j + 1) % n;
						bNew = true;
					}

					// a node is reached through both of its edges
					bSame = false;
					// A cut through an existing node shows up on both edges that meet there, so
					// the second sighting is dropped.
					for (m = 0; m < iFound && m < 2; m++)
					{
						if (!bNew && !bNewNodes[m] && iPos[m] == iPosCut)
							bSame = true;
					}
					if (bSame)
						continue;
					// Only the first two cuts are stored; iFound still counts a third, which
					// rejects the region.
					if (iFound < 2)
					{
						iPos[iFound] = iPosCut;
						iEdge[iFound] = j;
						bNewNodes[iFound] = bNew;
						dXCut[iFound] = dX;
						dYCut[iFound] = dY;
					}
					iFound++;
				}
				if (iFound == 2)
					break;
			}
			if (iFound != 2)
				return false;

			n = PMData.ReservoirAreal.Regions[iRegion].iNumNodes;
			// the line must not run along an edge of the region
			if (!bNewNodes[0] && !bNewNodes[1] && (Math.Abs(iPos[0] - iPos[1]) == 1 || Math.Abs(iPos[0] - iPos[1]) == n - 1))
				return false;
			if (bNewNodes[0] && bNewNodes[1] && iEdge[0] == iEdge[1])
				return false;

			// create the nodes where the line cuts the edges
			for (k = 0; k < 2; k++)
			{
				if (!bNewNodes[k])
					continue;

				iNode1 = PMData.ReservoirAreal.Regions[iRegion].Nodes[iEdge[k]];
				iNode2 = PMData.ReservoirAreal.Regions[iRegion].Nodes[(iEdge[k] + 1) % n];
				C = PMData.ResGeometry.Area[iNode1];
				D = PMData.ResGeometry.Area[iNode2];
				// dS is the cut's fraction of the way from C to D. It interpolates z and each
				// layer thickness; for example, C.z=10, D.z=20 and dS=0.25 give 12.5.
				dS = Math.Sqrt((dXCut[k] - C.x) * (dXCut[k] - C.x) + (dYCut[k] - C.y) * (dYCut[k] - C.y)) /
					Math.Sqrt((D.x - C.x) * (D.x - C.x) + (D.y - C.y) * (D.y - C.y));
				// A cut on an outline edge makes a boundary node. The edge's two ends must both be
				// boundary nodes, and GetEdgeSecondNode must link one to the other.
				bBoundary = C.iType == puConstants.BOUNDARY_NODE && D.iType == puConstants.BOUNDARY_NODE &&
					(GetEdgeSecondNode(iNode1) == iNode2 || GetEdgeSecondNode(iNode2) == iNode1);

				if (bBoundary)
				{
					// a boundary node goes into the outline between the edge's nodes
					iFirstNode = (GetEdgeSecondNode(iNode1) == iNode2) ? iNode1 : iNode2;
					// Boundary nodes are kept in outline order. The new node goes at p, just after
					// the edge's first node, and every Area entry from p up moves one place.
					// Region and line references at or above p are raised by one, as is an earlier
					// new node from this call. For example, splitting edge 4->5 gives p=5, old
					// nodes 5..12 become 6..13, and a region ref to 7 becomes 8.
					p = iFirstNode + 1;
					for (j = PMData.ResGeometry.iNumNodes; j > p; j--)
					{
						PMData.ResGeometry.Area[j] = PMData.ResGeometry.Area[j - 1];
						PMData.ResGeometry.Area[j].id = j;
					}
					for (m = 0; m < PMData.ReservoirAreal.iNumRegions; m++)
					{
						for (j = 0; j < PMData.ReservoirAreal.Regions[m].iNumNodes; j++)
						{
							if (PMData.ReservoirAreal.Regions[m].Nodes[j] >= p)
								PMData.ReservoirAreal.Regions[m].Nodes[j]++;
						}
					}
					for (j = 0; j < PMData.ResGeometry.ArealConfig.iNoLines; j++)
					{
						if (PMData.ResGeometry.ArealConfig.Lines[j].pt1 >= p)
							PMData.ResGeometry.ArealConfig.Lines[j].pt1++;
						if (PMData.ResGeometry.ArealConfig.Lines[j].pt2 >= p)
							PMData.ResGeometry.ArealConfig.Lines[j].pt2++;
					}
					for (m = 0; m < k; m++)
					{
						if (bNewNodes[m] && iNewNodes[m] >= p)
							iNewNodes[m]++;
					}
					RTData.no_external_bnds++;
				}
				else
				{
					// an internal node goes at the end, on the internal line it splits
					p = PMData.ResGeometry.iNumNodes;
					PMData.ResGeometry.iNumInternalNodes++;
					if (AreNodesPointsOfLine(iNode1, iNode2, ref iLine))
						iInternalLine[k] = iLine;
				}
				// Area must already have a free slot at index iNumNodes; nothing here enlarges it.
				PMData.ResGeometry.iNumNodes++;

				PMData.ResGeometry.Area[p] = new NODE();
				PMData.ResGeometry.Area[p].id = p;
				PMData.ResGeometry.Area[p].iType = bBoundary ? puConstants.BOUNDARY_NODE : puConstants.INTERNAL_NODE;
				// After the shift, p - 1 is the edge's first node, so a boundary node inherits
				// that node's flow flag. An internal node has flow false.
				PMData.ResGeometry.Area[p].flow = bBoundary && PMData.ResGeometry.Area[p - 1].flow;
				PMData.ResGeometry.Area[p].x = dXCut[k];
				PMData.ResGeometry.Area[p].y = dYCut[k];
				PMData.ResGeometry.Area[p].z = C.z + dS * (D.z - C.z);
				for (iLayer = 0; iLayer < puConstants.MAX_NUMBER_OF_LAYER; iLayer++)
					PMData.ResGeometry.Area[p].thickness[iLayer] = C.thickness[iLayer] + dS * (D.thickness[iLayer] - C.thickness[iLayer]);
				iNewNodes[k] = p;
			}

			// the neighbouring regions get the nodes that split their internal lines
			bUpdateNoSplitRegions(iRegion, iInternalLine, iNewNodes);

			// split the region along the line, and add the line
			if (!bSplitRegion(iRegion, iPos, bNewNodes, iNewNodes))
				return false;
			if (!bAddNewLines(iInternalLine, iNewNodes))
				return false;

			// the new region starts with the materials of the one it came from
			iNewRegion = PMData.ReservoirAreal.iNumRegions - 1;
			// The new region's id and material indices are shifted by the number of radial
			// regions. Each layer's materials are copied from the region that was split.
			PMData.ReservoirAreal.Regions[iNewRegion].id = iNewRegion + PMData.ResGeometry.iNumRadialRegions;
			for (iLayer = 0; iLayer < puConstants.MAX_NUMBER_OF_LAYER; iLayer++)
				CopyRegionMaterials(iLayer, iRegion + PMData.ResGeometry.iNumRadialRegions - 1, iNewRegion + PMData.ResGeometry.iNumRadialRegions - 1);
			UpdateArealRegionsID(PMData.ResGeometry.iNumRadialRegions);

			// The boundary count is recomputed from the node totals, which now include the added
			// nodes.
			RTData.no_external_bnds = PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes - 1;
			return true;
		}

		/// <summary>
		/// Reports whether any edge of the region matches a stored line with control points. Node
		/// references at or past iNumNodes are stepped over, so each edge is taken between the next
		/// two nodes that exist in Area.
		/// </summary>
		private bool bRegionHasLinesWithControlPoints(int iRegion)
		{
			int iTemp = 0, i = 0, iNumRegionNodes;
			int iEndP1, iEndP2;


			iNumRegionNodes = PMData.ReservoirAreal.Regions[iRegion].iNumNodes;

			for (i = 0; i < iNumRegionNodes; i++)
			{
				iEndP1 = PMData.ReservoirAreal.Regions[iRegion].Nodes[i];
				while ((iEndP1) >= PMData.ResGeometry.iNumNodes && i < iNumRegionNodes)
				{
					i++;
					iEndP1 = PMData.ReservoirAreal.Regions[iRegion].Nodes[i];
				}
				iEndP2 = PMData.ReservoirAreal.Regions[iRegion].Nodes[(i + 1) % iNumRegionNodes];
				while ((iEndP2) >= PMData.ResGeometry.iNumNodes && i < iNumRegionNodes)
				{
					i++;
					iEndP2 = PMData.ReservoirAreal.Regions[iRegion].Nodes[(i) % iNumRegionNodes];
				}

				// select the line's flag
				if (AreNodesPointsOfLine(iEndP1, iEndP2, ref iTemp) &&
					PMData.ResGeometry.ArealConfig.Lines[iTemp].iNumControlPoints != 0)
				{
					// has control points
					return true;
				}
				else
					continue;
			}

			return false;
		}

		/// <summary>
		/// Resets the well to a vertical well at the origin, with zero angles and offsets and one
		/// perforation. All six perforation slots are cleared. If the mesh data is already
		/// initialised, nothing is changed. The wellbore radius comes from the reservoir data's
		/// fWellboreRadius when bUsePanSettings is set, and is 0 otherwise.
		/// </summary>
		private void InitialiseWell(bool bUsePanSettings)
		{
			if(RTData.bPanMeshDataInit != false)
			{
				return;
			}
			PMData.WellConfig.iOrientation = (int)enPMNumWellOrientation.well_orientation_vertical;
			PMData.WellConfig.dXPosition=0;
			PMData.WellConfig.dYPosition=0;
			PMData.WellConfig.dZPosition=0;
			PMData.WellConfig.dCompletionsOffset=0;
			PMData.WellConfig.dDeviation=0;
			PMData.WellConfig.dDip=0;
			PMData.WellConfig.dAzimuth=0;
			if (bUsePanSettings)
			{
				PMData.WellConfig.dWellBoreRadius =
                    ( (RESERVOIR_COPY1)PanSystemReservoirData ).fWellboreRadius;
			}
			else
			{
				PMData.WellConfig.dWellBoreRadius=0;
			}
			PMData.WellConfig.iNumPerforations=1;
			for (int iPerf = 0; iPerf < 6; iPerf++)
			{
				PMData.WellConfig.perforations[iPerf].dStart = 0;
				PMData.WellConfig.perforations[iPerf].dEnd = 0;
			}
		}
		#endregion
	}
}
