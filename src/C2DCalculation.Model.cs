/*
 * Edits and checks a 2D reservoir model and draws its planar view. It covers merging areal
 * regions, locating the exit point of a deviated well, validating geometry and material data,
 * snapping and scaling coordinates, and an undo ring of saved model snapshots. All methods share
 * state through PMData (geometry, well and material arrays), RTData (view extents, axis shifts and
 * the current layer/region/line cursors) and fields of this class such as the snap spacing and the
 * undo indices. Several paths call helpers in a fixed order; DeleteRegion, for example, finds the
 * two regions, merges them, shifts property columns, removes the region and relabels.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PMNumDataPrep
{
	public partial class C2DCalculation: IDisposable
	{
		/// <summary>
		/// Merges the two areal regions on either side of line iLineNo and removes one of them. It
		/// finds the regions, combines their outlines, and moves the merged region's material
		/// properties. It then shifts every later property column down by one in each sublayer,
		/// removes the region, relabels regions by distance from the well and drops nodes no longer
		/// used. Returns false only when CombineRegions fails.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool DeleteRegion(int iLineNo, int iPropertiesRegion)
		{
			int iStartRegion = 0, iEndRegion = 0, iReservoirProps, iLayer, iAux;
			int[] pt=null;
			bool bRes, bMirrorLine;
			StringBuilder sb = null;

			pt = new int[2];
			bRes = false;
			bMirrorLine = false;

			pt[0] = PMData.ResGeometry.ArealConfig.Lines[iLineNo].pt1;
			pt[1] = PMData.ResGeometry.ArealConfig.Lines[iLineNo].pt2;
			// iEndRegion receives the first region found with this line as an edge and
			// iStartRegion the second; both keep 0 if fewer regions share the line.
			GetRegions(iLineNo, ref iStartRegion, ref iEndRegion);

			if (bMirrorLine)
			{
				bRes = CombineRegions(iStartRegion, iEndRegion, iEndRegion, pt);
			}
			else
			{
				// On a failed merge nothing further is changed here and false is returned.
				if (!CombineRegions(iStartRegion, iEndRegion, iEndRegion))
					goto LReturn;
			}


			// move up all the properties
			iPropertiesRegion += (PMData.ResGeometry.iNumRadialRegions - 1); // in this moment we don't have the regions yet
			iEndRegion += (PMData.ResGeometry.iNumRadialRegions - 1);
			// Both indices are now property columns: areal region i is stored at column i +
			// iNumRadialRegions - 1, so with 3 radial regions areal region 2 is column 4. The copy
			// runs for every layer slot up to MAX_NUMBER_OF_LAYER, not just the sublayers in use.
			for (iReservoirProps = 0; iReservoirProps < puConstants.MAX_NUMBER_OF_LAYER; iReservoirProps++)
			{
				CopyRegionMaterials(iReservoirProps, iPropertiesRegion, iEndRegion);
			}

			// if the line is a mirror one, remove it
			if (bMirrorLine)
			{
				for (; iLineNo < PMData.ResGeometry.ArealConfig.iNoLines - 1; iLineNo++)
					PMData.ResGeometry.ArealConfig.Lines[iLineNo].op_Assign(PMData.ResGeometry.ArealConfig.Lines[iLineNo + 1]);

				PMData.ResGeometry.ArealConfig.Lines[PMData.ResGeometry.ArealConfig.iNoLines - 1].iNumControlPoints = 0;

				PMData.ResGeometry.ArealConfig.iNoLines = PMData.ResGeometry.ArealConfig.iNoLines - 1;				
			}

			// now delete the storage for upper storage region and move all regions with their properties
			// up to the multicomposite zones
			iLayer = PMData.ResGeometry.iNumSubLayers;
			// iEndRegion becomes the count of property columns (radial plus areal minus one, the
			// same bound CheckMaterials walks), and iPropertiesRegion the column of the region
			// being removed.
			iEndRegion = PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1;
			iPropertiesRegion = iStartRegion + PMData.ResGeometry.iNumRadialRegions - 1;
			// The shift loop uses RTData's current sublayer and region as cursors for
			// CutPasteRegionalMaterials, so the user's selection is saved here and restored after
			// the loop.
			iAux = RTData.iCurrentSubLayer;
			iReservoirProps = RTData.iCurrentRegion;

			for (RTData.iCurrentSubLayer = 0; RTData.iCurrentSubLayer < iLayer; RTData.iCurrentSubLayer++)
			{
				// Each pass moves column i+1 into column i through the buffer. For example, with 7
				// columns and column 4 removed, column 5 goes to 4, then 6 goes to 5, and the loop
				// stops at i = 6.
				for (RTData.iCurrentRegion = iPropertiesRegion; RTData.iCurrentRegion < iEndRegion - 1; RTData.iCurrentRegion++)
				{
					// keep in mind APL zones must be moved as well
					RTData.iCurrentRegion += 1;
					// Cuts the properties of the next column into the buffer.
					CutPasteRegionalMaterials(puConstants.USE_REFTOBUFFER);

					RTData.iCurrentRegion = RTData.iCurrentRegion - 1;
					// Steps the cursor back and pastes the buffer into the column being
					// overwritten.
					CutPasteRegionalMaterials(puConstants.USE_BUFFERTOREF);
				}
			}

			// Restores the caller's cursors before the region arrays change, since RemoveRegion
			// and the relabelling rely on the region indices.
			RTData.iCurrentSubLayer = iAux;
			RTData.iCurrentRegion = iReservoirProps;
			// remove the storage region
			RemoveRegion(iStartRegion);

			// recalculate the regions depending on their distance from the well
			UpdateArealRegionsID(PMData.ResGeometry.iNumRadialRegions);
			// In certain occasions, the polygon ID of a deleted region remained in the boundary
			// nodes list. In this case, we will get some 0 IDs which would give us double regions when the
			// mesh is generated. Clean the mesh

			// remove all unused nodes
			if (!RTData.bUsingTemplate)
				RemoveExtraNodesV2();

			sb = new StringBuilder();

			// now free the remaining nodes
			for (iLineNo = PMData.ResGeometry.iNumNodes; iLineNo < puConstants.NUM_MAXIMUM_NODES; iLineNo++)
				PMData.ResGeometry.Area[iLineNo].id = -1;


			

			// Keeps the current line index inside the line count; with no lines left it becomes
			// -1.
			if (RTData.iCurrentLine >= PMData.ResGeometry.ArealConfig.iNoLines)
				RTData.iCurrentLine = PMData.ResGeometry.ArealConfig.iNoLines - 1;

			bRes = true;

			LReturn:
			return bRes;
		}

		/// <summary>
		/// Scans the regions' outlines for an edge joining the line's two end nodes, in either
		/// order. The scan stops at the first matching edge of each region and after two regions
		/// are found. The caller's values stay untouched for any region not found.
		/// </summary>
		public void GetRegions(int iLineNo, ref int iStartRegion, ref int iEndRegion)
		{
			int i, j, n, iFound = 0;
			int iNode1 = PMData.ResGeometry.ArealConfig.Lines[iLineNo].pt1;
			int iNode2 = PMData.ResGeometry.ArealConfig.Lines[iLineNo].pt2;

			// the two regions that have the line as an edge; the one found first survives the merge
			for (i = 0; i < PMData.ReservoirAreal.iNumRegions && iFound < 2; i++)
			{
				n = PMData.ReservoirAreal.Regions[i].iNumNodes;
				for (j = 0; j < n; j++)
				{
					int iA = PMData.ReservoirAreal.Regions[i].Nodes[j];
					// The modulo closes the outline: for nodes [4, 7, 9] the last edge checked is
					// 9 to 4, so a line between nodes 9 and 4 matches at j = 2.
					int iB = PMData.ReservoirAreal.Regions[i].Nodes[(j + 1) % n];
					if ((iA == iNode1 && iB == iNode2) || (iA == iNode2 && iB == iNode1))
					{
						if (iFound == 0)
							iEndRegion = i;
						else
							iStartRegion = i;
						iFound++;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Traces a straight deviated well from its top position down to the bottom interface
		/// plane. It stores the exit point and penetration length in WellConfig and returns the
		/// exit X,Y through the ref arguments. The result is true only when both ends lie in the
		/// same reservoir region. It returns false when the trajectory runs parallel to the bottom
		/// plane, in which case nothing is stored.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool bCheckVertWellSlant(ref double pdX, ref double pdY)
		{
			double dXe, dYe, dLZ, dZ, c, c1, dZe, rT;
			double dXExit, dYExit, dZExit;
			int iExitRegion = 0, iEntryRegion = 0;
			bool bRes;

			dXe = PMData.WellConfig.dXPosition;
			dYe = PMData.WellConfig.dYPosition;



			// The interface planes satisfy a*x + b*y + c*z = d, so this solves the top plane for
			// the entry depth under the well head.
			dZe = (PMData.IFPlanes[0].d - PMData.IFPlanes[0].a * dXe - PMData.IFPlanes[0].b * dYe) / PMData.IFPlanes[0].c;



			// Direction of the well per unit of depth: one unit down and tan(deviation) sideways
			// along the azimuth, measured from +Y towards +X.
			dZ = dZe - 1.0;
			dLZ = Math.Tan(Math.PI * PMData.WellConfig.dDeviation / 180);
			dXExit = dXe + dLZ * Math.Sin(Math.PI * PMData.WellConfig.dAzimuth / 180);
			dYExit = PMData.WellConfig.dYPosition + dLZ * Math.Cos(Math.PI * PMData.WellConfig.dAzimuth / 180);
			c = PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].a * (dXExit - PMData.WellConfig.dXPosition) + PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].b * (dYExit - PMData.WellConfig.dYPosition) + PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].c * (dZ - dZe);






			// c is the dot product of the bottom plane's normal with that direction; zero means
			// the well never meets the plane.
			if (c == 0)
			{
				bRes = false;
			}
			else
			{
				c1 = PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].a * PMData.WellConfig.dXPosition + PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].b * PMData.WellConfig.dYPosition
					+ PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].c * dZe - PMData.IFPlanes[PMData.ResGeometry.iNumSubLayers].d;
				// rT scales the direction so the line hits the bottom plane. For example, with the
				// top plane at z = -50, the bottom at z = -150, 45 degrees deviation and 90
				// degrees azimuth, c = -1, c1 = 100 and rT = 100. The exit is then at (100, 0,
				// -150) relative to an entry at (0, 0, -50).
				rT = -c1 / c;





				dXExit = PMData.WellConfig.dXPosition + (dXExit - PMData.WellConfig.dXPosition) * rT;
				dYExit = PMData.WellConfig.dYPosition + (dYExit - PMData.WellConfig.dYPosition) * rT;
				dZExit = dZe + (dZ - dZe) * rT;
				PMData.WellConfig.dZPositionExit = dZExit;
				PMData.WellConfig.dXPositionExit = dXExit;
				PMData.WellConfig.dYPositionExit = dYExit;
				// Straight-line distance from entry to exit; in the example above it is sqrt(100^2
				// + 100^2), about 141.4.
				PMData.WellConfig.dPenetrationLength = Math.Sqrt((dXExit - PMData.WellConfig.dXPosition) * (dXExit - PMData.WellConfig.dXPosition) + (dYExit - PMData.WellConfig.dYPosition) * (dYExit - PMData.WellConfig.dYPosition) +
					(PMData.WellConfig.dZPositionExit - dZe) * (PMData.WellConfig.dZPositionExit - dZe));

				pdX = dXExit;
				pdY = dYExit;

				// Both the exit and the entry X,Y are tested against the upper plane outline, and
				// their region IDs must match.
				if (!bCheckIfInReservoir(dXExit, dYExit, puConstants.CHECKIF_UPPERPLANE, ref iExitRegion))
				{
					bRes = false;
				}
				else
				{
					if (!bCheckIfInReservoir(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, puConstants.CHECKIF_UPPERPLANE, ref iEntryRegion))
						bRes = false;
					else
					{
						if (iExitRegion != iEntryRegion)
							bRes = false;
						else
							bRes = true;
					}
				}
			}
			return bRes;

		}
		/// <summary>
		/// Returns true when the point lies farther from the well than the sublayer's region width,
		/// stretched by 1/cos(deviation). With width 10 and deviation 60 degrees the limit is 20,
		/// so a distance of 20 gives false and 20.1 gives true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool bCheckRadialComposite(double dX, double dY, int iSubLayer)
		{
			double c, dHyp;
			bool bRes;

			c = (PMData.ResGeometry.dRegionWidths[iSubLayer] / Math.Cos(PMData.WellConfig.dDeviation * Math.PI / 180));

			// calculate minimum distance from point to segment

			dHyp = dGetMinDistance(dX, dY);

			if (dHyp <= c)
				bRes = false;

			else
				bRes = true;

			return bRes;

		}
		/// <summary>
		/// Writes a batch control file named data.set. The header is BATCH and then
		/// RTData.iBatchNum; each run from 1 to that count follows as a full path dataN.set with
		/// two fixed option lines. The folder is a fixed subfolder of the user's application-data
		/// folder unless a page path is set, in which case that path is prefixed as it stands.
		/// </summary>
		public void SetupBatchRun(int iBatchNum)
		{
			System.IO.StreamWriter BatchFile;
			string sPath, sFile;
			String sLocation = null;
			int i;




			BatchFile = null;
			sPath = null;
			sFile = null;
			sLocation = null;

			sLocation = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			sLocation += @"\Fabrikam\PanSystem 3.5";
			sLocation += @"\temp\";
			if (CFrmMain.m_strPagePath != null && CFrmMain.m_strPagePath.Length != 0)
				sLocation = CFrmMain.m_strPagePath;
			BatchFile = new System.IO.StreamWriter(sLocation + "data.set");

			if (BatchFile != null)
			{
				BatchFile.Write("BATCH\n");
				BatchFile.Write(string.Format("{0}\n", RTData.iBatchNum));

				// Run files are numbered from 1, so a count of 0 writes only the header.
				for (i = 1; i <= RTData.iBatchNum; i++)
				{
					sFile = "data" + i.ToString() + ".set";
					sPath = sLocation + sFile;
					BatchFile.Write(sPath);
					BatchFile.Write("\n");
					BatchFile.Write("1 1 1 0\n");
					BatchFile.Write("0\n");
				}
				BatchFile.Close();
			}
		}
		/// <summary>
		/// Builds two in-plane direction vectors for a sublayer from its principal X direction.
		/// XDash is the rotated +Y unit vector, lifted onto the plane through the origin parallel
		/// to the sublayer's interface plane. YDash is the cross product of that plane's normal (a,
		/// b, c) with XDash, so it lies in the same plane at right angles to XDash. Neither output
		/// is rescaled to unit length here.
		/// </summary>
		public void CalculateXYPrincipalVect(int iSubLayer, DPOINT XDash, DPOINT YDash)
		{
			// the principal direction is always related the X,Y directions

			DPOINT normalvect, rotateCoord;
			double aux_d;

			rotateCoord = null;
			normalvect = null;

			rotateCoord = new DPOINT();
			normalvect = new DPOINT();

			// rotation vector
			normalvect.x = 0;
			normalvect.y = 1;
			normalvect.z = 0;

			// rotation angle
			rotateCoord.z = -PMData.MaterialProperties.Regional[iSubLayer, 0].dXPrincipalDir * Math.PI / 180;

			// rotate a vector pointing to y+ and obtain directions
			XDash.op_Assign(RotPoint(normalvect, rotateCoord));



			aux_d = PMData.IFPlanes[iSubLayer].d / PMData.IFPlanes[iSubLayer].c;

			// Solves the plane for z at the rotated x,y; subtracting d/c below leaves z = (-a*x -
			// b*y)/c, the same slope through the origin.
			XDash.z = (PMData.IFPlanes[iSubLayer].d - PMData.IFPlanes[iSubLayer].a * XDash.x - PMData.IFPlanes[iSubLayer].b * XDash.y) / PMData.IFPlanes[iSubLayer].c;

			XDash.z = XDash.z - aux_d;

			YDash.x = PMData.IFPlanes[iSubLayer].b * XDash.z - PMData.IFPlanes[iSubLayer].c * XDash.y;
			YDash.y = PMData.IFPlanes[iSubLayer].c * XDash.x - PMData.IFPlanes[iSubLayer].a * XDash.z;
			YDash.z = PMData.IFPlanes[iSubLayer].a * XDash.y - PMData.IFPlanes[iSubLayer].b * XDash.x;
		}
		/// <summary>
		/// Drops the references to the region list, the line list and the control point counts, so
		/// callers must rebuild them before using regions again.
		/// </summary>
		public void FreeReservoirRegions()
		{
			// set this regional data to null
			if (PMData.ReservoirAreal.Regions != null)
				PMData.ReservoirAreal.Regions = null;

			PMData.ReservoirAreal.Regions = null;

			if (PMData.ResGeometry.ArealConfig.Lines != null)
				PMData.ResGeometry.ArealConfig.Lines = null;

			PMData.ResGeometry.ArealConfig.Lines = null;

			if (RTData.iNumControlPoints != null)
				RTData.iNumControlPoints = null;

			RTData.iNumControlPoints = null;
		}
		/// <summary>
		/// Clears and drops the no-flow control points and the regional material table, each only
		/// when it exists, so calling it twice is harmless.
		/// </summary>
		public void FreePanMeshData()
		{
			//I have to make sure to delete only structures that were allocated

			if (RTData.NoFlowCPs != null)
			{
				Array.Clear(RTData.NoFlowCPs, 0, 400);
				RTData.NoFlowCPs = null;
			}

			if (PMData.MaterialProperties.Regional != null)
			{
				Array.Clear(PMData.MaterialProperties.Regional, 0, puConstants.MAX_NUMBER_OF_LAYER);
			  PMData.MaterialProperties.Regional = null;

			}
		}
		/// <summary>
		/// Trims trailing zeros after the decimal point and then a bare trailing point: "12.500"
		/// becomes "12.5", "3.000" becomes "3", and "1200" with no point is returned unchanged.
		/// </summary>
		public string RemoveExpZeros(string Str)
		{
			int iPos;

			iPos = Str.IndexOf(".");
			if (iPos < 0)
				return Str;

			// Walks back from the end and stops at the first non-zero character, so zeros before
			// the point are never touched.
			for (iPos = Str.Length - 1; iPos > Str.IndexOf("."); iPos--)
			{
				if (Str.Substring(iPos, 1).CompareTo("0") == 0)
					Str = Str.Remove(iPos, 1);
				else break;
			}

			iPos = Str.Length;
			if (iPos > 0)
				if (Str.Substring(iPos - 1, 1).CompareTo(".") == 0)
					Str = Str.Remove(iPos - 1, 1);

			return Str;
		}
		/// <summary>
		/// Validates every used material cell (each sublayer by each property column) and each
		/// sublayer's skin, then the initial gas deviation for non-oil fluids. It returns the error
		/// code of the first failure, or NO_ERROR. The checks run in a fixed order, so a cell with
		/// several bad values reports only the first.
		/// </summary>
		public int CheckMaterials(double fInitZFactor)
		{
			int iSubLayer;
			int iRegion;
			REGIONAL_MATERIAL_PROPS pMaterial;
			int iResult;
			double dMaxSkinRadius;
			double fMaxSkinRadius = 1.5;
			StringBuilder sErrString;
			pMaterial = null;
			

			sErrString = new StringBuilder();
			for (iSubLayer = 0; iSubLayer < PMData.ResGeometry.iNumSubLayers; iSubLayer++)
			{
				// Property columns span the radial regions plus the areal regions minus one, the
				// same layout DeleteRegion uses.
				for (iRegion = 0; iRegion < PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1; iRegion++)
				{
					pMaterial = PMData.MaterialProperties.Regional[iSubLayer, iRegion];


					if (!CUnitConversion.bValidateTitleValue(puConstants.ePorosity, pMaterial.dPorosity, ref sErrString))
					{ iResult = puConstants.UNIT_ERR_POROSITY; goto LReturn; }

					if (!CUnitConversion.bValidateTitleValue(puConstants.eInitPressure, pMaterial.dPressure, ref sErrString))
					{ iResult = puConstants.UNIT_ERR_INITIALPRESSURE; goto LReturn; }

					if (!CUnitConversion.bValidateTitleValue(puConstants.ePhaseFVF, pMaterial.dFVF, ref sErrString))
					{ iResult = puConstants.UNIT_ERR_FVF; goto LReturn; }

					if (!CUnitConversion.bValidateTitleValue(puConstants.ePhaseViscosity, pMaterial.dViscosity, ref sErrString))
					{
						iResult = puConstants.UNIT_ERR_VISCOSITY; goto LReturn;
					}

					if (!CUnitConversion.bValidateTitleValue(puConstants.ePhaseCompressibility, pMaterial.dCompressibility, ref sErrString))
					{
						iResult = puConstants.UNIT_ERR_COMPRESS; goto LReturn;
					}

					if (!CUnitConversion.bValidateTitleValue(puConstants.eXPerm, pMaterial.dXPerm, ref sErrString))
					{
						iResult = puConstants.UNIT_ERR_XPERM; goto LReturn;
					}
					if (!CUnitConversion.bValidateTitleValue(puConstants.eXPerm, pMaterial.dYPerm, ref sErrString))
					{
						iResult = puConstants.UNIT_ERR_XPERM; goto LReturn;
					}
					if (!CUnitConversion.bValidateTitleValue(puConstants.eXPerm, pMaterial.dZPerm, ref sErrString))
					{
						iResult = puConstants.UNIT_ERR_XPERM; goto LReturn;
					}
				};
			}

			for (iSubLayer = 0; iSubLayer < PMData.ResGeometry.iNumSubLayers; iSubLayer++)
			{
				// check skin and skin balance
				if (PMData.MaterialProperties.Well[iSubLayer].dMechSkin > 0)
					CalculateKD(PMData.MaterialProperties.Well[iSubLayer].dDamageRadius, iSubLayer);
				// A positive skin recomputes values from the damage radius, a negative one calls
				// CalculateRD; zero skin calls neither.
				if (PMData.MaterialProperties.Well[iSubLayer].dMechSkin < 0)
					CalculateRD(iSubLayer);

				dMaxSkinRadius = fMaxSkinRadius * PMData.WellConfig.dWellBoreRadius;

				// A non-zero skin needs a damage radius above 1.5 well-bore radii, with a 0.00001
				// tolerance. With a 0.1 well-bore radius the limit is 0.15: a radius of 0.15
				// passes and 0.149 fails.
				if (PMData.MaterialProperties.Well[iSubLayer].dMechSkin != 0 && PMData.MaterialProperties.Well[iSubLayer].dDamageRadius + 0.00001 <= dMaxSkinRadius)
				{
					iResult = puConstants.UNIT_ERR_SKINRADIUS;
					goto LReturn;
				}
			}

			if (RTData.iFluidType != puConstants.eOilFluid)
			{
				if (!CUnitConversion.bValidateTitleValue(puConstants.eInitGasDeviation, fInitZFactor, ref sErrString))
				{
					iResult = puConstants.UNIT_ERR_GASDEVIATION;
					goto LReturn;
				}
			}

			iResult = puConstants.NO_ERROR;

		LReturn:
			return iResult;
		}
		/// <summary>
		/// Redraws the planar view only; in elevation mode nothing is drawn here. The layers go
		/// grid, axes, reservoir outline, radial composite, well, so later ones paint over earlier
		/// ones.
		/// </summary>
		public void DrawStandardPicture(IntPtr hWnd, IntPtr hDC)
		{
			if (!RTData.bElevation)
			{
				ClearScreen(hWnd);
				if (RTData.bShowMap && RTData.objMapBitmap != null && RTData.bMapCoordsInit)
				{
					if (!MapNotInDrawingWindow)
					{
						DrawMapBitmap(hDC, IntPtr.Zero);
					}
				}
				else if (RTData.bShowMap && RTData.objMapBitmap != null && !RTData.bMapCoordsInit)
				{
					if (!MapNotInDrawingWindow)
					{
						DrawMapBitmap(hDC, IntPtr.Zero);
					}

					// A shown map whose coordinates are not set yet is drawn on its own, and the
					// model layers are skipped.
					goto LReturn;
				}

				DrawSnapGrid(hWnd);
				DrawAxes(hWnd);
				DrawReservoirShape(hWnd);
				DrawRadialComposite(hWnd);
				DrawWell(hWnd);
			}

		LReturn:

			return;
		}
		/// <summary>
		/// Stamps one pixel bitmap at each snap grid point inside the visible world extents.
		/// </summary>
		void DrawSnapGrid(IntPtr hWnd)
		{
			System.Drawing.Graphics hDC;
			double dX, dY;
			int iX = 0, iY = 0;

			if (!bSnapToGrid || dSnapGridSpacing <= 0)
				return;
			// no grid when its points would be only a few pixels apart
			if (dSnapGridSpacing / CurrentScaleX < 8 || dSnapGridSpacing / CurrentScaleY < 8)
				return;

			hDC = GetDeviceContext(hWnd);
			// Starts at the first multiple of the spacing at or above the minimum: with dXMin -130
			// and spacing 50, Ceiling(-2.6) gives -2, so the first column is at -100.
			for (dX = Math.Ceiling(RTData.dXMin / dSnapGridSpacing) * dSnapGridSpacing; dX <= RTData.dXMax; dX += dSnapGridSpacing)
			{
				WPtoDPX(dX, ref iX);
				for (dY = Math.Ceiling(RTData.dYMin / dSnapGridSpacing) * dSnapGridSpacing; dY <= RTData.dYMax; dY += dSnapGridSpacing)
				{
					WPtoDPY(dY, ref iY);
					hDC.DrawImageUnscaled(DrawingTools.objPixelBitmap, iX, iY);
				}
			}
		}

		/// <summary>
		/// Draws both axes through the world origin, with tick marks and distance labels. Tick
		/// spacing is recomputed only when NeedNewGridSpacing is set, aiming at about a tenth of
		/// the visible distance.
		/// </summary>
		void DrawAxes(IntPtr hWnd)
		{
			System.Drawing.Graphics hDC;
			System.Drawing.Rectangle rect = (System.Drawing.Rectangle)rScreen;
			int iXAxis, iYAxis, iPos = 0;
			double dValue;
			string szLabel;

			UpdateAxisShift();
			if (NeedNewGridSpacing)
			{
				d_gridspacing_X = GetNiceBlockSize(RTData.dXDistance / 10, RTData.dXDistance);
				d_gridspacing_Y = GetNiceBlockSize(RTData.dYDistance / 10, RTData.dYDistance);
				NeedNewGridSpacing = false;
			}

			hDC = GetDeviceContext(hWnd);

			// axes through the world origin, kept at the window edge when the origin is out of view
			iXAxis = Math.Min(Math.Max(RTData.iXAxisShift, 0), rect.Width - 1);
			iYAxis = Math.Min(Math.Max(RTData.iYAxisShift, 0), rect.Height - 1);
			hDC.DrawLine(DrawingTools.objMajorAxesPen, 0, iYAxis, rect.Width, iYAxis);
			hDC.DrawLine(DrawingTools.objMajorAxesPen, iXAxis, 0, iXAxis, rect.Height);

			if (d_gridspacing_X > 0)
			{
				for (dValue = Math.Ceiling(RTData.dXMin / d_gridspacing_X) * d_gridspacing_X; dValue <= RTData.dXMax; dValue += d_gridspacing_X)
				{
					WPtoDPX(dValue, ref iPos);
					// Ticks reach 4 pixels either side of the axis line, and labels sit just
					// beside them in display distance units.
					hDC.DrawLine(DrawingTools.objMinorAxesPen, iPos, iYAxis - 4, iPos, iYAxis + 4);
					szLabel = CUnitConversion.DisplayStringValue((int)PM_PARAMETER.DISTANCE, dValue);
					hDC.DrawString(szLabel, DrawingTools.objNodeFont, DrawingTools.objAxeslabelsBrush, iPos + 2, iYAxis + 4);
				}
			}
			if (d_gridspacing_Y > 0)
			{
				for (dValue = Math.Ceiling(RTData.dYMin / d_gridspacing_Y) * d_gridspacing_Y; dValue <= RTData.dYMax; dValue += d_gridspacing_Y)
				{
					WPtoDPY(dValue, ref iPos);
					hDC.DrawLine(DrawingTools.objMinorAxesPen, iXAxis - 4, iPos, iXAxis + 4, iPos);
					szLabel = CUnitConversion.DisplayStringValue((int)PM_PARAMETER.DISTANCE, dValue);
					hDC.DrawString(szLabel, DrawingTools.objNodeFont, DrawingTools.objAxeslabelsBrush, iXAxis + 6, iPos - 6);
				}
			}
		}

		/// <summary>
		/// Checks that the outline is drawn with at least three nodes and is convex. It then checks
		/// that exactly three nodes are selected, each with a positive total thickness. The first
		/// failure appends a message to sb and returns its error code.
		/// </summary>
		public int CheckGeometry(StringBuilder sb)
		{
			int iNode, iLayer, iSelected = 0;
			double dThickness;

			if (!PMData.ResGeometry.bDrawn || PMData.ResGeometry.iNumNodes < 3)
			{
				sb.Append("The reservoir outline is not closed");
				return puConstants.GEOMETRY_ERR_GENERAL;
			}
			if (!bCheckForConvexity(sb))
				return puConstants.GEOMETRY_ERR_GENERAL;

			// elevation needs three selected nodes with their thicknesses
			for (iNode = 0; iNode < PMData.ResGeometry.iNumNodes; iNode++)
			{
				if (!PMData.ResGeometry.Area[iNode].selected)
					continue;
				iSelected++;
				dThickness = 0;
				for (iLayer = 0; iLayer < PMData.ResGeometry.iNumSubLayers; iLayer++)
					dThickness += PMData.ResGeometry.Area[iNode].thickness[iLayer];
				if (dThickness <= 0)
				{
					sb.Append(string.Format("Node {0} has no thickness", iNode + 1));
					return puConstants.GEOMETRY_ERR_INCOMPLETEELEVATIONDATA;
				}
			}
			// The selected count is checked after the thickness loop, so a selected node with no
			// thickness is reported before a wrong count.
			if (iSelected != 3)
			{
				sb.Append("Select three nodes and give their thicknesses");
				return puConstants.GEOMETRY_ERR_INCOMPLETEELEVATIONDATA;
			}
			return puConstants.NO_ERROR;
		}

		/// <summary>
		/// Switches between planar and elevation view, or toggles with CHANGE; other view codes
		/// leave the flag as it is. Only missing elevation data blocks a change, and only when the
		/// target is not planar; other geometry errors do not block it.
		/// </summary>
		public void SetView(int iView)
		{
			int iAux;
			bool bOldElevation;
			StringBuilder sb = null;
			int iErr;

			sb = new StringBuilder();

			iErr = CheckGeometry(sb);
			if (iErr == puConstants.GEOMETRY_ERR_INCOMPLETEELEVATIONDATA && iView != puConstants.PLANAR)
				MessageBox.Show("Must define reservoir thicknesses for elevation view", "Information", MessageBoxButtons.OK);
			else
			{
				bOldElevation = RTData.bElevation;
				if (iView == puConstants.ELEVATION)
					RTData.bElevation = true;
				else if (iView == puConstants.PLANAR)
					RTData.bElevation = false;
				else if (iView == puConstants.CHANGE)
				{
					// CHANGE flips the current flag.
					if (!RTData.bElevation)
						iAux = 1;
					else
						iAux = 0;
					RTData.bElevation = iAux == 1 ? true : false;
				}

				if (RTData.bElevation)
				{
					// Save some of the old values for the planar view before changing to elevation
					if (bOldElevation != RTData.bElevation)
					{
						RTData.iOldXAxisShift = RTData.iXAxisShift;
						RTData.iOldYAxisShift = RTData.iYAxisShift;
						RTData.dOldXDistance = RTData.dXDistance;
						RTData.dOldYDistance = RTData.dYDistance;
						RTData.dOldXMin = RTData.dXMin;
						RTData.dOldXMax = RTData.dXMax;
						RTData.dOldYMin = RTData.dYMin;
						RTData.dOldYMax = RTData.dYMax;
					}

					// Elevation always draws from zero axis shifts. The planar extents saved just
					// above are restored when the view turns back to planar.
					RTData.iYAxisShift = 0;
					RTData.iXAxisShift = 0;
				}
				else if (bOldElevation != RTData.bElevation)
				{
					// Restore the values for the Planar view
					RTData.iXAxisShift = RTData.iOldXAxisShift;
					RTData.iYAxisShift = RTData.iOldYAxisShift;
					RTData.dXDistance = RTData.dOldXDistance;
					RTData.dYDistance = RTData.dOldYDistance;
					RTData.dXMin = RTData.dOldXMin;
					RTData.dXMax = RTData.dOldXMax;
					RTData.dYMin = RTData.dOldYMin;
					RTData.dYMax = RTData.dOldYMax;
				}
			}

		}


		/// <summary>
		/// Fills the material tables once, while RTData.bPanMeshDataInit is false. It covers every
		/// layer slot and every region slot up to NUM_MAX_REGIONS_MASTER, either from the shared
		/// reservoir settings or with zeros. Every cell starts active with a principal direction of
		/// 90 degrees. It also resets the current region and sublayer to 0.
		/// </summary>
		public void InitialiseMaterial([MarshalAs(UnmanagedType.U1)] bool bUsePanSettings)
		{
			int iLayerCount, iRegion;

			RTData.iCurrentMaxRegions = puConstants.NUM_MAX_REGIONS_MASTER;

			if(!RTData.bPanMeshDataInit)
			{
				if(!bAllocateMaterialPropertiesDataArrays())
					goto LReturn;

				RTData.iFluidType = ((RESERVOIR_COPY1)PanSystemReservoirData).iFluidType;

				for (iLayerCount = 0; iLayerCount < puConstants.MAX_NUMBER_OF_LAYER; iLayerCount++)
				{
					for (iRegion = 0; iRegion < RTData.iCurrentMaxRegions; iRegion++)
					{
						if (bUsePanSettings)
						{
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dFVF = ((RESERVOIR_COPY1)PanSystemReservoirData).fFVF;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dCompressibility = ((RESERVOIR_COPY1)PanSystemReservoirData).fSystemCompress;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dViscosity = ((RESERVOIR_COPY1)PanSystemReservoirData).fViscosity;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dPressure = ((RESERVOIR_COPY1)PanSystemReservoirData).fLayerPressure;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dTemperature = ((RESERVOIR_COPY1)PanSystemReservoirData).fLayerTemperature;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dXPerm = ((RESERVOIR_COPY1)PanSystemReservoirData).fRadialPerm;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dYPerm = ((RESERVOIR_COPY1)PanSystemReservoirData).fRadialPerm;
							// Vertical permeability falls back to the radial value when the
							// absolute permeability is zero.
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dZPerm = ((RESERVOIR_COPY1)PanSystemReservoirData).fAbsPerm == 0 ? ((RESERVOIR_COPY1)PanSystemReservoirData).fRadialPerm : ((RESERVOIR_COPY1)PanSystemReservoirData).fAbsPerm;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dXPrincipalDir = 90.0;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dPorosity = ((RESERVOIR_COPY1)PanSystemReservoirData).fAvPorosity;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].bActive = true;
						}
						else
						{
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dFVF = 0;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dCompressibility = 0;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dViscosity = 0;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dPressure = 0;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dTemperature = 0;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dXPerm = 0;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dYPerm = 0;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dZPerm = 0;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dXPrincipalDir = 90.0;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].dPorosity = 0;
							PMData.MaterialProperties.Regional[iLayerCount, iRegion].bActive = true;
						}
					}
					if (bUsePanSettings)
					{
						PMData.MaterialProperties.Well[iLayerCount].dMechSkin = ((RESERVOIR_COPY1)PanSystemReservoirData).fDarcySkin;
						PMData.MaterialProperties.Well[iLayerCount].dRateSkin = ((RESERVOIR_COPY1)PanSystemReservoirData).fNonDarcySkin;
					}
					else
					{
						PMData.MaterialProperties.Well[iLayerCount].dMechSkin = 0;
						PMData.MaterialProperties.Well[iLayerCount].dRateSkin = 0;
					}

					PMData.MaterialProperties.Well[iLayerCount].dDamageRadius = 0;
					PMData.MaterialProperties.Well[iLayerCount].dDamagePerm = 0;

					// A positive starting skin gets a default damage radius of 2, and CalculateKD
					// is run for it.
					if (PMData.MaterialProperties.Well[iLayerCount].dMechSkin > 0)
					{
						PMData.MaterialProperties.Well[iLayerCount].dDamageRadius = 2;
						CalculateKD(2, iLayerCount);
					}

					bVerticalMeshRefinement[iLayerCount] = false;
				}

				RTData.iCurrentRegion = 0;
				RTData.iCurrentSubLayer = 0;
			}

		LReturn:

			return;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsZooming()
		{
			bool bRes = RTData.bZooming;
			return bRes;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsPanning()
		{
			bool bRes = RTData.bPanning;
			return bRes;
		}
		public void ImportMapImage()
		{
		}
		/// <summary>
		/// Rounds to the nearest multiple of the snap spacing. With spacing 50, 137 becomes 150,
		/// and 125 becomes 100 because Math.Round rounds halves to even.
		/// </summary>
		public void SnapToGridX(ref double dX)
		{
			int iX;
			iX = (int)Math.Round(dX / dSnapGridSpacing);
			dX = iX * dSnapGridSpacing;
		}
		/// <summary>
		/// Takes a pixel X, snaps it in world units, and converts it back to a pixel.
		/// </summary>
		public int SnapToGridX(int iX)
		{
			double dX = 0;
			int iRet = 0;

			DPtoWPX(iX, ref dX);
			int iNewX = (int)Math.Round(dX / dSnapGridSpacing);
			dX = iNewX * dSnapGridSpacing;

			WPtoDPX(dX, ref iRet);
			return iRet;

		}
		public void SnapToGridY(ref double dY)
		{
			int iY;
			iY = (int)Math.Round(dY / dSnapGridSpacing);
			dY = iY * dSnapGridSpacing;
		}
		public int SnapToGridY(int iY)
		{
			double dY = 0;
			int iRet = 0;

			DPtoWPY(iY, ref dY);


			int iNewY = (int)Math.Round(dY / dSnapGridSpacing);
			dY = iNewY * dSnapGridSpacing;

			WPtoDPY(dY, ref iRet);
			return iRet;

		}
		public void SnapToGrid(ref double dX, ref double dY)
		{
			SnapToGridX(ref dX);
			SnapToGridY(ref dY);
		}
		/// <summary>
		/// With axis locking on, only the axis with the larger total movement is snapped and the
		/// other coordinate is left free.
		/// </summary>
		public void SnapToGrid(ref double dX, ref double dY, double dXFull, double dYFull)
		{

			if (bLockXorYMovement)
			{
				if (Math.Abs(dXFull) > Math.Abs(dYFull))
					SnapToGridX(ref dX);
				else
					SnapToGridY(ref dY);

			}
			else
			{
				SnapToGridX(ref dX);
				SnapToGridY(ref dY);
			}

		}
		/// <summary>
		/// Dispatches on the node type; a node that is neither internal nor boundary is not deleted
		/// and gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool DeleteNode(int iNode)
		{
			bool bRes;


			if (PMData.ResGeometry.Area[iNode].iType == puConstants.INTERNAL_NODE)
				bRes = DeleteInternalNode(iNode);
			else if (PMData.ResGeometry.Area[iNode].iType == puConstants.BOUNDARY_NODE)
				bRes = DeleteBoundaryNode(iNode);
			else
				bRes = false;

			return bRes;
		}
		/// <summary>
		/// Converts a world length to pixels along X but never returns less than min_dimension, so
		/// small objects stay visible.
		/// </summary>
		public int GetObjectDrawingSize(double dRealDimension, int min_dimension)
		{
			int iAux2;



			iAux2 = Math.Max(WLength2DLengthX(dRealDimension), min_dimension);
			return iAux2;
		}
		/// <summary>
		/// Stores a snapshot in a ring of 30 slots and makes it the newest (iMaxModel). A snapshot
		/// that fails ValidModel steps the index back, so the next save reuses the slot; from slot
		/// 0 the index becomes -1, which the next save turns back into 0. Reaching slot 29 marks
		/// the ring as having wrapped.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool SaveCurrentModel()
		{


			if (iCurrentModel < 0)
				iCurrentModel = 0;
			else
				iCurrentModel = (++iCurrentModel) % 30;
			SavedModels[iCurrentModel] = new RESERVOIR_SHAPE(PMData);

			if (!SavedModels[iCurrentModel].ValidModel())
			{
				iCurrentModel--;
				return false;
			}
			bSomethingSaved = true;
			bInUndoMode = false;
			iMaxModel = iCurrentModel;
			if (iCurrentModel == 29)
				bMaxModelsReached = true;
			return true;
		}
		/// <summary>
		/// Steps back one snapshot and copies it into PMData. It refuses when nothing was saved,
		/// and when the step would land on the newest snapshot, which would mean the whole ring has
		/// been walked. For example, with the newest at 5 and the current at 6, stepping back is
		/// refused. Below slot 0 it wraps to 29 only if the ring has been filled once.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetLastModel()
		{

			if (!bSomethingSaved)
				return false;

			if (iCurrentModel == 0)
			{
				if (29 == iMaxModel)
					return false;

			}
			else if (iCurrentModel - 1 == iMaxModel)
				return false;

			iCurrentModel--;
			if (iCurrentModel < 0)
			{
				if (bMaxModelsReached)
					iCurrentModel = 29;
				else
				{
					iCurrentModel = 0;
					return false;
				}
			}

			// A failed copy restores the index, so the position stays on the last model that was
			// applied.
			if (!SavedModels[iCurrentModel].CopyModelTo(PMData))
			{
				iCurrentModel++;
				return false;
			}
			bInUndoMode = true;
			return true;
		}
		/// <summary>
		/// Moves forward one snapshot after an undo, wrapping from 29 to 0, and stops at the newest
		/// one.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetNextModel()
		{
			if (iCurrentModel == iMaxModel)
				return false;

			if (!bInUndoMode)
				return false;

			iCurrentModel++;
			if (iCurrentModel >= 30)
				iCurrentModel = 0;

			if (!SavedModels[iCurrentModel].CopyModelTo(PMData))
			{
				iCurrentModel--;
				return false;
			}

			return true;
		}
		public void SetWellPosition(double dX, double dY)
		{
			PMData.WellConfig.dXPosition = dX;
			PMData.WellConfig.dYPosition = dY;
		}
		/// <summary>
		/// Places the well at the centre of the bounding box of all outline nodes; with no nodes
		/// the sums cancel and the well goes to (0, 0).
		/// </summary>
		public void CentreWellPosition()
		{
			int i;

			double maxxr, maxyr, minxr, minyr;

			maxxr = -1e20;
			minxr = 1e20;
			maxyr = -1e20;
			minyr = 1e20;

			for (i = 0; i < (PMData.ResGeometry.iNumNodes); i++)
			{
				maxxr = Math.Max(maxxr, PMData.ResGeometry.Area[i].x);
				minxr = Math.Min(minxr, PMData.ResGeometry.Area[i].x);
				maxyr = Math.Max(maxyr, PMData.ResGeometry.Area[i].y);
				minyr = Math.Min(minyr, PMData.ResGeometry.Area[i].y);
			}

			PMData.WellConfig.dXPosition = (minxr + maxxr) / 2.0;
			PMData.WellConfig.dYPosition = (minyr + maxyr) / 2.0;
		}
		/// <summary>
		/// Width of the node bounding box along X; with no nodes this is -2e20.
		/// </summary>
		public double GetMaxReservoirXDimension()
		{
			int i;
			double MaxRadius, MinRadius;
			double Result;

			MaxRadius = -1e20;
			MinRadius = 1e20;

			for (i = 0; i < (PMData.ResGeometry.iNumNodes); i++)
			{
				MaxRadius = Math.Max(MaxRadius, PMData.ResGeometry.Area[i].x);
				MinRadius = Math.Min(MinRadius, PMData.ResGeometry.Area[i].x);
			}

			Result = MaxRadius - MinRadius;
			return Result;
		}
		public double GetMaxReservoirYDimension()
		{
			int i;
			double MaxRadius, MinRadius;
			double Result;

			MaxRadius = -1e20;
			MinRadius = 1e20;

			for (i = 0; i < (PMData.ResGeometry.iNumNodes); i++)
			{
				MaxRadius = Math.Max(MaxRadius, PMData.ResGeometry.Area[i].y);
				MinRadius = Math.Min(MinRadius, PMData.ResGeometry.Area[i].y);
			}

			Result = MaxRadius - MinRadius;
			return Result;
		}
		/// <summary>
		/// Stretches node X values about dXOrigin: with origin 100 and factor 2, a node at 150
		/// moves to 200, and the origin itself stays put.
		/// </summary>
		public void ScaleReservoirXDimension(double dFactor, double dXOrigin)
		{
			int i;

			for (i = 0; i < (PMData.ResGeometry.iNumNodes); i++)
				PMData.ResGeometry.Area[i].x = dXOrigin + dFactor * (PMData.ResGeometry.Area[i].x - dXOrigin);
		}
		public void ScaleReservoirXDimensionAroundWell(double dFactor)
		{
			ScaleReservoirXDimension(dFactor, PMData.WellConfig.dXPosition);
		}
		public void ScaleReservoirYDimension(double dFactor, double dYOrigin)
		{
			int i;

			for (i = 0; i < (PMData.ResGeometry.iNumNodes); i++)
				PMData.ResGeometry.Area[i].y = dYOrigin + dFactor * (PMData.ResGeometry.Area[i].y - dYOrigin);
		}
		public void ScaleReservoirYDimensionAroundWell(double dFactor)
		{
			ScaleReservoirYDimension(dFactor, PMData.WellConfig.dYPosition);
		}
		/// <summary>
		/// Largest total sublayer thickness over the selected nodes; unselected nodes count as
		/// zero, so the result is never negative.
		/// </summary>
		public double GetMaximumReservoirThickness()
		{
			int i, j;
			double MaxThickness;
			double Result, Thickness;

			MaxThickness = 0;

			for (i = 0; i < PMData.ResGeometry.iNumNodes; i++)
			{
				Thickness = 0.0;
				if (PMData.ResGeometry.Area[i].selected)
					for (j = 0; j < PMData.ResGeometry.iNumSubLayers; j++)
						Thickness = Thickness + PMData.ResGeometry.Area[i].thickness[j];

				MaxThickness = Math.Max(MaxThickness, Thickness);
			}

			Result = MaxThickness;
			return Result;
		}
		/// <summary>
		/// For a vertical well it scales only the selected nodes, both their Z about the well depth
		/// and their thicknesses, and then recomputes the upper plane. For any other orientation it
		/// scales the thicknesses of every node and leaves Z and the planes unchanged.
		/// </summary>
		public void ScaleReservoirThickness(double dFactor)
		{
			int i, j;
			double Zone;
			double UpperZone = 1;
			UpperZone = -1;

			if (PMData.WellConfig.iOrientation == puConstants.VERTICAL_WELL)
			{
				for (i = 0; i < PMData.ResGeometry.iNumNodes; i++)
				{
					if (PMData.ResGeometry.Area[i].selected)
					{
						// With UpperZone -1, Zone = -zWell + (z + zWell) * dFactor, and the node
						// receives -Zone. For example, zWell 100, z -150 and factor 2 give Zone
						// -200, so Z is set to 200.
						Zone = UpperZone * PMData.WellConfig.dZPosition + (PMData.ResGeometry.Area[i].GetZ() - UpperZone * PMData.WellConfig.dZPosition) * dFactor;
						PMData.ResGeometry.Area[i].SetZ(-Zone);
						for (j = 0; j < PMData.ResGeometry.iNumSubLayers; j++)
							PMData.ResGeometry.Area[i].thickness[j] = PMData.ResGeometry.Area[i].thickness[j] * dFactor;
					}
				}
				CalculatePlanes(puConstants.CALCULATE_UPPER_PLANE_ONLY);
			}
			else
			{
				for (i = 0; i < PMData.ResGeometry.iNumNodes; i++)
					for (j = 0; j < PMData.ResGeometry.iNumSubLayers; j++)
						PMData.ResGeometry.Area[i].thickness[j] = PMData.ResGeometry.Area[i].thickness[j] * dFactor;
			}
		}
	}
}
