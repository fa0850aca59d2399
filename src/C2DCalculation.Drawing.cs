#pragma warning disable 1591	// don't need C# style documentation
#pragma warning disable 618   // allow use of deprecated language features


using System;
using System.Text;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;

namespace PMNumDataPrep
{
	/// <summary>
	/// Description of 2DCalculation.
	/// </summary>
	public partial class C2DCalculation : IDisposable 
	{
		/// <summary>
		/// Replaces both passed arrays with new ones sized from RTData.iCurrentMaxRegions and
		/// RTData.iCurrentMaxLines, each slot holding a fresh default object. Earlier contents are
		/// dropped, not copied. An allocation failure surfaces as an exception rather than as a
		/// false result, so a normal return yields true.
		/// </summary>
		public bool bAllocateCopyReservoirDataArrays(PANMESH_GEOMETRY ResGeometry, RESERVOIR_AREAL_REGIONS ReservoirAreal) {
			int  iLine;
			int  iRegion;

			if (ReservoirAreal.Regions != null) 
				ReservoirAreal.Regions = null;

			// If bAllocateMaterialPropertiesDataArrays runs first, this region array gets the same
			// capacity as the second dimension of the Regional material grid, because both read
			// iCurrentMaxRegions.
			ReservoirAreal.Regions = new RESERVOIR_REGION[RTData.iCurrentMaxRegions];
			for (iRegion = 0; iRegion < RTData.iCurrentMaxRegions; iRegion++) 
				ReservoirAreal.Regions[iRegion] = new RESERVOIR_REGION();
		
			if (ReservoirAreal.Regions == null) {
				return false;
			}
		
			if (ResGeometry.ArealConfig.Lines != null) 
				ResGeometry.ArealConfig.Lines = null;
			// Line capacity comes from RTData.iCurrentMaxLines, the same count that bReAllocLines
			// later grows.
			ResGeometry.ArealConfig.Lines = new AREAL_LINE[RTData.iCurrentMaxLines];
			for (iLine = 0; iLine < RTData.iCurrentMaxLines; iLine++) {
				ResGeometry.ArealConfig.Lines[iLine] = new AREAL_LINE();
			}
			if (ResGeometry.ArealConfig.Lines == null) {
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Grows line storage to iNewCurrentMaxLines. The first iCurrentMaxLines entries of the
		/// line array, the control-point counts and the 12-column NoFlowCPs table are copied into
		/// new arrays, and then the new capacity is recorded. The new size must be at least the
		/// current one, or Array.Copy throws because the copy length exceeds the destination.
		/// Example: growing from 20 to 40 keeps entries 0 to 19 and leaves 20 to 39 as fresh lines
		/// with no control points.
		/// </summary>
		public bool bReAllocLines(int iNewCurrentMaxLines) {
			int  i;
			AREAL_LINE[]  NewLines = null;
			int[]  iNewNumControlPoints = null;
			int[,]  NewNoFlowCPs;
			
			NewNoFlowCPs = null;
			
			NewLines = new AREAL_LINE[iNewCurrentMaxLines];
			// Set up the lines data structure.
			for (i = 0; i < iNewCurrentMaxLines; i++) {
				NewLines[i] = new AREAL_LINE();
			}
			iNewNumControlPoints = new int[iNewCurrentMaxLines];
			
			if (NewLines == null || iNewNumControlPoints == null) {
				bHandleError(ReservoirPanel, 101, "Memory allocation error");
				return false;
			}
			
			// Clears the count and the first 11 flags of every new slot, which assumes Flags holds
			// at least 11 entries. Copied slots are overwritten by the Array.Copy below, so only
			// slots past the old capacity keep these values.
			for (i = 0; i < iNewCurrentMaxLines; i++) {
				NewLines[i].iNumControlPoints = 0;
				for (int iCount = 0; iCount < 11; iCount++) {
					NewLines[i].Flags[iCount] = false;
				}
			}
			
			// This copy must follow the reset loop; in the other order the loop would wipe the
			// copied lines.
			Array.Copy(PMData.ResGeometry.ArealConfig.Lines, NewLines, RTData.iCurrentMaxLines);
			
			PMData.ResGeometry.ArealConfig.Lines = null;
			PMData.ResGeometry.ArealConfig.Lines = NewLines;
			
			Array.Copy(RTData.iNumControlPoints, iNewNumControlPoints, RTData.iCurrentMaxLines);
			RTData.iNumControlPoints = null;
			RTData.iNumControlPoints = iNewNumControlPoints;
			
			// The old rows are copied cell by cell over the old line count; rows from
			// iCurrentMaxLines upward stay at the default 0.
			NewNoFlowCPs = new int[iNewCurrentMaxLines, 12];
			if (NewNoFlowCPs == null) {
				bHandleError(ReservoirPanel, 101, "Memory allocation error");
				return false;
			}
			
			for (i = 0; i < RTData.iCurrentMaxLines; i++ ) {
				for (int iCount = 0; iCount < 12; iCount++) NewNoFlowCPs[i, iCount] = RTData.NoFlowCPs[i, iCount];
			}
			Array.Clear(RTData.NoFlowCPs, 0, i);
			RTData.NoFlowCPs = NewNoFlowCPs;
			
			for (i = 0; i < iNewCurrentMaxLines; i++) {
				RTData.NoFlowCPs[i,0] = NewNoFlowCPs[i,0];
			}
			
			
			// The capacity is updated last, because every copy above uses the old value as its
			// length.
			RTData.iCurrentMaxLines = iNewCurrentMaxLines;
			return true;
		}
		
		
		/// <summary>
		/// Computes the damaged-zone permeability of one sub-layer from the stored mechanical skin
		/// s, the damage radius r and the wellbore radius rw as dEquivalentWidth / (s / ln(r/rw) +
		/// 1). dEquivalentWidth is the permeability seen along the well, built from the regional X,
		/// Y and Z permeabilities and the well direction. Example: dEquivalentWidth 100, s 2 and
		/// ln(r/rw) = 1 give 100 / 3 ≈ 33.3. CalculateSkin solves the same relation for s.
		/// </summary>
		public void CalculateKD(double dDamageRadius, int iSubLayer) {
			double dAzimuth, dDeviation, dEquivalentWidth, dPolarPerm;
			double dStrike = 0, dDip = 0, dCosAlpha, dCosPhiH, dTanPrincipalDip;
			double dStrikeRadians, dCosPrincipalAlpha, dCosAlphaMinusStrike;
			double dEllipseTilt, dDamagePerm, dDipYPerm, dBeta;
			int    iRegion;
			
			double dr = dDamageRadius;
			double dRw = PMData.WellConfig.dWellBoreRadius;
			
			double dS = PMData.MaterialProperties.Well[iSubLayer].dMechSkin;
			// A zero radius, or r equal to rw, makes Math.Log(dr/dRw) undefined or zero. In those
			// cases only dDamagePerm is set to 0, and the X, Y and Z fields keep their old values.
			if (dr == 0 || dRw == 0) {
				PMData.MaterialProperties.Well[iSubLayer].dDamagePerm = 0;
				return;
			}
			
			if (dr == dRw) {
				PMData.MaterialProperties.Well[iSubLayer].dDamagePerm = 0;
				return;
			}
			// The well region starts at 0. With fewer than two radial regions, bCheckIfInReservoir
			// receives the well position and writes a region index back through ref; otherwise
			// region 0 is used.
			RTData.iWellRegion = 0;
			
			if (PMData.ResGeometry.iNumRadialRegions < 2) {
				iRegion = RTData.iWellRegion;
				bCheckIfInReservoir(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, puConstants.CHECKIF_UPPERPLANE, ref iRegion);
				RTData.iWellRegion = iRegion;
			}
			
			
			
			double dXPerm = PMData.MaterialProperties.Regional[iSubLayer, RTData.iWellRegion].dXPerm;
			double dYPerm = PMData.MaterialProperties.Regional[iSubLayer, RTData.iWellRegion].dYPerm;
			double dZPerm = PMData.MaterialProperties.Regional[iSubLayer, RTData.iWellRegion].dZPerm;
			// Measures the azimuth from the region's X principal direction and converts it from
			// degrees to radians (the factor is pi/180). Example: an azimuth of 30 with
			// dXPrincipalDir 90 stays 30 degrees.
			dAzimuth = PMData.WellConfig.dAzimuth + (90.0 - PMData.MaterialProperties.Regional[iSubLayer, RTData.iWellRegion].dXPrincipalDir);
			dAzimuth = dAzimuth * 0.017453292519943295;
			dDeviation = PMData.WellConfig.dDeviation * 0.017453292519943295;
			
			// Horizontal well: the polar permeability is sqrt(kx²cos²θ + ky²sin²θ), and
			// dEquivalentWidth is sqrt(kz × polar). Example: kx = ky = 100 gives 100 for any θ,
			// and kz 25 then gives sqrt(2500) = 50.
			if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_horizontal) {		// Horizontal well.
				dPolarPerm = 
					Math.Sqrt(dXPerm * dXPerm * Math.Cos(dAzimuth) * Math.Cos(dAzimuth) + 
					          dYPerm * dYPerm * Math.Sin(dAzimuth) * Math.Sin(dAzimuth));
				if (dZPerm * dPolarPerm == 0) {
					dEquivalentWidth = 0;
				} else {
					dEquivalentWidth = Math.Sqrt(dZPerm * dPolarPerm);
				}
			} else {					// Deviated well.
				// Deviated or vertical well: GetDipAndStrike fills the dip and strike in degrees.
				// The strike is turned by 180 and wrapped with %, which keeps a negative sign for
				// negative input. Example: a strike of 250 becomes 430 % 360 = 70.
				GetDipAndStrike(ref dDip, ref dStrike, iSubLayer);
				dStrikeRadians = (180 + dStrike);
				dStrikeRadians = dStrikeRadians % 360;
				dStrikeRadians = (dStrikeRadians * 0.017453292519943295);
				
				dDip = dDip * 0.017453292519943295;
				dCosPhiH = 1.0 / Math.Cos(dDip);
				
				dCosAlpha = 1.0 / Math.Cos(dDeviation);
				
				// This is the law of cosines. The sides sec(dip) and sec(deviation) and the third
				// side squared (this value) give the cosine of the angle between the first two
				// sides. Example: with dip 0 the result reduces to cos(deviation), so the angle
				// equals the well deviation.
				dTanPrincipalDip = Math.Tan(dDeviation) * Math.Tan(dDeviation) + 
					Math.Tan(dDip) * Math.Tan(dDip) -
						2.0 * Math.Tan(dDeviation) * Math.Tan(dDip) *
							Math.Cos(dStrikeRadians - dAzimuth);
				
				dCosAlphaMinusStrike = (dCosPhiH * dCosPhiH + dCosAlpha * dCosAlpha - dTanPrincipalDip) / (2.0 * dCosPhiH * dCosAlpha);
				
				// Math.Acos returns NaN if rounding pushes the ratio outside [-1, 1], and the NaN
				// then flows into every later value.
				dCosPrincipalAlpha = Math.Acos(dCosAlphaMinusStrike);
				
				// dDipYPerm weights ky by cos² and kx by sin² of the azimuth. The polar
				// permeability blends that with kz by the angle found above. Example: with kx = ky
				// = kz = 100 at zero deviation and zero dip, the polar permeability, the tilt and
				// dEquivalentWidth all come out at 100.
				dDipYPerm = dYPerm * Math.Cos(dAzimuth) * Math.Cos(dAzimuth) + dXPerm * Math.Sin(dAzimuth) * Math.Sin(dAzimuth);
				dPolarPerm = dDipYPerm * Math.Cos(dCosPrincipalAlpha) * Math.Cos(dCosPrincipalAlpha) + dZPerm * Math.Sin(dCosPrincipalAlpha) * Math.Sin(dCosPrincipalAlpha);
				
				if (dDipYPerm == 0) {
					dEllipseTilt = 0;
				} else {
					dEllipseTilt = (dXPerm * dYPerm) / (dDipYPerm);
				}
				if (dPolarPerm * dEllipseTilt == 0) {
					dEquivalentWidth = 0;
				} else {
					dEquivalentWidth = Math.Sqrt(dPolarPerm * dEllipseTilt);
				}
			}
			
			// The stored skin is used here, so a caller must set dMechSkin before calling to get a
			// meaningful permeability.
			dDamagePerm = dEquivalentWidth / (dS / Math.Log(dr / dRw) + 1.0);
			PMData.MaterialProperties.Well[iSubLayer].dDamagePerm = dDamagePerm;
			
			
			// Vertical well: each regional permeability is scaled by dDamagePerm/dEquivalentWidth.
			// Example: kx 100, ky 50 and kz 10 with a ratio of 1/3 give 33.3, 16.7 and 3.3. If
			// either value is zero, all three are set to 0.
			if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_vertical) {	// non-deviated well
				dPolarPerm = PMData.MaterialProperties.Well[iSubLayer].dDamagePerm;		
				if (dPolarPerm != 0 && dEquivalentWidth != 0) {
					PMData.MaterialProperties.Well[iSubLayer].dDamagePermX = dXPerm* (dPolarPerm/dEquivalentWidth);
					PMData.MaterialProperties.Well[iSubLayer].dDamagePermY = dYPerm* (dPolarPerm/dEquivalentWidth);
					PMData.MaterialProperties.Well[iSubLayer].dDamagePermZ = dZPerm* (dPolarPerm/dEquivalentWidth);
				} else {
					PMData.MaterialProperties.Well[iSubLayer].dDamagePermX = 0.0;
					PMData.MaterialProperties.Well[iSubLayer].dDamagePermY = 0.0;
					PMData.MaterialProperties.Well[iSubLayer].dDamagePermZ = 0.0;
					
				}
			}
			
			// Horizontal well: the same scaling is applied through dBeta. A well with neither
			// orientation leaves dDamagePermX, dDamagePermY and dDamagePermZ unchanged.
			if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_horizontal) { // horizontal well
				if (dEquivalentWidth != 0) {
					dBeta = (PMData.MaterialProperties.Well[iSubLayer].dDamagePerm/dEquivalentWidth);
				} else {
					dBeta = 0.0;
				}
				PMData.MaterialProperties.Well[iSubLayer].dDamagePermX = dXPerm* dBeta;
				PMData.MaterialProperties.Well[iSubLayer].dDamagePermY = dYPerm* dBeta;
				PMData.MaterialProperties.Well[iSubLayer].dDamagePermZ = dZPerm* dBeta;
			}
		}
		
		
		/// <summary>
		/// Needs exactly three selected nodes. For each interface level from 0 to iNumSubLayers, it
		/// takes those nodes with their depth lowered by the layers above the level. It fits a
		/// plane ax+by+cz=d through them and scales the plane so its largest coefficient has
		/// magnitude 1. DetermineThicknesses then recomputes every node from the planes. Returns
		/// false if the selection count is not 3 or if the points give no plane.
		/// </summary>
		public bool CalculatePlanes(int iMode) {
			double dMAG;
			double[]  x = null;
			double[]  y;
			double[]  z;
			int i;
			
			x = null;
			y = null;
			z = null;
			
			if (GetNumberOfSelectedNodes() != 3)
				return false;
			x = new double[6];
			y = new double[6];
			z = new double[6];
			
			for (int level = 0; level <= PMData.ResGeometry.iNumSubLayers; level++) {
				int selected = 0;
				for (int node = 0; node < PMData.ResGeometry.iNumNodes; node++) {
					if (PMData.ResGeometry.Area[node].selected) {
						if( selected < 6 ) {
							x[selected] = PMData.ResGeometry.Area[node].x;
							y[selected] = PMData.ResGeometry.Area[node].y;
							z[selected] = PMData.ResGeometry.Area[node].GetZ();
							// The z value at level L is GetZ minus thickness[0] through
							// thickness[L-1]. Example: a depth of 1000 with thicknesses 20 and 30
							// gives 950 at level 2.
							for (i = 0; i < level; i++) {
								z[selected] -= PMData.ResGeometry.Area[node].thickness[i];
							}
                            selected++;
						}
					}
				}
				
				// Two edge vectors from point 0 feed a cross product, which gives the normal (a,
				// b, c). Setting d to the normal dotted with point 0 makes every point of the
				// plane satisfy ax+by+cz=d. Example: the points (0,0,0), (1,0,0) and (0,1,0) give
				// a normal of (0,0,1) and d 0.
				x[3] = x[1] - x[0];
				y[3] = y[1] - y[0];
				z[3] = z[1] - z[0];
				
				x[4] = x[2] - x[0];
				y[4] = y[2] - y[0];
				z[4] = z[2] - z[0];
				
				PMData.IFPlanes[level].a = y[3]*z[4] - z[3]*y[4];
				PMData.IFPlanes[level].b = z[3]*x[4] - x[3]*z[4];
				PMData.IFPlanes[level].c = x[3]*y[4] - y[3]*x[4];
				PMData.IFPlanes[level].d = PMData.IFPlanes[level].a*x[0] + PMData.IFPlanes[level].b*y[0] + PMData.IFPlanes[level].c*z[0];
				
				// A zero normal means the three points coincide or lie on one line. Planes for
				// earlier levels are already overwritten by then, and DetermineThicknesses does
				// not run.
				if (PMData.IFPlanes[level].a == 0 && PMData.IFPlanes[level].b == 0 && PMData.IFPlanes[level].c == 0) {
				    MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_RES_ERR_22"), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
				
				// Dividing by the largest absolute coefficient keeps the same plane, because all
				// ratios are unchanged. Example: (0, 0, 4) with d 8 becomes (0, 0, 1) with d 2.
				dMAG = Math.Abs(PMData.IFPlanes[level].a);
				if (Math.Abs(PMData.IFPlanes[level].b) > dMAG)
					dMAG = Math.Abs(PMData.IFPlanes[level].b);
				if (Math.Abs(PMData.IFPlanes[level].c) > dMAG)
					dMAG = Math.Abs(PMData.IFPlanes[level].c);
				
				if (dMAG > 0) {
					PMData.IFPlanes[level].a = PMData.IFPlanes[level].a/dMAG;
					PMData.IFPlanes[level].b = PMData.IFPlanes[level].b/dMAG;
					PMData.IFPlanes[level].c = PMData.IFPlanes[level].c/dMAG;
					PMData.IFPlanes[level].d = PMData.IFPlanes[level].d/dMAG;
				}
			}
			
			DetermineThicknesses(iMode);
			
			return true;
		}
		
		/*****************************************************************************
		* Determines the number of nodes that are currently selected.					 *
		* 	Limits the number to a maximum of 3.										 *
		*****************************************************************************/
		public int GetNumberOfSelectedNodes() {
			int iCount = 0;
			for (int iNode = 0; iNode < PMData.ResGeometry.iNumNodes; iNode++) {
				if (PMData.ResGeometry.Area[iNode].selected) {
					iCount++;
				}
			}
			// More than three selected nodes clears the selection of every node and returns 0, so
			// callers never see a count above 3.
			if (iCount > 3) {
				for (int iNode = 0; iNode < PMData.ResGeometry.iNumNodes; iNode++) {
					PMData.ResGeometry.Area[iNode].selected = false;
				}
				return 0;
			}
			return iCount;
		}
		/*****************************************************************************
		* Computes the depth of the top and the layer thicknesses of every node     *
		* from the interface planes.                                                 *
		*****************************************************************************/
		public void DetermineThicknesses(int iMode) {
			// The buffer holds 32 levels, so iNumSubLayers must not exceed 31. A top plane with c
			// = 0 has no z value at any x, y, so the method exits and no node changes.
			double[] zLevel = new double[32];
			int iNode, level;
			
			if (PMData.IFPlanes[0].c == 0)
				return;
			
			for (iNode = 0; iNode < PMData.ResGeometry.iNumNodes; iNode++) {
				for (level = 0; level <= PMData.ResGeometry.iNumSubLayers; level++) {
					// Each plane is solved for z: z = (d − a·x − b·y) / c.
					zLevel[level] = (PMData.IFPlanes[level].d - PMData.IFPlanes[level].a*PMData.ResGeometry.Area[iNode].x
						- PMData.IFPlanes[level].b*PMData.ResGeometry.Area[iNode].y) / PMData.IFPlanes[level].c;
					if (iMode == puConstants.CALCULATE_UPPER_PLANE_ONLY)
						break;
				}
				// SetZ receives the negated top-plane value. In upper-plane-only mode the
				// thicknesses are left untouched.
				PMData.ResGeometry.Area[iNode].SetZ(-zLevel[0]);
				if (iMode == puConstants.CALCULATE_UPPER_PLANE_ONLY)
					continue;
				// The thickness of layer L is the drop between planes L and L+1. Example: plane
				// values of -1000 and -1020 give 20.
				for (level = 0; level < PMData.ResGeometry.iNumSubLayers; level++) {
					PMData.ResGeometry.Area[iNode].thickness[level] = zLevel[level] - zLevel[level+1];
				}
			}
		}
		
		
		/// <summary>
		/// Inverse of CalculateKD: the skin is (dEquivalentWidth / dDamagePerm − 1) · ln(r/rw).
		/// Example: 100 / 33.33 − 1 = 2, and with ln(r/rw) = 1 the skin is 2. A zero dDamagePerm
		/// gives an infinite or NaN skin, because double division does not throw.
		/// </summary>
		public void CalculateSkin(double dDamageRadius, double dDamagePerm, int iSubLayer) {
			double dAzimuth, dDeviation, dEquivalentWidth, dPolarPerm;
			double dStrike = 0, dDip = 0, dCosAlpha, dCosPhiH, dTanPrincipalDip;
			double dStrikeRadians, dCosPrincipalAlpha, dCosAlphalMinusStrike;
			double dDipYPerm, dEllipseTilt, dBeta;
			int    iWellRegion;
			
			double dr = dDamageRadius;
			double dRw = PMData.WellConfig.dWellBoreRadius;
			// The same guards as in CalculateKD apply, but here the skin is set to 0.
			if (dr == 0 || dRw == 0) {
				PMData.MaterialProperties.Well[iSubLayer].dMechSkin = 0;
				return;
			}
			
			if (dr == dRw) {
				PMData.MaterialProperties.Well[iSubLayer].dMechSkin = 0;
				return;
			}
			// Finds the well region the same way as CalculateKD. The local variable feeds the ref
			// parameter and is then copied into RTData.
			iWellRegion = 0;
			RTData.iWellRegion = 0;
			
			if (PMData.ResGeometry.iNumRadialRegions < 2) {
				bCheckIfInReservoir(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, puConstants.CHECKIF_UPPERPLANE, ref iWellRegion);
				RTData.iWellRegion = iWellRegion;
			}
			
			
			
			double dXPerm = PMData.MaterialProperties.Regional[iSubLayer, RTData.iWellRegion].dXPerm;
			double dYPerm    = PMData.MaterialProperties.Regional[iSubLayer, RTData.iWellRegion].dYPerm;
			double dZPerm    = PMData.MaterialProperties.Regional[iSubLayer, RTData.iWellRegion].dZPerm;
			dAzimuth = PMData.WellConfig.dAzimuth + (90-PMData.MaterialProperties.Regional[iSubLayer, RTData.iWellRegion].dXPrincipalDir);
			dAzimuth = dAzimuth * 0.017453292519943295;
			dDeviation = PMData.WellConfig.dDeviation * 0.017453292519943295;
			
			if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_horizontal) {		// Horizontal well.
				dPolarPerm = 
					Math.Sqrt(dXPerm * dXPerm * Math.Cos(dAzimuth) * Math.Cos(dAzimuth) + 
					          dYPerm * dYPerm * Math.Sin(dAzimuth) * Math.Sin(dAzimuth));
				dEquivalentWidth = Math.Sqrt(dZPerm * dPolarPerm);
			} else {					// Deviated well.
				GetDipAndStrike(ref dDip, ref dStrike, iSubLayer);
				dStrikeRadians = (180 + dStrike);
				dStrikeRadians = dStrikeRadians % 360;
				dStrikeRadians = (dStrikeRadians * 0.017453292519943295);
				
				dDip = dDip * 0.017453292519943295;
				dCosPhiH = 1.0 / Math.Cos(dDip);
				
				dCosAlpha = 1.0 / Math.Cos(dDeviation);
				
				dTanPrincipalDip = Math.Tan(dDeviation) * Math.Tan(dDeviation) + 
					Math.Tan(dDip) * Math.Tan(dDip) -
						2.0 * Math.Tan(dDeviation) * Math.Tan(dDip) *
							Math.Cos(dStrikeRadians - dAzimuth);
				
				dCosAlphalMinusStrike = (dCosPhiH * dCosPhiH + dCosAlpha * dCosAlpha - dTanPrincipalDip) / (2.0 * dCosPhiH * dCosAlpha);
				
				dCosPrincipalAlpha = Math.Acos(dCosAlphalMinusStrike);
				
				dDipYPerm = dYPerm * Math.Cos(dAzimuth) * Math.Cos(dAzimuth) + dXPerm * Math.Sin(dAzimuth) * Math.Sin(dAzimuth);
				dPolarPerm = dDipYPerm * Math.Cos(dCosPrincipalAlpha) * Math.Cos(dCosPrincipalAlpha) + dZPerm * Math.Sin(dCosPrincipalAlpha) * Math.Sin(dCosPrincipalAlpha);
				if (dDipYPerm == 0) {
					dEllipseTilt = 0;
				} else {
					dEllipseTilt = (dXPerm * dYPerm) / (dDipYPerm);
				}
				// Unlike CalculateKD, there is no zero guard, so a negative product gives NaN.
				dEquivalentWidth = Math.Sqrt(dPolarPerm * dEllipseTilt);
			}
			// The horizontal-well scaling below divides the stored Well[iSubLayer].dDamagePerm,
			// not the dDamagePerm argument. Vertical and deviated wells leave X, Y and Z
			// unchanged.
			PMData.MaterialProperties.Well[iSubLayer].dMechSkin = (dEquivalentWidth / dDamagePerm - 1) * Math.Log(dr / dRw);
			if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_horizontal) {
				if (dEquivalentWidth != 0) {
					dBeta = PMData.MaterialProperties.Well[iSubLayer].dDamagePerm / dEquivalentWidth;
				} else {
					dBeta = 0.0;
				}
				PMData.MaterialProperties.Well[iSubLayer].dDamagePermX = dXPerm * dBeta;
				PMData.MaterialProperties.Well[iSubLayer].dDamagePermY = dYPerm * dBeta;
				PMData.MaterialProperties.Well[iSubLayer].dDamagePermZ = dZPerm * dBeta;
			}
		}
		
		/// <summary>
		/// With UseNewMapping set, the outputs are not written, so the caller's values stay as they
		/// were. Otherwise y is negated and x is copied; example: (10, 20) becomes (10, -20).
		/// </summary>
		public void ConvertFromNEtoSE(double dx, double dy, ref double dxNew, ref double dyNew) {
			if(UseNewMapping){
				return;
			}
			
			dyNew = -dy;
			
			dxNew = dx;
		}
		
		/// <summary>
		/// Turns a data range into rounded axis limits for iTicks ticks; iTicks must be above 1 or
		/// the block size divides by zero. The digit counts of the maximum and of the block size
		/// decide how many digits RND2 keeps when rounding down the lower limit. The upper limit is
		/// then rebuilt as lower + (iTicks − 1) × block, so the ticks land evenly.
		/// </summary>
		public void CosmeticScaling2(ref double dMin, ref double dMax, int iTicks) 
		{
            double dRange, dBlockSize;
            double dUpperLimit, dLowerLimit, dExp;
            int iExpMin = 1;
            int LowerSig = 0, UpperSig = 0, ExpChange, Temp;
            string szYMax = null;

            Boolean Rur = false;

            dBlockSize = 0.0;
            dUpperLimit = dMax;
            dLowerLimit = dMin;
            // An all-zero range becomes 0 to 1 without rounding.
            if (dUpperLimit == 0 && dLowerLimit == 0) {
                dMax = 1;
                return;
            }

            dBlockSize = (dUpperLimit - dLowerLimit) / (iTicks - 1);

            Rur = true;

            if (Rur == true)
            {
                iExpMin = 1;
                dExp = dUpperLimit;

                // Check if it is zero
                if (dUpperLimit == 0) {
                    UpperSig = 0;
                } else {
                    // UpperSig counts the characters before '.' in the string form, excluding a
                    // minus sign. Text with no '.' uses the whole length. Values between -1 and 1
                    // count as 0. Examples: 1234 gives 4, 12.5 gives 2, -12.5 gives 2 and 0.5
                    // gives 0.
                    szYMax = dUpperLimit.ToString();
                    UpperSig = szYMax.IndexOf(".");
                    if (dUpperLimit < 0) {
                        UpperSig--;
                    }

                    if (UpperSig < 1) {
                        UpperSig = szYMax.Length;
                    } else if (UpperSig == 1) {
                        if (dUpperLimit > -1 && dUpperLimit < 1) {
                            UpperSig = 0;
                        }
                    }
                }

                // Check if the block size is zero
                if (dBlockSize == 0) {
                    LowerSig = 0;
                } else {
                    dExp = dBlockSize;
                    szYMax = dBlockSize.ToString();
                    LowerSig = szYMax.IndexOf(".");
                    if (dBlockSize < 0) {
                        LowerSig--;
                    }

                    if (LowerSig < 1) {
                        LowerSig = szYMax.Length;
                    } else if (LowerSig == 1) {
                        if (dBlockSize > -1 && dBlockSize < 1) {
                            LowerSig = 0;
                        }
                    }
                }

                // Example: a maximum of 1234 (4 digits) and a block of 123.4 (3 digits) give
                // ExpChange 1, so RND2 is passed 0 − iExpMin.
                ExpChange = UpperSig - LowerSig;

                dRange = dUpperLimit - dLowerLimit;
                // A range under 5 raises iExpMin to 2, which lowers every digit argument passed to
                // RND2 by one more.
                if (dRange < 5.0) {
                    iExpMin = 2;
                }

                // Positive data whose range matches one of these cases starts the axis at zero.
                // Example: lower 3 and upper 9 give a range of 6 under 10 with lower under 5, so
                // the axis starts at 0.
                if (dLowerLimit > 0.0) {
                    if ((dLowerLimit < 0.5 && dRange < 2.0) ||
                        (dLowerLimit < 5.0 && dRange < 10.0) ||
                        (dLowerLimit > 0.0 && dLowerLimit < 1.0 && dRange > 2.0) ||
                        (dLowerLimit > 0.0 && dLowerLimit < 10.0 && dRange >= 10.0) ||
                        (dLowerLimit > 0.0 && dLowerLimit < 50.0 && dRange >= 100.0) ||
                        (dLowerLimit < 200.0 && dUpperLimit > 10000.0)) {
                        dLowerLimit = 0.0;
                        goto DONE;
                    }
                }
                if (ExpChange > 2) {
                    dLowerLimit = RND2(dLowerLimit, dBlockSize, -1, 2 - iExpMin);
                } else if (ExpChange == 2) {
                    dLowerLimit = RND2(dLowerLimit, dBlockSize, -1, 1 - iExpMin);
                } else if (ExpChange == 1) {
                    dLowerLimit = RND2(dLowerLimit, dBlockSize, -1, 0 - iExpMin);
                } else if (ExpChange == 0 ) {
                    if (UpperSig >= 2) {
                        dLowerLimit = RND2(dLowerLimit, dBlockSize, -1, 1 - iExpMin);
                    } else if (UpperSig == 1) {
                        dLowerLimit = RND2(dLowerLimit, dBlockSize, -1, 0 - iExpMin);
                    } else if (UpperSig == 0) {
                        dLowerLimit = RND2(dLowerLimit, dBlockSize, -1, -1 - iExpMin);
                    } else if (UpperSig == -1) {
                        dLowerLimit = RND2(dLowerLimit, dBlockSize, -1, -2 - iExpMin);
                    } else if (UpperSig == -2) {
                        dLowerLimit = RND2(dLowerLimit, dBlockSize, -1, -3 - iExpMin);
                    }
                } else {
                    dLowerLimit = RND2(dLowerLimit, dBlockSize, -1, 0 - iExpMin);
                }

                // Only ranges wider than 5 pass through GetNiceMinNumber.
                if ((dUpperLimit - dLowerLimit) > 5) {
                    dLowerLimit = GetNiceMinNumber(dLowerLimit, dUpperLimit);
                }

                // Both paths meet here. The block size is recomputed from the possibly changed
                // lower limit, and its sign is removed so GetNiceBlockSize sees a positive value,
                // then restored.
                DONE: ;
                dRange = dUpperLimit - dLowerLimit;
                dBlockSize = (dUpperLimit - dLowerLimit) / (iTicks - 1);

                Temp = 1;

                if (dBlockSize < 0) {
                    dBlockSize = -1 * dBlockSize;
                    Temp = -1;
                }
                dBlockSize = GetNiceBlockSize(dBlockSize, dRange);
                dBlockSize *= Temp;
                // Example: a lower limit of 0, a nice block of 25 and 5 ticks give an upper limit
                // of 100.
                dUpperLimit = dLowerLimit + (iTicks - 1) * dBlockSize;
            }

            dMin = dLowerLimit;
            dMax = dUpperLimit;

        }

        /// <summary>
        /// Chooses the reset that matches the active coordinate mapping.
        /// </summary>
        public void ResetReservoirScale() 
        {
            if(UseNewMapping){
                ResetReservoirScaleNew();
            } else {
                ResetReservoirScaleOld();
            }
        }

        public void ResetReservoirScaleOld() 
        {
            // A 4000 by 2000 window centred on the origin.
            RTData.dXDistance = 4000;
            RTData.dYDistance = 2000;
            RTData.dXMax =  2000;
            RTData.dXMin = -2000;
            RTData.dYMax =  1000;
            RTData.dYMin = -1000;
        }

        public void ResetReservoirScaleNew() 
        {
            // Applies the default limits and then copies them into the zoom rectangle, with top
            // taking YMax and bottom taking YMin.
            ResetReservoirScaleOld();
            rCurrentZoomRectangle.left = RTData.dXMin;
            rCurrentZoomRectangle.right = RTData.dXMax;
            rCurrentZoomRectangle.bottom = RTData.dYMin;
            rCurrentZoomRectangle.top = RTData.dYMax;
        }


		/// <summary>
		/// Resets the region capacity to NUM_MAX_REGIONS_MASTER before anything reads it. It
		/// disposes the old MaterialProperties when it implements IDisposable, then builds one well
		/// record per layer and a [layer, region] grid of fresh regional records.
		/// bAllocateCopyReservoirDataArrays and bReAllocRegions read the capacity set here.
		/// </summary>
		public bool bAllocateMaterialPropertiesDataArrays() {
			RTData.iCurrentMaxRegions = puConstants.NUM_MAX_REGIONS_MASTER;
			
			if (PMData.MaterialProperties != null) {
			    IDisposable objDisposable = PMData.MaterialProperties as IDisposable;
			    if (objDisposable != null) {
			        objDisposable.Dispose();
			    }

                PMData.MaterialProperties = null;
			}
			
			PMData.MaterialProperties = new MATERIAL_PROPERTIES();
			
			if (PMData.MaterialProperties == null) {
				return false;
			}
			
			PMData.MaterialProperties.Well = new WELLBORE_MATERIAL_PROPS[puConstants.MAX_NUMBER_OF_LAYER];
			for (int i = 0; i < puConstants.MAX_NUMBER_OF_LAYER; i++) {
				PMData.MaterialProperties.Well[i] = new WELLBORE_MATERIAL_PROPS();
			}
			if (PMData.MaterialProperties.Well == null) {
				return false;
			}
			PMData.MaterialProperties.Regional = new REGIONAL_MATERIAL_PROPS[puConstants.MAX_NUMBER_OF_LAYER, RTData.iCurrentMaxRegions];
			if (PMData.MaterialProperties.Regional == null) {
				return false;
			}
			for (int iSubLayer = 0; iSubLayer < puConstants.MAX_NUMBER_OF_LAYER; iSubLayer++) {
				for (int iRegionNum = 0; iRegionNum < RTData.iCurrentMaxRegions; iRegionNum++) {
					PMData.MaterialProperties.Regional[iSubLayer, iRegionNum] = new REGIONAL_MATERIAL_PROPS();
					if (PMData.MaterialProperties.Regional[iSubLayer, iRegionNum] == null)
						return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Resizes the regional material grid and the region list to iNewCurrentMaxRegions. Entries
		/// below both the old and new counts stay at the same indices, new slots get fresh objects,
		/// and shrinking drops the entries past the new count.
		/// </summary>
		public bool bReAllocRegions(int iNewCurrentMaxRegions) {
			int i;
			REGIONAL_MATERIAL_PROPS[,] NewRegionalMaterialProperties;
			REGIONAL_MATERIAL_PROPS[]  TempWellMatirialProperties = null;
			
			NewRegionalMaterialProperties = null;
			
			TempWellMatirialProperties = new REGIONAL_MATERIAL_PROPS[400];
			for (i = 0; i < 400; i++) {
				TempWellMatirialProperties[i] = new REGIONAL_MATERIAL_PROPS();
			}
			
			NewRegionalMaterialProperties = new REGIONAL_MATERIAL_PROPS[puConstants.MAX_NUMBER_OF_LAYER, iNewCurrentMaxRegions];
			if (NewRegionalMaterialProperties == null) {
				bHandleError(ReservoirPanel, 101, "Memory allocation error");
				return false;
			}
			
			// keep the existing regions and their materials, add empty ones
			int iOldMaxRegions = PMData.MaterialProperties.Regional.GetLength(1);
			// The old count comes from the array's own second dimension, not from RTData, so the
			// loop stays in bounds even if the two disagree.
			for (int iSubLayer = 0; iSubLayer < puConstants.MAX_NUMBER_OF_LAYER; iSubLayer++) {
				for (i = 0; i < iNewCurrentMaxRegions; i++) {
					NewRegionalMaterialProperties[iSubLayer, i] = i < iOldMaxRegions ? PMData.MaterialProperties.Regional[iSubLayer, i] : new REGIONAL_MATERIAL_PROPS();
				}
			}
			PMData.MaterialProperties.Regional = NewRegionalMaterialProperties;
			
			RESERVOIR_REGION[] NewRegions = new RESERVOIR_REGION[iNewCurrentMaxRegions];
			for (i = 0; i < iNewCurrentMaxRegions; i++) {
				NewRegions[i] = i < PMData.ReservoirAreal.Regions.Length ? PMData.ReservoirAreal.Regions[i] : new RESERVOIR_REGION();
			}
			PMData.ReservoirAreal.Regions = NewRegions;
			// The capacity is recorded only after both arrays are replaced.
			RTData.iCurrentMaxRegions = iNewCurrentMaxRegions;
			
			return true;
		}
		
		/// <summary>
		/// A graph reset is a zoom to the extents.
		/// </summary>
		public void ResetGraph() {
			ZoomExtents();
		}
		
		/// <summary>
		/// Paints in layers, each drawn over the earlier ones: regions, outline, internal
		/// boundaries, constant-pressure edges, node labels, highlights, selection, then the
		/// movement arrow. With fewer than two nodes nothing is drawn.
		/// </summary>
		public void DrawReservoirShape(IntPtr hWnd) {
			Graphics objhDC = null;
			
			
			if (PMData.ResGeometry.iNumNodes < 2) {
				return;
			}
			
            // Update the screen.
            objhDC = GetDeviceContext(hWnd);

            // Use drawing mode to determine how echo drawing of one line to the next combines with background
            int iStoredROP2;
            // The raw HDC from GetHdc must be returned with ReleaseHdc before any Graphics drawing
            // call, or GDI+ refuses to draw.
            if( RTData.bShowRegionColours ) iStoredROP2 = CWin32Wrapper.SetROP2(objhDC.GetHdc(), RTData.iDrawingMode);
            else iStoredROP2 = CWin32Wrapper.SetROP2(objhDC.GetHdc(), (int)SET_ROP2.R2_COPYPEN);
            objhDC.ReleaseHdc();

            // This must run before DrawRegions and DrawReservoirOutline, which read the cached
            // ptScreen values.
            ReCalcScreenCoords();				// Convert real world co-ordinates to screen pixels.
            DrawRegions(objhDC);

            
            DrawReservoirOutline(objhDC);		// Draws the reservoir outline and geometrical features.

            DrawInternalNoFlowBoundaries(objhDC);

            DrawConstantPressureEdges(objhDC);

            AnnotateNodes(objhDC);				// Draw the nodes ID numbers.

            DrawHighlightedObjects(objhDC);		// Highlight the objects that the mouse cursor and
            //  keyboard currently point to, rather than the
            //  selected objects (which are highlited in another way).

            if (bSomethingSelected) {
                DrawSelectedObjects(objhDC);	// Highlight the objects that are selected .
            }

            if (bMovingNode || bMovingEdge || bMovingLine || bMovingWell || bMovingRes) {
                DrawMovementArrow(objhDC);
            }

            // The device context is kept when RTData.bUsingDirectDraw is set.
            if (!RTData.bUsingDirectDraw) {
                objhDC.Dispose();
            }
		}

		// Converts the node and well positions to screen pixels.
		public void ReCalcScreenCoords() {
			int i, iX = 0, iY = 0;
			double dX = 0, dY = 0;
			
			// no_external_bnds is the index of the last boundary node. Example: 10 nodes with 3
			// internal give 6, so the boundary nodes are 0 to 6. HighlightEdge wraps at this
			// index, and DrawConstantPressureEdges stops there.
			RTData.no_external_bnds = PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes - 1;
			for (i = 0; i < PMData.ResGeometry.iNumNodes; i++) {
				Trans2Screen(PMData.ResGeometry.Area[i].x, PMData.ResGeometry.Area[i].y, ref iX, ref iY);
				PMData.ResGeometry.Area[i].ptScreen = new Point(iX, iY);
			}
			
			// well entry point, and exit point (deviated well) or toe (horizontal well)
			Trans2Screen(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, ref PMData.WellConfig.iXPosition, ref PMData.WellConfig.iYPosition);
			dX = PMData.WellConfig.dXPosition;
			dY = PMData.WellConfig.dYPosition;
			// A horizontal well's end lies from the entry point along the compass azimuth, turned
			// into a math angle as 90 − azimuth, at the end distance of the last perforation.
			// Example: azimuth 0 and a distance of 500 give (x, y + 500). This needs at least one
			// perforation. A deviated well's end comes from bCheckVertWellSlant; a vertical well
			// ends at its entry point.
			if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_horizontal) {
				double dAngle = (90.0 - PMData.WellConfig.dAzimuth) * Math.PI / 180.0;
				double dDist = PMData.WellConfig.perforations[PMData.WellConfig.iNumPerforations - 1].dEnd;
				dX = dX + dDist * Math.Cos(dAngle);
				dY = dY + dDist * Math.Sin(dAngle);
			} else if (PMData.WellConfig.dDeviation != 0.0) {
				bCheckVertWellSlant(ref dX, ref dY);
			}
			Trans2Screen(dX, dY, ref PMData.WellConfig.iXPositionEnd, ref PMData.WellConfig.iYPositionEnd);
		}
		
		// Fills each areal region with its colour for the current layer.
		public void DrawRegions(Graphics objhDC) {
			// Nothing is filled until the outline is complete (bDrawn).
			int k, j, iNode, iColour;
			uint uColour;
			
			if (!PMData.ResGeometry.bDrawn)
				return;
			
			for (k = 0; k < PMData.ReservoirAreal.iNumRegions; k++) {
				System.Collections.Generic.List<Point> Points = new System.Collections.Generic.List<Point>();
				for (j = 0; j < PMData.ReservoirAreal.Regions[k].iNumNodes; j++) {
					iNode = PMData.ReservoirAreal.Regions[k].Nodes[j];
					// Node indices at or beyond the current node count are skipped, and a region
					// left with fewer than three points is not drawn.
					if (iNode < PMData.ResGeometry.iNumNodes)
						Points.Add((Point)PMData.ResGeometry.Area[iNode].ptScreen);
				}
				if (Points.Count < 3)
					continue;
				
				if (RTData.bShowRegionColours) {
					// SetROP2 has no effect on GDI+, so blend/overwrite is the alpha of the brush
					iColour = PMData.ReservoirAreal.Regions[k + PMData.ResGeometry.iNumRadialRegions - 1].iColourIndex[RTData.iCurrentSubLayer];
					// The colour index is clamped into ColorArray. Each entry is unpacked as
					// 0xRRGGBB with alpha iAlphaBlending; example: 0xFF8000 gives red 255, green
					// 128, blue 0.
					uColour = RTData.ColorArray[Math.Min(Math.Max(iColour, 0), RTData.ColorArray.Length - 1)];
					using (SolidBrush objBrush = new SolidBrush(Color.FromArgb(RTData.iAlphaBlending, (int)((uColour >> 16) & 0xFF), (int)((uColour >> 8) & 0xFF), (int)(uColour & 0xFF)))) {
						objhDC.FillPolygon(objBrush, Points.ToArray());
					}
				} else {
					objhDC.DrawPolygon(DrawingTools.objRegionsOFFOutlinePen, Points.ToArray());
				}
			}
		}
		
		// Draws the reservoir outline, the internal lines and the nodes.
		public void DrawReservoirOutline(Graphics objhDC) {
			// The boundary nodes are the first iNumNodes − iNumInternalNodes entries of Area.
			int i, iNumBoundaryNodes;
			Pen objPen;
			Point pt;
			
			iNumBoundaryNodes = PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes;
			if (bHighlightAllEdges || bMovingRes)
				objPen = DrawingTools.objForeGroundPen_5;
			else
				objPen = DrawingTools.objForeGroundPen_2;
			
			Point[] Outline = new Point[iNumBoundaryNodes];
			for (i = 0; i < iNumBoundaryNodes; i++) {
				Outline[i] = (Point)PMData.ResGeometry.Area[i].ptScreen;
			}
			// Once bDrawn is set the outline is closed as a polygon; while it is still being drawn
			// it stays an open polyline.
			if (iNumBoundaryNodes > 1) {
				if (PMData.ResGeometry.bDrawn)
					objhDC.DrawPolygon(objPen, Outline);
				else
					objhDC.DrawLines(objPen, Outline);
			}
			
			// Internal lines are drawn straight between their two end nodes, ignoring control
			// points.
			for (i = 0; i < PMData.ResGeometry.ArealConfig.iNoLines; i++) {
				objhDC.DrawLine(DrawingTools.objForeGroundPen_1,
					(Point)PMData.ResGeometry.Area[PMData.ResGeometry.ArealConfig.Lines[i].pt1].ptScreen,
					(Point)PMData.ResGeometry.Area[PMData.ResGeometry.ArealConfig.Lines[i].pt2].ptScreen);
			}
			
			for (i = 0; i < PMData.ResGeometry.iNumNodes; i++) {
				pt = (Point)PMData.ResGeometry.Area[i].ptScreen;
				// Each node gets a 6×6 square centred on its screen point.
				objhDC.FillRectangle(DrawingTools.objForegroundBrush, pt.X - 3, pt.Y - 3, 6, 6);
			}
		}


		// Draws the internal no_flow/ constant_pressure boundary
		public void DrawInternalNoFlowBoundaries(Graphics objhDC) {
			int xStart = 0, yStart = 0, xEnd = 0, yEnd = 0;
			Boolean bNo_Flow = true;
			
			// The slider marker is drawn once: a 12×12 background square erases the old mark, an
			// 8×8 square is drawn on top, and the flag is cleared.
			if (RTData.bMovingSlider) {
				Trans2Screen(RTData.dCurrSliderX, RTData.dCurrSliderY, ref xStart, ref yStart);
				objhDC.FillRectangle(DrawingTools.objBackgroundBrush, xStart - 6, yStart - 6, 12, 12);
				objhDC.FillRectangle(DrawingTools.objForegroundBrush, xStart - 4, yStart - 4, 8, 8);
				RTData.bMovingSlider = false;
			}
			
			// A line is drawn if it has control points or Flags[0] is set. Segment k ends at
			// control point k and is drawn only when Flags[k] is true. Example: two control points
			// give pt1→cp0 (Flags[0]), cp0→cp1 (Flags[1]) and cp1→pt2 (Flags[2]).
			for (int iLine = PMData.ResGeometry.ArealConfig.iNoLines-1; iLine >= 0; iLine--) {
				if (PMData.ResGeometry.ArealConfig.Lines[iLine].iNumControlPoints > 0 || PMData.ResGeometry.ArealConfig.Lines[iLine].Flags[0] == true) {
					// Find the 1st refernce point.
					int iControlPoint;
					int iPoint = PMData.ResGeometry.ArealConfig.Lines[iLine].pt1;
					double dxStart, dxEnd;
					dxStart = PMData.ResGeometry.Area[iPoint].x;
					double dyStart = PMData.ResGeometry.Area[iPoint].y;
					
					// Draw the lines which make up the internal constant presure/ no flow boundary
					for (iControlPoint = 0; iControlPoint < PMData.ResGeometry.ArealConfig.Lines[iLine].iNumControlPoints; iControlPoint++) {
						// Draw line from start to end.
						dxEnd = PMData.ResGeometry.ArealConfig.Lines[iLine].ControlPoints[iControlPoint].x;
						double dyEnd = PMData.ResGeometry.ArealConfig.Lines[iLine].ControlPoints[iControlPoint].y;
						if (PMData.ResGeometry.ArealConfig.Lines[iLine].Flags[iControlPoint] == bNo_Flow) {
							Trans2Screen(dxStart, dyStart, ref xStart, ref yStart);
							Trans2Screen(dxEnd, dyEnd, ref xEnd, ref yEnd);
							objhDC.DrawLine(DrawingTools.objForeGroundPen_3, xStart, yStart, xEnd, yEnd);
						}
						
						// The end of this segment becomes the start of the next, whether or not it
						// was drawn.
						dxStart = dxEnd;
						dyStart = dyEnd;
					}
					
					// draw one more line to second reference point,
					// because the loop only draws to the last control point,
					// and assumes that the final line is already drawn.
					if (PMData.ResGeometry.ArealConfig.Lines[iLine].Flags[iControlPoint] == bNo_Flow) {
						iPoint = PMData.ResGeometry.ArealConfig.Lines[iLine].pt2;
						dxEnd = PMData.ResGeometry.Area[iPoint].x;
						double dyEnd = PMData.ResGeometry.Area[iPoint].y;
						
						Trans2Screen(dxStart, dyStart, ref xStart, ref yStart);
						Trans2Screen(dxEnd, dyEnd, ref xEnd, ref yEnd);
						objhDC.DrawLine(DrawingTools.objForeGroundPen_3, xStart, yStart, xEnd, yEnd);
					}
				}
			}
		}

		/// <summary>
		/// Labels appear only after the outline is complete and node IDs are switched on.
		/// </summary>
		public void AnnotateNodes(Graphics objhDC) {
			if (PMData.ResGeometry.bDrawn) {
				if (RTData.bShowNodeID) {
					for (int iNode = 0; iNode < PMData.ResGeometry.iNumNodes; iNode++) {
						AnnotateNode(objhDC, iNode);
					}
				}
			}
		}
		
		/// <summary>
		/// Each kind is drawn while it is either highlighted or being moved.
		/// </summary>
		public void DrawHighlightedObjects(Graphics objhDC) {
			if (bHighlightEdge == true || bMovingEdge == true) {
				HighlightEdge(objhDC, iHighlightEdge);
			}
			
			if (bHighlightNode == true || bMovingNode == true) {
				HighlightNode(objhDC, iHighlightNode);
			}
			if (bHighlightLine == true || bMovingLine == true) {
				HighlightLine(objhDC, iHighlightLine);
			}
		}
		
		/// <summary>
		/// Draws the edge thick and marks both of its end nodes.
		/// </summary>
		public void HighlightEdge(Graphics objhDC, int iEdge) {
			DrawEdge(objhDC, iEdge,  DrawingTools.objForeGroundPen_5);
			HighlightNode(objhDC, iEdge);
			int iNextNode;
			// Edge i runs from node i to node i + 1, wrapping past the last boundary node.
			// Example: with no_external_bnds 6, edge 6 joins nodes 6 and 0.
			if (iEdge + 1 > RTData.no_external_bnds) {
				iNextNode = 0;
			} else {
				iNextNode = iEdge + 1;
			}
			HighlightNode(objhDC, iNextNode);
		}
		/// <summary>
		/// Converts from world coordinates on every call instead of reading ptScreen, so it does
		/// not depend on ReCalcScreenCoords having run.
		/// </summary>
		public void DrawEdge(Graphics objhDC, int iEdge, Pen objPen) {
			int x1 = 0, y1 = 0, x2 = 0, y2 = 0;
			int iNextNode = GetEdgeSecondNode(iEdge);
			
			Trans2Screen(PMData.ResGeometry.Area[iEdge].x, PMData.ResGeometry.Area[iEdge].y, ref x1, ref y1);
			Trans2Screen(PMData.ResGeometry.Area[iNextNode].x, PMData.ResGeometry.Area[iNextNode].y, ref x2, ref y2);
			objhDC.DrawLine(objPen, x1, y1, x2, y2);
		}
		
		/// <summary>
		/// Labels are 1-based, so node 0 is shown as "1", placed 4 pixels right of and below the
		/// node.
		/// </summary>
		public void AnnotateNode(Graphics objhDC, int iNode) {
			int iX = 0, iY = 0;
			
			Trans2Screen(PMData.ResGeometry.Area[iNode].x, PMData.ResGeometry.Area[iNode].y, ref iX, ref iY);
			objhDC.DrawString((iNode + 1).ToString(), DrawingTools.objNodeFont, DrawingTools.objForegroundBrush, iX + 4, iY + 4);
		}
		
		/// <summary>
		/// Draws a thick black 12×12 square with a white 8×8 square inside it.
		/// </summary>
		public void HighlightNode(Graphics objhDC, int iNode) {
			int iX = 0, iY = 0;
			
			Trans2Screen(PMData.ResGeometry.Area[iNode].x, PMData.ResGeometry.Area[iNode].y, ref iX, ref iY);
			objhDC.DrawRectangle(DrawingTools.objThickBlackPen, iX - 6, iY - 6, 12, 12);
			objhDC.DrawRectangle(DrawingTools.objWhitePenThick, iX - 4, iY - 4, 8, 8);
		}
		
		/// <summary>
		/// Draws every segment of the line, pt1 → control points → pt2, whatever its flags.
		/// </summary>
		public void HighlightLine(Graphics objhDC, int iLine) {
			int x1 = 0, y1 = 0, x2 = 0, y2 = 0;
			AREAL_LINE Line = PMData.ResGeometry.ArealConfig.Lines[iLine];
			
			Trans2Screen(PMData.ResGeometry.Area[Line.pt1].x, PMData.ResGeometry.Area[Line.pt1].y, ref x1, ref y1);
			// The loop runs iNumControlPoints + 1 times, and the last pass ends at pt2.
			for (int iControlPoint = 0; iControlPoint <= Line.iNumControlPoints; iControlPoint++) {
				if (iControlPoint < Line.iNumControlPoints)
					Trans2Screen(Line.ControlPoints[iControlPoint].x, Line.ControlPoints[iControlPoint].y, ref x2, ref y2);
				else
					Trans2Screen(PMData.ResGeometry.Area[Line.pt2].x, PMData.ResGeometry.Area[Line.pt2].y, ref x2, ref y2);
				objhDC.DrawLine(DrawingTools.objForeGroundPen_5, x1, y1, x2, y2);
				x1 = x2;
				y1 = y2;
			}
			HighlightNode(objhDC, Line.pt1);
			HighlightNode(objhDC, Line.pt2);
		}

        /// <summary>
        /// The inclusive limit takes in the closing edge from the last boundary node back to node
        /// 0. An edge is marked by the flow flag of its starting node.
        /// </summary>
        public void DrawConstantPressureEdges(Graphics objhDC)
        {
            for (int iEdge = 0; iEdge <= RTData.no_external_bnds; iEdge++)
            {
                if (PMData.ResGeometry.Area[iEdge].flow == true)
                {
                    DrawConstantPressureEdge(objhDC, iEdge);
                }
            }
        }

        /// <summary>
        /// The second pen is drawn over the first on the same segment.
        /// </summary>
        public void DrawConstantPressureEdge(Graphics objhDC, int iEdge)
        {
            DrawEdge(objhDC, iEdge, DrawingTools.objHighlightCPBoundPen1);
            DrawEdge(objhDC, iEdge, DrawingTools.objHighlightCPBoundPen2);
        }
		
		/// <summary>
		/// An index of -1 means nothing of that kind is selected.
		/// </summary>
		public void DrawSelectedObjects(Graphics objhDC) {
			if (iSelectedEdge > -1) {
				HighlightEdge(objhDC, iSelectedEdge);
			}
			if (iSelectedNode > -1) {
				HighlightNode(objhDC, iSelectedNode);
			}
			if (iSelectedLine > -1) {
				HighlightLine(objhDC, iSelectedLine);
			}
			return;
		}
		
		
		
		/***
		 Mutators and Accesors.
		***/
		public void MovingWell(bool bState) {
			// Turning a move on clears the other move flags (but not bMovingRes), sets
			// bMovingSomething and highlights the well. Turning it off clears only this flag, and
			// bMovingSomething stays set.
			if (bState == true) {
				bMovingWell = true;
				bMovingNode = false;
				bMovingEdge = false;
				bMovingLine = false;
				bMovingSomething = true;
			} else {
				bMovingWell = false;
			}
			HighLightWell(bState);
		}
		
		
		/// <summary>
		/// Only one highlight kind is active after a true call; a false call clears just this flag
		/// and leaves bSomethingWasHighlighted set.
		/// </summary>
		public void HighLightWell(bool bState) {
			if (bState == true) {
				bHighlightWell = true;
				bHighlightNode = false;
				bHighlightEdge = false;
				bHighlightLine = false;
				bSomethingWasHighlighted = true;
			} else {
				bHighlightWell = false;
			}
		}
		
		/// <summary>
		/// Records the moving node and highlights the same node, so iHighlightNode follows
		/// iMovingNode.
		/// </summary>
		public void MovingNode(bool bState, int iNode) {
			if (bState == true) {
				bMovingWell = false;
				bMovingNode = true;
				bMovingEdge = false;
				bMovingLine = false;
				bMovingSomething = true;
				iMovingNode = iNode;
			} else {
				bMovingNode = false;
			}
			HighLightNode(bState, iNode);
		}
		
		public void HighLightNode(bool bState, int iNode) {
			if (bState == true) {
				bHighlightWell = false;
				bHighlightNode = true;
				bHighlightEdge = false;
				bHighlightLine = false;
				bSomethingWasHighlighted = true;
				iHighlightNode = iNode;
			} else {
				bHighlightNode = false;
			}
		}
		
		/// <summary>
		/// Records the moving line and highlights the same line through HighLightLine.
		/// </summary>
		public void MovingLine(bool bState, int iLine) {
			if (bState == true) {
				bMovingWell = false;
				bMovingNode = false;
				bMovingEdge = false;
				bMovingLine = true;
				bMovingSomething = true;
				iMovingLine = iLine;
			} else {
				bMovingLine = false;
			}
			HighLightLine(bState, iLine);
		}
		
		public void HighLightLine(bool bState, int iLine) {
			if (bState == true) {
				bHighlightWell = false;
				bHighlightNode = false;
				bHighlightEdge = false;
				bHighlightLine = true;
				bSomethingWasHighlighted = true;
				iHighlightLine = iLine;
			} else {
				bHighlightLine = false;
			}
		}
		
		/// <summary>
		/// The only move setter that also clears bMovingRes.
		/// </summary>
		public void MovingEdge(bool bState, int iEdge) {
			if (bState == true) {
				bMovingRes = false;
				bMovingWell = false;
				bMovingNode = false;
				bMovingEdge = true;
				bMovingLine = false;
				bMovingSomething = true;
				iMovingEdge = iEdge;
			} else {
				bMovingEdge = false;
			}
			HighLightEdge(bState, iEdge);
		}
		
	}
}
