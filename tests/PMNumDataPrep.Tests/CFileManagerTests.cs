using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PMNumDataPrep;
using Xunit;

namespace PMNumDataPrep.Tests
{
	// CFileManager as CFrmMain drives it, on a 100 x 50 rectangle cut by the internal line 4-5 (x = 50, one
	// control point, no-flow on its first segment) into regions 2 and 3, with a radial composite zone (region 1).
	// The files go to a temp folder: CFrmMain.m_strPagePath, and the application-data folder (XDG_CONFIG_HOME).
	public class CFileManagerTests : IDisposable
	{
		/// <summary>
		/// These initialisers run for each test. The old page path and XDG_CONFIG_HOME are kept so
		/// Dispose can put them back.
		/// </summary>
		string szFolder = Path.Combine(Path.GetTempPath(), "pm" + Guid.NewGuid().ToString("N"));
		string szOldPagePath = CFrmMain.m_strPagePath, szOldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		CReservoirData RTData;
		PMResData PMData;
		C2DCalculation objC2DCalculation;
		CFileManager objCFileManager;

		public CFileManagerTests()
		{
			PanSystem.UnitTitles.Install();
			Directory.CreateDirectory(szFolder);
			CFrmMain.m_strPagePath = szFolder + Path.DirectorySeparatorChar;
			// Moves the application-data folder, where templates are saved, into the temp folder
			// as well.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", szFolder + "/cfg");
			OpenWindow();

			PANMESH_GEOMETRY G = PMData.ResGeometry;
			// Nodes 0-3 are the corners. Nodes 4 and 5 are the ends of the internal line at x =
			// 50, on the bottom and top edges.
			double[,] dXY = { { 0, 0 }, { 100, 0 }, { 100, 50 }, { 0, 50 }, { 50, 0 }, { 50, 50 } };
			for (int i = 0; i < 6; i++)
			{
				G.Area[i].x = dXY[i, 0];
				G.Area[i].y = dXY[i, 1];
				G.Area[i].thickness[0] = 10;
				// The corners get type 0 and the two line ends type 1, matching iNumInternalNodes
				// = 2.
				G.Area[i].iType = (i < 4) ? 0 : 1;
				G.Area[i].selected = (i < 3);
			}
			G.Area[1].flow = true;
			G.iNumNodes = 6;
			G.iNumInternalNodes = 2;
			G.iNumSubLayers = 1;
			// Two radial regions plus two areal regions give 2 + 2 - 1 = 3 material entries, the
			// three filled below.
			G.iNumRadialRegions = 2;
			G.dRegionWidths[0] = 20.5;
			G.bDrawn = true;
			G.ArealConfig.iNoLines = 1;
			AREAL_LINE L = G.ArealConfig.Lines[0];
			L.pt1 = 4;
			L.pt2 = 5;
			L.iNumControlPoints = 1;
			L.ControlPoints[0].x = 50;
			L.ControlPoints[0].y = 25;
			L.ControlPoints[0].z = 0.5;
			L.Flags[0] = true;
			int[][] iRegionNodes = { new[] { 0, 4, 5, 3 }, new[] { 4, 1, 2, 5 } };
			PMData.ReservoirAreal.iNumRegions = 2;
			for (int r = 0; r < 2; r++)
			{
				// Ids 2 and 3, as region 1 is the radial composite zone.
				PMData.ReservoirAreal.Regions[r].id = r + 2;
				PMData.ReservoirAreal.Regions[r].iNumNodes = 4;
				iRegionNodes[r].CopyTo(PMData.ReservoirAreal.Regions[r].Nodes, 0);
			}
			for (int r = 0; r < 3; r++)
			{
				REGIONAL_MATERIAL_PROPS M = PMData.MaterialProperties.Regional[0, r];
				M.dXPrincipalDir = 30;
				// A different x permeability per region, so a swap of entries shows up in Model().
				M.dXPerm = 100 + r;
				M.dYPerm = 50;
				M.dZPerm = 10;
				M.dPorosity = 0.25;
				M.dViscosity = 1.5;
				M.dCompressibility = 1.5e-5;
				M.dPressure = 4000;
				M.dTemperature = 200;
				M.dFVF = 1.2;
			}
			PMData.MaterialProperties.Regional[0, 1].bActive = false;
			PMData.MaterialProperties.Well[0].dDamageRadius = 0.75;
			PMData.MaterialProperties.Well[0].dMechSkin = 2;
			WELL_CONFIG W = PMData.WellConfig;
			W.dWellBoreRadius = 0.3;
			W.dXPosition = 25;
			W.dYPosition = 25;
			W.dZPosition = 5;
			W.dAzimuth = 10;
			W.iNumPerforations = 1;
			W.perforations[0].dEnd = 10;
			objC2DCalculation.bVerticalMeshRefinement[0] = true;
			// Fills IFPlanes from the three selected nodes. Model() compares their c values.
			objC2DCalculation.CalculatePlanes(1);
		}

		public void Dispose()
		{
			CFrmMain.m_strPagePath = szOldPagePath;
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", szOldConfig);
			Directory.Delete(szFolder, true);
		}

		// A new window: fresh data, engine and file manager, as CFrmMain creates them
		void OpenWindow()
		{
			RTData = new CReservoirData();
			PMData = new PMResData();
			objC2DCalculation = new C2DCalculation(new RESERVOIR_COPY1(), RTData, PMData, new Panel { Width = 400, Height = 300 });
			objCFileManager = new CFileManager(objC2DCalculation, RTData, PMData);
		}

		// What the template holds of the model
		string Model()
		{
			// Uses InvariantCulture so the text does not vary with the thread culture, which the
			// template test changes.
			var sb = new StringBuilder();
			PANMESH_GEOMETRY G = PMData.ResGeometry;
			for (int i = 0; i < G.iNumNodes; i++)
				sb.AppendFormat(CultureInfo.InvariantCulture, "N {0} {1} {2} {3} {4} {5} {6}|", G.Area[i].x, G.Area[i].y, G.Area[i].z,
					G.Area[i].selected, G.Area[i].thickness[0], G.Area[i].iType, G.Area[i].flow);
			for (int r = 0; r < PMData.ReservoirAreal.iNumRegions; r++)
				sb.AppendFormat("R {0} {1}|", PMData.ReservoirAreal.Regions[r].id,
					string.Join(",", PMData.ReservoirAreal.Regions[r].Nodes, 0, PMData.ReservoirAreal.Regions[r].iNumNodes));
			for (int l = 0; l < G.ArealConfig.iNoLines; l++)
			{
				AREAL_LINE L = G.ArealConfig.Lines[l];
				sb.AppendFormat(CultureInfo.InvariantCulture, "L {0} {1} {2} {3} {4} {5} {6} {7}|", L.pt1, L.pt2, L.iNumControlPoints,
					L.ControlPoints[0].x, L.ControlPoints[0].y, L.ControlPoints[0].z, L.Flags[0], L.Flags[1]);
			}
			// Same count as the material loop of the constructor, here 2 + 2 - 1 = 3.
			for (int r = 0; r < G.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1; r++)
			{
				REGIONAL_MATERIAL_PROPS M = PMData.MaterialProperties.Regional[0, r];
				sb.AppendFormat(CultureInfo.InvariantCulture, "M {0} {1} {2} {3} {4} {5} {6} {7} {8} {9} {10}|", M.dXPrincipalDir, M.dXPerm,
					M.dYPerm, M.dZPerm, M.dPorosity, M.dViscosity, M.dCompressibility, M.dPressure, M.dTemperature, M.dFVF, M.bActive);
			}
			WELL_CONFIG W = PMData.WellConfig;
			sb.AppendFormat(CultureInfo.InvariantCulture, "W {0} {1} {2} {3} {4} {5} {6} {7} {8} {9}|", W.dWellBoreRadius, W.dXPosition,
				W.dYPosition, W.dZPosition, W.dAzimuth, W.dDeviation, W.iOrientation, W.iNumPerforations, W.perforations[0].dEnd,
				W.dCompletionsOffset);
			sb.AppendFormat(CultureInfo.InvariantCulture, "G {0} {1} {2} {3} {4} {5} {6} {7} {8} {9}", G.iNumSubLayers, G.iNumRadialRegions,
				G.dRegionWidths[0], PMData.MaterialProperties.Well[0].dDamageRadius, PMData.MaterialProperties.Well[0].dMechSkin,
				G.bTopFlow, G.bBotFlow, objC2DCalculation.bVerticalMeshRefinement[0], PMData.IFPlanes[0].c, PMData.IFPlanes[1].c);
			return sb.ToString();
		}

		// OK (CheckAllParameters): data.set for the simulator and panmesh.set for the next opening
		[Fact]
		public void OkWritesDataSetAndSettings()
		{
			objCFileManager.WriteInterfaceFile(0);
			objCFileManager.WritePanMeshIniFile();

			string[] szLines = File.ReadAllLines(szFolder + "/data.set");
			Assert.Equal("SIMULATION|(Nodes)|7", string.Join("|", szLines, 0, 3));
			// Node numbers are 1-based, so the control point after the 6 nodes is 7, at x 50.
			Assert.StartsWith("7 50.000000 ", szLines[9]);		// the control point follows the 6 nodes
			// Region 2's nodes 0, 4, 5, 3 counted from 1, with -1 closing the list.
			Assert.Equal("1 1 5 6 4 -1", szLines[12]);
			int iBC = Array.IndexOf(szLines, "(Boundary conditions)");
			Assert.Equal("1 0 0 1 0 0 0 0 0", szLines[iBC + 1]);		// top bot, 6 nodes, 1 control point
			int iNoFlow = Array.IndexOf(szLines, "(No flow internal boundaries)");
			Assert.Equal("1|5 7", string.Join("|", szLines, iNoFlow + 1, szLines.Length - iNoFlow - 1));	// node 5 to the control point 7
			Assert.StartsWith("V4.0", File.ReadAllText(szFolder + "/panmesh.set"));
		}

		// Opening the window again restores the model from panmesh.set
		[Fact]
		public void PanMeshSetRestoresTheModel()
		{
			PMData.MaterialProperties.Well[0].dDamagePermX = 3.5;
			objCFileManager.WritePanMeshIniFile();
			string szModel = Model();

			// Replaces every object, so whatever Model() then shows came from the file.
			OpenWindow();
			objCFileManager.ReadPanMeshIniFile();

			Assert.Equal(szModel, Model());
			// Not part of Model(), so it is checked on its own.
			Assert.Equal(3.5, PMData.MaterialProperties.Well[0].dDamagePermX);
			Assert.True(RTData.bPanMeshDataInit && PMData.ResGeometry.bDrawn);
			Assert.False(RTData.bPanMeshDataValid);		// valid only by the model check, not by reading
		}

		// data.set of a new model on its first OK and after reopening it from panmesh.set: the same y sign
		[Fact]
		public void ReopenedModelWritesTheSameDataSet()
		{
			objCFileManager.ReadPanMeshIniFile();		// opening with no panmesh.set yet
			objCFileManager.WriteInterfaceFile(0);
			objCFileManager.WritePanMeshIniFile();
			string szDataSet = File.ReadAllText(szFolder + "/data.set");

			OpenWindow();
			objCFileManager.ReadPanMeshIniFile();
			objCFileManager.WriteInterfaceFile(0);

			Assert.Equal(szDataSet, File.ReadAllText(szFolder + "/data.set"));
		}

		// A malformed panmesh.set leaves an empty model, not valid
		[Fact]
		public void BrokenPanMeshSetIsRejected()
		{
			objCFileManager.WritePanMeshIniFile();
			// Every line holding only "1" becomes "x". This takes the file to use CRLF line ends.
			File.WriteAllText(szFolder + "/panmesh.set", File.ReadAllText(szFolder + "/panmesh.set").Replace("\r\n1\r\n", "\r\nx\r\n"));

			OpenWindow();
			objCFileManager.ReadPanMeshIniFile();

			Assert.Equal(0, PMData.ResGeometry.iNumNodes);
			Assert.False(RTData.bPanMeshDataValid);
		}

		// Save template (context menu) and import it back (import dialog), written on a German machine, horizontal well
		[Fact]
		public void TemplateReadsBackTheSameModel()
		{
			PMData.WellConfig.iOrientation = 1;		// horizontal
			CultureInfo OldCulture = Thread.CurrentThread.CurrentCulture;
			// de-DE writes decimals with a comma, while the read below runs in the original
			// culture. The finally restores the culture even if the save throws.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Assert.True(objCFileManager.SaveTemplateFile(PMData.WellConfig, PMData.ResGeometry, PMData.MaterialProperties,
					PMData.ReservoirAreal, PMData.IFPlanes, false));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = OldCulture;
			}
			string szModel = Model();

			OpenWindow();
			// The file SaveTemplateFile writes, under the redirected application-data folder.
			Assert.True(objCFileManager.ReadTemplateFile(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
				+ @"\Weatherford\PanSystem\data\SaveTemplateFile.ptl", 2));

			Assert.Equal(szModel, Model());
		}

		// A template whose node count is not a number is refused (import dialog), leaving an empty model
		[Fact]
		public void MalformedTemplateIsRefused()
		{
			File.WriteAllText(szFolder + "/bad.ptl", "PANMESH_TEMPLATE_FILE 2\r\nsix\r\n");

			Assert.False(objCFileManager.ReadTemplateFile(szFolder + "/bad.ptl", 2));

			Assert.Equal(0, PMData.ResGeometry.iNumNodes);
			Assert.False(PMData.ResGeometry.bDrawn);
		}

		// A template listing 11 pairs of coincident nodes is read, keeping the first 10 pairs
		[Fact]
		public void TemplateWithElevenCoincidentNodePairsIsRead()
		{
			Assert.True(objCFileManager.SaveTemplateFile(PMData.WellConfig, PMData.ResGeometry, PMData.MaterialProperties,
				PMData.ReservoirAreal, PMData.IFPlanes, false));
			string szFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Weatherford\PanSystem\data\SaveTemplateFile.ptl";
			// Turns the zero count of coincident pairs into 11 and adds 11 lines of "5 5".
			File.WriteAllText(szFile, File.ReadAllText(szFile).Replace("to be used\r\n0\r\n",
				"to be used\r\n11\r\n" + new StringBuilder().Insert(0, "5 5\r\n", 11)));
			string szModel = Model();

			OpenWindow();
			Assert.True(objCFileManager.ReadTemplateFile(szFile, 2));

			Assert.Equal(szModel, Model());
			Assert.Equal(10, RTData.iEliminatedNodes);
		}

		// Undo gives back the well's exit point and penetration length with the rest of the model
		[Fact]
		public void UndoGivesBackTheWellExit()
		{
			WELL_CONFIG W = PMData.WellConfig;
			W.dXPositionExit = 30;
			W.dYPositionExit = 35;
			W.dZPositionExit = 8;
			W.dPenetrationLength = 12;
			Assert.True(objC2DCalculation.SaveCurrentModel());
			W.dXPositionExit = W.dYPositionExit = W.dZPositionExit = W.dPenetrationLength = 0;
			Assert.True(objC2DCalculation.SaveCurrentModel());

			// Gives back the model of the save before the last one, with the exit values still
			// set.
			Assert.True(objC2DCalculation.GetLastModel());

			// Read again from PMData so the check holds whether the undo fills the old object or
			// replaces it.
			W = PMData.WellConfig;
			Assert.Equal("30 35 8 12", string.Join(" ", W.dXPositionExit, W.dYPositionExit, W.dZPositionExit, W.dPenetrationLength));
		}

		// The shape saved as the original (SaveRestoreReservoirShape) is given back by the restore after it is changed:
		// its nodes, well, no-flow points, coincident nodes and view
		[Fact]
		public void RestoreGivesBackTheSavedShape()
		{
			// Starts from an empty model, not the one the constructor built.
			OpenWindow();
			PMData.ResGeometry.iNumNodes = 2;
			PMData.ResGeometry.Area[1].x = 100;
			PMData.WellConfig.dXPosition = 25;
			PMData.WellConfig.iNumPerforations = 1;
			PMData.WellConfig.perforations[0].dEnd = 10;
			RTData.NoFlowCPs[0, 1] = 5;
			RTData.iEliminatedNodes = 1;
			RTData.iXAxisShift = 7;
			objC2DCalculation.bVerticalMeshRefinement[0] = true;
			objCFileManager.SaveRestoreReservoirShape((int)OriginalNewShape.ORIGINALSHAPE);

			PMData.ResGeometry.iNumNodes = 3;
			PMData.ResGeometry.Area[1].x = 60;		// node moved
			PMData.WellConfig.dXPosition = 40;
			PMData.WellConfig.perforations[0].dEnd = 20;
			RTData.NoFlowCPs[0, 1] = 0;
			RTData.iEliminatedNodes = 0;
			RTData.iXAxisShift = 0;
			objC2DCalculation.bVerticalMeshRefinement[0] = false;
			objCFileManager.SaveRestoreReservoirShape((int)OriginalNewShape.NEWSHAPE);

			// All the values saved as the original, none of those set afterwards.
			Assert.Equal("2 100 25 10 5 1 7 True", string.Join(" ", PMData.ResGeometry.iNumNodes, PMData.ResGeometry.Area[1].x,
				PMData.WellConfig.dXPosition, PMData.WellConfig.perforations[0].dEnd, RTData.NoFlowCPs[0, 1], RTData.iEliminatedNodes,
				RTData.iXAxisShift, objC2DCalculation.bVerticalMeshRefinement[0]));
		}
	}
}
