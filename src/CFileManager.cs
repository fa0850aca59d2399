/*
 * Reads and writes the reservoir model in three text formats: the page's "panmesh.set" settings
 * file, ".ptl" template files, and the "data.set"/"dataN.set" interface file. All three move
 * values between these files and the RTData, PMData and objC2DCalculation objects handed to the
 * constructor. Each format has a driver (ReadPanMeshIniFile and WritePanMeshIniFile,
 * ReadTemplateFile and SaveTemplateFile, WriteInterfaceFile) that calls section methods in a fixed
 * order, and each section reads or writes consecutive lines, so a reader and its writer must keep
 * the same section order. Readers split lines on single spaces with bfScan and mostly accept a
 * line only when the token count matches. Static fields hold the coincident-node map and the copy
 * of the shape that SaveRestoreReservoirShape saves and later restores.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Resources;
using Microsoft.Win32;
using System.IO.Ports;
using PanSysData;


namespace PMNumDataPrep
{
	public partial class CFileManager
	{
		/// <summary>
		/// Dialog created by GetTemplateFile when the caller asks for a save dialog; it is kept on
		/// the instance only so the chosen FileName can be read after ShowDialog returns.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog sdlg;
		
        /// <summary>
        /// Shared calculation object; readers write map origin, scale, refinement flags and
        /// selection state straight into it, and several sections call its plane, skin and
        /// coordinate-conversion methods.
        /// </summary>
        private C2DCalculation objC2DCalculation;
		private CReservoirData RTData;
		private PMResData PMData;
		/// <summary>
		/// Last value of the well section of panmesh.set. It is written back by
		/// OutWellConfiguration_PanMeshIniFile and saved and restored with the shape.
		/// </summary>
		private double dSTDAngle;
		/// <summary>
		/// Up to 10 coincident-node pairs, column 0 the redundant node and column 1 the node used
		/// instead. It is static, so every CFileManager instance sees the same pairs. Filled by
		/// both the settings and template readers and used to renumber no-flow segments in
		/// OutInternalNoFlowBoundaries_PanMesh.
		/// </summary>
		private static int[,] iNodeMap = new int[10, 2];
		// the original shape kept by SaveRestoreReservoirShape from its save to its restore
		private static WELL_CONFIG OriginalWellConfig = new WELL_CONFIG();
		/// <summary>
		/// Target of the ORIGINALSHAPE save and source of the later restore, together with
		/// OriginalReservoirAreal below.
		/// </summary>
		private static PANMESH_GEOMETRY OriginalResGeometry = new PANMESH_GEOMETRY();
		private static RESERVOIR_AREAL_REGIONS OriginalReservoirAreal = new RESERVOIR_AREAL_REGIONS();
		/// <summary>
		/// Snapshot of iNodeMap taken on save and copied back on restore.
		/// </summary>
		private static int[,] CopyiNodeMap = new int[10, 2];
		/// <summary>
		/// Null until the first ORIGINALSHAPE save, which allocates it with RTData.iCurrentMaxLines
		/// rows and 12 columns, so a restore needs an earlier save.
		/// </summary>
		private static int[,] CopyNoFlowCPs;
		/// <summary>
		/// 31 entries, one per possible sublayer, mirroring
		/// objC2DCalculation.bVerticalMeshRefinement.
		/// </summary>
		private static bool[] CopybVerticalMeshRefinement = new bool[31];
		private bool bV2_5PanMesh;

		public string strTemplateFileName;

		/// <summary>
		/// Stores the three shared objects by reference and reads nothing; dSTDAngle stays 0 until
		/// a settings file is read or a shape is restored.
		/// </summary>
		public CFileManager(C2DCalculation objC2DCalculation, CReservoirData RTData, PMResData PMData)
		{
			this.RTData = RTData;
			this.PMData = PMData;
            this.objC2DCalculation = objC2DCalculation;
		}
		#region PanMesh Methods

		#region PanMeshIniFile

		/// <summary>
		/// Gives the largest node, region, control-point and sublayer counts the settings readers
		/// accept for the version in RTData.iPanMeshVersion, so InVersion_PanMeshIniFile must run
		/// first. Readers compare counts from the file against these values before using them as
		/// loop bounds.
		/// </summary>
		public void GetMaxDimensions_PanMeshIniFile(ref int iMaxNodes, ref int iMaxRegions, ref int iMaxCPs, ref int iMaxSubLayers)
		{
			// Pre-2.6 files use fixed small limits. Here iMaxCPs is 3, so
			// InInternalBoundaries_PanMeshIniFile reads 4 flag lines per line instead of 11.
			if (RTData.iPanMeshVersion == (int)PanMesh.PINICOND_MAJOR_VERSION_PRE_2_6)
			{
				iMaxNodes = 28;
				iMaxRegions = 6;
				iMaxCPs = 3;
				iMaxSubLayers = 15;
			}
			else
			{
				// For 2.6 and later iMaxCPs is 10, giving the 11 flag lines (iMaxCPs + 1) that
				// OutInternalBoundaries_PanMeshIniFile always writes.
				iMaxNodes = puConstants.NUM_MAXIMUM_NODES;
				iMaxRegions = puConstants.NUM_MAX_REGIONS_MASTER;
				iMaxCPs = 10;
				iMaxSubLayers = puConstants.MAX_NUMBER_OF_LAYER;
			}
		} //SOF GetMaxDimensions_PanMeshIniFile

		/// <summary>
		/// YSign is -1 only when UseNewMapping is set and the version read is neither 3.6 nor 4.0.
		/// ZSign comes out -1 on every call. Settings readers multiply file y values by YSign, and
		/// the interface writer multiplies y and z. Example: new mapping with a V2.7 file turns a
		/// stored y of 120 into -120.
		/// </summary>
		public void GetSignConvention(ref double YSign, ref double ZSign)
		{
			YSign = 1;
			if (objC2DCalculation.UseNewMapping) YSign = -1;
			// A settings file rewritten by WritePanMeshIniFile is tagged V4.0, so when it is read
			// again YSign is 1 and the y values come back exactly as they were written.
			if (RTData.iPanMeshVersion == (int)PanMesh.PINICOND_MAJOR_VERSION_3_6) YSign = 1;
			if (RTData.iPanMeshVersion == (int)PanMesh.PINICOND_MAJOR_VERSION_4_0) YSign = 1;
			ZSign = 1;
			ZSign = -1;
		} //SOF GetSignConvention

		/// <summary>
		/// Reads the first line and sets RTData.iPanMeshVersion and the node count. Returns false
		/// when the count is negative or above the version's limit, and ReadPanMeshIniFile then
		/// skips every later section.
		/// </summary>
		public bool InVersion_PanMeshIniFile(StreamReader reader)
		{
			string szTmp = null;
			// Tagged files put the node count on the next line. Untagged files have no version
			// line, so the first line itself is the count.
			szTmp = reader.ReadLine();
			if (String.Compare(szTmp, "V4.0") == 0)
			{
				RTData.iPanMeshVersion = (int)PanMesh.PINICOND_MAJOR_VERSION_4_0;
				PMData.ResGeometry.iNumNodes = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			}
			else if (String.Compare(szTmp, "V3.6") == 0)
			{
				RTData.iPanMeshVersion = (int)PanMesh.PINICOND_MAJOR_VERSION_3_6;
				PMData.ResGeometry.iNumNodes = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			}
			else if (String.Compare(szTmp, "V2.7") == 0)
			{
				RTData.iPanMeshVersion = (int)PanMesh.PINICOND_MAJOR_VERSION_2_7;
				PMData.ResGeometry.iNumNodes = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			}
			else if (String.Compare(szTmp, "V2.6b") == 0)
			{
				RTData.iPanMeshVersion = (int)PanMesh.PINICOND_MAJOR_VERSION_2_6;
				PMData.ResGeometry.iNumNodes = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			}
			else
			{
				// Example: a file whose first line is "12" is taken as pre-2.6 with 12 nodes, and
				// its limit of 28 nodes lets it through.
				RTData.iPanMeshVersion = (int)PanMesh.PINICOND_MAJOR_VERSION_PRE_2_6;
				PMData.ResGeometry.iNumNodes = CUnitConversion.ConvertStringToInt(szTmp);
			}
			int iMaxNodes = default(int), iMaxCPs = default(int), iMaxSubLayers = default(int), iMaxRegions = default(int);
			GetMaxDimensions_PanMeshIniFile(ref iMaxNodes, ref iMaxRegions, ref iMaxCPs, ref iMaxSubLayers);
			// The check uses the limits of the version just chosen: 30 nodes passes for V4.0 only
			// if puConstants.NUM_MAXIMUM_NODES is at least 30, and fails for a pre-2.6 file.
			if ((PMData.ResGeometry.iNumNodes < 0) || (PMData.ResGeometry.iNumNodes > iMaxNodes))
			{
				return false;
			} //EOF if
			return true;
		} //EOF InVersion_PanMeshIniFile

		/// <summary>
		/// Loads panmesh.set from the page folder into the shared model by calling the section
		/// readers in file order. Afterwards it recomputes planes and the reference layer and
		/// region, and sets the init and valid flags. The file is rewritten when a map file had to
		/// be located again.
		/// </summary>
		public void ReadPanMeshIniFile()
		{
			string szFileName = CFrmMain.m_strPagePath + "panmesh.set";
			StreamReader reader = null;
			int iOriginalXAxisShift = 0, iOriginalYAxisShift = 0;
			bool bRewritePanMesh_set = false;
			bool bFileRead = false;
			// With no file, only the version is set to 4.0; the rest of the model is left
			// untouched and the validity flags are not changed.
			if (File.Exists(szFileName) == false)
			{
				RTData.iPanMeshVersion = (int)PanMesh.PINICOND_MAJOR_VERSION_4_0;
				return;
			} //EOF if
			// Any exception from a section (for example a null line at end of file reaching
			// bfScan, or a bad integer in int.Parse) ends the read as failed.
			try
			{
				reader = new StreamReader(szFileName);
				// Regional material arrays must exist before any region block is read into them.
				if (PMData.MaterialProperties.Regional == null)
				{
					objC2DCalculation.bAllocateMaterialPropertiesDataArrays();
				} //EOF if
				// Sections run only in this order because each one starts on the line where the
				// previous one stopped.
				if (InVersion_PanMeshIniFile(reader))
				{
					InNodes_PanMeshIniFile(reader);
					InDamageAndRadialMaterials_PanMeshIniFile(reader);
					InWellConfiguration_PanMeshIniFile(reader);
					InLegacyData1_PanMeshIniFile(reader, ref iOriginalXAxisShift, ref iOriginalYAxisShift);
					InAdditionalLayerDepths_PanMeshIniFile(reader);
					InTopAndBottomBCs_PanMeshIniFile(reader);
					// Version values are compared as ordered integers; 4.0 and later files store
					// the map origin and scale directly, and earlier ones store map ranges.
					if (RTData.iPanMeshVersion >= (int)PanMesh.PINICOND_MAJOR_VERSION_4_0)
					{
						ReadInMapDataV4_0_PanMeshIniFile(reader, ref bRewritePanMesh_set);
					}
					else
					{
						ReadInMapDataPreV4_0_PanMeshIniFile(reader, ref bRewritePanMesh_set);
					} //EOF if
					// Returns false only when the region arrays cannot be grown, and then the rest
					// of the file is not read.
					if (InRestOfMaterials_PanMeshIniFile(reader))
					{
						InRegionTopology_PanMeshIniFile(reader);
						// Returns false only when the line arrays cannot be grown.
						if (InInternalBoundaries_PanMeshIniFile(reader))
						{
							InActiveRegionFlags_PanMeshIniFile(reader);
							InDamageRegionPerms_PanMeshIniFile(reader);
							InMiscellaneousInfo_PanMeshIniFile(reader, iOriginalXAxisShift, iOriginalYAxisShift);
							bFileRead = true;
						} //EOF if
					} //EOF if
				} //EOF if
			}
			catch (Exception)
			{
				// a malformed or truncated file
				bFileRead = false;
			}
			// Runs on success and failure alike. It closes the reader, and when bFileRead is false
			// it re-initialises the reservoir and its scale.
			TidyUpAfterReadTemplateFileError(reader, true, bFileRead);
			// Planes and the reference layer and region are only derived from data that was read
			// completely.
			if (bFileRead)
			{
				objC2DCalculation.CalculatePlanes(1);
				RTData.iProductionLayer = objC2DCalculation.bReferenceLayerSetByUser ? objC2DCalculation.iProductionLayer : objC2DCalculation.GetReferenceLayer();
				RTData.iProductionRegion = objC2DCalculation.GetReferenceRegion();
			} //EOF if
			// Copies each internal line's control-point count into RTData even after a failed
			// read, when the counts are those left by InitialiseReservoir.
			for (int iLine = 0; iLine < PMData.ResGeometry.ArealConfig.iNoLines; iLine++)
			{
				RTData.iNumControlPoints[iLine] = PMData.ResGeometry.ArealConfig.Lines[iLine].iNumControlPoints;
			} //EOF for
			// At least 3 nodes are needed for the outline to count as drawn.
			PMData.ResGeometry.bDrawn = (PMData.ResGeometry.iNumNodes > 2);
			RTData.bPanMeshDataInit = true;
			// The AND can only keep the valid flag or clear it, so a good read never makes an
			// earlier invalid model valid.
			RTData.bPanMeshDataValid = RTData.bPanMeshDataValid && bFileRead && PMData.ResGeometry.bDrawn;
			// The rewrite happens after TidyUpAfterReadTemplateFileError has closed the reader,
			// because WritePanMeshIniFile opens the same file for writing.
			if (bFileRead && bRewritePanMesh_set)
			{
				WritePanMeshIniFile();
			} //EOF if
		} //EOF ReadPanMeshIniFile

		// one line per node: x y z selected thickness0 thickness1 iType flow
		public void InNodes_PanMeshIniFile(StreamReader reader)
		{
			int length = default(int);
			double YSign = default(double), ZSign = default(double);
			string[] parms;	parms = null;
			// Each node line is 8 space-separated fields: x, y, z, selected, thickness[0],
			// thickness[1], type and flow.
			GetSignConvention(ref YSign, ref ZSign);
			// One line is consumed per node even when it is rejected, so the following sections
			// stay on their own lines.
			for (int iNode = 0; iNode < PMData.ResGeometry.iNumNodes; iNode++)
			{
				string szStrLine = reader.ReadLine();
				parms = bfScan(szStrLine, ref length);
				// A line with extra spaces gives more than 8 tokens, and that node keeps its
				// previous values.
				if ((parms != null) && (length == 8))
				{
					PMData.ResGeometry.Area[iNode].x = CUnitConversion.ConvertStringToDouble(parms[0]);
					// y is the only coordinate adjusted by the sign convention; z is stored as
					// read.
					PMData.ResGeometry.Area[iNode].y = YSign * CUnitConversion.ConvertStringToDouble(parms[1]);
					PMData.ResGeometry.Area[iNode].z = CUnitConversion.ConvertStringToDouble(parms[2]);
					PMData.ResGeometry.Area[iNode].selected = Convert.ToBoolean(CUnitConversion.ConvertStringToInt(parms[3]));
					PMData.ResGeometry.Area[iNode].thickness[0] = CUnitConversion.ConvertStringToDouble(parms[4]);
					PMData.ResGeometry.Area[iNode].thickness[1] = CUnitConversion.ConvertStringToDouble(parms[5]);
					PMData.ResGeometry.Area[iNode].iType = CUnitConversion.ConvertStringToInt(parms[6]);
					PMData.ResGeometry.Area[iNode].flow = Convert.ToBoolean(CUnitConversion.ConvertStringToInt(parms[7]));
				} //EOF if
			} //EOF for
		} //EOF InNodes_PanMeshIniFile

		/// <summary>
		/// Reads the sublayer count, then one damage-and-radial block per sublayer.
		/// </summary>
		public void InDamageAndRadialMaterials_PanMeshIniFile(StreamReader reader)
		{
			int iMaxNodes = default(int), iMaxCPs = default(int), iMaxSubLayers = default(int), iMaxRegions = default(int);
			GetMaxDimensions_PanMeshIniFile(ref iMaxNodes, ref iMaxRegions, ref iMaxCPs, ref iMaxSubLayers);
			PMData.ResGeometry.iNumSubLayers = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			// When the count is out of range the method returns after consuming only the count
			// line, and iNumSubLayers keeps the rejected value.
			if ((PMData.ResGeometry.iNumSubLayers < 0) || (PMData.ResGeometry.iNumSubLayers > iMaxSubLayers))
			{
				return;
			} //EOF if
			// The loop stops at the first layer whose radial-region count is out of range; later
			// layers are not read.
			for (int iLayer = 0; iLayer < PMData.ResGeometry.iNumSubLayers; iLayer++) //Case 4526
			{
				if (!InLayerDamageInfoAndRadial_PanMeshIniFile(iLayer, reader))
				{
					break;
				} //EOF if
			} //EOF for
		} //SOF InDamageAndRadialMaterials_PanMeshIniFile

		/// <summary>
		/// One layer block: damage radius and region width, then damage permeability, mechanical
		/// skin and rate skin, then the radial-region count, then a four-line block per radial
		/// region. Returns false only for a bad region count or a failed allocation.
		/// </summary>
		public bool InLayerDamageInfoAndRadial_PanMeshIniFile(int iLayer, StreamReader reader)
		{
			int length = default(int), iMaxNodes = default(int), iMaxCPs = default(int), iMaxSubLayers = default(int), iMaxRegions = default(int);
			string[] parms;	parms = null;
			GetMaxDimensions_PanMeshIniFile(ref iMaxNodes, ref iMaxRegions, ref iMaxCPs, ref iMaxSubLayers);
			// At end of file ReadLine gives null and bfScan throws, which ReadPanMeshIniFile's
			// catch turns into a failed read.
			string szStrLine = reader.ReadLine();
			parms = bfScan(szStrLine, ref length);
			// bfScan returns null only for an empty line. An empty line here ends the layer early
			// but still reports success.
			if ((parms != null))
			{
				if ((length == 2))
				{
					PMData.MaterialProperties.Well[iLayer].dDamageRadius = CUnitConversion.ConvertStringToDouble(parms[0]);
					PMData.ResGeometry.dRegionWidths[iLayer] = CUnitConversion.ConvertStringToDouble(parms[1]);
				}
			}
			else
			{
				// Returning true lets InDamageAndRadialMaterials_PanMeshIniFile go on to the next
				// layer from the following line.
				return true;
			} //EOF if
			// A line with the wrong token count is consumed but leaves the three well values
			// unchanged.
			szStrLine = reader.ReadLine();
			parms = bfScan(szStrLine, ref length);
			if ((parms != null))
			{
				if ((length == 3))
				{
					PMData.MaterialProperties.Well[iLayer].dDamagePerm = CUnitConversion.ConvertStringToDouble(parms[0]);
					PMData.MaterialProperties.Well[iLayer].dMechSkin = CUnitConversion.ConvertStringToDouble(parms[1]);
					PMData.MaterialProperties.Well[iLayer].dRateSkin = CUnitConversion.ConvertStringToDouble(parms[2]);
				}
			}
			else
			{
				return true;
			} //EOF if
			// The radial-region count is stored in ResGeometry and not per layer, so the last
			// layer read sets the value used everywhere later.
			PMData.ResGeometry.iNumRadialRegions = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			// The bound is iMaxRegions for the version; a negative count is also rejected.
			if ((PMData.ResGeometry.iNumRadialRegions < 0) || (PMData.ResGeometry.iNumRadialRegions > iMaxRegions))
			{
				return false;
			}
			else if (PMData.MaterialProperties.Regional == null)
			{
				// The arrays are allocated here only if ReadPanMeshIniFile has not already done
				// so; a failed allocation stops the layer loop.
				if (!objC2DCalculation.bAllocateMaterialPropertiesDataArrays() == true)
				{
					return false;
				} //EOF if
			} //EOF if
			// Radial blocks fill Regional indices 0 to iNumRadialRegions - 1 of this layer.
			for (int iRegion = 0; iRegion < PMData.ResGeometry.iNumRadialRegions; iRegion++) //Case 4526
			{
				InRegionMaterialProperties_PanMeshIniFile(iLayer, iRegion, reader);
			} //EOF for
			return true;
		} //EOF InInLayerDamageInfoAndRadial_PanMeshIniFile

		/// <summary>
		/// Reads one four-line material block, the same layout
		/// OutRegionMaterialProperties_PanMeshIniFile writes. Every line is consumed even when its
		/// token count is wrong, and that line's values then stay unchanged.
		/// </summary>
		public void InRegionMaterialProperties_PanMeshIniFile(int iLayer, int iRegion, StreamReader reader)
		{
			string[] parms;	parms = null;
			// The first line holds a single value, converted from the whole line without
			// splitting.
			PMData.MaterialProperties.Regional[iLayer, iRegion].dXPrincipalDir = CUnitConversion.ConvertStringToDouble(reader.ReadLine());
			string szStrLine = reader.ReadLine();
			int length = default(int);
			parms = bfScan(szStrLine,ref length);

			// The writer uses one space between values, so a line it wrote splits into exactly 3
			// tokens.
			if ((parms != null) && (length == 3))
			{
				PMData.MaterialProperties.Regional[iLayer, iRegion].dXPerm = CUnitConversion.ConvertStringToDouble(parms[0]);
				PMData.MaterialProperties.Regional[iLayer, iRegion].dYPerm = CUnitConversion.ConvertStringToDouble(parms[1]);
				PMData.MaterialProperties.Regional[iLayer, iRegion].dZPerm = CUnitConversion.ConvertStringToDouble(parms[2]);
			} //EOF if

			szStrLine = reader.ReadLine();
			parms = bfScan(szStrLine, ref length);

			if ((parms != null) && (length == 3))
			{
				PMData.MaterialProperties.Regional[iLayer, iRegion].dPorosity = CUnitConversion.ConvertStringToDouble(parms[0]);
				PMData.MaterialProperties.Regional[iLayer, iRegion].dViscosity = CUnitConversion.ConvertStringToDouble(parms[1]);
				PMData.MaterialProperties.Regional[iLayer, iRegion].dCompressibility = CUnitConversion.ConvertStringToDouble(parms[2]);
			} //EOF if

			// Last line: formation volume factor, temperature, pressure.
			szStrLine = reader.ReadLine();
			parms = bfScan(szStrLine, ref length);

			if ((parms != null) && (length == 3))
			{
				PMData.MaterialProperties.Regional[iLayer, iRegion].dFVF = CUnitConversion.ConvertStringToDouble(parms[0]);
				// this is temperature only for 4.0 template version
				// in 3.6 it was supposed to be temperature but actually was 3rd phase pressure
				PMData.MaterialProperties.Regional[iLayer, iRegion].dTemperature = CUnitConversion.ConvertStringToDouble(parms[1]);
				PMData.MaterialProperties.Regional[iLayer, iRegion].dPressure = CUnitConversion.ConvertStringToDouble(parms[2]);
			} //EOF if
		} //EOF InRegionMaterialProperties_PanMeshIniFile

		/// <summary>
		/// Reads the well section: bore radius, position, azimuth/deviation/dip, orientation,
		/// perforations, completions offset, the STD centre and radius, and dSTDAngle. This is the
		/// order OutWellConfiguration_PanMeshIniFile writes.
		/// </summary>
		public void InWellConfiguration_PanMeshIniFile(StreamReader reader)
		{
			int length = default(int);
			double YSign = default(double), ZSign = default(double);
			string[] parms;	parms = null;
			GetSignConvention(ref YSign, ref ZSign);
			// Single-value lines are converted as whole lines and are not checked for token count.
			PMData.WellConfig.dWellBoreRadius = CUnitConversion.ConvertStringToDouble(reader.ReadLine());
			string szStrLine = reader.ReadLine();
			parms = bfScan(szStrLine,ref length);
			if ((parms != null) && (length == 3))
			{
				PMData.WellConfig.dXPosition = CUnitConversion.ConvertStringToDouble(parms[0]);
				// The well's y gets the same sign convention as node y, so the well stays in the
				// same frame as the outline.
				PMData.WellConfig.dYPosition = YSign * CUnitConversion.ConvertStringToDouble(parms[1]);
				PMData.WellConfig.dZPosition = CUnitConversion.ConvertStringToDouble(parms[2]);
			} //EOF if

			szStrLine = reader.ReadLine();
			parms = bfScan(szStrLine, ref length);

			if ((parms != null) && (length == 3))
			{
				PMData.WellConfig.dAzimuth = CUnitConversion.ConvertStringToDouble(parms[0]);
				// deviation is just an angle without negative values
				PMData.WellConfig.dDeviation = CUnitConversion.ConvertStringToDouble(parms[1]);
				PMData.WellConfig.dDip = CUnitConversion.ConvertStringToDouble(parms[2]);
			} //EOF if

			// The orientation is stored as the integer the file holds.
			PMData.WellConfig.iOrientation = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			PMData.WellConfig.iNumPerforations = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			// Reads exactly iNumPerforations start/end lines; a line with the wrong token count
			// keeps the old pair.
			for (int iCount = 0; iCount < PMData.WellConfig.iNumPerforations;iCount++) //Case 4526
			{
				szStrLine = reader.ReadLine();
				parms = bfScan(szStrLine, ref length);
				if ((parms != null) && (length == 2))
				{
					PMData.WellConfig.perforations[iCount].dStart = CUnitConversion.ConvertStringToDouble(parms[0]);
					PMData.WellConfig.perforations[iCount].dEnd = CUnitConversion.ConvertStringToDouble(parms[1]);
				}
			} //EOF for

			// The completions offset follows the perforation lines directly.
			PMData.WellConfig.dCompletionsOffset = CUnitConversion.ConvertStringToDouble(reader.ReadLine());

			// The STD centre is stored as two integers and the radius as a double in
			// objC2DCalculation.
			szStrLine = reader.ReadLine(); 
			parms = bfScan(szStrLine,ref length);

			if ((parms != null)&&(length == 3))
			{
				RTData.iSTDXCentre = CUnitConversion.ConvertStringToInt(parms[0]);
				RTData.iSTDYCentre = CUnitConversion.ConvertStringToInt(parms[1]);
				objC2DCalculation.dSTDRadius = CUnitConversion.ConvertStringToDouble(parms[2]);
			}

			// Closing line of the well section.
			dSTDAngle = CUnitConversion.ConvertStringToDouble(reader.ReadLine()); 			// stingray azimuth
		} //EOF InWellConfiguration_PanMeshIniFile

		/// <summary>
		/// Reads the legacy axis shifts and distances and hands the shifts back to
		/// ReadPanMeshIniFile. InMiscellaneousInfo_PanMeshIniFile later restores them, after
		/// recomputing the distances from the extents.
		/// </summary>
		public void InLegacyData1_PanMeshIniFile(StreamReader reader, ref int iOriginalXAxisShift, ref int iOriginalYAxisShift)
		{
			string[] parms;	parms = null;
			string szStrLine = reader.ReadLine();
			int length = default(int);
			parms = bfScan(szStrLine, ref length);
			if ((parms != null) && (length == 2))
			{
				RTData.iXAxisShift = CUnitConversion.ConvertStringToInt(parms[0]);
				RTData.iYAxisShift = CUnitConversion.ConvertStringToInt(parms[1]);
			} //EOF if

			szStrLine = reader.ReadLine();
			parms = bfScan(szStrLine, ref length);

			if ((parms != null) && (length == 2))
			{
				RTData.dXDistance = CUnitConversion.ConvertStringToDouble(parms[0]);
				RTData.dYDistance = CUnitConversion.ConvertStringToDouble(parms[1]);
			} //EOF if
			// When either line was rejected, the values handed back are whatever RTData held
			// before the read.
			iOriginalXAxisShift = RTData.iXAxisShift;
			iOriginalYAxisShift = RTData.iYAxisShift;
		} //EOF InLegacyData1_PanMeshIniFile
		
		/// <summary>
		/// thickness[0] and thickness[1] came with the node lines. The remaining layers, 2 to
		/// iNumSubLayers - 1, follow here with one value per line, grouped by node. Example: 3
		/// nodes and 4 sublayers give 6 lines in the order node 0 t2, t3, node 1 t2, t3, node 2 t2,
		/// t3.
		/// </summary>
		public void InAdditionalLayerDepths_PanMeshIniFile(StreamReader reader)
		{
			for (int iNode = 0; iNode < PMData.ResGeometry.iNumNodes; iNode++)
			{
				// With 2 or fewer sublayers the inner loop never runs and no lines are consumed.
				for (int iLayer = 2; iLayer < PMData.ResGeometry.iNumSubLayers; iLayer++)
				{
					PMData.ResGeometry.Area[iNode].thickness[iLayer] = CUnitConversion.ConvertStringToDouble(reader.ReadLine());
				} //EOF for
			} //EOF for
		} //EOF InAdditionalLayerDepths_PanMeshIniFile
		
		/// <summary>
		/// Reads the top and bottom constant-pressure flags from one "0 1"-style line.
		/// </summary>
		public void InTopAndBottomBCs_PanMeshIniFile(StreamReader reader)
		{
			int itmp = default(int);
			string[] parms;	parms	= null;
			string szStrLine = reader.ReadLine();
			int length = default(int);
			parms = bfScan(szStrLine,ref length);
			if ((parms != null) && (length == 2))
			{
				// int.Parse with NumberStyles.Number uses the current culture and throws on a
				// non-integer token; the exception reaches ReadPanMeshIniFile's catch.
				itmp = int.Parse(parms[0], NumberStyles.Number);
				PMData.ResGeometry.bTopFlow = Convert.ToBoolean(itmp);
				itmp = int.Parse(parms[1], NumberStyles.Number);
				PMData.ResGeometry.bBotFlow = Convert.ToBoolean(itmp);
			} //EOF if
			if ((PMData.ResGeometry.bTopFlow != true) && (PMData.ResGeometry.bTopFlow == true ))
			{
				PMData.ResGeometry.bBotFlow = false;
				PMData.ResGeometry.bTopFlow = false;
				bV2_5PanMesh = false;
			}
		} //EOF InTopAndBottomBCs_PanMeshIniFile

		// these 2 have different behaviour, well version 4.0 throuws new and old maps,
		// but comparively pre 2.6 seem to be using new map (if avaliable)
		//if version is pre 4.0 - process old bitmap data
		public void ReadInMapDataV4_0_PanMeshIniFile(StreamReader reader, ref bool bRewritePanMesh_set)
		{
			// Reads the 4.0 map section: file name, using-map, UTM and show-map flags, then the
			// bitmap world origin and scale. It loads the map bitmap when one is named, and asks
			// the user for it when the file has moved.
			OpenFileDialog dlgJPEGMine = null;
			string[] parms;	parms = null;
			// The map file name is the whole line, so it may contain spaces.
			RTData.szMapFileName = reader.ReadLine();
			RTData.bUsingMap = Convert.ToBoolean(CUnitConversion.ConvertStringToInt(reader.ReadLine()));
			RTData.bUsingUTM = Convert.ToBoolean(CUnitConversion.ConvertStringToInt(reader.ReadLine()));
			RTData.bShowMap = Convert.ToBoolean(CUnitConversion.ConvertStringToInt(reader.ReadLine()));
			// Cleared first, so only a missing map file sets it.
			bRewritePanMesh_set = false;
			// Nothing is loaded when the name is empty or the map is switched off.
			if ((RTData.szMapFileName.Length > 0) && (RTData.bUsingMap == true))
			{
				// Any previous bitmap is disposed before being replaced. The map size in pixels is
				// taken from the loaded image.
				if (File.Exists(RTData.szMapFileName))
				{
					RTData.bMapPorted = true;
					RTData.objMapBitmap?.Dispose();
					RTData.objMapBitmap = new Bitmap(RTData.szMapFileName);
					RTData.bMapCoordsInit = true;
					RTData.bMapRedo = true;
					RTData.lMapHeight = RTData.objMapBitmap.Height;
					RTData.lMapWidth = RTData.objMapBitmap.Width;
				}
				else
				{
					// The dialog starts at the stored name and filters to JPEG, GIF, BMP and TIFF.
					dlgJPEGMine = new OpenFileDialog();
					dlgJPEGMine.Title = "Missing Map file : " + RTData.szMapFileName;
					dlgJPEGMine.FileName = RTData.szMapFileName;
					dlgJPEGMine.Filter = "JPEG File(*.jpg)|*.jpg|GIF File(*.gif)|*.gif|Dib FIle(*.bmp)|*.bmp|TIFF File(*.tif)|*.tif";
					dlgJPEGMine.FilterIndex = 1;
					dlgJPEGMine.RestoreDirectory = true;
					// On OK the chosen file is loaded exactly as in the file-exists branch.
					if (dlgJPEGMine.ShowDialog() == DialogResult.OK)
					{
						RTData.szMapFileName = dlgJPEGMine.FileName;
						RTData.bMapPorted = true;
						RTData.objMapBitmap?.Dispose();
						RTData.objMapBitmap = new Bitmap(RTData.szMapFileName);
						RTData.bMapCoordsInit = true;
						RTData.bMapRedo = true;
						RTData.lMapHeight = RTData.objMapBitmap.Height;
						RTData.lMapWidth = RTData.objMapBitmap.Width;
					}
					else
					{
						// On cancel the map is switched off for use and display.
						RTData.bUsingMap = false;
						RTData.bShowMap = false;
						if (RTData.objMapBitmap != null)
						{
							RTData.objMapBitmap.Dispose();
						} //EOF if
					} //EOF if
					// Set after either dialog outcome, so the rewritten file records the new path
					// or the disabled map.
					bRewritePanMesh_set = true;
				} //EOF if
			} //EOF if
			// Origin and scale lines are read even when no map is used, since the writer always
			// emits them.
			string szStrLine = reader.ReadLine();
			int length = default(int);
			parms = bfScan(szStrLine,ref length);
			if ((parms != null) && (length == 2))
			{
				objC2DCalculation.BMP_WOriginX = CUnitConversion.ConvertStringToDouble(parms[0]);
				objC2DCalculation.BMP_WOriginY = CUnitConversion.ConvertStringToDouble(parms[1]);
			} //EOF if
			// Scale is world units per pixel in x and y, as InMiscellaneousInfo_PanMeshIniFile
			// derives it for older files.
			szStrLine = reader.ReadLine();
			parms = bfScan(szStrLine, ref length);
			if ((parms != null) && (length == 2))
			{
				objC2DCalculation.BMP_ScaleX = CUnitConversion.ConvertStringToDouble(parms[0]);
				objC2DCalculation.BMP_ScaleY = CUnitConversion.ConvertStringToDouble(parms[1]);
			} //EOF if
		} //EOF ReadInMapDataV4_0_PanMeshIniFile

		// if version is pre 4.0 - process old bitmap data
		public void ReadInMapDataPreV4_0_PanMeshIniFile(StreamReader reader, ref bool bRewritePanMesh_set)
		{
			// Same as the 4.0 reader up to the map flags, but its last line holds the map's
			// minimum and maximum x. The y range and the origin and scale derived from both come
			// later in InMiscellaneousInfo_PanMeshIniFile.
			OpenFileDialog dlgJPEGMine = null;
			string[] parms;	parms = null;
			RTData.szMapFileName = reader.ReadLine();
			RTData.bUsingMap = Convert.ToBoolean(CUnitConversion.ConvertStringToInt(reader.ReadLine()));
			RTData.bUsingUTM = Convert.ToBoolean(CUnitConversion.ConvertStringToInt(reader.ReadLine()));
			RTData.bShowMap = Convert.ToBoolean(CUnitConversion.ConvertStringToInt(reader.ReadLine()));
			bRewritePanMesh_set = false;
			// Same missing-file handling as the 4.0 reader, including the rewrite request.
			if ((RTData.szMapFileName.Length > 0) && (RTData.bUsingMap == true))
			{
				if (File.Exists(RTData.szMapFileName))
				{
					RTData.bMapPorted = true;
					RTData.objMapBitmap?.Dispose();
					RTData.objMapBitmap = new Bitmap(RTData.szMapFileName);
					RTData.bMapCoordsInit = true;
					RTData.bMapRedo = true;
					RTData.lMapHeight = RTData.objMapBitmap.Height;
					RTData.lMapWidth = RTData.objMapBitmap.Width;
				}
				else
				{
					dlgJPEGMine = new OpenFileDialog();
					dlgJPEGMine.Title = "Missing Map file : " + RTData.szMapFileName;
					dlgJPEGMine.FileName = RTData.szMapFileName;
					dlgJPEGMine.Filter = "JPEG File(*.jpg)|*.jpg|GIF File(*.gif)|*.gif|Dib FIle(*.bmp)|*.bmp|TIFF File(*.tif)|*.tif";
					dlgJPEGMine.FilterIndex = 1;
					dlgJPEGMine.RestoreDirectory = true;
					if (dlgJPEGMine.ShowDialog() == DialogResult.OK)
					{
						RTData.szMapFileName = dlgJPEGMine.FileName;
						RTData.bMapPorted = true;
						RTData.objMapBitmap?.Dispose();
						RTData.objMapBitmap = new Bitmap(RTData.szMapFileName);
						RTData.bMapCoordsInit = true;
						RTData.bMapRedo = true;
						RTData.lMapHeight = RTData.objMapBitmap.Height;
						RTData.lMapWidth = RTData.objMapBitmap.Width;
					}
					else
					{
						RTData.bUsingMap = false;
						RTData.bShowMap = false;
						if (RTData.objMapBitmap != null)
						{
							RTData.objMapBitmap.Dispose();
						} //EOF if
					} //EOF if
					bRewritePanMesh_set = true;
				} //EOF if
			} //EOF if
			// Only the x range is here; the y range comes after the extents lines.
			string szStrLine = reader.ReadLine();
			int length = default(int);
			parms = bfScan(szStrLine, ref length);
			if ((parms != null) && (length == 2))
			{
				RTData.dMapMinX = CUnitConversion.ConvertStringToDouble(parms[0]);
				RTData.dMapMaxX = CUnitConversion.ConvertStringToDouble(parms[1]);
			} //EOF if
		} //EOF ReadInMapDataPreV4_0_PanMeshIniFile

		/// <summary>
		/// First sets region 0 to cover every node in order, then reads the polygonal region count
		/// and the material blocks for regions after the radial ones. Returns false only when the
		/// region arrays cannot be grown.
		/// </summary>
		public bool InRestOfMaterials_PanMeshIniFile(StreamReader reader)
		{
			int iSubLayer = default(int), iReservoirRegion = default(int);
			// This default region stands until InRegionTopology_PanMeshIniFile reads the real
			// topology.
			PMData.ReservoirAreal.Regions[0].iNumNodes = PMData.ResGeometry.iNumNodes;
			PMData.ReservoirAreal.Regions[0].id = PMData.ResGeometry.iNumRadialRegions;
			PMData.ReservoirAreal.iNumRegions = 1;
			for (int iNode = 0; iNode < PMData.ResGeometry.iNumNodes; iNode++) //Case 4526
			{
				PMData.ReservoirAreal.Regions[0].Nodes[iNode] = iNode;
			} //EOF for
			// The count from the file replaces the 1 set just above.
			PMData.ReservoirAreal.iNumRegions = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			// Highest combined region index plus one. Example: 2 radial and 3 polygonal regions
			// give 4.
			int area = PMData.ReservoirAreal.iNumRegions + PMData.ResGeometry.iNumRadialRegions - 1;
			if (area > RTData.iCurrentMaxRegions)
			{
				// Grows the arrays to regions + radial, one more than the highest index used.
				if (!objC2DCalculation.bReAllocRegions(PMData.ReservoirAreal.iNumRegions + PMData.ResGeometry.iNumRadialRegions))
				{
					return false;
				} //EOF if
			} //EOF if

			// Blocks are grouped by sublayer, then by region.
			for (int iSubLayer0 = 0; iSubLayer0 < PMData.ResGeometry.iNumSubLayers; iSubLayer0++) //Case 4526
			{
				// Indices 0 to iNumRadialRegions - 1 of every layer were filled by the radial
				// blocks, so this loop reads the remaining iNumRegions - 1 blocks. Example: 2
				// radial and 3 polygonal regions read indices 2 and 3.
				for (int iReservoirRegion0 = PMData.ResGeometry.iNumRadialRegions; iReservoirRegion0 < PMData.ReservoirAreal.iNumRegions + PMData.ResGeometry.iNumRadialRegions - 1; iReservoirRegion0++) //Case 4526
				{
					InRegionMaterialProperties_PanMeshIniFile(iSubLayer0, iReservoirRegion0, reader);
				} //EOF for
			} //EOF for
			return true;
		} //EOF InRestOfMaterials_PanMeshIniFile

		/// <summary>
		/// For each polygonal region reads its id, node count and one line of node indices. Files
		/// older than 2.7 also carry a list of crossed nodes, which is read and discarded.
		/// </summary>
		public void InRegionTopology_PanMeshIniFile(StreamReader reader)
		{
			int length = default(int), iNodesCrossed = default(int);
			string[] szNodesCrossedString;	szNodesCrossedString = null;
			for (int iRegion = 0; iRegion < PMData.ReservoirAreal.iNumRegions; iRegion++) //Case 4526
			{
				// The id is stored as read; nothing here checks that ids are unique.
				PMData.ReservoirAreal.Regions[iRegion].id = CUnitConversion.ConvertStringToInt(reader.ReadLine());
				PMData.ReservoirAreal.Regions[iRegion].iNumNodes = CUnitConversion.ConvertStringToInt(reader.ReadLine());

				// Only pre-2.7 files carry the crossed-node count and its lines, one value per
				// line.
				if (RTData.iPanMeshVersion < (int)PanMesh.PINICOND_MAJOR_VERSION_2_7)
				{
					iNodesCrossed = 0;
					iNodesCrossed = CUnitConversion.ConvertStringToInt(reader.ReadLine());
					for (int iNodesCross = 0; iNodesCross < iNodesCrossed; iNodesCross++) //Case 4526
					{
						int iTmp = CUnitConversion.ConvertStringToInt(reader.ReadLine());
					} //EOF for
				} //EOF if
				// The writer puts a space after every index, so the line has one more token
				// (empty) than iNumNodes. The loop never reaches it.
				string szStrLine = reader.ReadLine();
				szNodesCrossedString = bfScan(szStrLine,ref length);
				if (szNodesCrossedString != null)
				{
					// An empty line leaves this region's node list as it was, but its node count
					// has already been replaced.
					for (int iNode = 0; iNode < PMData.ReservoirAreal.Regions[iRegion].iNumNodes; iNode++) //Case 4526
					{
						PMData.ReservoirAreal.Regions[iRegion].Nodes[iNode] = CUnitConversion.ConvertStringToInt(szNodesCrossedString[iNode]);
					} //EOF if
				} //EOF for
			} //EOF for
		} //EOF InRegionTopology_PanMeshIniFile

		/// <summary>
		/// Reads the internal lines: count, then for each line its end nodes, control-point count,
		/// one x y z line per control point, and iMaxCPs + 1 flag lines. Returns false only when
		/// the line arrays cannot be grown.
		/// </summary>
		public bool InInternalBoundaries_PanMeshIniFile(StreamReader reader)
		{
			int length = default(int), iMaxNodes = default(int), iMaxCPs = default(int), iMaxSubLayers = default(int), iMaxRegions = default(int);
			double YSign = default(double), ZSign = default(double);
			string[] parms;	parms = null;
			GetSignConvention(ref YSign, ref ZSign);
			GetMaxDimensions_PanMeshIniFile(ref iMaxNodes, ref iMaxRegions, ref iMaxCPs, ref iMaxSubLayers);
			// The count is cleared before it is read.
			PMData.ResGeometry.ArealConfig.iNoLines = 0;
			PMData.ResGeometry.ArealConfig.iNoLines = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			// The arrays are grown only when the file holds more lines than are currently
			// allocated.
			if (PMData.ResGeometry.ArealConfig.iNoLines > RTData.iCurrentMaxLines)
			{
				if (!objC2DCalculation.bReAllocLines(PMData.ResGeometry.ArealConfig.iNoLines))
				{
					return false;
				} //EOF if
			} //EOF if

			for (int iLine = 0; iLine < PMData.ResGeometry.ArealConfig.iNoLines; iLine++) //Case 4526
			{
				string szStrLine = reader.ReadLine();
				parms = bfScan(szStrLine,ref length);
				// At least 2 tokens are required because the writer adds a trailing space, which
				// gives 3 tokens.
				if ((parms != null) && (length >= 2))
				{
					PMData.ResGeometry.ArealConfig.Lines[iLine].pt1 = CUnitConversion.ConvertStringToInt(parms[0]);
					PMData.ResGeometry.ArealConfig.Lines[iLine].pt2 = CUnitConversion.ConvertStringToInt(parms[1]);
				} //EOF if
				// The control-point count is not checked against iMaxCPs here.
				PMData.ResGeometry.ArealConfig.Lines[iLine].iNumControlPoints = CUnitConversion.ConvertStringToInt(reader.ReadLine());
				for (int iCPs = 0; iCPs < PMData.ResGeometry.ArealConfig.Lines[iLine].iNumControlPoints; iCPs++) //Case 4526
				{
					szStrLine = reader.ReadLine();
					parms = bfScan(szStrLine,ref length);
					// A control point is allocated on first use so later lines can write into it.
					if (parms != null)
					{
						if (PMData.ResGeometry.ArealConfig.Lines[iLine].ControlPoints[iCPs] == null)
						{
							PMData.ResGeometry.ArealConfig.Lines[iLine].ControlPoints[iCPs] = new DPOINT();
						} //EOF if
						if (length == 3)
						{
							PMData.ResGeometry.ArealConfig.Lines[iLine].ControlPoints[iCPs].x = CUnitConversion.ConvertStringToDouble(parms[0]);
							// Control-point y gets the same sign convention as node y.
							PMData.ResGeometry.ArealConfig.Lines[iLine].ControlPoints[iCPs].y = YSign * CUnitConversion.ConvertStringToDouble(parms[1]);
							PMData.ResGeometry.ArealConfig.Lines[iLine].ControlPoints[iCPs].z = CUnitConversion.ConvertStringToDouble(parms[2]);
						}
					} //EOF if
				} //EOF for
				// Reads a fixed number of flag lines whatever the control-point count: 11 for 2.6
				// and later, 4 for older files.
				for (int iFlags = 0; iFlags < iMaxCPs + 1; iFlags++)
				{
					PMData.ResGeometry.ArealConfig.Lines[iLine].Flags[iFlags] = Convert.ToBoolean(CUnitConversion.ConvertStringToInt(reader.ReadLine()));
				} //EOF for
			} //EOF for
			return true;
		} //EOF InInternalBoundaries_PanMeshIniFile

		/// <summary>
		/// Reads one line per sublayer with a 0/1 active flag for each polygonal region.
		/// </summary>
		public void InActiveRegionFlags_PanMeshIniFile(StreamReader reader)
		{
			int length = default(int);
			string[] parms;	parms = null;

			// The combined region indices run from iNumRadialRegions - 1 up to this value minus
			// one, which is iNumRegions entries.
			int area = PMData.ReservoirAreal.iNumRegions + PMData.ResGeometry.iNumRadialRegions - 1;
			for (int iSub = 0; iSub < PMData.ResGeometry.iNumSubLayers; iSub++)
			{
				string szStrLine = reader.ReadLine(); 
				parms = bfScan(szStrLine, ref length);

				// An empty line leaves every flag of that sublayer unchanged.
				if ((parms != null))
				{
					// Region index iRegion reads token iRegion - (iNumRadialRegions - 1). Example:
					// 2 radial and 3 polygonal regions map indices 1, 2, 3 to tokens 0, 1, 2.
					for (int iRegion = PMData.ResGeometry.iNumRadialRegions - 1; iRegion < area; iRegion++) //Case 4526
					{
						PMData.MaterialProperties.Regional[iSub, iRegion].bActive = true;
						// Only the exact token "1" marks a region active. A missing token, or the
						// empty token left by the writer's trailing space, marks it inactive.
						if (iRegion - (PMData.ResGeometry.iNumRadialRegions - 1) < parms.Length)
						{
							if ((parms[iRegion - (PMData.ResGeometry.iNumRadialRegions - 1)] == "1"))
							{
								PMData.MaterialProperties.Regional[iSub, iRegion].bActive = true;
							}
							else
							{
								PMData.MaterialProperties.Regional[iSub, iRegion].bActive = false;
							} //EOF if
						}
						else
						{
							PMData.MaterialProperties.Regional[iSub, iRegion].bActive = false;
						} //EOF if
					} //EOF for
				} //EOF if
			} //EOF for
		} //EOF InActiveRegionFlags_PanMeshIniFile

		/// <summary>
		/// Reads one x y z damage-permeability line per sublayer; lines with other token counts are
		/// skipped in place.
		/// </summary>
		public void InDamageRegionPerms_PanMeshIniFile(StreamReader reader)
		{
			int length = default(int);
			string[] parms;	parms = null;

			for (int iSubLayer = 0; iSubLayer < PMData.ResGeometry.iNumSubLayers; iSubLayer++) //Case 4526
			{
				string szStrLine = reader.ReadLine(); //Case 4526
				parms = bfScan(szStrLine, ref length);

				if ((parms != null) && (length == 3))
				{
					PMData.MaterialProperties.Well[iSubLayer].dDamagePermX = CUnitConversion.ConvertStringToDouble(parms[0]);
					PMData.MaterialProperties.Well[iSubLayer].dDamagePermY = CUnitConversion.ConvertStringToDouble(parms[1]);
					PMData.MaterialProperties.Well[iSubLayer].dDamagePermZ = CUnitConversion.ConvertStringToDouble(parms[2]);
				} //EOF if
			} //EOF for
		} //EOF InDamageRegionPerms_PanMeshIniFile

		/// <summary>
		/// Reads the last section: template and internal-region flags, x and y extents, for pre-4.0
		/// files the map y range, the flip flag, the template control-point count, the
		/// coincident-node pairs and an optional tail of refinement flags, well region and internal
		/// node count.
		/// </summary>
		public void InMiscellaneousInfo_PanMeshIniFile(StreamReader reader, int iOriginalXAxisShift, int iOriginalYAxisShift)
		{
			int length = default(int);
			string[] parms;	parms = null;
			// The flags are stored 0/1 and converted with Convert.ToBoolean, so any non-zero value
			// is true.
			RTData.bUsingTemplate = Convert.ToBoolean(CUnitConversion.ConvertStringToInt(reader.ReadLine()));
			RTData.bUsingInternalRegions = Convert.ToBoolean(CUnitConversion.ConvertStringToInt(reader.ReadLine()));
			// Extents lines with the wrong token count keep the previous values.
			string szStrLine = reader.ReadLine();
			parms = bfScan(szStrLine,ref length);
			if ((parms != null) && (length == 2))
			{
				RTData.dXMin = CUnitConversion.ConvertStringToDouble(parms[0]);
				RTData.dXMax = CUnitConversion.ConvertStringToDouble(parms[1]);
			} //EOF if
			szStrLine = reader.ReadLine();
			parms = bfScan(szStrLine,ref length);
			if ((parms != null) && (length == 2))
			{
				RTData.dYMin = CUnitConversion.ConvertStringToDouble(parms[0]);
				RTData.dYMax = CUnitConversion.ConvertStringToDouble(parms[1]);
			} //EOF if
			// Any line other than the empty string, including null at end of file, puts back the
			// axis shifts from InLegacyData1_PanMeshIniFile.
			if (szStrLine != "")
			{
				RTData.iXAxisShift = iOriginalXAxisShift;
				RTData.iYAxisShift = iOriginalYAxisShift;
			} //EOF if
			// Distances come from the extents and replace those read in the legacy section.
			// Example: dXMin 100 and dXMax 600 give dXDistance 500.
			RTData.dXDistance = RTData.dXMax - RTData.dXMin;
			RTData.dYDistance = RTData.dYMax - RTData.dYMin;

			// Only pre-4.0 files have this extra line; 4.0 files already stored origin and scale
			// in the map section.
			if (RTData.iPanMeshVersion < (int)PanMesh.PINICOND_MAJOR_VERSION_4_0)
			{
				szStrLine = reader.ReadLine(); 
				parms = bfScan(szStrLine,ref length);

				if ((parms != null) && (length == 2))
				{
					RTData.dMapMinY = CUnitConversion.ConvertStringToDouble(parms[0]);
					RTData.dMapMaxY = CUnitConversion.ConvertStringToDouble(parms[1]);
				} //EOF if
				// Converts the older map ranges into the origin and scale that later code uses.
				if (RTData.bUsingMap)
				{
					objC2DCalculation.BMP_WOriginX = RTData.dMapMinX;
					objC2DCalculation.BMP_WOriginY = RTData.dMapMaxY;
					// Example: map x from 0 to 1000 on a 500-pixel-wide bitmap gives BMP_ScaleX 2
					// world units per pixel. The origin is the top-left corner, minimum x and
					// maximum y.
					objC2DCalculation.BMP_ScaleX = Math.Abs((RTData.dMapMaxX - RTData.dMapMinX) / RTData.lMapWidth);
					objC2DCalculation.BMP_ScaleY = Math.Abs((RTData.dMapMaxY - RTData.dMapMinY) / RTData.lMapHeight);
				} //EOF if
			} //EOF if

			// The default of 2 for the template control-point count is replaced by the file's
			// value on the next line.
			RTData.iFlip = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			RTData.iNumTemplateControlPoints = 2;
			RTData.iNumTemplateControlPoints = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			RTData.iEliminatedNodes = 0;
			RTData.iEliminatedNodes = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			// Each pair line fills row iCount of the static iNodeMap, which has 10 rows.
			for (int iCount = 0; iCount < RTData.iEliminatedNodes; iCount++) //Case 4526
			{
				szStrLine = reader.ReadLine();
				parms = bfScan(szStrLine,ref length);
				if ((parms != null)&&(length == 2))
				{
					iNodeMap[iCount, 0] = CUnitConversion.ConvertStringToInt(parms[0]);
					iNodeMap[iCount, 1] = CUnitConversion.ConvertStringToInt(parms[1]);
				} //EOF if
			} //EOF for
			// Everything from here on is optional: at end of file refinement flags, well region
			// and internal-node count keep their previous values.
			szStrLine = reader.ReadLine();
			if (szStrLine != null)
			{
				// The writer ends the refinement line with a space. Trim removes it so the token
				// count can equal iNumSubLayers.
				szStrLine = szStrLine.Trim();
				parms = bfScan(szStrLine,ref length);
				// A count mismatch leaves all refinement flags as they were.
				if ((parms != null) && (length == PMData.ResGeometry.iNumSubLayers))
				{
					for (int iCount = 0; iCount < PMData.ResGeometry.iNumSubLayers; iCount++)
					{
						objC2DCalculation.bVerticalMeshRefinement[iCount] = Convert.ToBoolean(CUnitConversion.ConvertStringToInt(parms[iCount]));
					} //EOF for
				} //EOF if
				// Read whenever the refinement line exists, even if that line was rejected.
				RTData.iWellRegion = CUnitConversion.ConvertStringToInt(reader.ReadLine());
				PMData.ResGeometry.iNumInternalNodes = CUnitConversion.ConvertStringToInt(reader.ReadLine());
			} //EOF if
		} //EOF InMiscellaneousInfo_PanMeshIniFile
		#endregion PanMeshIniFile

		/// <summary>
		/// Opens panmesh.set in the page folder for writing, creating it or replacing its contents;
		/// the caller must close the writer.
		/// </summary>
		public StreamWriter GetPanMeshSetFile()
		{
			string szFileName = null;
			StreamWriter writer = null;
			szFileName = CFrmMain.m_strPagePath + "panmesh.set";
			// Both branches give a fresh, empty file.
			if (File.Exists(szFileName) == false)
			{
				writer = File.CreateText(szFileName);
			}
			else
			{
				writer = new StreamWriter(szFileName);
			} //EOF if
			return writer;
		} //EOF GetPanMeshSetFile

		/// <summary>
		/// Writes the whole model to panmesh.set in the 4.0 layout. The section order matches
		/// ReadPanMeshIniFile, so the file can be read back. Numbers are formatted with en-US rules
		/// whatever the user's culture.
		/// </summary>
		public void WritePanMeshIniFile()
		{
			NumberFormatInfo provider = null;
			// The provider fixes the decimal point as '.', which is what the readers split and
			// convert.
			CultureInfo MyCultureInfo = new CultureInfo("en-US");
			provider = MyCultureInfo.NumberFormat;
			StreamWriter writer = GetPanMeshSetFile();
			// The file is always tagged V4.0, so a legacy file that is read and rewritten becomes
			// a 4.0 file.
			writer.Write("V4.0\r\n");
			writer.Write(String.Format(provider,"{0}\r\n", PMData.ResGeometry.iNumNodes));
			OutNodes_PanMeshIniFile(writer, provider);
			OutDamageAndRadialMaterials_PanMeshIniFile(writer, provider);
			OutWellConfiguration_PanMeshIniFile(writer, provider);
			OutLegacyData1_PanMeshIniFile(writer, provider);
			OutAdditionalLayerDepths_PanMeshIniFile(writer, provider);
			OutTopAndBottomBCs_PanMeshIniFile(writer, provider);
			// OutPutMapData writes the 4.0 map layout (origin and scale), matching the V4.0 tag
			// above.
			OutPutMapData(writer);
			OutRestOfMaterials_PanMeshIniFile(writer, provider);
			OutRegionTopology_PanMeshIniFile(writer, provider);
			OutInternalBoundaries_PanMeshIniFile(writer, provider);
			OutActiveRegionFlags_PanMeshIniFile(writer, provider);
			OutDamageRegionPerms_PanMeshIniFile(writer, provider);
			OutMiscellaneousInfo_PanMeshIniFile(writer, provider);
			writer.Close();
		} //EOF WritePanMeshIniFile

		#region PanMeshIniFile
		/// <summary>
		/// Writes one 8-field line per node, with coordinates and the first two thicknesses to 6
		/// decimals and flags as 0/1.
		/// </summary>
		public void OutNodes_PanMeshIniFile(StreamWriter writer, NumberFormatInfo provider)
		{
			for (int iNode = 0; iNode < PMData.ResGeometry.iNumNodes; iNode++)
			{
				// y is written as stored, without the sign convention; re-reading as V4.0 uses
				// YSign 1, so the value comes back unchanged.
				writer.Write(String.Format(provider,"{0:F6} {1:F6} {2:F6} {3} {4:F6} {5:F6} {6} {7}\r\n",
					PMData.ResGeometry.Area[iNode].x,
					PMData.ResGeometry.Area[iNode].y,
					PMData.ResGeometry.Area[iNode].z,
					(PMData.ResGeometry.Area[iNode].selected == true) ? 1 : 0,
					PMData.ResGeometry.Area[iNode].thickness[0],
					PMData.ResGeometry.Area[iNode].thickness[1],
					PMData.ResGeometry.Area[iNode].iType,
					(PMData.ResGeometry.Area[iNode].flow == true) ? 1 : 0));
			} //EOF for
		} //EOF OutNodes_PanMeshIniFile

		/// <summary>
		/// Writes the sublayer count, then one damage-and-radial block per sublayer.
		/// </summary>
		public void OutDamageAndRadialMaterials_PanMeshIniFile(StreamWriter writer, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider,"{0}\r\n", PMData.ResGeometry.iNumSubLayers)); //Case 4526
			for (int iLayer = 0; iLayer < PMData.ResGeometry.iNumSubLayers; iLayer++) //Case 4526
			{
				OutLayerDamageInfoAndRadial_PanMeshIniFile(iLayer, writer, provider);
			} //EOF for
		} //EOF OutDamageAndRadialMaterials_PanMeshIniFile

		/// <summary>
		/// Writes the same three-line header and region blocks that
		/// InLayerDamageInfoAndRadial_PanMeshIniFile reads.
		/// </summary>
		public void OutLayerDamageInfoAndRadial_PanMeshIniFile(int iLayer, StreamWriter writer, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider,"{0:F6} {1:F6}\r\n",
				PMData.MaterialProperties.Well[iLayer].dDamageRadius,PMData.ResGeometry.dRegionWidths[iLayer]));
			writer.Write(String.Format(provider,"{0:F6} {1:F6} {2:F6}\r\n",
				PMData.MaterialProperties.Well[iLayer].dDamagePerm,
				PMData.MaterialProperties.Well[iLayer].dMechSkin,
				PMData.MaterialProperties.Well[iLayer].dRateSkin));
			// The same iNumRadialRegions is written for every layer.
			writer.Write(String.Format(provider,"{0}\r\n", PMData.ResGeometry.iNumRadialRegions)); //Case 4526
			for (int iRegion = 0; iRegion < PMData.ResGeometry.iNumRadialRegions; iRegion++) //Case 4526
			{
				OutRegionMaterialProperties_PanMeshIniFile(iLayer, iRegion, writer, provider);
			} //EOF for
		} //EOF OutLayerDamageInfoAndRadial_PanMeshIniFile
		
		/// <summary>
		/// Writes one four-line material block for one layer and region.
		/// </summary>
		public void OutRegionMaterialProperties_PanMeshIniFile(int iLayer, int iRegion, StreamWriter writer, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider,"{0:F6}\r\n", PMData.MaterialProperties.Regional[iLayer, iRegion].dXPrincipalDir));
			writer.Write(String.Format(provider,"{0:F6} {1:F6} {2:F6}\r\n",
				PMData.MaterialProperties.Regional[iLayer, iRegion].dXPerm,
				PMData.MaterialProperties.Regional[iLayer, iRegion].dYPerm,
				PMData.MaterialProperties.Regional[iLayer, iRegion].dZPerm));
			// Compressibility uses exponent format: F6 would print 3e-6 as 0.000003 and anything
			// under 5e-7 as 0.000000, while e6 keeps seven significant digits.
			writer.Write(String.Format(provider,"{0:F6} {1:F6} {2:e6}\r\n",
				PMData.MaterialProperties.Regional[iLayer, iRegion].dPorosity,
				PMData.MaterialProperties.Regional[iLayer, iRegion].dViscosity,
				PMData.MaterialProperties.Regional[iLayer, iRegion].dCompressibility));
			// this is temperature only for 4.0 template version;
			// in 3.6 it was supposed to be temperature but actually was 3rd phase temperature
			writer.Write(String.Format(provider,"{0:F6} {1:F6} {2:F6}\r\n",
				PMData.MaterialProperties.Regional[iLayer, iRegion].dFVF,
				PMData.MaterialProperties.Regional[iLayer, iRegion].dTemperature,
				PMData.MaterialProperties.Regional[iLayer, iRegion].dPressure));
		} //EOF OutRegionMaterialProperties_PanMeshIniFile
		
		/// <summary>
		/// Writes the well section in the order InWellConfiguration_PanMeshIniFile reads it.
		/// </summary>
		public void OutWellConfiguration_PanMeshIniFile(StreamWriter writer, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider,"{0:F6}\r\n", PMData.WellConfig.dWellBoreRadius));
			writer.Write(String.Format(provider,"{0:F6} {1:F6} {2:F6}\r\n",
				PMData.WellConfig.dXPosition,
				PMData.WellConfig.dYPosition,
				PMData.WellConfig.dZPosition));
			writer.Write(String.Format(provider,"{0:F6} {1:F6} {2:F6}\r\n",
				PMData.WellConfig.dAzimuth,
				PMData.WellConfig.dDeviation,
				PMData.WellConfig.dDip));
			writer.Write(String.Format(provider,"{0}\r\n", PMData.WellConfig.iOrientation));
			writer.Write(String.Format(provider,"{0}\r\n", PMData.WellConfig.iNumPerforations));
			for (int iCount = 0; iCount < PMData.WellConfig.iNumPerforations; iCount++) //Case 4526
			{
				writer.Write(String.Format(provider,"{0:F6} {1:F6}\r\n",
					PMData.WellConfig.perforations[iCount].dStart,
					PMData.WellConfig.perforations[iCount].dEnd));
			} //EOF for
			writer.Write(String.Format(provider,"{0:F6}\r\n", PMData.WellConfig.dCompletionsOffset));
			// The STD centre is written as integers and the radius to 6 decimals, matching the
			// reader's int and double conversions.
			writer.Write(String.Format(provider,"{0} {1} {2:F6}\r\n", RTData.iSTDXCentre,RTData.iSTDYCentre,objC2DCalculation.dSTDRadius));
			writer.Write(String.Format(provider,"{0:F6}\r\n", dSTDAngle));
		} //EOF OutWellConfiguration_PanMeshIniFile
		
		/// <summary>
		/// Writes the axis shifts and distances that InLegacyData1_PanMeshIniFile reads back.
		/// </summary>
		public void OutLegacyData1_PanMeshIniFile(StreamWriter writer, NumberFormatInfo provider)
		{
			// In elevation mode the saved Old values are written in place of the current ones.
			if (RTData.bElevation)
			{
				writer.Write(String.Format(provider,"{0} {1}\r\n", RTData.iOldXAxisShift, RTData.iOldYAxisShift));
				writer.Write(String.Format(provider,"{0:F6} {1:F6}\r\n", RTData.dOldXDistance, RTData.dOldYDistance));
			}
			else
			{
				writer.Write(String.Format(provider,"{0} {1}\r\n", RTData.iXAxisShift, RTData.iYAxisShift));
				writer.Write(String.Format(provider,"{0:F6} {1:F6}\r\n", RTData.dXDistance, RTData.dYDistance));
			} //EOF if
		} //EOF OutLegacyData1_PanMeshIniFile

		/// <summary>
		/// Writes thicknesses for layers 2 and up, one per line, grouped by node, in the order
		/// InAdditionalLayerDepths_PanMeshIniFile reads.
		/// </summary>
		public void OutAdditionalLayerDepths_PanMeshIniFile(StreamWriter writer, NumberFormatInfo provider)
		{
			for (int iNode = 0; iNode < PMData.ResGeometry.iNumNodes; iNode++) //Case 4526
			{
				for (int iLayer = 2; iLayer < PMData.ResGeometry.iNumSubLayers; iLayer++) //Case 4526
				{
					writer.Write(String.Format(provider,"{0:F6}\r\n", PMData.ResGeometry.Area[iNode].thickness[iLayer]));
				} //EOF for
			} //EOF for
		} //EOF OutAdditionalLayerDepths_PanMeshIniFile

		/// <summary>
		/// Writes the top and bottom flow flags as "1 0"-style text on one line.
		/// </summary>
		public void OutTopAndBottomBCs_PanMeshIniFile(StreamWriter writer, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider,"{0} {1}\r\n",
				(PMData.ResGeometry.bTopFlow == true) ? 1 : 0,
				(PMData.ResGeometry.bBotFlow == true) ? 1 : 0));
		} //EOF OutTopAndBottomBCs_PanMeshIniFile
		
		/// <summary>
		/// Writes the map name, the three map flags as 0/1, and the bitmap origin and scale, using
		/// its own en-US provider.
		/// </summary>
		public void OutPutMapData(StreamWriter writer)
		{
			NumberFormatInfo provider = null;
			CultureInfo MyCultureInfo = new CultureInfo("en-US");
			provider = MyCultureInfo.NumberFormat;
			// When map coordinates were never set, this clears the map state in RTData itself
			// before writing, so writing a file also switches the map off.
			if (RTData.bMapCoordsInit == false)
			{
				RTData.objMapBitmap = null;
				RTData.bUsingMap = false;
				RTData.bShowMap = false;
				RTData.bMapPorted = false;
				// When this placeholder name is read back, bUsingMap is 0, so the reader neither
				// loads a file nor shows the missing-file dialog.
				RTData.szMapFileName = "No-map-file";
			} //EOF if
			// The map name occupies the whole line, matching the reader's ReadLine.
			writer.Write(String.Format(provider,"{0}\r\n", RTData.szMapFileName));
			writer.Write(String.Format(provider,"{0}\r\n", (RTData.bUsingMap == true) ? 1 : 0));
			writer.Write(String.Format(provider,"{0}\r\n", (RTData.bUsingUTM == true) ? 1 : 0));
			writer.Write(String.Format(provider,"{0}\r\n", ((RTData.bShowMap == true)) ? 1 : 0));
			writer.Write(String.Format(provider,"{0:F6} {1:F6}\r\n", objC2DCalculation.BMP_WOriginX, objC2DCalculation.BMP_WOriginY));
			writer.Write(String.Format(provider,"{0:F6} {1:F6}\r\n",objC2DCalculation.BMP_ScaleX,objC2DCalculation.BMP_ScaleY ));
		} //EOF OutPutMapData

		/// <summary>
		/// Writes the polygonal region count, then the non-radial material blocks for each
		/// sublayer, using the same index range as InRestOfMaterials_PanMeshIniFile.
		/// </summary>
		public void OutRestOfMaterials_PanMeshIniFile(StreamWriter writer, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider,"{0}\r\n", PMData.ReservoirAreal.iNumRegions));
			for (int iLayer = 0; iLayer < PMData.ResGeometry.iNumSubLayers; iLayer++) //Case 4526
			{
				// Example: 2 radial and 3 polygonal regions write indices 2 and 3 per sublayer.
				for (int iRegion = PMData.ResGeometry.iNumRadialRegions; iRegion < PMData.ReservoirAreal.iNumRegions + PMData.ResGeometry.iNumRadialRegions - 1; iRegion++) //Case 4526
				{
					OutRegionMaterialProperties_PanMeshIniFile(iLayer, iRegion, writer, provider);
				} //EOF for
			} //EOF for
		} //EOF OutRestOfMaterials_PanMeshIniFile
		
		/// <summary>
		/// Writes each region's id, node count and index line; no crossed-node list is written,
		/// since the file is tagged 4.0.
		/// </summary>
		public void OutRegionTopology_PanMeshIniFile(StreamWriter writer, NumberFormatInfo provider)
		{
			for (int iRegion = 0; iRegion < PMData.ReservoirAreal.iNumRegions;iRegion++) //Case 4526
			{
				writer.Write(String.Format(provider,"{0}\r\n", PMData.ReservoirAreal.Regions[iRegion].id)); //Case 4526
				writer.Write(String.Format(provider,"{0}\r\n", PMData.ReservoirAreal.Regions[iRegion].iNumNodes)); //Case 4526
				for (int iNode = 0; iNode < PMData.ReservoirAreal.Regions[iRegion].iNumNodes; iNode++) //Case 4526
				{
					// Every index is followed by a space, which gives the reader an extra empty
					// token at the end.
					writer.Write(String.Format(provider,"{0} ", PMData.ReservoirAreal.Regions[iRegion].Nodes[iNode]));
				} //EOF for
				// Ends the index line even for a region with no nodes, so the reader still finds
				// one line.
				writer.Write("\r\n");
			} //EOF for
		} //EOF OutRegionTopology_PanMeshIniFile

		/// <summary>
		/// Writes the internal lines in the layout InInternalBoundaries_PanMeshIniFile reads.
		/// </summary>
		public void OutInternalBoundaries_PanMeshIniFile(StreamWriter writer, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider,"{0}\r\n", PMData.ResGeometry.ArealConfig.iNoLines));
			for (int iLine = 0; iLine < PMData.ResGeometry.ArealConfig.iNoLines; iLine++) //Case 4526
			{
				// The trailing space gives 3 tokens, which the reader's "at least 2" test accepts.
				writer.Write(String.Format(provider,"{0} {1} \r\n",
					PMData.ResGeometry.ArealConfig.Lines[iLine].pt1,
					PMData.ResGeometry.ArealConfig.Lines[iLine].pt2));
				writer.Write(String.Format(provider,"{0}\r\n",
					PMData.ResGeometry.ArealConfig.Lines[iLine].iNumControlPoints));
				for (int iCPs = 0; iCPs < PMData.ResGeometry.ArealConfig.Lines[iLine].iNumControlPoints; iCPs++) //Case 4526
				{
					// e15 keeps full double precision for control-point coordinates.
					writer.Write(String.Format(provider,"{0:e15} {1:e15} {2:e15}\r\n",
						PMData.ResGeometry.ArealConfig.Lines[iLine].ControlPoints[iCPs].x,
						PMData.ResGeometry.ArealConfig.Lines[iLine].ControlPoints[iCPs].y,
						PMData.ResGeometry.ArealConfig.Lines[iLine].ControlPoints[iCPs].z));
				} //EOF for
				// Always 11 flags per line, matching the reader's iMaxCPs + 1 for any file tagged
				// 2.6 or later.
				for (int iFlags = 0; iFlags < 11; iFlags++) //Case 4526
				{
					writer.Write(String.Format(provider,"{0}\r\n",
						((PMData.ResGeometry.ArealConfig.Lines[iLine].Flags[iFlags] == true) ? 1 : 0)));
				} //EOF for
			} //EOF for
		} //EOF OutInternalBoundaries_PanMeshIniFile

		/// <summary>
		/// Writes one 0/1 line per sublayer for the polygonal regions, starting at combined index
		/// iNumRadialRegions - 1 as the reader expects.
		/// </summary>
		public void OutActiveRegionFlags_PanMeshIniFile(StreamWriter writer, NumberFormatInfo provider)
		{
			int iActive = PMData.ReservoirAreal.iNumRegions + PMData.ResGeometry.iNumRadialRegions - 1;
			for (int iSub = 0; iSub < PMData.ResGeometry.iNumSubLayers; iSub++) //Case 4526
			{
				// Each flag is followed by a space, so the line ends with a trailing space.
				for (int iRegion = PMData.ResGeometry.iNumRadialRegions - 1; iRegion < iActive; iRegion++) //Case 4526
				{
					writer.Write(String.Format(provider,"{0} ",
						((PMData.MaterialProperties.Regional[iSub, iRegion].bActive == true) ? 1 : 0)));
				} //EOF for
				writer.Write(String.Format("\r\n"));
			} //EOF for
		}  //EOF OutActiveRegionFlags_PanMeshIniFile

		/// <summary>
		/// Writes the x y z damage permeabilities, one line per sublayer.
		/// </summary>
		public void OutDamageRegionPerms_PanMeshIniFile(StreamWriter writer, NumberFormatInfo provider)
		{
			for (int iSubLayer = 0; iSubLayer < PMData.ResGeometry.iNumSubLayers; iSubLayer++) //Case 4526
			{
				writer.Write(String.Format(provider,"{0:F6} {1:F6} {2:F6}\r\n",
					PMData.MaterialProperties.Well[iSubLayer].dDamagePermX,
					PMData.MaterialProperties.Well[iSubLayer].dDamagePermY,
					PMData.MaterialProperties.Well[iSubLayer].dDamagePermZ));
			} //EOF for
		} //EOF OutDamageRegionPerms_PanMeshIniFile

		/// <summary>
		/// Writes the closing section in the reader's order. It has no map y-range line, because
		/// the file is tagged 4.0.
		/// </summary>
		public void OutMiscellaneousInfo_PanMeshIniFile(StreamWriter writer, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider,"{0}\r\n", (RTData.bUsingTemplate == true) ? 1 : 0));
			writer.Write(String.Format(provider,"{0}\r\n",(RTData.bUsingInternalRegions == true) ? 1 : 0));
			// In elevation mode the saved Old extents are written in place of the current ones.
			if (RTData.bElevation == true)
			{
				writer.Write(String.Format(provider,"{0:F6} {1:F6}\r\n", RTData.dOldXMin,RTData.dOldXMax));
				writer.Write(String.Format(provider,"{0:F6} {1:F6}\r\n", RTData.dOldYMin,RTData.dOldYMax));
			}
			else
			{
				writer.Write(String.Format(provider,"{0:F6} {1:F6}\r\n", RTData.dXMin,RTData.dXMax));
				writer.Write(String.Format(provider,"{0:F6} {1:F6}\r\n", RTData.dYMin,RTData.dYMax));
			} //EOF if
			writer.Write(String.Format(provider,"{0}\r\n", RTData.iFlip));
			writer.Write(String.Format(provider,"{0}\r\n", RTData.iNumTemplateControlPoints));
			// The pair count is written, then one line per pair from iNodeMap.
			writer.Write(String.Format(provider,"{0}\r\n", RTData.iEliminatedNodes));
			for (int iCount = 0; iCount < RTData.iEliminatedNodes; iCount++) //Case 4526
			{
				writer.Write(String.Format(provider,"{0} {1}\r\n", iNodeMap[iCount, 0],iNodeMap[iCount, 1]));
			} //EOF for

			// The refinement flags share one line with a trailing space; the reader trims it
			// before checking the count.
			for (int iCount = 0; iCount < PMData.ResGeometry.iNumSubLayers; iCount++) //Case 4526
			{
				writer.Write(String.Format(provider,"{0} ",(objC2DCalculation.bVerticalMeshRefinement[iCount] == true) ? 1 : 0));
			} //EOF for
			writer.Write(string.Format("\r\n"));
			writer.Write(String.Format(provider,"{0}\r\n",RTData.iWellRegion));
			writer.Write(String.Format(provider,"{0}\r\n", PMData.ResGeometry.iNumInternalNodes));
		} //EOF OutMiscellaneousInfo_PanMeshIniFile
		#endregion PanMeshIniFile

		#region PTL

		#region Template Methods
		/// <summary>
		/// Reads the first non-comment line, which must be "PANMESH_TEMPLATE_FILE &lt;major
		/// version&gt;". Returns false for an empty file or a wrong keyword.
		/// </summary>
		public bool InHeader_Template(StreamReader reader, ref int iMajorVersion, bool bFileOpened)
		{
			int length = default(int);
			string[] strLineTokens;	strLineTokens = null;
			string szStrLine = null;
			string strToken = null;
			bool bFileRead = false;
			// GetValidLine skips blank lines and '#' comment lines.
			szStrLine = GetValidLine(reader);
			// An empty file closes the reader itself; that null BaseStream is what makes
			// ReadTemplateFile return false.
			if (szStrLine == null)
			{
				reader.Close();
				return false;
			}
			strLineTokens = bfScan(szStrLine,ref length);
			// A first line that does not split into exactly two tokens is not checked at all. The
			// method then returns true with iMajorVersion left at the caller's value.
			if ((strLineTokens != null)&&(length == 2))
			{
				strToken = strLineTokens[0];
				// A wrong keyword goes through the error tidy-up: the reader is closed, the
				// reservoir re-initialised, and false returned.
				if (String.Compare(strToken, "PANMESH_TEMPLATE_FILE") != 0)
				{
					return TidyUpAfterReadTemplateFileError(reader, bFileOpened, bFileRead);
				} //EOF if
				iMajorVersion = CUnitConversion.ConvertStringToInt(strLineTokens[1]);
			} //EOF if
			return true;
		} //EOF InHead_Template

		/// <summary>
		/// Shared exit for read errors. It closes the reader when there is one and resets the
		/// reservoir when the file was opened but not read. It returns bFileRead so callers can
		/// return its result directly. Template readers always pass false; ReadPanMeshIniFile
		/// passes its real outcome.
		/// </summary>
		public bool TidyUpAfterReadTemplateFileError(StreamReader reader, bool bFileOpened, bool bFileRead)
		{
			if (reader != null)
			{
				reader.Close();
			} //EOF if
			// A file that was never opened has changed nothing, so nothing needs resetting.
			if ((bFileOpened == true) && (bFileRead == false))
			{
				objC2DCalculation.InitialiseReservoir();
				objC2DCalculation.ResetReservoirScale();
			} //EOF if
			// Returned unchanged; this method never turns a failure into success.
			return bFileRead;
		} //EOF TidyUpAfterReadTemplateFileError

		/// <summary>
		/// Reads the polygonal region count, then one node-list line per region. It converts the
		/// file's 1-based node numbers to 0-based indices and gives each region an id and colour.
		/// </summary>
		public bool InPolygons_Template(StreamReader reader, bool bFileOpened)
		{
			int iCount = default(int), pointer = default(int), iLength = default(int);
			string szStrLine = null;
			string[] strLineTokens = null;
			int iNumPts = default(int);
			bool bFileRead = false;
			szStrLine = GetValidLine(reader);
			if (szStrLine == null)
			{
				return TidyUpAfterReadTemplateFileError(reader, bFileOpened, bFileRead);
			}
			// Formatting with no arguments returns a plain number line unchanged.
			PMData.ReservoirAreal.iNumRegions = CUnitConversion.ConvertStringToInt(String.Format(szStrLine, new object[] { }));
			for (int iRegion = 0; iRegion < PMData.ReservoirAreal.iNumRegions; iRegion++)
			{
				szStrLine = GetValidLine(reader);
				if (szStrLine == null)
				{
					return TidyUpAfterReadTemplateFileError(reader, bFileOpened, bFileRead);
				} //EOF if
				// Splits on single spaces without dropping empties, because OutPolygons_Template
				// pads every number with spaces.
				strLineTokens = szStrLine.Split(new char[] { ' ' });
				iNumPts = CUnitConversion.ConvertStringToInt(strLineTokens[2]);
				pointer = 0;
				// Example: the line "1  3  4  5  -1" splits into "1","","3","","4","","5","","-1".
				// Node numbers sit at tokens 2, 4, 6 and 8, so the loop starts at token 2 and
				// steps by 2.
				iCount = 4;
				// Trace of the example: it stores 2, 3 and 4, then reads "-1" at token 8 and stops
				// with a count of 3. The -1 terminator is never stored.
				while (iNumPts != -1)
				{
					PMData.ReservoirAreal.Regions[iRegion].Nodes[pointer] = iNumPts - 1;
					// Empty tokens are skipped without changing the current value, so a single
					// space between numbers does not end the list.
					if (strLineTokens[iCount]!="")
					{
						iNumPts = CUnitConversion.ConvertStringToInt(strLineTokens[iCount]);
					} //EOF if
					pointer = pointer + 1;
					iCount = iCount + 2;
				} //EOF while
				iCount = 0;
				// The node count is the number of values stored before the terminator.
				PMData.ReservoirAreal.Regions[iRegion].iNumNodes = pointer;
				PMData.ReservoirAreal.Regions[iRegion].id = iRegion + 1;
				// All 31 colour entries get the region's own index.
				for (int iCol = 0; iCol < 31; iCol++) //Case 4526
				{
					PMData.ReservoirAreal.Regions[iRegion].iColourIndex[iCol] = iRegion;
				} //EOF for
			} //EOF for
			return true;
		} //EOF InPolygons_Template

		/// <summary>
		/// Reads the internal lines ("index pt1 pt2 flag", 1-based nodes), then an optional list of
		/// control points per line. Each control point's z is set to its fraction of the distance
		/// along the line. A file that ends before the control-point count is treated as truncated,
		/// not broken.
		/// </summary>
		public bool InInternalBoundaries_Template(StreamReader reader, bool bFileOpened)
		{
			double tlx = default(double), tly = default(double), CPLength = default(double);
			double x2 = default(double), x1 = default(double), y1 = default(double), y2 = default(double);
			int iTlx = default(int), iTly = default(int), length = default(int), iCount = default(int), iLine = default(int);
			string szStrLine = null;
			string[] strLineTokens;	strLineTokens = null;
			int iMaxControlPts = 0, iNumControlPts = default(int), iTmp = default(int), iIndex = 0;
			int iSelectedLine = 0;
			double YSign = 0, ZSign = 0;
			bool bFileRead = false;
			GetSignConvention(ref YSign, ref ZSign);
			szStrLine = GetValidLine(reader);
			if (szStrLine == null)
			{
				return TidyUpAfterReadTemplateFileError(reader, bFileOpened, bFileRead);
			}
			// The line count comes from the file and is not checked against the allocated lines.
			PMData.ResGeometry.ArealConfig.iNoLines = CUnitConversion.ConvertStringToInt(String.Format(szStrLine, new object[] { }));
			for (int iline = 0; iline < PMData.ResGeometry.ArealConfig.iNoLines; iline++)
			{
				szStrLine = GetValidLine(reader);
				if (szStrLine == null)
				{
					return TidyUpAfterReadTemplateFileError(reader, bFileOpened, bFileRead);
				} //EOF if
				// iTmp first receives the token count here, and is then reused for the pt1 value.
				strLineTokens = bfScan(szStrLine, ref iTmp);

				// Lines that do not split into exactly 4 tokens keep their previous end nodes and
				// flags.
				if ((strLineTokens != null) &&(iTmp == 4))
				{
					iNumControlPts = CUnitConversion.ConvertStringToInt(strLineTokens[0]);
					iTmp = CUnitConversion.ConvertStringToInt(strLineTokens[1]);
					iTlx = CUnitConversion.ConvertStringToInt(strLineTokens[2]);
					iTly = CUnitConversion.ConvertStringToInt(strLineTokens[3]);
					// 1-based node numbers in the file become 0-based indices.
					PMData.ResGeometry.ArealConfig.Lines[iline].pt1 = iTmp - 1;
					PMData.ResGeometry.ArealConfig.Lines[iline].pt2 = iTlx - 1;
					PMData.ResGeometry.ArealConfig.Lines[iline].iNumControlPoints = 0;
					// The fourth token is Flags[0]. Later control-point lines overwrite Flags[0]
					// through Flags[n] for the lines they name.
					PMData.ResGeometry.ArealConfig.Lines[iline].Flags[0] = Convert.ToBoolean(iTly);
				} //EOF if
			} //EOF for
						
			// The control-point section is optional: a file that ends here goes to
			// TidyUpAfterTruncatedTemplateFile.
			szStrLine = GetValidLine(reader);
			if (szStrLine == null)
			{
				// Returns false to stop the read chain while leaving the reader open, so
				// ReadTemplateFile still accepts the data read so far.
				return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
			} //EOF if
			// Number of lines that have control points, one text line each.
			iMaxControlPts = CUnitConversion.ConvertStringToInt(szStrLine);

			for (int iCounter = 0; iCounter < iMaxControlPts; iCounter++)
			{
				szStrLine = GetValidLine(reader);
				if (szStrLine == null)
				{
					return TidyUpAfterReadTemplateFileError(reader, bFileOpened, bFileRead);
				} //EOF if
				// The writer pads values with spaces, so empty entries are dropped before indexing
				// by position.
				strLineTokens = szStrLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// The line named by the first token is the one these control points belong to,
				// 1-based in the file.
				iIndex = CUnitConversion.ConvertStringToInt(strLineTokens[0]) - 1;
				x2 = PMData.ResGeometry.Area[PMData.ResGeometry.ArealConfig.Lines[iIndex].pt1].x;
				y2 = PMData.ResGeometry.Area[PMData.ResGeometry.ArealConfig.Lines[iIndex].pt1].y;
				x1 = PMData.ResGeometry.Area[PMData.ResGeometry.ArealConfig.Lines[iIndex].pt2].x;
				y1 = PMData.ResGeometry.Area[PMData.ResGeometry.ArealConfig.Lines[iIndex].pt2].y;
				// Length of the line between its two end nodes, used below to scale each control
				// point.
				CPLength = Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
				iNumControlPts = CUnitConversion.ConvertStringToInt(strLineTokens[1]);
				for (int jCounter = 0; jCounter < iNumControlPts; jCounter++)
				{
					tlx = CUnitConversion.ConvertStringToDouble(strLineTokens[2 + 2 * jCounter]);
					tly = CUnitConversion.ConvertStringToDouble(strLineTokens[3 + 2 * jCounter]);
					// The conversion is applied in place, since the same variables are passed as
					// input and output.
					objC2DCalculation.ConvertFromNEtoSE(tlx, tly, ref tlx, ref tly);
					PMData.ResGeometry.ArealConfig.Lines[iIndex].ControlPoints[jCounter].x = tlx;
					PMData.ResGeometry.ArealConfig.Lines[iIndex].ControlPoints[jCounter].y = tly;
					x2 = PMData.ResGeometry.Area[PMData.ResGeometry.ArealConfig.Lines[iIndex].pt1].x;
					y2 = PMData.ResGeometry.Area[PMData.ResGeometry.ArealConfig.Lines[iIndex].pt1].y;
					// Distance from the pt1 end node to the converted control point.
					double length3 = Math.Sqrt((tlx - x2) * (tlx - x2) + (tly - y2) * (tly - y2));
					// Example: pt1 at (0,0), pt2 at (100,0) and a control point at (25,0) give z =
					// 25 / 100 = 0.25.
					PMData.ResGeometry.ArealConfig.Lines[iIndex].ControlPoints[jCounter].z = length3 / CPLength;
				} //EOF for
				PMData.ResGeometry.ArealConfig.Lines[iIndex].iNumControlPoints = iNumControlPts;
				// Overwritten by every control-point line, so it ends as the count of the last
				// line read.
				RTData.iNumTemplateControlPoints = iNumControlPts;
				// A line with n control points carries n + 1 flags after its 2n coordinates.
				// Example: n = 2 puts flags at tokens 6, 7 and 8.
				for (int jCounter = 0; jCounter <= iNumControlPts; jCounter++)
				{
					PMData.ResGeometry.ArealConfig.Lines[iIndex].Flags[jCounter] = false;
					if (strLineTokens[2 + 2 * iNumControlPts + jCounter] != null)
					{
						if (CUnitConversion.ConvertStringToInt(strLineTokens[2 + 2 * iNumControlPts + jCounter]) != 0)
						{
							PMData.ResGeometry.ArealConfig.Lines[iIndex].Flags[jCounter] = true;
						} //EOF if
					} //EOF if
				} //EOF for
				// Set whenever at least one line has control points.
				RTData.bUsingInternalRegions = true;
			} //EOF for
			return true;
		} //EOF InInternalBoundaries_Template

		/// <summary>
		/// Used when a template ends early at an optional section. It returns false so the
		/// &amp;&amp; chain in ReadTemplateFile stops, but it does not close the reader, so
		/// ReadTemplateFile still treats the file as read. The flag set here belongs to the
		/// caller's local variable.
		/// </summary>
		public bool TidyUpAfterTruncatedTemplateFile(ref bool bFileRead)
		{
			PMData.ResGeometry.iDirection = 2;
			bFileRead = true;
			return false;
		} //EOF TidyUpAfterTruncatedTemplateFile

		/// <summary>
		/// For major version 2 and later reads the coincident-node pairs into iNodeMap. Version 1
		/// files have no such section.
		/// </summary>
		public bool InCoincidentNodes_Template(StreamReader reader, bool bFileOpened, int iMajorVersion)
		{
			int length = default(int), iNodes = default(int), iTmp = default(int), iIndex = 0;
			string szStrLine = null; 
			string[] strLineTokens = null;
			bool bFileRead = false;
			// A file that ends here is treated as truncated and stops the chain without being
			// rejected.
			if (iMajorVersion >= 2)
			{
				szStrLine = GetValidLine(reader);
				if (szStrLine == null)
				{
					return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
				} //EOF if
				RTData.iEliminatedNodes = CUnitConversion.ConvertStringToInt(String.Format(szStrLine, new object[] { }));
				for (int iCount = 0; iCount < RTData.iEliminatedNodes; iCount++)
				{

					szStrLine = GetValidLine(reader);
					if (szStrLine == null)
					{
						return TidyUpAfterReadTemplateFileError(reader, bFileOpened, bFileRead);
					} //EOF if
					// Every pair line is consumed so the following sections stay aligned, but only
					// the first 10 have a row in iNodeMap.
					if (iCount < 10)
					{
						strLineTokens = bfScan(szStrLine,ref length);
					} //EOF if
					if ((iCount < 10)&&(strLineTokens != null)&&(length == 2))
					{
						iNodeMap[iCount, 0] = CUnitConversion.ConvertStringToInt(strLineTokens[0]);
						iNodeMap[iCount, 1] = CUnitConversion.ConvertStringToInt(strLineTokens[1]);
					} //EOF if
				} //EOF for
			    // Example: 12 pairs in the file consume 12 lines, store 10, and set the count to
			    // 10.
			    if (RTData.iEliminatedNodes > 10) RTData.iEliminatedNodes = 10;
			} //EOF if
			return true;
		} //EOF InCoincidentNodes_Template

		/// <summary>
		/// Reads the wellbore geometry, then the completions. Returns false as soon as either one
		/// stops.
		/// </summary>
		public bool InWellConfiguration_Template(StreamReader reader, bool bFileOpened)
		{
			if (!InWellboreGeometry_Template(reader, bFileOpened))
			{
				return false;
			}
			else if (!InCompletionsData_Template(reader, bFileOpened))
			{
				return false;
			} //EOF if
			return true;
		} //EOF InWellConfiguration_Template

		/// <summary>
		/// Reads the bore radius, position, deviation with the flip flag, and azimuth. Horizontal
		/// orientation is recognised from a deviation above 87. A file that ends anywhere here
		/// counts as truncated.
		/// </summary>
		public bool InWellboreGeometry_Template(StreamReader reader, bool bFileOpened)
		{
			string szStrLine = null;
			string[] strLineTokens = null;
			bool bFileRead = false;
			string szTmp = null;
			szStrLine = GetValidLine(reader);
			if (szStrLine == null)
			{
				return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
			}
			PMData.WellConfig.dWellBoreRadius = CUnitConversion.ConvertStringToDouble(String.Format(szStrLine, new object[] { }));
			szStrLine = GetValidLine(reader);
			if (szStrLine == null)
			{
				return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
			} //EOF if
			int length = default(int);
			strLineTokens = bfScan(szStrLine,ref length);
			if ((strLineTokens != null)&&(length == 3))
			{
				PMData.WellConfig.dXPosition = CUnitConversion.ConvertStringToDouble(strLineTokens[0]);
				PMData.WellConfig.dYPosition = CUnitConversion.ConvertStringToDouble(strLineTokens[1]);
				PMData.WellConfig.dZPosition = CUnitConversion.ConvertStringToDouble(strLineTokens[2]);
			} //EOF if
			// The conversion runs even when the position line was rejected, and then acts on the
			// previous values.
			objC2DCalculation.ConvertFromNEtoSE(PMData.WellConfig.dXPosition, PMData.WellConfig.dYPosition, ref PMData.WellConfig.dXPosition, ref PMData.WellConfig.dYPosition);

			szStrLine = GetValidLine(reader);
			if (szStrLine == null)
			{
				return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
			} //EOF if
			strLineTokens = bfScan(szStrLine,ref length);
			if ((strLineTokens != null)&&(length == 2))
			{
				PMData.WellConfig.dDeviation = CUnitConversion.ConvertStringToDouble(strLineTokens[0]);
				RTData.iFlip = CUnitConversion.ConvertStringToInt(strLineTokens[1]);
			} //EOF if
			// Vertical is the default; only the deviation test below changes it.
			PMData.WellConfig.iOrientation = (int)WellOrientation.VERTICAL;
			// OutWellboreGeometry_Template writes 90 for a horizontal well. Example: 90 is above
			// 87, so the well reads back as horizontal with deviation stored as 0.
			if (PMData.WellConfig.dDeviation > 87)
			{
				PMData.WellConfig.dDeviation = 0.0;
				PMData.WellConfig.iOrientation = (int)WellOrientation.HORIZONTAL;
			} //EOF if

			szStrLine = GetValidLine(reader);
			if (szStrLine == null)
			{
				return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
			} //EOF if

			PMData.WellConfig.dAzimuth = CUnitConversion.ConvertStringToDouble(szStrLine);
			return true;
		} //EOF InWellboreGeometry_Template

		/// <summary>
		/// Reads the "perforation count and optional offset" line, then one start/end pair per
		/// perforation.
		/// </summary>
		public bool InCompletionsData_Template(StreamReader reader, bool bFileOpened)
		{
			int length = default(int);
			string szStrLine = null;
			string[] strLineTokens = null;
			string[] szChopOff = null;
			bool bFileRead = false;
			szStrLine = GetValidLine(reader);
			if (szStrLine == null)
			{
				return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
			} //EOF if

			// Splits on single spaces, and the offset is used only when a second token exists.
			szChopOff = szStrLine.Split(new char[] { ' ' });
			PMData.WellConfig.iNumPerforations = CUnitConversion.ConvertStringToInt(szChopOff[0]);
			PMData.WellConfig.dCompletionsOffset = 0.0;
			// With no second token the offset stays 0.0.
			if ((szChopOff.Length > 1) && (szChopOff[1] != null))
			{
				PMData.WellConfig.dCompletionsOffset = CUnitConversion.ConvertStringToDouble(szChopOff[1]);
			} //EOF if
			for (int iCounter = 0; iCounter < PMData.WellConfig.iNumPerforations; iCounter++)
			{
				szStrLine = GetValidLine(reader);
				if (szStrLine == null)
				{
					return TidyUpAfterReadTemplateFileError(reader, bFileOpened, bFileRead);
				} //EOF if
				strLineTokens = bfScan(szStrLine,ref length);
				if ((strLineTokens != null)&&(length == 2))
				{
					PMData.WellConfig.perforations[iCounter].dStart = CUnitConversion.ConvertStringToDouble(strLineTokens[0]);
					PMData.WellConfig.perforations[iCounter].dEnd = CUnitConversion.ConvertStringToDouble(strLineTokens[1]);
				} //EOF if
			} //EOF for
			return true;
		} //EOF InCompletionsData_Template

		/// <summary>
		/// Reads the sublayer count, then the layer surfaces. Version 3 and later files name three
		/// depth nodes. Older files give a top and bottom plane "a b c d" for each sublayer. Either
		/// branch then recomputes planes with CalculatePlanes(1).
		/// </summary>
		public bool InPlaneCoefficients_Template(StreamReader reader, bool bFileOpened, int iMajorVersion)
		{
			int length = default(int), iNum = default(int);
			int iCounter = 0;
			string szStrLine = null;
			string[] strLineTokens;	strLineTokens = null;
			string[] szChopOff = null;
			bool bFileRead = false;
			double zSign = 0.0;
			double YSign = 0.0;
			zSign = 1.0;
			zSign = -1.0;
			szStrLine = GetValidLine(reader);
			if (szStrLine == null)
			{
				return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
			} //EOF if
			// The sublayer count sets the loop bounds for this and all later template sections.
			PMData.ResGeometry.iNumSubLayers = CUnitConversion.ConvertStringToInt(string.Format(szStrLine));
			// Version 3 and later: planes are rebuilt from three selected nodes instead of from
			// stored coefficients.
			if (iMajorVersion >= 3)
			{
				// Every node is deselected first, so only the three named below end up selected.
				for (int iCount = 0; iCount < PMData.ResGeometry.iNumNodes;iCount++)
				{
					PMData.ResGeometry.Area[iCount].selected = false;
				} //EOF for
				for (iCounter = 0; iCounter < 3; iCounter++)
				{
					szStrLine = GetValidLine(reader);
					if (szStrLine == null)
					{
						return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
					} //EOF if
					strLineTokens = szStrLine.Split(new char[] { ' ' });
					// The node number (1-based) comes from converting the whole line, and the
					// depth from its first token.
					iNum = CUnitConversion.ConvertStringToInt(szStrLine) - 1;
					PMData.ResGeometry.Area[iNum].selected = true;
					PMData.ResGeometry.Area[iNum].SetZ(CUnitConversion.ConvertStringToDouble(strLineTokens[0]));
					for (int iCount = 0; iCount < PMData.ResGeometry.iNumSubLayers;iCount++)
					{
						PMData.ResGeometry.Area[iNum].thickness[iCount] =
							CUnitConversion.ConvertStringToDouble(strLineTokens[0]);
					} //EOF for
				} //EOF for
				// Planes are recomputed from the selected nodes just set.
				objC2DCalculation.CalculatePlanes(1);
			}
			else
			{
				// Each sublayer has two plane lines: top into IFPlanes[i] and bottom into
				// IFPlanes[i + 1]. Example with 2 sublayers: 4 lines fill IFPlanes 0 to 2, and
				// IFPlanes[1] is written twice, the second time by layer 1's top line.
				for (iCounter = 0; iCounter < PMData.ResGeometry.iNumSubLayers; iCounter++) //Case 4526	
				{
					szStrLine = GetValidLine(reader);
					if (szStrLine == null)
					{
						return TidyUpAfterReadTemplateFileError(reader, bFileOpened, bFileRead);
					} //EOF if
					strLineTokens = bfScan(szStrLine,ref length);
					if ((strLineTokens != null)&&(length == 4))
					{
						PMData.IFPlanes[iCounter].a = CUnitConversion.ConvertStringToDouble(strLineTokens[0]);
						PMData.IFPlanes[iCounter].b = CUnitConversion.ConvertStringToDouble(strLineTokens[1]);
						PMData.IFPlanes[iCounter].c = CUnitConversion.ConvertStringToDouble(strLineTokens[2]);
						PMData.IFPlanes[iCounter].d = CUnitConversion.ConvertStringToDouble(strLineTokens[3]);
					} //EOF if
					// Reverses the sign change OutPlaneCoefficients_Template applies to b and c.
					// Example: a stored b of 2 is written as -2 and read back as 2.
					PMData.IFPlanes[iCounter].b = PMData.IFPlanes[iCounter].b * -1;
					PMData.IFPlanes[iCounter].c = PMData.IFPlanes[iCounter].c * -1;
					szStrLine = GetValidLine(reader);
					if (szStrLine == null)
					{
						return TidyUpAfterReadTemplateFileError(reader, bFileOpened, bFileRead);
					} //EOF if
					strLineTokens = bfScan(szStrLine,ref length);
					if ((strLineTokens != null)&&(length == 4))
					{
						// The bottom plane of this layer is the top plane of the next.
						PMData.IFPlanes[iCounter+1].a = CUnitConversion.ConvertStringToDouble(strLineTokens[0]);
						PMData.IFPlanes[iCounter+1].b = CUnitConversion.ConvertStringToDouble(strLineTokens[1]);
						PMData.IFPlanes[iCounter+1].c = CUnitConversion.ConvertStringToDouble(strLineTokens[2]);
						PMData.IFPlanes[iCounter+1].d = CUnitConversion.ConvertStringToDouble(strLineTokens[3]);
					} //EOF if
					PMData.IFPlanes[iCounter+1].b = PMData.IFPlanes[iCounter + 1].b * -1;
					PMData.IFPlanes[iCounter+1].c = PMData.IFPlanes[iCounter + 1].c * -1;
				} //EOF for
				objC2DCalculation.CalculatePlanes(1);
			} //EOF if
			for (iCounter = 0; iCounter < PMData.ResGeometry.iNumNodes; iCounter++)
			{
				YSign = PMData.ResGeometry.Area[iCounter].GetZ() * zSign;
				for (int iCount = 1; iCount <= PMData.ResGeometry.iNumSubLayers; iCount++) //Case 4526
				{
					double num2 = PMData.IFPlanes[iCount].d
						- (PMData.IFPlanes[iCount].a * PMData.ResGeometry.Area[iCount].x)
						- (PMData.IFPlanes[iCount].b * PMData.ResGeometry.Area[iCount].y);
					double num3 = num2 / PMData.IFPlanes[iCount].c;
					YSign = num3;
				} //EOF for
			} //EOF for
			return true;
		} //EOF InPlaneCoefficients_Template

		/// <summary>
		/// Reads one materials block per sublayer: damage radius and composite width, the damage
		/// zone's direction and skin when the radius is non-zero, then a block for each region. A
		/// version 1 file with damage gets its skin computed from the damage radius and
		/// permeability.
		/// </summary>
		public bool InMaterials_Template(StreamReader reader, bool bFileOpened, int iMajorVersion)
		{
			int iCounter = 0, length = default(int), iBlockCounter = 0, iReservoirRegion = default(int), area = 0;
			string szStrLine = null;
			string[] strLineTokens;	strLineTokens = null;
			bool bFileRead = false;	
			for (int iCount = 0; iCount < PMData.ResGeometry.iNumSubLayers; iCount++) //Case 4526
			{
				szStrLine = GetValidLine(reader);
				if (szStrLine == null)
				{
					return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
				} //EOF if
				// Splits on single spaces, as OutMaterials_Template writes them.
				strLineTokens = szStrLine.Split(new char[] { ' ' });
				area = 0;
				// A line that starts with a space has an empty first token and ends the whole
				// materials read as success.
				if (strLineTokens[0] == "")
				{
					return true;
				} //EOF if
				PMData.MaterialProperties.Well[iCount].dDamageRadius = CUnitConversion.ConvertStringToDouble(strLineTokens[0]);
				if (strLineTokens[1] == "")
				{
					return true;
				} //EOF if
				PMData.ResGeometry.dRegionWidths[iCount] = CUnitConversion.ConvertStringToDouble(strLineTokens[1]);
				// Damage-zone lines are present only when the damage radius is non-zero.
				if (PMData.MaterialProperties.Well[iCount].dDamageRadius != 0)
				{
					szStrLine = GetValidLine(reader);
					if (szStrLine == null)
					{
						return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
					} //EOF if
					PMData.MaterialProperties.Regional[iCount, 0].dXPrincipalDir = CUnitConversion.ConvertStringToDouble(szStrLine);
					szStrLine = GetValidLine(reader);
					if (szStrLine == null)
					{
						return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
					} //EOF if
					strLineTokens = szStrLine.Split(new char[] { ' ' });
					if (strLineTokens[0] == "")
					{
						return true;
					} //EOF if
					// Version 1 files give four damage permeabilities (x, y, z and the overall
					// value) and then one more line, which is consumed and discarded.
					if (iMajorVersion < 2)
					{
						PMData.MaterialProperties.Well[iCount].dDamagePermX = CUnitConversion.ConvertStringToDouble(strLineTokens[0]);
						if (strLineTokens[1] == "")
						{
							return true;
						} //EOF if
						PMData.MaterialProperties.Well[iCount].dDamagePermY = CUnitConversion.ConvertStringToDouble(strLineTokens[1]);
						if (strLineTokens[2] == "")
						{
							return true;
						} //EOF if
						PMData.MaterialProperties.Well[iCount].dDamagePermZ = CUnitConversion.ConvertStringToDouble(strLineTokens[2]);
						PMData.MaterialProperties.Well[iCount].dDamagePerm = CUnitConversion.ConvertStringToDouble(strLineTokens[3]);
					} //EOF if
					// Version 2 and later files give the mechanical skin directly.
					if (iMajorVersion >= 2)
					{
						PMData.MaterialProperties.Well[iCount].dMechSkin = CUnitConversion.ConvertStringToDouble(strLineTokens[0]);
					} //EOF if
					// Consumes the extra version 1 line so the region blocks start in the right
					// place.
					if (iMajorVersion < 2)
					{
						szStrLine = GetValidLine(reader);
						if (szStrLine == null)
						{
							return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
						} //EOF if
					} //EOF if
				}
				else
				{
					PMData.MaterialProperties.Well[iCount].dMechSkin = 0;
				} //EOF if
				// Region blocks per layer: the polygonal regions plus one when the composite width
				// is positive.
				iReservoirRegion = PMData.ReservoirAreal.iNumRegions;
				area = 0;
				PMData.ResGeometry.iNumRadialRegions = 1;
				// Example: 3 regions and a width of 50 read 4 region blocks and set
				// iNumRadialRegions to 2; a width of 0 reads 3 blocks and sets it to 1. The last
				// sublayer's width decides the value that remains.
				if (PMData.ResGeometry.dRegionWidths[iCount] > 0)
				{
					PMData.ResGeometry.iNumRadialRegions = 2;
					iReservoirRegion = iReservoirRegion + 1;
				} //EOF if
				// An empty token in a region block leaves that layer's remaining regions unread,
				// and the next layer starts on the following line.
				for (iCounter = area; iCounter < iReservoirRegion; iCounter++)
				{
					szStrLine = GetValidLine(reader);
					if (szStrLine == null)
					{
						return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
					} //EOF if
					PMData.MaterialProperties.Regional[iCount, iCounter].dXPrincipalDir = CUnitConversion.ConvertStringToDouble(szStrLine);
					szStrLine = GetValidLine(reader);
					if (szStrLine == null)
					{
						return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
					} //EOF if
					strLineTokens = szStrLine.Split(new char[] { ' ' });
					// Permeabilities are kx, ky, kz.
					if (strLineTokens[0] == "")
					{
						break;
					} //EOF if
					PMData.MaterialProperties.Regional[iCount, iCounter].dXPerm = CUnitConversion.ConvertStringToDouble(strLineTokens[0]);
					if (strLineTokens[1] == "")
					{
						break;
					} //EOF if
					PMData.MaterialProperties.Regional[iCount, iCounter].dYPerm = CUnitConversion.ConvertStringToDouble(strLineTokens[1]);
					if (strLineTokens[2] == "")
					{
						break;
					} //EOF if
					PMData.MaterialProperties.Regional[iCount, iCounter].dZPerm = CUnitConversion.ConvertStringToDouble(strLineTokens[2]);
					szStrLine = GetValidLine(reader);
					if (szStrLine == null)
					{
						return TidyUpAfterTruncatedTemplateFile(ref bFileRead);
					} //EOF if
					strLineTokens = szStrLine.Split(new char[] { ' ' });
					if (strLineTokens[0] == "")
					{
						break;
					} //EOF if
					PMData.MaterialProperties.Regional[iCount, iCounter].dPorosity = CUnitConversion.ConvertStringToDouble(strLineTokens[0]);
					if (strLineTokens[1] == "")
					{
						break;
					} //EOF if
					PMData.MaterialProperties.Regional[iCount, iCounter].dViscosity = CUnitConversion.ConvertStringToDouble(strLineTokens[1]);
					if (strLineTokens[2] == "")
					{
						break;
					} //EOF if
					PMData.MaterialProperties.Regional[iCount, iCounter].dCompressibility = CUnitConversion.ConvertStringToDouble(strLineTokens[2]);
					// Version 2 and later add pressure, temperature and formation volume factor,
					// in that order, after porosity, viscosity and compressibility.
					if (iMajorVersion >= 2)
					{
						if (strLineTokens[3] == "")
						{
							break;
						} //EOF if
						PMData.MaterialProperties.Regional[iCount, iCounter].dPressure = CUnitConversion.ConvertStringToDouble(strLineTokens[3]);
						if (strLineTokens[4] == "")
						{
							break;
						} //EOF if
						PMData.MaterialProperties.Regional[iCount, iCounter].dTemperature = CUnitConversion.ConvertStringToDouble(strLineTokens[4]);
						if (strLineTokens[5] == "")
						{
							break;
						} //EOF if
						PMData.MaterialProperties.Regional[iCount, iCounter].dFVF = CUnitConversion.ConvertStringToDouble(strLineTokens[5]);
					} //EOF if
				} //EOF for
				// Version 1 files have no skin value, so it is derived from the damage radius and
				// permeability.
				if ((iMajorVersion < 2)
					&& PMData.MaterialProperties.Well[iCount].dDamageRadius != 0)
				{
					objC2DCalculation.CalculateSkin(PMData.MaterialProperties.Well[iCount].dDamageRadius,
						PMData.MaterialProperties.Well[iCount].dDamagePerm, iCount);
				} //EOF if
			} //EOF for
			return true;
		} //EOF InMaterials_Template

		/// <summary>
		/// For version 2 and later reads one refinement flag per sublayer, one per line: 0 is off
		/// and any other value is on. A file that ends here returns false with the reader still
		/// open, so ReadTemplateFile keeps what was read.
		/// </summary>
		public bool InLayerRefinementFlags_Template(StreamReader reader, int iMajorVersion)
		{
			int iValue = 0;
			int iCounter = 0;
			string szStrLine = null;
			if (iMajorVersion >= 2)
			{
				for (iCounter = 0; iCounter < PMData.ResGeometry.iNumSubLayers; iCounter++)
				{
					szStrLine = GetValidLine(reader);
					if (szStrLine == null)
					{
						return false;
					} //EOF if
					iValue = CUnitConversion.ConvertStringToInt(String.Format(szStrLine, new object[] { }));
					// Integer conversion, so only an exact 0 turns refinement off.
					if (iValue == 0)
					{
						objC2DCalculation.bVerticalMeshRefinement[iCounter] = false;
					}
					else
					{
						objC2DCalculation.bVerticalMeshRefinement[iCounter] = true;
					} //EOF if
				} //EOF for
			} //EOF if
			return true;
		} //EOF InLayerRefinementFlags_Template

		/// <summary>
		/// For version 2 and later reads the top/bottom flow flags, then one line of per-node flow
		/// flags. Tokens other than "0" and "1" leave a flag unchanged. Nodes beyond the number of
		/// tokens are left unchanged.
		/// </summary>
		public bool InConstantPressureBCs_Template(StreamReader reader, bool bFileOpened, int iMajorVersion)
		{
			int length = default(int), iCounter = 0;
			string szStrLine = null;
			string[] strLineTokens = null;
			bool bFileRead = false;
			if (iMajorVersion >= 2)
			{
				szStrLine = GetValidLine(reader);
				if (szStrLine == null)
				{
					return false;
				} //EOF if
				strLineTokens = bfScan(szStrLine,ref length);
				// Both flags are on one line, as OutConstantPressureBCs_Template writes them.
				if ((strLineTokens != null)&&(length == 2))
				{
					if (strLineTokens[0] == "0")
					{
						PMData.ResGeometry.bTopFlow = false;
					}
					else if (strLineTokens[0] == "1")
					{
						PMData.ResGeometry.bTopFlow = true;
					} //EOF if
					if (strLineTokens[1] == "0")
					{
						PMData.ResGeometry.bBotFlow = false;
					}
					else if (strLineTokens[1] == "1")
					{
						PMData.ResGeometry.bBotFlow = true;
					} //EOF if
				} //EOF if

				szStrLine = GetValidLine(reader);
				if (szStrLine == null)
				{
					return false;
				} //EOF if
				// The writer puts a space before every node flag; Trim removes the leading one so
				// token k belongs to node k.
				strLineTokens = bfScan(szStrLine.Trim(),ref length);
				if (strLineTokens != null)
				{
					for (iCounter = 0; iCounter < PMData.ResGeometry.iNumNodes; iCounter++) //Case 4526
					{
						if (iCounter < length)
						{
							if (strLineTokens[iCounter] == "0")
							{
								PMData.ResGeometry.Area[iCounter].flow = false;
							}
							else if (strLineTokens[iCounter] == "1")
							{
								PMData.ResGeometry.Area[iCounter].flow = true;
							} //EOF if
						} //EOF if
					} //EOF for
				} //EOF if
			} //EOF if
			return true;
		} //EOF InConstantPressureBCs_Template
		
		/// <summary>
		/// Completes a template after reading. It clears the node, edge and line selections,
		/// computes KD per sublayer for version 2 and later, shifts polygon ids when a composite
		/// zone exists, sets the direction to 2, and counts the internal nodes.
		/// </summary>
		public void FinishProcessingTemplateDefinition(int iMajorVersion)
		{
			objC2DCalculation.iSelectedEdge = -1;
			objC2DCalculation.iSelectedNode = -1;
			objC2DCalculation.iSelectedLine = -1;
			if (iMajorVersion >= 2)
			{
				for (int iCount = 0; iCount < PMData.ResGeometry.iNumSubLayers; iCount++) //Case 4526
				{
					objC2DCalculation.CalculateKD(PMData.MaterialProperties.Well[iCount].dDamageRadius, iCount);
				} //EOF for
			} //EOF if
			// With a composite ring the polygonal ids move up by one. Example: InPolygons_Template
			// numbers regions 1, 2, 3, and they become 2, 3, 4.
			if (PMData.ResGeometry.iNumRadialRegions == 2)
			{
				for (int iCounter = 0; iCounter < PMData.ReservoirAreal.iNumRegions; iCounter++) //Case 4526
				{
					PMData.ReservoirAreal.Regions[iCounter].id = PMData.ReservoirAreal.Regions[iCounter].id + 1;
				} //EOF for
			} //EOF if
			PMData.ResGeometry.iDirection = 2;
			PMData.ResGeometry.iNumInternalNodes = 0;
			// Example: 6 nodes with one of type INTERNAL_NODE give iNumInternalNodes = 1.
			for (int iCount = 0; iCount < PMData.ResGeometry.iNumNodes; iCount++)
			{
				if (PMData.ResGeometry.Area[iCount].iType == puConstants.INTERNAL_NODE)
				{
					PMData.ResGeometry.iNumInternalNodes = PMData.ResGeometry.iNumInternalNodes + 1;
				} //EOF if
			} //EOF for
		} //EOF FinishProcessingTemplateDefinition

		/// <summary>
		/// Loads a .ptl template into the model. It returns false for a missing file, a read error
		/// or a malformed file, and true for a complete or truncated one. The reservoir is
		/// re-initialised before reading, so a failed read leaves a reset model, not the previous
		/// one.
		/// </summary>
		public bool ReadTemplateFile(string szFileName, int iMode)
		{
			// iMode 2: the file is named by the caller, no dialog
			int iMajorVersion = 0;
			bool bFileOpened = false;
			bool bFileRead = false;
			StreamReader reader = null;
			// A missing file returns before anything in the model changes.
			if (File.Exists(szFileName) == false)
			{
				return false;
			} //EOF if
			reader = new StreamReader(szFileName);
			bFileOpened = true;
			// From here on the model is reset whatever the outcome.
			objC2DCalculation.InitialiseReservoir();
			RTData.iEliminatedNodes = 0;
			RTData.bUsingTemplate = true;
			try
			{
				// The && chain runs the sections in file order and stops at the first false. A
				// read error closes the reader; a truncation leaves it open.
				bFileRead = InHeader_Template(reader, ref iMajorVersion, bFileOpened)
					&& InGeometry_Template(reader, bFileOpened)
					&& InPolygons_Template(reader, bFileOpened)
					&& InInternalBoundaries_Template(reader, bFileOpened)
					&& InCoincidentNodes_Template(reader, bFileOpened, iMajorVersion)
					&& InWellConfiguration_Template(reader, bFileOpened)
					&& InPlaneCoefficients_Template(reader, bFileOpened, iMajorVersion)
					&& InActiveLayerFlags_Template(reader, iMajorVersion)
					&& InMaterials_Template(reader, bFileOpened, iMajorVersion)
					&& InLayerRefinementFlags_Template(reader, iMajorVersion)
					&& InConstantPressureBCs_Template(reader, bFileOpened, iMajorVersion);
			}
			catch (Exception)
			{
				// a malformed file: not a template
				return TidyUpAfterReadTemplateFileError(reader, bFileOpened, false);
			}
			// a read error closes the reader and resets the model; a truncated file keeps what was read
			if ((bFileRead == false) && (reader.BaseStream == null))
			{
				// StreamReader.Close sets BaseStream to null, so a null stream here means a
				// section hit a read error, not a truncation.
				return false;
			} //EOF if
			// Reached for complete files and for truncated ones; both are finished and marked as
			// drawn.
			reader.Close();
			FinishProcessingTemplateDefinition(iMajorVersion);
			for (int iLine = 0; iLine < PMData.ResGeometry.ArealConfig.iNoLines; iLine++)
			{
				RTData.iNumControlPoints[iLine] = PMData.ResGeometry.ArealConfig.Lines[iLine].iNumControlPoints;
			} //EOF for
			// A template always counts as drawn, unlike ReadPanMeshIniFile, which requires at
			// least 3 nodes.
			PMData.ResGeometry.bDrawn = true;
			return true;
		} //EOF ReadTemplateFile

		/// <summary>
		/// Reads the node count, then one 37-token line per node: index, x, y, z, selected, 31
		/// thicknesses and type. Each node is then converted with ConvertFromNEtoSE.
		/// </summary>
		public bool InGeometry_Template(StreamReader reader, bool bFileOpened)
		{
			int length = default(int);
			string szStrLine = null;
			string[] strLineTokens = null;
			bool bFileRead = false;
			szStrLine = GetValidLine(reader);
			if (szStrLine == null)
			{
				return TidyUpAfterReadTemplateFileError(reader, bFileOpened, bFileRead);
			} //EOF if
			PMData.ResGeometry.iNumNodes = CUnitConversion.ConvertStringToInt(szStrLine);
			for (int iCounter = 0; iCounter < PMData.ResGeometry.iNumNodes; iCounter++)
			{
				szStrLine = GetValidLine(reader);
				if (szStrLine == null)
				{
					return TidyUpAfterReadTemplateFileError(reader, bFileOpened, bFileRead);
				} //EOF if
				strLineTokens = bfScan(szStrLine, ref length);
				// A line that does not split into exactly 37 tokens keeps the node's previous
				// values.
				if ((strLineTokens != null) && (length == 37))
				{
					PMData.ResGeometry.Area[iCounter].x = CUnitConversion.ConvertStringToDouble(strLineTokens[1]);
					PMData.ResGeometry.Area[iCounter].y = CUnitConversion.ConvertStringToDouble(strLineTokens[2]);
					PMData.ResGeometry.Area[iCounter].z = CUnitConversion.ConvertStringToDouble(strLineTokens[3]);
					PMData.ResGeometry.Area[iCounter].selected = (strLineTokens[4] != "0");
					// All 31 thickness slots are read whatever the sublayer count.
					for (int iLayer = 0; iLayer < 31; iLayer++)
					{
						PMData.ResGeometry.Area[iCounter].thickness[iLayer] = CUnitConversion.ConvertStringToDouble(strLineTokens[5 + iLayer]);
					} //EOF for
					PMData.ResGeometry.Area[iCounter].iType = CUnitConversion.ConvertStringToInt(strLineTokens[36]);
				} //EOF if
				// The conversion also runs for rejected lines and then acts on the previous
				// values.
				objC2DCalculation.ConvertFromNEtoSE(PMData.ResGeometry.Area[iCounter].x, PMData.ResGeometry.Area[iCounter].y, ref PMData.ResGeometry.Area[iCounter].x, ref PMData.ResGeometry.Area[iCounter].y);
			} //EOF for
			return true;
		} //EOF InGeometry_Template

		// one line per layer: 0/1 for each polygonal region
		public bool InActiveLayerFlags_Template(StreamReader reader, int iMajorVersion)
		{
			int length = default(int);
			string szStrLine = null;
			string[] strLineTokens = null;
			// Version 1 files have no active-flag section.
			if (iMajorVersion >= 2)
			{
				for (int iCounter = 0; iCounter < PMData.ResGeometry.iNumSubLayers; iCounter++)
				{
					szStrLine = GetValidLine(reader);
					if (szStrLine == null)
					{
						return false;
					} //EOF if
					// Trim removes the trailing space OutActiveLayerFlags_Template writes after
					// the last flag.
					strLineTokens = bfScan(szStrLine.Trim(), ref length);
					// Here regions are indexed from 0, unlike panmesh.set, which starts at
					// iNumRadialRegions - 1. Regions beyond the token count keep their flags. Any
					// token other than "0" counts as active.
					for (int iCounter0 = 0; (iCounter0 < PMData.ReservoirAreal.iNumRegions) && (iCounter0 < length); iCounter0++)
					{
						PMData.MaterialProperties.Regional[iCounter, iCounter0].bActive = (strLineTokens[iCounter0] != "0");
					} //EOF for
				} //EOF for
			} //EOF if
			return true;
		} //EOF InActiveLayerFlags_Template
		#endregion Template Methods	
	
		/// <summary>
		/// Opens the template writer, either through a Save As dialog or at a fixed
		/// SaveTemplateFile.ptl in the user's application-data folder. Returns false only when the
		/// dialog is cancelled, and then writer is left unchanged. On true the caller owns and must
		/// close the writer.
		/// </summary>
		public bool GetTemplateFile(ref StreamWriter writer, bool bSaveDialog)
		{
			// The dialog starts in the data folder under application data and filters to .ptl
			// files.
			if (bSaveDialog == true)
			{
				sdlg = new System.Windows.Forms.SaveFileDialog();
				sdlg.Title = "Save As";
				sdlg.FileName = "*.ptl";
				sdlg.InitialDirectory = @Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Weatherford\PanSystem" + @"\data";
				sdlg.Filter = "Reservoir Templates (*.ptl)|*.ptl";
				if (sdlg.ShowDialog() == DialogResult.Cancel)
				{
					return false;
				} //EOF if
				writer = new StreamWriter(sdlg.FileName.ToString());
			}
			else
			{
				// Without a dialog the fixed file is created or replaced on every call.
				writer = new StreamWriter(@Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Weatherford\PanSystem" + @"\data\SaveTemplateFile.ptl");
			} //EOF if
			return true;
		} //EOM GetTemplateFIle		

		/// <summary>
		/// Writes a .ptl template from the structures passed in, in the section order
		/// ReadTemplateFile reads. Some writers convert coordinates or flip plane signs in those
		/// structures while writing, and they must be passed in a state that allows this.
		/// </summary>
		public bool SaveTemplateFile(WELL_CONFIG XWellConfig, PANMESH_GEOMETRY XResGeometry, MATERIAL_PROPERTIES XMaterialProperties, RESERVOIR_AREAL_REGIONS XReservoirAreal, PLANE[] XIFPlanes, bool bSaveDialog)
		{
			StreamWriter writer = null;
			if (!GetTemplateFile(ref writer, bSaveDialog))
			{
				return false;
			} //EOF if
			// the template readers parse en-US numbers
			CultureInfo OldCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
			// The Out*_Template methods call String.Format without a provider, so the thread
			// culture decides the decimal separator.
			System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			try
			{
				OutHeader_Template(writer);
				OutGeometry_Template(writer, XResGeometry);
				OutPolygons_Template(writer, XReservoirAreal);
				OutInternalBoundaries_Template(writer, XResGeometry);
				OutCoincidentNodes_Template(writer);
				OutWellConfiguration_Template(writer, XWellConfig);
				OutLayers_Template(writer, XIFPlanes, XResGeometry, XMaterialProperties, XReservoirAreal);
				OutConstantPressureBCs_Template(writer, XResGeometry);
			}
			finally
			{
				// The finally block restores the caller's culture and closes the file even when a
				// section throws.
				System.Threading.Thread.CurrentThread.CurrentCulture = OldCultureInfo;
				writer.Close();
			}
			return true;
		} //EOF SaveTemplateFile
		
		#region Template Methods
		/// <summary>
		/// Writes the keyword line with major version 2, then four descriptive lines from
		/// resources. These lines must start with '#' for GetValidLine to skip them on reading.
		/// </summary>
		public void OutHeader_Template(StreamWriter writer)
		{
			// Write Data To The File
			string szStrLine = null;
			// Version 2 selects the per-layer plane coefficients in InPlaneCoefficients_Template,
			// plus the coincident-node, active-flag, refinement and boundary-condition sections.
			int iMajorVersion = 2;
		    szStrLine = String.Format("{0} {1}\r\n","PANMESH_TEMPLATE_FILE",iMajorVersion);
			writer.Write(szStrLine);
			// Resource text is written as it is; the reader accepts any line that starts with '#'.
			szStrLine = String.Format("{0}\r\n",RTData.resManager.GetString("ST_OILFIELD")); // oilfield
			writer.Write(szStrLine);
			szStrLine = String.Format("{0}\r\n",RTData.resManager.GetString("ST_NODES")); // # of nodes
			writer.Write(szStrLine);
			szStrLine = String.Format("{0}\r\n",RTData.resManager.GetString("ST_EXTERNAL_NODES")); // node number x,y,(z) reference,
			writer.Write(szStrLine);
			szStrLine = String.Format("{0}\r\n",RTData.resManager.GetString("ST_EACH_NODES")); // (if (Z = 0), flag, zone thickness0-15
			writer.Write(szStrLine);
		} //EOM OutHeader_Template
		
		/// <summary>
		/// Writes the node count and one 37-field line per node, the layout InGeometry_Template
		/// requires.
		/// </summary>
		public void OutGeometry_Template(StreamWriter writer, PANMESH_GEOMETRY XResGeometry)
		{
			string szStrLine = null;
			// Write Data To The File
			// # of nodes
			szStrLine = String.Format("{0}\r\n",XResGeometry.iNumNodes);
			writer.Write(szStrLine);
			// node number x,y,(z) reference,
			// will output everything as NE coords
			for (int iCounter = 0; iCounter < XResGeometry.iNumNodes; iCounter++) //Case 4526
			{
				// The coordinates are converted in place for output and converted back after the
				// line is written, so XResGeometry ends as it began provided ConvertFromSEtoNE
				// undoes ConvertFromNEtoSE.
				objC2DCalculation.ConvertFromNEtoSE(XResGeometry.Area[iCounter].x, XResGeometry.Area[iCounter].y, ref XResGeometry.Area[iCounter].x, ref XResGeometry.Area[iCounter].y);
				szStrLine = String.Format("{0} {1:G} {2:G} {3:G} {4} {5:G} {6:G} {7:G} {8:G} {9:G} {10:G} {11:G} {12:G} {13:G} {14:G} {15:G} {16:G} {17:G} {18:G} {19:G} {20:G} {21:G} {22:G} {23:G} {24:G} {25:G} {26:G} {27:G} {28:G} {29:G} {30:G} {31:G} {32:G} {33:G} {34:G} {35:G} {36}\r\n",
					iCounter + 1,
					XResGeometry.Area[iCounter].x,
					XResGeometry.Area[iCounter].y,
					XResGeometry.Area[iCounter].z,
					(XResGeometry.Area[iCounter].selected == true)? 1 : 0,
					XResGeometry.Area[iCounter].thickness[0],
					XResGeometry.Area[iCounter].thickness[1],
					XResGeometry.Area[iCounter].thickness[2],
					XResGeometry.Area[iCounter].thickness[3],
					XResGeometry.Area[iCounter].thickness[4],
					XResGeometry.Area[iCounter].thickness[5],
					XResGeometry.Area[iCounter].thickness[6],
					XResGeometry.Area[iCounter].thickness[7],
					XResGeometry.Area[iCounter].thickness[8],
					XResGeometry.Area[iCounter].thickness[9],
					XResGeometry.Area[iCounter].thickness[10],
					XResGeometry.Area[iCounter].thickness[11],
					XResGeometry.Area[iCounter].thickness[12],
					XResGeometry.Area[iCounter].thickness[13],
					XResGeometry.Area[iCounter].thickness[14],
					XResGeometry.Area[iCounter].thickness[15],
					XResGeometry.Area[iCounter].thickness[16],
					XResGeometry.Area[iCounter].thickness[17],
					XResGeometry.Area[iCounter].thickness[18],
					XResGeometry.Area[iCounter].thickness[19],
					XResGeometry.Area[iCounter].thickness[20],
					XResGeometry.Area[iCounter].thickness[21],
					XResGeometry.Area[iCounter].thickness[22],
					XResGeometry.Area[iCounter].thickness[23],
					XResGeometry.Area[iCounter].thickness[24],
					XResGeometry.Area[iCounter].thickness[25],
					XResGeometry.Area[iCounter].thickness[26],
					XResGeometry.Area[iCounter].thickness[27],
					XResGeometry.Area[iCounter].thickness[28],
					XResGeometry.Area[iCounter].thickness[29],
					XResGeometry.Area[iCounter].thickness[30],
					XResGeometry.Area[iCounter].iType);
				writer.Write(szStrLine);
				// Restores the node's x and y before the next node is processed.
				objC2DCalculation.ConvertFromSEtoNE(XResGeometry.Area[iCounter].x, XResGeometry.Area[iCounter].y, ref XResGeometry.Area[iCounter].x, ref XResGeometry.Area[iCounter].y);
			} //EOF for
		} //EOM OutGeometry_Template

		/// <summary>
		/// Writes a resource header line, the region count, and one line per region of 1-based node
		/// numbers ended by -1.
		/// </summary>
		public void OutPolygons_Template(StreamWriter writer, RESERVOIR_AREAL_REGIONS XReservoirAreal)
		{
			string szStrLine = null;
			int pt_no;
			string szTemp = null;
			szStrLine = String.Format("{0}\r\n", RTData.resManager.GetString("ST_POLYGONAL_REGIONS")); //polygonal regions
			writer.Write(szStrLine);
			szStrLine = String.Format("{0}\r\n", XReservoirAreal.iNumRegions);
			writer.Write(szStrLine);
			for (int iCounter = 0; iCounter < XReservoirAreal.iNumRegions; iCounter++) //Case 4526
			{
				// The region number starts the line; the reader skips it and takes nodes from
				// token 2.
				szStrLine = String.Format("{0} ", iCounter + 1);
				for (pt_no = 0; pt_no < XReservoirAreal.Regions[iCounter].iNumNodes; pt_no++) //Case 4526
				{
					// Each number is padded on both sides. Example: nodes 2, 3, 4 give "1  3  4  5
					// -1", whose tokens InPolygons_Template reads at every second position.
					szTemp = String.Format(" {0} ", XReservoirAreal.Regions[iCounter].Nodes[pt_no] + 1);
					szStrLine = szStrLine + szTemp;
				} //EOF for
				// The -1 ends the list for the reader's loop.
				szStrLine = szStrLine + " -1";
				szStrLine = szStrLine + "\r\n";
				writer.Write(szStrLine);
			} //EOF for
		} //EOM OutPolygons_Template
		
		/// <summary>
		/// Writes each line's 1-based end nodes and first flag, then a resource header and, for
		/// each line with control points, its points and n + 1 flags on one line.
		/// </summary>
		public void OutInternalBoundaries_Template(StreamWriter writer, PANMESH_GEOMETRY XResGeometry)
		{
			string szStrLine = null;
			string szTmp = null;
			int iNumLinesWithCPs = 0;
			szStrLine = String.Format("# Internal Lines\r\n");
			writer.Write(szStrLine);
			szStrLine = String.Format("{0}\r\n", XResGeometry.ArealConfig.iNoLines);
			writer.Write(szStrLine);
			for (int iCounter = 0; iCounter < XResGeometry.ArealConfig.iNoLines; iCounter++) //Case 4526
			{
				// Line number, pt1 + 1, pt2 + 1 and Flags[0]: the 4 tokens the reader requires.
				szStrLine = String.Format("{0} {1} {2} {3}\r\n",
					iCounter + 1,
					XResGeometry.ArealConfig.Lines[iCounter].pt1 + 1,
					XResGeometry.ArealConfig.Lines[iCounter].pt2 + 1,
					(XResGeometry.ArealConfig.Lines[iCounter].Flags[0] == true) ? 1 : 0);
				writer.Write(szStrLine);
			} //EOF for
			// Counts the lines with control points, since the reader expects that many
			// control-point lines.
			for (int iCounter = 0; iCounter < XResGeometry.ArealConfig.iNoLines; iCounter++) //Case 4526
			{
				if (XResGeometry.ArealConfig.Lines[iCounter].iNumControlPoints > 0)
				{
					iNumLinesWithCPs = iNumLinesWithCPs + 1;
				} //EOF if
			} //EOF for
			szStrLine = String.Format("{0}\r\n", RTData.resManager.GetString("ST_CONTROL_POINTS"));
			writer.Write(szStrLine);
			szStrLine = String.Format("{0}\r\n", RTData.resManager.GetString("ST_CONTROL_POINTS2"));
			writer.Write(szStrLine);
			szStrLine = String.Format("{0}\r\n", iNumLinesWithCPs);
			writer.Write(szStrLine);
			for (int iCounter = 0; iCounter < XResGeometry.ArealConfig.iNoLines; iCounter++) //Case 4526
			{
				// Lines without control points get no control-point line, and their Flags after
				// index 0 are not written.
				if (XResGeometry.ArealConfig.Lines[iCounter].iNumControlPoints > 0)
				{
					szStrLine = String.Format("{0} {1} ", iCounter + 1, XResGeometry.ArealConfig.Lines[iCounter].iNumControlPoints);
					for (int iCounter0 = 0; iCounter0 < XResGeometry.ArealConfig.Lines[iCounter].iNumControlPoints; iCounter0++) //Case 4526
					{
						// Each point is converted for output and converted back after formatting,
						// as in OutGeometry_Template.
						objC2DCalculation.ConvertFromNEtoSE(XResGeometry.ArealConfig.Lines[iCounter].ControlPoints[iCounter0].x, XResGeometry.ArealConfig.Lines[iCounter].ControlPoints[iCounter0].y, ref XResGeometry.ArealConfig.Lines[iCounter].ControlPoints[iCounter0].x, ref XResGeometry.ArealConfig.Lines[iCounter].ControlPoints[iCounter0].y);
						szTmp = String.Format(" {0:G} {1:G} ", XResGeometry.ArealConfig.Lines[iCounter].ControlPoints[iCounter0].x, XResGeometry.ArealConfig.Lines[iCounter].ControlPoints[iCounter0].y);
						szStrLine = szStrLine + szTmp;
						objC2DCalculation.ConvertFromSEtoNE(XResGeometry.ArealConfig.Lines[iCounter].ControlPoints[iCounter0].x, XResGeometry.ArealConfig.Lines[iCounter].ControlPoints[iCounter0].y, ref XResGeometry.ArealConfig.Lines[iCounter].ControlPoints[iCounter0].x, ref XResGeometry.ArealConfig.Lines[iCounter].ControlPoints[iCounter0].y);
					} //EOF for
					// n + 1 flags follow the coordinates, matching the reader's loop to
					// iNumControlPoints inclusive.
					for (int iCounter0 = 0; iCounter0 <= XResGeometry.ArealConfig.Lines[iCounter].iNumControlPoints; iCounter0++) //Case 4526
					{
						szTmp = String.Format(" {0} ", (XResGeometry.ArealConfig.Lines[iCounter].Flags[iCounter0] == true) ? 1 : 0);
						szStrLine = szStrLine + szTmp;
					} //EOF for
					szStrLine = szStrLine + "\r\n";
					writer.Write(szStrLine);
				} //EOF if
			} //EOF for
		} //EOM OutInternalBoundaries_Template

		/// <summary>
		/// Writes three comment lines, the pair count and up to 10 redundant/used node pairs from
		/// iNodeMap.
		/// </summary>
		public void OutCoincidentNodes_Template(StreamWriter writer)
		{
			string szStrLine = null;
			szStrLine = String.Format("# Coincident nodes:\r\n");
			writer.Write(szStrLine);
			szStrLine = String.Format("# Number of pairs of coincident nodes\r\n");
			writer.Write(szStrLine);
			szStrLine = String.Format("# For each pair, redundant node first then node to be used\r\n");
			writer.Write(szStrLine);
			szStrLine = String.Format("{0}\r\n",RTData.iEliminatedNodes);
			writer.Write(szStrLine);
			for (int iCounter = 0; iCounter < RTData.iEliminatedNodes; iCounter++) //Case 4526
			{
				// Pairs beyond the tenth have no row in iNodeMap and are not written.
				if (iCounter < 10)
				{
					szStrLine = String.Format("{0} {1}\r\n",iNodeMap[iCounter, 0],iNodeMap[iCounter, 1]);
					writer.Write(szStrLine);
				} //EOF if
			} //EOF for
		} //EOM OutCoincidentNodes_Template

		/// <summary>
		/// Geometry first, then completions, the order InWellConfiguration_Template reads.
		/// </summary>
		public void OutWellConfiguration_Template(StreamWriter writer, WELL_CONFIG XWellConfig)
		{
			OutWellboreGeometry_Template(writer, XWellConfig);
			OutCompletionsData_Template(writer, XWellConfig);
		} //EOM OutWellConfiguration_Template

		/// <summary>
		/// Writes five comment lines, then radius, position, deviation with the flip flag, and
		/// azimuth.
		/// </summary>
		public void OutWellboreGeometry_Template(StreamWriter writer, WELL_CONFIG XWellConfig)
		{
			string szStrLine = null;
			szStrLine = String.Format("#\r\n"); // Well Geometry:
			writer.Write(szStrLine);
			szStrLine = String.Format("# Rw\r\n"); // Well Section Radius Rw:
			writer.Write(szStrLine);
			szStrLine = String.Format("# x, y, (z) Coincident nodes:\r\n"); // Also in feet
			writer.Write(szStrLine);
			szStrLine = String.Format("# deviation (deg), flip flag\r\n"); // Well deviation:
			writer.Write(szStrLine);
			szStrLine = String.Format("# azimuth (deg from N)\r\n"); // Well Azimuth:
			writer.Write(szStrLine);
			szStrLine = String.Format("{0:G}\r\n",XWellConfig.dWellBoreRadius);
			writer.Write(szStrLine);
			// The position is converted for output and converted back after the line is written.
			objC2DCalculation.ConvertFromSEtoNE(XWellConfig.dXPosition, XWellConfig.dYPosition, ref XWellConfig.dXPosition, ref XWellConfig.dYPosition);
			szStrLine = String.Format("{0:G} {1:G} {2:G}\r\n",XWellConfig.dXPosition,XWellConfig.dYPosition,XWellConfig.dZPosition);
			writer.Write(szStrLine);
			objC2DCalculation.ConvertFromNEtoSE(XWellConfig.dXPosition, XWellConfig.dYPosition, ref XWellConfig.dXPosition, ref XWellConfig.dYPosition);
			double dDeviation = XWellConfig.dDeviation;
			// Horizontal wells are written as 90 degrees, which the reader's "above 87" test maps
			// back to horizontal with deviation 0.
			if (XWellConfig.iOrientation == (int)WellOrientation.HORIZONTAL)
			{
				dDeviation = 90.0;
			} //EOF if
			szStrLine = String.Format("{0:G} {1}\r\n",dDeviation,RTData.iFlip);
			writer.Write(szStrLine);
			szStrLine = String.Format("{0:G}\r\n",XWellConfig.dAzimuth);
			writer.Write(szStrLine);
		} //EOM OutWellboreGeometry_Template

		/// <summary>
		/// Writes the perforation count and offset on one line, then one start/end line per
		/// perforation, with comment lines between.
		/// </summary>
		public void OutCompletionsData_Template(StreamWriter writer, WELL_CONFIG XWellConfig)
		{
			string szStrLine = null;
			szStrLine = String.Format("# No of open intervals\r\n"); // Completion Data:
			writer.Write(szStrLine);
			// Count and offset share a line because InCompletionsData_Template takes the offset as
			// an optional second token.
			szStrLine = String.Format("{0} {1:G}\r\n",XWellConfig.iNumPerforations,XWellConfig.dCompletionsOffset);
			writer.Write(szStrLine);
			szStrLine = String.Format("# Top/bottom of each interval (ft below top), one pair per line\r\n");
			writer.Write(szStrLine);
			for (int iCounter = 0; iCounter < XWellConfig.iNumPerforations; iCounter++) //Case 4526
			{
				szStrLine = String.Format("{0:G} {1:G}\r\n",
					XWellConfig.perforations[iCounter].dStart,
					XWellConfig.perforations[iCounter].dEnd); //Case 4526
				writer.Write(szStrLine);
			} //EOF for
		} //EOF OutCompletionsData_Template

		/// <summary>
		/// Writes the sublayer count and then, per layer group, the plane coefficients, active
		/// flags, materials and refinement flags, the order ReadTemplateFile's last sections read.
		/// </summary>
		public void OutLayers_Template(StreamWriter writer, PLANE[] XIFPlanes, PANMESH_GEOMETRY XResGeometry, MATERIAL_PROPERTIES XMaterialProperties, RESERVOIR_AREAL_REGIONS XReservoirAreal)
		{
			string szStrLine = null;
			szStrLine = String.Format("# No of Layers\r\n"); // No of Layers
			writer.Write(szStrLine);
			szStrLine = String.Format("{0}\r\n",XResGeometry.iNumSubLayers);
			writer.Write(szStrLine);
			szStrLine = String.Format("#\r\n");
			writer.Write(szStrLine);
			// This call flips the signs of b and c in XIFPlanes.
			OutPlaneCoefficients_Template(writer, XIFPlanes, XResGeometry);
			// Planes are recomputed right after the coefficients are written, the point at which
			// the passed array has just had its signs flipped.
			objC2DCalculation.CalculatePlanes(1);
			OutActiveLayerFlags_Template(writer, XResGeometry, XMaterialProperties, XReservoirAreal);
			OutMaterials_Template(writer, XResGeometry, XMaterialProperties, XReservoirAreal);
			OutLayerRefinementFlags_Template(writer, XResGeometry);
		} //EOM OutLayers_Template

		/// <summary>
		/// Writes a top and bottom plane line per sublayer. It negates b and c of plane 0 once and
		/// of each plane i + 1 as it is written, so every plane in XIFPlanes is negated exactly
		/// once. InPlaneCoefficients_Template negates them back.
		/// </summary>
		public void OutPlaneCoefficients_Template(StreamWriter writer, PLANE[] XIFPlanes, PANMESH_GEOMETRY XResGeometry)
		{
			string szStrLine = null;
			szStrLine = String.Format("# Coefficients a, b, c, d for layer top surface\r\n");
			writer.Write(szStrLine);
			szStrLine = String.Format("# Coefficients a, b, c, d for layer bottom surface\r\n");
			writer.Write(szStrLine);
			szStrLine = String.Format("# Define a top and bottom for each layer\r\n");
			writer.Write(szStrLine);
			for (int iCounter = 0; iCounter < XResGeometry.iNumSubLayers; iCounter++) //Case 4526
			{
				// Only plane 0 is negated here; later tops were already negated as the previous
				// layer's bottom.
				if (iCounter == 0)
				{
					XIFPlanes[iCounter].b = XIFPlanes[iCounter].b / -1;
					XIFPlanes[iCounter].c = XIFPlanes[iCounter].c / -1;
				} //EOF if
				szStrLine = String.Format("{0:G} {1:G} {2:G} {3:G}\r\n",
					XIFPlanes[iCounter].a, XIFPlanes[iCounter].b, XIFPlanes[iCounter].c, XIFPlanes[iCounter].d);
				writer.Write(szStrLine);
				// Example: with 2 sublayers, planes 1 and 2 are negated here and plane 1 is
				// written twice, once as layer 0's bottom and once as layer 1's top.
				XIFPlanes[iCounter + 1].b = XIFPlanes[iCounter + 1].b / -1;
				XIFPlanes[iCounter + 1].c = XIFPlanes[iCounter + 1].c / -1;
				szStrLine = String.Format("{0:G} {1:G} {2:G} {3:G}\r\n",
					XIFPlanes[iCounter + 1].a, XIFPlanes[iCounter + 1].b, XIFPlanes[iCounter + 1].c, XIFPlanes[iCounter + 1].d);
				writer.Write(szStrLine);
			} //EOF for
		} //EOM OutPlaneCoefficients_Template

		/// <summary>
		/// Writes one line per sublayer with a "1 "/"0 " flag for each polygonal region from index
		/// 0. Always returns true.
		/// </summary>
		public bool OutActiveLayerFlags_Template(StreamWriter writer, PANMESH_GEOMETRY XResGeometry, MATERIAL_PROPERTIES XMaterialProperties, RESERVOIR_AREAL_REGIONS XReservoirAreal)
		{
			string szStrLine = null;
			string szTempStr = null;
			szStrLine = "# active regions per layer (1 line per layer)\r\n";
			writer.Write(szStrLine);
			for (int iCounter = 0; iCounter < XResGeometry.iNumSubLayers; iCounter++) //Case 4526
			{
				szStrLine = "";
				// Regions are indexed from 0 here, as InActiveLayerFlags_Template reads them.
				for (int iCounter0 = 0; iCounter0 < XReservoirAreal.iNumRegions; iCounter0++) //Case 4526
				{
					if (XMaterialProperties.Regional[iCounter, iCounter0].bActive == true)
					{
						szTempStr = "1 ";
					}
					else
					{
						szTempStr = "0 ";
					} //EOF if
					szStrLine = szStrLine + szTempStr;
				} //EOF for
				szStrLine = szStrLine + "\r\n";
				writer.Write(szStrLine);
			} //EOF for
			return true;
		} //EOF OutActiveFlags

		/// <summary>
		/// Writes each sublayer's damage radius and composite width, the damage direction and skin
		/// when the radius is non-zero, and one block per region. It also sets
		/// XResGeometry.iNumRadialRegions from each layer's width as it goes.
		/// </summary>
		public void OutMaterials_Template(StreamWriter writer, PANMESH_GEOMETRY XResGeometry, MATERIAL_PROPERTIES XMaterialProperties, RESERVOIR_AREAL_REGIONS XReservoirAreal)
		{
			string szStrLine = null;
			int Max_Region;
			for (int iCounter = 0; iCounter < XResGeometry.iNumSubLayers; iCounter++) //Case 4526
			{
				szStrLine = String.Format("###############\r\n");
				writer.Write(szStrLine);
				szStrLine = String.Format("# LAYER {0}\r\n", iCounter + 1);
				writer.Write(szStrLine);
				szStrLine = String.Format("# Rdam, Rcomp\r\n");
				writer.Write(szStrLine);
				szStrLine = String.Format("{0:F6} {1:F6}\r\n", XMaterialProperties.Well[iCounter].dDamageRadius,XResGeometry.dRegionWidths[iCounter]);
				writer.Write(szStrLine);
				// The damage lines appear only for a non-zero radius, the same test the reader
				// applies.
				if (XMaterialProperties.Well[iCounter].dDamageRadius!=0)
				{
					szStrLine = String.Format("# Principle Axis direction\r\n");
					writer.Write(szStrLine);
					szStrLine = String.Format("{0:G}\r\n", XMaterialProperties.Regional[iCounter, 0].dXPrincipalDir);
					writer.Write(szStrLine);
					szStrLine = String.Format("# Skin\r\n");
					writer.Write(szStrLine);
					szStrLine = String.Format("{0:G}\r\n", XMaterialProperties.Well[iCounter].dMechSkin);
					writer.Write(szStrLine);	
				}
				Max_Region = XReservoirAreal.iNumRegions;
				int iMin_Region = 0;
				// The region count per layer is the polygonal count plus one when the composite
				// width is positive, as InMaterials_Template expects.
				XResGeometry.iNumRadialRegions = 1;
				if (XResGeometry.dRegionWidths[iCounter] > 0)
				{
					XResGeometry.iNumRadialRegions = 2;
				} //EOF if
				// Example: 3 regions and a width of 50 give 4 region blocks.
				for (int iCounter0 = iMin_Region; iCounter0 < Max_Region + XResGeometry.iNumRadialRegions - 1; iCounter0++) //Case 4526
				{
					szStrLine = String.Format("#\r\n");
					writer.Write(szStrLine);
					szStrLine = String.Format("# Radial region {0}\r\n", iCounter0 + 1);
					writer.Write(szStrLine);
					szStrLine = String.Format("# Azimuth of kx principal axis\r\n");
					writer.Write(szStrLine);
					szStrLine = String.Format("# kx; ky; kz\r\n");
					writer.Write(szStrLine);
					szStrLine = String.Format("# Porosity; viscosity; Ct; P; T; Bo\r\n");
					writer.Write(szStrLine);
					szStrLine = String.Format("{0:G}\r\n", XMaterialProperties.Regional[iCounter, iCounter0].dXPrincipalDir);
					writer.Write(szStrLine);
					szStrLine = String.Format("{0:G} {1:G} {2:G}\r\n",
						XMaterialProperties.Regional[iCounter, iCounter0].dXPerm,
						XMaterialProperties.Regional[iCounter, iCounter0].dYPerm,
						XMaterialProperties.Regional[iCounter, iCounter0].dZPerm);
					writer.Write(szStrLine);
					// Pressure, temperature and formation volume factor follow the first three
					// properties, in the order InMaterials_Template reads tokens 3 to 5 for
					// version 2.
					szStrLine = String.Format("{0:G} {1:G} {2:e6} {3:G} {4:G} {5:G}\r\n",
						XMaterialProperties.Regional[iCounter, iCounter0].dPorosity,
						XMaterialProperties.Regional[iCounter, iCounter0].dViscosity,
						XMaterialProperties.Regional[iCounter, iCounter0].dCompressibility,
						XMaterialProperties.Regional[iCounter, iCounter0].dPressure,
						XMaterialProperties.Regional[iCounter, iCounter0].dTemperature,
						XMaterialProperties.Regional[iCounter, iCounter0].dFVF);
					writer.Write(szStrLine);
				} //EOF for
			} //EOF for
		} //EOM OutMaterials_Template

		/// <summary>
		/// One 0/1 line per sublayer from objC2DCalculation.bVerticalMeshRefinement.
		/// </summary>
		public void OutLayerRefinementFlags_Template(StreamWriter writer, PANMESH_GEOMETRY XResGeometry)
		{
			string szStrLine = null;
			for (int iCounter = 0; iCounter < XResGeometry.iNumSubLayers; iCounter++) //Case 4526
			{
				szStrLine = String.Format("{0}\r\n", (objC2DCalculation.bVerticalMeshRefinement[iCounter] == true)? 1 : 0);
				writer.Write(szStrLine);
			} //EOF for
		} //EOM OutLayerRefinementFlags_Template

		/// <summary>
		/// Writes the top/bottom flags, then one line with a space-led " 0"/" 1" per node, ended by
		/// a line break.
		/// </summary>
		public void OutConstantPressureBCs_Template(StreamWriter writer, PANMESH_GEOMETRY XResGeometry)
		{
			string szStrLine = null;
			szStrLine = String.Format("#\r\n");
			writer.Write(szStrLine);
			szStrLine = String.Format("# Constant Pressure Boundary Conditions \r\n");
			writer.Write(szStrLine);
			szStrLine = String.Format("{0} {1}\r\n", (XResGeometry.bTopFlow == true) ? 1 : 0, (XResGeometry.bBotFlow == true) ? 1 : 0);
			writer.Write(szStrLine);
			// The leading space on each flag is why InConstantPressureBCs_Template trims the line
			// before splitting.
			for (int iCounter = 0; iCounter < XResGeometry.iNumNodes; iCounter++) //Case 4526
			{
				if (XResGeometry.Area[iCounter].flow == true)
				{
					writer.Write(" 1");
				}
				else
				{
					writer.Write(" 0");
				} //EOF if
			} //EOF for
			szStrLine = String.Format("\r\n");
			writer.Write(szStrLine);
		} //EOM OutConstantPressureBCs_Template
		#endregion Template Methods

		#endregion PTL

		#region PanMesh(Version 2.6)
		/// <summary>
		/// Opens data.set, or dataN.set for batch run N, in the page folder, replacing any existing
		/// file. The caller must close the writer.
		/// </summary>
		public StreamWriter OpenDataSetFile()
		{
			string szFileName = null; 
			StreamWriter writer = null;
			int iBatchNum = RTData.iBatchNum;
			// While a batch is being set up, the file is for the run being added, one past the
			// current batch number.
			if (RTData.bSettingUpBatch)
				iBatchNum++;	// the run the batch set-up is adding
			// Example: iBatchNum 1 while setting up gives data2.set; iBatchNum 0 outside set-up
			// gives data.set.
			if (iBatchNum == 0)
			{
				szFileName = CFrmMain.m_strPagePath + "data" + ".set";
			}
			else
			{
				// file name might also be data2.set
				szFileName = CFrmMain.m_strPagePath + "data" + iBatchNum.ToString() + ".set";
			} //EOF if
			// A new StreamWriter on the path creates or overwrites the file.
			writer = new StreamWriter(szFileName);
			return writer;
		} //EOF OpenDataSetFile

		/// <summary>
		/// Writes the interface file: flags, nodes, polygons, layers, well, boundary conditions,
		/// then the reference layer and internal no-flow boundaries, with en-US numbers. Sign
		/// conventions are applied to y and z.
		/// </summary>
		public void WriteInterfaceFile(int iMode)
		{
			// iMode 0: the data set of the model on screen (the name comes from RTData.iBatchNum)
			NumberFormatInfo provider = null;
			CultureInfo MyCultureInfo = new CultureInfo("en-US");
			provider = MyCultureInfo.NumberFormat;
			TITLE_DATA TitleData = new TITLE_DATA();
			double YSign = default(double), ZSign = default(double);
			// YSign multiplies node and well y, and ZSign multiplies well z.
			GetSignConvention(ref YSign, ref ZSign);
			StreamWriter writer = OpenDataSetFile();
			// The HIDDEN and SIMULATION flags come first in the file.
			OutInitialFlags_PanMesh(writer);
			// OutNodes_PanMesh fills RTData.NoFlowCPs, which OutInternalNoFlowBoundaries_PanMesh
			// reads at the end, so it must run first.
			OutNodes_PanMesh(writer, provider, YSign);
			OutPolygons_PanMesh(writer, provider);
			OutLayers_PanMesh(writer, TitleData, provider);
			OutWellConfig_PanMesh(writer, TitleData, provider, YSign, ZSign);
			OutBoundaryConditions_PanMesh(writer, provider);
			OutRestOfData_PanMesh(writer, provider, ZSign);
			writer.Close();
		} //EOM WriteInterfaceFile

		// the master data.set listing the runs of the batch (each OK of the set-up wrote its data<N>.set)
		public void SavePanFile()
		{
			// Delegates the batch listing to SetupBatchRun with the current batch number.
			objC2DCalculation.SetupBatchRun(RTData.iBatchNum);
		} //EOM SavePanFile

		// the mesh nodes, then the control points of each internal line (the order of the boundary flags);
		// numbers the chain pt1, CP1..CPn, pt2 of each line for the no flow internal boundaries
		public void OutNodes_PanMesh(StreamWriter writer, NumberFormatInfo provider, double YSign)
		{
			// The node count in the file includes every control point. Example: 6 mesh nodes and
			// lines with 2 and 1 control points give 9.
			int iNumNodes = PMData.ResGeometry.iNumNodes;
			for (int iLine = 0; iLine < PMData.ResGeometry.ArealConfig.iNoLines; iLine++) //Case 4526
			{
				iNumNodes = iNumNodes + PMData.ResGeometry.ArealConfig.Lines[iLine].iNumControlPoints;
			} //EOF for
			writer.Write(String.Format("(Nodes)\r\n"));
			writer.Write(String.Format(provider, "{0}\r\n", iNumNodes));
			for (int iNode = 0; iNode < PMData.ResGeometry.iNumNodes; iNode++) //Case 4526
			{
				writer.Write(String.Format(provider, "{0} {1:F6} {2:F6}\r\n", iNode + 1,
					PMData.ResGeometry.Area[iNode].x, YSign * PMData.ResGeometry.Area[iNode].y));
			} //EOF for
			// Control points are numbered after the mesh nodes, continuing across lines. In the
			// example above they become 7, 8 and 9.
			iNumNodes = PMData.ResGeometry.iNumNodes;
			for (int iLine = 0; iLine < PMData.ResGeometry.ArealConfig.iNoLines; iLine++) //Case 4526
			{
				AREAL_LINE Line = PMData.ResGeometry.ArealConfig.Lines[iLine];
				// Each NoFlowCPs row holds the 1-based chain pt1, control points, pt2. Example:
				// pt1 0, pt2 3 and points numbered 7 and 8 give 1, 7, 8, 4.
				RTData.NoFlowCPs[iLine, 0] = Line.pt1 + 1;
				for (int iCPs = 0; iCPs < Line.iNumControlPoints; iCPs++) //Case 4526
				{
					iNumNodes = iNumNodes + 1;
					writer.Write(String.Format(provider, "{0} {1:F6} {2:F6}\r\n", iNumNodes,
						Line.ControlPoints[iCPs].x, YSign * Line.ControlPoints[iCPs].y));
					// Column iCPs + 1 holds this control point's number in the file.
					RTData.NoFlowCPs[iLine, iCPs + 1] = iNumNodes;
				} //EOF for
				// The end node goes in the column after the last control point, so a line with n
				// points fills columns 0 to n + 1.
				RTData.NoFlowCPs[iLine, Line.iNumControlPoints + 1] = Line.pt2 + 1;
			} //EOF for
		} //EOM OutNodes_PanMesh

		/// <summary>
		/// HIDDEN comes before SIMULATION, and only in hidden mode.
		/// </summary>
		public void OutInitialFlags_PanMesh(StreamWriter writer)
		{
			if (RTData.bHiddenMode)
			{
				writer.Write("HIDDEN\r\n");
			} //EOF if
			writer.Write("SIMULATION\r\n");
		} //EOM OutInitialFlags_PanMesh

		/// <summary>
		/// Writes the region count, then each region's 1-based node numbers ended by -1, reversed
		/// when iDirection is 1.
		/// </summary>
		public void OutPolygons_PanMesh(StreamWriter writer, NumberFormatInfo provider)
		{
			int iNodeNumber;
			writer.Write(String.Format("(Polygonal regions)\r\n"));
			writer.Write(String.Format(provider, "{0}\r\n", PMData.ReservoirAreal.iNumRegions)); //Case 4526
			for (int iCounter = 0; iCounter < PMData.ReservoirAreal.iNumRegions; iCounter++) //Case 4526
			{
				writer.Write(String.Format(provider, "{0} ", iCounter + 1));
				for (int iRegion = 0; iRegion < PMData.ReservoirAreal.Regions[iCounter].iNumNodes; iRegion++) //Case 4526
				{
					// Example with iDirection 1: nodes 0, 2, 5 are written as "1 6 3 1 -1".
					if (PMData.ResGeometry.iDirection == 1)
					{
						iNodeNumber = ((PMData.ReservoirAreal.Regions[iCounter].iNumNodes - 1) - iRegion);
					}
					else
					{
						iNodeNumber = iRegion;
					} //EOF if
					writer.Write(String.Format(provider, "{0} ",
						PMData.ReservoirAreal.Regions[iCounter].Nodes[iNodeNumber] + 1));
				} //EOF if
				writer.Write(String.Format(provider, "-1\r\n"));
			} //EOF for
		} //EOM OutPolygons_PanMesh

		/// <summary>
		/// Recomputes planes with mode 2, writes the layer count and refinement flags with a fixed
		/// comment block, then one block per sublayer.
		/// </summary>
		public void OutLayers_PanMesh(StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider)
		{
			// Planes are recomputed before writing so IFPlanes match the current geometry.
			objC2DCalculation.CalculatePlanes(2);
			Out_NumLayersRefinementAndInfo_PanMesh(writer, provider);
			for (int iCounter = 0; iCounter < PMData.ResGeometry.iNumSubLayers; iCounter++) //Case 4526
			{
				OutLayer_PanMesh(iCounter, writer, TitleData, provider);
			} //EOF for
		} //EOM OutLayers_PanMesh

		/// <summary>
		/// Writes the sublayer count and its 0/1 refinement flags on one line, followed by a fixed
		/// parenthesised comment block.
		/// </summary>
		public void Out_NumLayersRefinementAndInfo_PanMesh(StreamWriter writer, NumberFormatInfo provider)
		{
			writer.Write(String.Format("(No of Layers and layer permeability flags)\r\n"));
			// The count and flags share one line, each followed by a space.
			writer.Write(String.Format(provider, "{0} ", PMData.ResGeometry.iNumSubLayers));
			for (int iCounter = 0; iCounter < PMData.ResGeometry.iNumSubLayers; iCounter++) //Case 4526
			{
				if (objC2DCalculation.bVerticalMeshRefinement[iCounter])
				{
					writer.Write(String.Format(provider, "1 "));
				}
				else
				{
					writer.Write(String.Format(provider, "0 "));
				}
			} //EOF for
			writer.Write(String.Format("\r\n"));
			writer.Write(String.Format("(*******************************************************)\r\n"));
			writer.Write(String.Format("(FOR EACH LAYER                                        )\r\n"));
			writer.Write(String.Format("(Equations of bounding  planes for the layer           )\r\n"));
			writer.Write(String.Format("(The polygonal region active flags                     )\r\n"));
			writer.Write(String.Format("(Damage radius composite radius                        )\r\n"));
			writer.Write(String.Format("(FOR EACH REGION [INCLUDING ANY DAMAGE OR RADIAL ZONES])\r\n"));
			writer.Write(String.Format("(X and Y vectors of the Principal Axes of Permeability )\r\n"));
			writer.Write(String.Format("(The Principal Permeabilities [kx,ky,kz]               )\r\n"));
			writer.Write(String.Format("(Porosity Viscosity Compressibility                    )\r\n"));
			writer.Write(String.Format("(*******************************************************)\r\n"));
		} //SOF Out_NumLayersRefinementAndInfo_PanMesh

		/// <summary>
		/// Writes one sublayer: header, top and bottom planes, active flags, damage/composite line,
		/// the damage zone block when there is damage, then every region block.
		/// </summary>
		public void OutLayer_PanMesh(int i1, StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider, "(Sub Layer {0})\r\n", i1 + 1));
			TitleData = CUnitConversion.GetTitleData((int)(CUnitConversion.CAPTION_STRINGS.PRINCIPAL_AXES));
			OutPlane_PanMesh(i1, writer, TitleData, provider);
			OutPlane_PanMesh(i1 + 1, writer, TitleData, provider);
			OutActiveLayers_PanMesh(i1, writer, provider);
			// The damage-zone block appears only when the damage radius is non-zero.
			bool bValue = OutDamageAndComposite_PanMesh(i1, writer, TitleData, provider);
			if (bValue)
			{
				OutDamageZoneMaterial_PanMesh(i1, writer, TitleData, provider);
			} //EOF if 
			// Example: 2 radial and 3 polygonal regions write 4 region blocks, numbered 1 to 4 in
			// their headers.
			for (int Counter = 0; Counter < (PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1); Counter++) //Case 4526
			{
				OutRegionMaterial_PanMesh(i1, Counter, writer, TitleData, provider);
			} //EOF for
		} //EOM OutLayer_PanMesh

		/// <summary>
		/// Writes the active flags for combined indices iNumRadialRegions - 1 onward, the same
		/// range as the panmesh.set flags.
		/// </summary>
		public void OutActiveLayers_PanMesh(int i1, StreamWriter writer, NumberFormatInfo provider)
		{
			int Max_Region = PMData.ReservoirAreal.iNumRegions + PMData.ResGeometry.iNumRadialRegions - 1;
			for (int iCounter = PMData.ResGeometry.iNumRadialRegions - 1; iCounter < Max_Region; iCounter++) //Case 4526
			{
				writer.Write(String.Format(provider, "{0} ",
					((PMData.MaterialProperties.Regional[i1, iCounter].bActive == true) ? 1 : 0)));
			} //EOF for
			writer.Write(String.Format("\r\n"));
		} //EOM OutActiveLayers_PanMesh

		/// <summary>
		/// Plane coefficients use 10 decimals, finer than the 6 used for other values.
		/// </summary>
		public void OutPlane_PanMesh(int iPlane, StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider, "{0:F10} {1:F10} {2:F10} {3:F10}\r\n",
				PMData.IFPlanes[iPlane].a,
				PMData.IFPlanes[iPlane].b,
				PMData.IFPlanes[iPlane].c,
				PMData.IFPlanes[iPlane].d));
		} //EOM OutPlane_PanMesh

		/// <summary>
		/// Writes the damage radius and composite width, and returns whether a damage-zone block
		/// must follow.
		/// </summary>
		public bool OutDamageAndComposite_PanMesh(int iLayer, StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider, "{0:F6} {1:F6}\r\n",
				PMData.MaterialProperties.Well[iLayer].dDamageRadius,
				PMData.ResGeometry.dRegionWidths[iLayer]));
			return (PMData.MaterialProperties.Well[iLayer].dDamageRadius != 0);
		} //EOM OutDamageAndComposite_PanMesh

		/// <summary>
		/// Writes the damage zone's principal axes and damage permeabilities, then porosity,
		/// viscosity and compressibility taken from a reservoir region.
		/// </summary>
		public void OutDamageZoneMaterial_PanMesh(int iLayer, StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider)
		{
			int iReservoirRegion;
			writer.Write(String.Format("(Damage Zone Properties)\r\n"));
			OutPrincipalAxes_PanMesh(iLayer, writer, TitleData, provider);
			OutDamagePermeability_PanMesh(iLayer, writer, TitleData, provider);
			// With a composite ring the properties come from region 0; otherwise from
			// RTData.iWellRegion.
			if (PMData.ResGeometry.iNumRadialRegions == 2) //Case 4526
			{
				iReservoirRegion = 0;
			}
			else
			{
				iReservoirRegion = RTData.iWellRegion;
			} //EOF if
			OutOtherDamageMaterialProperties_PanMesh(iLayer, iReservoirRegion, writer, TitleData, provider);
		} //EOM OutDamageZoneMaterial_PanMesh

		public void OutDamagePermeability_PanMesh(int iLayer, StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider, "{0:F6} {1:F6} {2:F6}\r\n",
				PMData.MaterialProperties.Well[iLayer].dDamagePermX,
				PMData.MaterialProperties.Well[iLayer].dDamagePermY,
				PMData.MaterialProperties.Well[iLayer].dDamagePermZ));
		} //EOM OutDamagePermeability_PanMesh

		public void OutOtherDamageMaterialProperties_PanMesh(int iLayer, int iRegion, StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider)
		{
			// the damaged zone keeps the porosity, viscosity and compressibility of its region
			OutOtherMaterialProperties_PanMesh(iLayer, iRegion, writer, TitleData, provider);
		} //EOM OutOtherDamageMaterialProperties_PanMesh

		/// <summary>
		/// Writes the x and y principal-axis vectors, which CalculateXYPrincipalVect computes from
		/// the layer index, so every region in a layer gets the same axes.
		/// </summary>
		public void OutPrincipalAxes_PanMesh(int iLayer, StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider)
		{
			DPOINT PrincipalX = null; DPOINT PrincipalY = null;
			PrincipalX = new DPOINT();
			PrincipalY = new DPOINT();
			// The two points are created here and filled by the calculation.
			objC2DCalculation.CalculateXYPrincipalVect(iLayer, PrincipalX, PrincipalY);
			writer.Write(String.Format(provider, "{0:F10} {1:F10} {2:F10}\r\n",
				PrincipalX.x,
				PrincipalX.y,
				PrincipalX.z));
			writer.Write(String.Format(provider, "{0:F10} {1:F10} {2:F10}\r\n",
				PrincipalY.x,
				PrincipalY.y,
				PrincipalY.z));
		} //EOM OutPrincipalAxes_PanMesh

		/// <summary>
		/// Writes a 1-based region header, the layer's principal axes, this region's permeabilities
		/// and its other properties.
		/// </summary>
		public void OutRegionMaterial_PanMesh(int iLayer, int iRegion, StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider, "(Region  {0})\r\n", iRegion + 1));
			OutPrincipalAxes_PanMesh(iLayer, writer, TitleData, provider);
			OutPermeability_PanMesh(iLayer, iRegion, writer, TitleData, provider);
			OutOtherMaterialProperties_PanMesh(iLayer, iRegion, writer, TitleData, provider);
		} //EOM OutRegionMaterial_PanMesh

		/// <summary>
		/// kx, ky, kz to 6 decimals.
		/// </summary>
		public void OutPermeability_PanMesh(int iLayer, int iRegion, StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider, "{0:F6} {1:F6} {2:F6}\r\n",
				PMData.MaterialProperties.Regional[iLayer, iRegion].dXPerm,
				PMData.MaterialProperties.Regional[iLayer, iRegion].dYPerm,
				PMData.MaterialProperties.Regional[iLayer, iRegion].dZPerm));
		} //EOM OutPermeability_PanMesh

		/// <summary>
		/// Compressibility in exponent format, as in the settings file.
		/// </summary>
		public void OutOtherMaterialProperties_PanMesh(int iLayer, int iRegion, StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider, "{0:F6} {1:F6} {2:e6}\r\n",
				PMData.MaterialProperties.Regional[iLayer, iRegion].dPorosity,
				PMData.MaterialProperties.Regional[iLayer, iRegion].dViscosity,
				PMData.MaterialProperties.Regional[iLayer, iRegion].dCompressibility));
		} //EOM OutOtherMaterialProperties_PanMesh

		/// <summary>
		/// Writes the header, then geometry and completions.
		/// </summary>
		public void OutWellConfig_PanMesh(StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider, double YSign, double ZSign)
		{
			writer.Write(String.Format("(Well Bore data)\r\n"));
			OutWellGeometry_PanMesh(writer, TitleData, provider, YSign, ZSign);
			OutCompletionInfo_PanMesh(writer, TitleData, provider);
		} //EOM OutWellConfig_PanMesh

		/// <summary>
		/// Writes radius, sign-adjusted position, azimuth/deviation/dip, and orientation.
		/// </summary>
		public void OutWellGeometry_PanMesh(StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider, double YSign, double ZSign)
		{
			writer.Write(String.Format(provider, "{0:F6}\r\n", PMData.WellConfig.dWellBoreRadius));
			// Example: z 5000 with ZSign -1 is written as -5000.000000.
			writer.Write(String.Format(provider, "{0:F6} {1:F6} {2:F6}\r\n",
				PMData.WellConfig.dXPosition,
				YSign * PMData.WellConfig.dYPosition,
				ZSign * PMData.WellConfig.dZPosition));
			writer.Write(String.Format(provider, "{0:F6} {1:F6} {2:F6}\r\n",
				PMData.WellConfig.dAzimuth,
				PMData.WellConfig.dDeviation,
				PMData.WellConfig.dDip));
			writer.Write(String.Format(provider, "{0}\r\n", PMData.WellConfig.iOrientation));
		} //EOM OutWellGeometry_PanMesh

		public void OutCompletionInfo_PanMesh(StreamWriter writer, TITLE_DATA TitleData, NumberFormatInfo provider)
		{
			writer.Write(String.Format(provider, "{0}\r\n", PMData.WellConfig.iNumPerforations));
			for (int iCount = 0; iCount < PMData.WellConfig.iNumPerforations; iCount++) //Case 4526
			{
				writer.Write(String.Format(provider, "{0:F6} {1:F6}\r\n",
					PMData.WellConfig.perforations[iCount].dStart,
					PMData.WellConfig.perforations[iCount].dEnd));
			} //EOF for
		} //EOM OutCompletionInfo_PanMesh

		/// <summary>
		/// Writes the top/bottom flags and, on the same line, one flow flag per mesh node followed
		/// by a 0 for every control point, since control points are nodes in this file.
		/// </summary>
		public void OutBoundaryConditions_PanMesh(StreamWriter writer, NumberFormatInfo provider)
		{
			int iCounter;
			int iNumFlags = 0; 
            // The total number of control points over all lines is the number of trailing zeros.
            for (iCounter = 0; iCounter < PMData.ResGeometry.ArealConfig.iNoLines; iCounter++) //Case 4526
			{
				iNumFlags = iNumFlags + PMData.ResGeometry.ArealConfig.Lines[iCounter].iNumControlPoints;
			} //EOF for
			int iActualNode;
			writer.Write(String.Format("(Boundary conditions)\r\n"));
			writer.Write(String.Format(provider, "{0} {1}", (PMData.ResGeometry.bTopFlow == true) ? 1 : 0, (PMData.ResGeometry.bBotFlow == true) ? 1 : 0));
			for (iCounter = 0; iCounter < PMData.ResGeometry.iNumNodes; iCounter++) //Case 4526
			{
				// With iDirection 1 the boundary flags are rotated to match the reversed polygons.
				// Example with 5 nodes and none internal: nodes are written in the order 4, 0, 1,
				// 2, 3.
				if (PMData.ResGeometry.iDirection == 1)
				{
					int LastBoundaryNode = PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes - 1;
					if (iCounter == 0)
					{
						iActualNode = LastBoundaryNode;
					}
					else
					{
						iActualNode = iCounter - 1;
					} //EOF if
					writer.Write(String.Format(provider, " {0}",
						((PMData.ResGeometry.Area[iActualNode].flow == true) ? 1 : 0)));
				}
				else
				{
					writer.Write(String.Format(provider, " {0}",
						((PMData.ResGeometry.Area[iCounter].flow == true) ? 1 : 0)));
				} //EOF if
			} //EOF for
			// Control points never carry a constant-pressure flag here.
			for (iCounter = 0; iCounter < iNumFlags; iCounter++) //Case 4526
			{
				writer.Write(String.Format(provider, " {0}", System.Convert.ToInt32(false)));
			} //EOF for
			writer.Write(String.Format("\r\n"));
		} //EOM OutBoundaryConditions_PanMesh

		/// <summary>
		/// The reference layer and region come first, then the no-flow boundaries.
		/// </summary>
		public void OutRestOfData_PanMesh(StreamWriter writer, NumberFormatInfo provider, double ZSign)
		{
			OutReferenceRegionAndLayer_PanMesh(writer, provider, ZSign);
			OutInternalNoFlowBoundaries_PanMesh(writer, provider);
		} //EOM OutRestOfData_PanMesh

		/// <summary>
		/// Writes the layer and region parameters are taken from and copies both into RTData.
		/// </summary>
		public void OutReferenceRegionAndLayer_PanMesh(StreamWriter writer, NumberFormatInfo provider, double ZSign)
		{
			objC2DCalculation.iProductionRegion = 1;
			writer.Write(String.Format("(Sublayer and region from which parameters taken)\r\n"));
			// A layer chosen by the user is kept; otherwise it is recomputed.
			if (objC2DCalculation.bReferenceLayerSetByUser == false)
			{
				objC2DCalculation.iProductionLayer = 1; 
				objC2DCalculation.iProductionLayer = objC2DCalculation.GetReferenceLayer();
			} //EOF if
			objC2DCalculation.iProductionRegion = objC2DCalculation.GetReferenceRegion();
			writer.Write(String.Format(provider, "{0} {1}\r\n", objC2DCalculation.iProductionLayer, objC2DCalculation.iProductionRegion));
			RTData.iProductionLayer = objC2DCalculation.iProductionLayer;
			RTData.iProductionRegion = objC2DCalculation.iProductionRegion;
		} //EOM OutReferenceRegionAndLayer_PanMesh

		/// <summary>
		/// Writes the number of set line flags, then for each set flag k on a line the segment
		/// between chain points k and k + 1 from RTData.NoFlowCPs, with redundant coincident nodes
		/// replaced by the node used.
		/// </summary>
		public void OutInternalNoFlowBoundaries_PanMesh(StreamWriter writer, NumberFormatInfo provider)
		{
			int iEliminatedCount = 0;
			int iCounter0;
			writer.Write(String.Format("(No flow internal boundaries)\r\n"));
			// First pass only counts, so the count line can precede the pairs.
			for (int iCounter = 0; iCounter < PMData.ResGeometry.ArealConfig.iNoLines; iCounter++) //Case 4526
			{
				for (iCounter0 = 0; iCounter0 < 11; iCounter0++) //Case 4526
				{
					if (PMData.ResGeometry.ArealConfig.Lines[iCounter].Flags[iCounter0] == true)
					{
						iEliminatedCount = iEliminatedCount + 1;
					} //EOF if
				} //EOF for
			} //EOF for
			writer.Write(String.Format(provider, "{0}\r\n", iEliminatedCount));
			int iEliminatedEnd = 0;
			for (int iCounter = 0; iCounter < PMData.ResGeometry.ArealConfig.iNoLines; iCounter++)
			{
				for (iCounter0 = 0; iCounter0 < 11; iCounter0++) //Case 4526
				{
					if (PMData.ResGeometry.ArealConfig.Lines[iCounter].Flags[iCounter0] == true)
					{
						// Example: for the chain 1, 7, 8, 4, setting Flags[1] writes "7 8".
						iEliminatedEnd = RTData.NoFlowCPs[iCounter, iCounter0];
						int iEliminatedCounter = RTData.NoFlowCPs[iCounter, iCounter0 + 1];
						// Replaces either end through iNodeMap. Example: a pair (4, 2) turns a
						// segment "8 4" into "8 2".
						for (int iCounter1 = 0; iCounter1 < RTData.iEliminatedNodes; iCounter1++) //Case 4526
						{
							if (iNodeMap[iCounter1, 0] == RTData.NoFlowCPs[iCounter, iCounter0])
							{
								iEliminatedEnd = iNodeMap[iCounter1, 1];
							} //EOF if
							if (iNodeMap[iCounter1, 0] == RTData.NoFlowCPs[iCounter, iCounter0 + 1])
							{
								iEliminatedCounter = iNodeMap[iCounter1, 1];
							} //EOF if
						} //EOF for
						writer.Write(String.Format(provider, "{0} {1}\r\n", iEliminatedEnd, iEliminatedCounter));
					} //EOF if
				} //EOF for
			} //EOF for
		} //EOM OutInternalNoFlowBoundaries_PanMesh

		#endregion PanMesh(Version 2.6)

		#region PanMesh methods
		/// <summary>
		/// With ORIGINALSHAPE, saves the current shape, well and display state into the static
		/// Original* objects, static copies and Module1 fields. With any other mode, restores that
		/// state into RTData, objC2DCalculation and PMData. A restore needs an earlier save.
		/// </summary>
		public void SaveRestoreReservoirShape(int iMode)
		{
			int j;
			WELL_CONFIG NewWellConfig = null, WellConfig1 = null;
			PANMESH_GEOMETRY NewResGeometry = null, ResGeometry1 = null;
			RESERVOIR_AREAL_REGIONS NewReservoirAreal = null, ReservoirAreal1 = null;

			// By default data flows from the saved copies into PMData; the save branch swaps
			// source and target.
			ResGeometry1 = OriginalResGeometry;
			NewResGeometry = PMData.ResGeometry;
			ReservoirAreal1 = OriginalReservoirAreal;
			NewReservoirAreal = PMData.ReservoirAreal;
			WellConfig1 = OriginalWellConfig;
			NewWellConfig = PMData.WellConfig;
			// Save branch: allocates the copy arrays and stores scalar state before the shared
			// copy below runs.
			if (iMode == (int)OriginalNewShape.ORIGINALSHAPE)
			{
				// The copy arrays must be sized to the current model before any node or line is
				// copied into them.
				objC2DCalculation.bAllocateCopyReservoirDataArrays(OriginalResGeometry, OriginalReservoirAreal);
				Module1.z_RTData_iCurrentMaxLines = RTData.iCurrentMaxLines;
				ResGeometry1 = PMData.ResGeometry;
				ReservoirAreal1 = PMData.ReservoirAreal;
				NewResGeometry = OriginalResGeometry;
				NewReservoirAreal = OriginalReservoirAreal;
				WellConfig1 = PMData.WellConfig;
				NewWellConfig = OriginalWellConfig;
				Module1.z_RTData_iXAxisShift = RTData.iXAxisShift;
				Module1.z_RTData_iYAxisShift = RTData.iYAxisShift;
				Module1.z_RTData_dXDistance = RTData.dXDistance;
				Module1.z_RTData_dYDistance = RTData.dYDistance;
				Module1.z_RTData_dXMin = RTData.dXMin;
				Module1.z_RTData_dXMax = RTData.dXMax;
				Module1.z_RTData_dYMin = RTData.dYMin;
				Module1.z_RTData_dYMax = RTData.dYMax;
				Module1.z_RTData_bUsingMap = RTData.bUsingMap;
				// A new array is allocated on every save, sized to the line count allocated at
				// that moment.
				CopyNoFlowCPs = new int[RTData.iCurrentMaxLines, 12];
				for (int i = 0; i < RTData.iCurrentMaxLines; i++)
				{
					for (j = 0; j < 12; j++) //Case 4526
					{
						CopyNoFlowCPs[i,j]= RTData.NoFlowCPs[i,j];
					} //EOF for
				} //EOF for
				Module1.z_RTData_iNoLines = RTData.iNoLines;
				Module1.z_RTData_lMapHeight = RTData.lMapHeight;
				Module1.z_RTData_lMapWidth = RTData.lMapWidth;
				Module1.z_RTData_bShowMap = RTData.bShowMap;
				Module1.z_RTData_bUsingMap = RTData.bUsingMap;
				Module1.z_RTData_bUsingUTM = RTData.bUsingUTM;
				Module1.z_RTData_bPanMeshDataValid = RTData.bPanMeshDataValid;
				Module1.z_RTData_bPanMeshDataInit = RTData.bPanMeshDataInit;
				Module1.z_RTData_bDoingPanMesh = RTData.bDoingPanMesh;
				Module1.z_RTData_bDoingPanMeshTCX = objC2DCalculation.bDoingPanMeshTCX;
				Module1.z_RTData_bBatchMode = RTData.bBatchMode;
				Module1.z_RTData_iProductionLayer = objC2DCalculation.iProductionLayer;
				Module1.z_RTData_iProductionRegion = objC2DCalculation.iProductionRegion;
				Module1.z_RTData_bDrawing = RTData.bDrawing;
				Module1.z_RTData_bDrawingLine = objC2DCalculation.bDrawingLine;
				Module1.z_RTData_bElevation = RTData.bElevation;
				Module1.z_RTData_bLineDrawn = objC2DCalculation.bLineDrawn;
				Module1.z_RTData_bMovingNode = objC2DCalculation.bMovingNode;
				Module1.z_RTData_bMovingRes = objC2DCalculation.bMovingRes;
				Module1.z_RTData_bMovingXAxis = objC2DCalculation.bMovingXAxis;
				Module1.z_RTData_bMovingYAxis = objC2DCalculation.bMovingYAxis;
				Module1.z_RTData_bOriginalMutliphaseOption = RTData.bOriginalMutliphaseOption;
				// All 31 refinement flags are kept, whatever the sublayer count.
				for (int i = 0;i < 31;i++) //Case 4526
				{
					CopybVerticalMeshRefinement[i] = objC2DCalculation.bVerticalMeshRefinement[i];
				} //EOF for
				Module1.z_RTData_dSTDRadius = objC2DCalculation.dSTDRadius;
				Module1.z_RTData_dSTDAngle = dSTDAngle;
				Module1.z_RTData_iCurrentLine = RTData.iCurrentLine;
				Module1.z_RTData_iCurrentMaxLines = RTData.iCurrentMaxLines;
				Module1.z_RTData_iCurrentMaxRegions = RTData.iCurrentMaxRegions;
				Module1.z_RTData_iCurrentMaxNodes = RTData.iCurrentMaxNodes;
				Module1.z_RTData_iCurrentNode = RTData.iCurrentNode;
				Module1.z_RTData_iSelectedNode = RTData.iSelectedNode;
				Module1.z_RTData_iCurrentRegion = RTData.iCurrentRegion;
				Module1.z_RTData_iCurrentSubLayer = RTData.iCurrentSubLayer;
				Module1.z_RTData_iLayer = RTData.iLayer;
				Module1.z_RTData_iOldXAxisShift = RTData.iOldXAxisShift;
				Module1.z_RTData_iOldYAxisShift = RTData.iOldYAxisShift;
				Module1.z_RTData_iNumTemplateControlPoints = RTData.iNumTemplateControlPoints;
				Module1.z_RTData_bShowRegionKey = objC2DCalculation.bShowRegionKey;
				Module1.z_RTData_bShowNodeID = RTData.bShowNodeID;
				// All 10 iNodeMap rows are kept, not just the pairs in use.
				for (int i = 0;i < 10;i++) //Case 4526
				{
					CopyiNodeMap[i, 0] = iNodeMap[i, 0];
					CopyiNodeMap[i, 1] = iNodeMap[i, 1];
				} //EOF for
				Module1.z_RTData_iEliminatedNodes = RTData.iEliminatedNodes;
			}
			else
			{
				// Restore branch: the allocated line count is restored first, so NoFlowCPs rows
				// are copied for the saved size.
				RTData.iCurrentMaxLines = Module1.z_RTData_iCurrentMaxLines;
				RTData.iXAxisShift = Module1.z_RTData_iXAxisShift;
				RTData.iYAxisShift = Module1.z_RTData_iYAxisShift;
				RTData.bUsingMap = Module1.z_RTData_bUsingMap;
				RTData.dXDistance = Module1.z_RTData_dXDistance;
				RTData.dYDistance = Module1.z_RTData_dYDistance;
				RTData.dXMin = Module1.z_RTData_dXMin;
				RTData.dXMax = Module1.z_RTData_dXMax;
				RTData.dYMin = Module1.z_RTData_dYMin;
				RTData.dYMax = Module1.z_RTData_dYMax;
				// Copies the saved rows back with 12 columns each.
				for (int i = 0;i < Module1.z_RTData_iCurrentMaxLines;i++) //Case 4526
				{
					for (int l = 0;l < 12;l++) //Case 4526
					{
						RTData.NoFlowCPs[i,l] = CopyNoFlowCPs[i,l];
					} //EOF for
				} //EOF for
				RTData.iNoLines = Module1.z_RTData_iNoLines;
				RTData.lMapHeight = Module1.z_RTData_lMapHeight;
				RTData.lMapWidth = Module1.z_RTData_lMapWidth;
				RTData.bShowMap = Module1.z_RTData_bShowMap;
				RTData.bUsingMap = Module1.z_RTData_bUsingMap;
				RTData.bUsingUTM = Module1.z_RTData_bUsingUTM;
				RTData.bPanMeshDataValid = Module1.z_RTData_bPanMeshDataValid;
				RTData.bPanMeshDataInit = Module1.z_RTData_bPanMeshDataInit;
				RTData.bDoingPanMesh = Module1.z_RTData_bDoingPanMesh;
				objC2DCalculation.bDoingPanMeshTCX = Module1.z_RTData_bDoingPanMeshTCX;
				RTData.bBatchMode = Module1.z_RTData_bBatchMode;
				objC2DCalculation.iProductionLayer = Module1.z_RTData_iProductionLayer;
				objC2DCalculation.iProductionRegion = Module1.z_RTData_iProductionRegion;
				RTData.bDrawing = Module1.z_RTData_bDrawing;
				objC2DCalculation.bDrawingLine = Module1.z_RTData_bDrawingLine;
				RTData.bElevation = Module1.z_RTData_bElevation;
				objC2DCalculation.bLineDrawn = Module1.z_RTData_bLineDrawn;
				objC2DCalculation.bMovingNode = Module1.z_RTData_bMovingNode;
				objC2DCalculation.bMovingRes = Module1.z_RTData_bMovingRes;
				objC2DCalculation.bMovingXAxis = Module1.z_RTData_bMovingXAxis;
				objC2DCalculation.bMovingYAxis = Module1.z_RTData_bMovingYAxis;
				RTData.bOriginalMutliphaseOption = Module1.z_RTData_bOriginalMutliphaseOption;
				for (int i = 0; i < 31; i++)
				{
					objC2DCalculation.bVerticalMeshRefinement[i] = CopybVerticalMeshRefinement[i];
				} //EOF for
				objC2DCalculation.dSTDRadius = Module1.z_RTData_dSTDRadius;
				dSTDAngle = Module1.z_RTData_dSTDAngle;
				RTData.iCurrentLine = Module1.z_RTData_iCurrentLine;
				RTData.iCurrentMaxLines = Module1.z_RTData_iCurrentMaxLines;
				RTData.iCurrentMaxRegions = Module1.z_RTData_iCurrentMaxRegions;
				RTData.iCurrentMaxNodes = Module1.z_RTData_iCurrentMaxNodes;
				RTData.iCurrentNode = Module1.z_RTData_iCurrentNode;
				RTData.iSelectedNode = Module1.z_RTData_iSelectedNode;
				RTData.iCurrentRegion = Module1.z_RTData_iCurrentRegion;
				RTData.iCurrentSubLayer = Module1.z_RTData_iCurrentSubLayer;
				RTData.iLayer = Module1.z_RTData_iLayer;
				RTData.iOldXAxisShift = Module1.z_RTData_iOldXAxisShift;
				RTData.iOldYAxisShift = Module1.z_RTData_iOldYAxisShift;
				RTData.iNumTemplateControlPoints = Module1.z_RTData_iNumTemplateControlPoints;
				objC2DCalculation.bShowRegionKey = Module1.z_RTData_bShowRegionKey;
				RTData.bShowNodeID = Module1.z_RTData_bShowNodeID;
				for (int i = 0;i < 10;i++) //Case 4526
				{
					iNodeMap[i, 0] = CopyiNodeMap[i, 0];
					iNodeMap[i, 1] = CopyiNodeMap[i, 1];
				} //EOF for
				RTData.iEliminatedNodes = Module1.z_RTData_iEliminatedNodes;
				NewReservoirAreal = PMData.ReservoirAreal;
				ReservoirAreal1 = OriginalReservoirAreal;
			} //EOF if
			// Shared copy from ResGeometry1, ReservoirAreal1 and WellConfig1 into the New*
			// targets, in the direction chosen above.
			NewResGeometry.iNumNodes = ResGeometry1.iNumNodes;
			for (int i = 0; i < ResGeometry1.iNumNodes;i++) //Case 4526
			{
				NewResGeometry.Area[i].op_Assign(ResGeometry1.Area[i]);
			} //EOF for
			NewResGeometry.iDirection = ResGeometry1.iDirection;
			NewResGeometry.bDrawn = ResGeometry1.bDrawn;
			NewReservoirAreal.iNumRegions = ReservoirAreal1.iNumRegions;
			// Only the region count, ids and node lists are copied.
			for (int i = 0; i < NewReservoirAreal.iNumRegions;i++) //Case 4526
			{
				NewReservoirAreal.Regions[i].id = ReservoirAreal1.Regions[i].id;
				NewReservoirAreal.Regions[i].iNumNodes = ReservoirAreal1.Regions[i].iNumNodes;
				for (j = 0;j < NewReservoirAreal.Regions[i].iNumNodes;j++) //Case 4526
				{
					NewReservoirAreal.Regions[i].Nodes[j] = ReservoirAreal1.Regions[i].Nodes[j];
				} //EOF for
			} //EOF for
			NewResGeometry.ArealConfig.iNoLines = ResGeometry1.ArealConfig.iNoLines;
			for (int i = 0;i < ResGeometry1.ArealConfig.iNoLines;i++) //Case 4526
			{
				NewResGeometry.ArealConfig.Lines[i].pt1 = ResGeometry1.ArealConfig.Lines[i].pt1;
				NewResGeometry.ArealConfig.Lines[i].pt2 = ResGeometry1.ArealConfig.Lines[i].pt2;
				NewResGeometry.ArealConfig.Lines[i].iNumControlPoints = ResGeometry1.ArealConfig.Lines[i].iNumControlPoints;
				for (j = 0; j < NewResGeometry.ArealConfig.Lines[i].iNumControlPoints ; j++)
				{
					NewResGeometry.ArealConfig.Lines[i].ControlPoints[j].op_Assign(ResGeometry1.ArealConfig.Lines[i].ControlPoints[j]);
				} //EOF for
				// All 11 flags of each line are copied.
				for (j = 0; j < 11 ; j++) //Case 4526
				{
					NewResGeometry.ArealConfig.Lines[i].Flags[j] = ResGeometry1.ArealConfig.Lines[i].Flags[j];
				} //EOF for
			} //EOF for
			// Integer and double fields are copied one by one, then each perforation through
			// op_Assign.
			NewWellConfig.iOrientation = WellConfig1.iOrientation;
			NewWellConfig.dXPosition = WellConfig1.dXPosition;
			NewWellConfig.dYPosition = WellConfig1.dYPosition;
			NewWellConfig.dZPosition = WellConfig1.dZPosition;
			NewWellConfig.dCompletionsOffset = WellConfig1.dCompletionsOffset;
			NewWellConfig.dDeviation = WellConfig1.dDeviation;
			NewWellConfig.dDip = WellConfig1.dDip;
			NewWellConfig.dAzimuth = WellConfig1.dAzimuth;
			NewWellConfig.dWellBoreRadius = WellConfig1.dWellBoreRadius;
			NewWellConfig.iNumPerforations = WellConfig1.iNumPerforations;
			for (int i = 0;i < NewWellConfig.iNumPerforations;i++) //Case 4526
			{
				NewWellConfig.perforations[i].op_Assign(WellConfig1.perforations[i]);
			} //EOF for
			NewWellConfig.iXPosition = WellConfig1.iXPosition;
			NewWellConfig.iYPosition = WellConfig1.iYPosition;
		} //EOF SaveRestoreReservoirShape

		/// <summary>
		/// Returns the next line that is not empty and does not start with '#', or null at end of
		/// stream. A line of only spaces is returned as a valid line.
		/// </summary>
		public string GetValidLine(StreamReader reader)
		{
			string szStrLine1 = null;
			szStrLine1 = null;
			do
			{
				// End of stream is checked before each read, so a comment at the end of the file
				// gives null.
				if (reader.EndOfStream) return null;
				szStrLine1 = reader.ReadLine();
			}
			while (((szStrLine1 == null) || (szStrLine1 == "") || (szStrLine1[0] == '#')));
			return szStrLine1;
		} //EOF GetValidLine

		/// <summary>
		/// Splits a line on single spaces and returns the tokens with their count in length. It
		/// returns null only for the empty string, and then length keeps its previous value. A null
		/// line throws on Split. Example: "1.5 2.0 " gives 3 tokens, the last empty, and "1  2"
		/// gives "1", "", "2".
		/// </summary>
		private string[] bfScan(string strLine, ref int length)
		{
			string[] szChopOff = null;
			string[] bfScan = null;
			// Callers test for null as the empty-line case, and use length to accept or reject the
			// line.
			if (strLine != "")
			{
				// Consecutive or trailing spaces add empty tokens, which is why readers trim lines
				// or accept larger counts where the writers pad.
				szChopOff = strLine.Split(new char[] { ' ' });
				length = szChopOff.Length;
				bfScan = szChopOff;
			} //EOF if
			return bfScan;
		} //EOF bfScan
		#endregion PanMesh methods
		#endregion
	} //EOF CFileManager
} //EOF namespace PMNumDataPrep
