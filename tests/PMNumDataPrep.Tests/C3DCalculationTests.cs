using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PMNumDataPrep;
using Xunit;

namespace PMNumDataPrep.Tests
{
	// The 3D view as CFrmMain drives it: a rectangle split in two regions, two flat 10 ft sub-layers, shown in 3D.
	public class C3DCalculationTests : IDisposable
	{
		CFrmMain objCFrmMain;
		CReservoirData RTData;
		PMResData PMData;
		C2DCalculation objC2D;
		C3DCalculation PM3DViewer;
		string szPagePath;

		public C3DCalculationTests()
		{
			PanSystem.UnitTitles.Install();
			// A unique folder per test instance. It ends in a separator because file names are
			// appended to it directly, as "temp.jpeg" is in the F9 test.
			szPagePath = Path.Combine(Path.GetTempPath(), "C3DCalculationTests" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(szPagePath);
			CFrmMain.m_strPagePath = szPagePath;
			// Cleared so the constructor of CFrmMain creates new data objects, which are then read
			// back from these static fields.
			CFrmMain.RTData = null;
			CFrmMain.PMData = null;
			CFrmMain.objC2DCalculation = null;
			objCFrmMain = new CFrmMain(new RESERVOIR_COPY1());
			RTData = CFrmMain.RTData;
			PMData = CFrmMain.PMData;
			objC2D = CFrmMain.objC2DCalculation;
			PM3DViewer = Get<C3DCalculation>("PM3DViewer");
			objCFrmMain.Show();
			Application.DoEvents();

			// a new model: the rectangle of the standard-shape button split by a line across it, the well above the line
			objC2D.ClearReservoir(true);
			PMData.ResGeometry.iStandardShape = 2;
			objC2D.DrawStandardShape(IntPtr.Zero);
			objC2D.bDrawingLine = false;
			// Shares of -1 and 2 put the ends a full width outside each side at mid-height, so the
			// line crosses the whole rectangle.
			Assert.True(objC2D.AddArealDefinition(Screen(-1, 0.5), Screen(2, 0.5)));
			PMData.ResGeometry.iNumSubLayers = 2;
			// Runs after the split so the nodes it added also get elevation 1000 and both 10 ft
			// sub-layers.
			for (int i = 0; i < PMData.ResGeometry.iNumNodes; i++)
			{
				PMData.ResGeometry.Area[i].SetZ(1000);
				PMData.ResGeometry.Area[i].thickness[0] = PMData.ResGeometry.Area[i].thickness[1] = 10;
			}
			// three corners: the split has put nodes 1 and 4 into the sides
			PMData.ResGeometry.Area[0].selected = PMData.ResGeometry.Area[2].selected = PMData.ResGeometry.Area[3].selected = true;
			// Needs the three selected nodes. With only two, the geometry fault test gets its
			// refusal.
			Assert.True(objC2D.CalculatePlanes(1));
			PMData.WellConfig.dXPosition = 100;
			PMData.WellConfig.dYPosition = 200;
			PMData.WellConfig.perforations[0].dEnd = 10;
			Get<Button>("btn3D").PerformClick();
			Assert.True(RTData.bElevation);
			Assert.Same(Get<Panel>("ReservoirPanel"), PM3DViewer.Parent);
		}

		public void Dispose()
		{
			objCFrmMain.Dispose();
			Directory.Delete(szPagePath, true);
		}

		T Get<T>(string szName)
		{
			// A wrong field name makes GetField return null, so the test fails with a
			// NullReferenceException rather than an assertion.
			return (T)typeof(CFrmMain).GetField(szName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(objCFrmMain);
		}

		// A point of the rectangle (nodes 0 and 2 at its corners) on screen, as a share of its width and height
		Point Screen(double dX, double dY)
		{
			int iX = 0, iY = 0;
			NODE A = PMData.ResGeometry.Area[0], C = PMData.ResGeometry.Area[2];
			// dX and dY of 0 give node 0, and 1 gives node 2. For example, (0.5, 0.5) is the
			// centre.
			objC2D.Trans2Screen(A.x + dX * (C.x - A.x), A.y + dY * (C.y - A.y), ref iX, ref iY);
			return new Point(iX, iY);
		}

		List<POLYGON> Polygons()
		{
			var Faces = new List<POLYGON>();
			// Walks the static list from pPolygons through next until it reaches null.
			for (var p = typeof(C3DCalculation).GetField("pPolygons", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); p != null; p = ((POLYGON)p).next)
				Faces.Add((POLYGON)p);
			return Faces;
		}

		static bool Flat(POLYGON Face)
		{
			// Tops and bottoms are the faces whose vertices all share the first vertex's y within
			// 1e-6.
			return Array.TrueForAll(Face.pVertices, v => Math.Abs(v.y - Face.pVertices[0].y) < 1e-6);
		}

		[Fact]
		public void PolygonListHoldsTopSidesAndBottomOfEachLayerAndRegion()
		{
			List<POLYGON> Faces = Polygons();
			// a top and a bottom for each of 2 layers and 2 regions, a side for each edge of a region in each layer
			Assert.Equal(2 * 2 * 2, Faces.FindAll(Flat).Count);
			// A closed region has as many edges as nodes, so each layer has one side per node of
			// each region.
			Assert.Equal(2 * (PMData.ReservoirAreal.Regions[0].iNumNodes + PMData.ReservoirAreal.Regions[1].iNumNodes), Faces.FindAll(p => !Flat(p)).Count);

			// the faces of the well's region (model y 200, so 3D z -200) hold where the well passes them
			List<POLYGON> WellFaces = Faces.FindAll(p => p.bWellInPoly);
			// Two layers, times the top and bottom of the one region the well is in.
			Assert.Equal(2 * 2, WellFaces.Count);
			foreach (POLYGON Face in WellFaces)
			{
				Assert.True(Flat(Face));
				Assert.Contains(Face.pVertices, v => v.z < -200);
				Assert.Contains(Face.pVertices, v => v.z > -200);
				Assert.Equal(new[] { 100, Face.pVertices[0].y, -200 }, new[] { Face.WellX, Face.WellY, Face.WellZ });
			}
		}

		[Fact]
		public void ContextMenuSwitchesViewTypeAndBackTo2D()
		{
			// Taken before switching, since a change of view type must keep the same faces.
			int iFaces = Polygons().Count;
			Get<ToolStripMenuItem>("transparentToolStripMenuItem").PerformClick();
			Assert.Equal(4, RTData.iCsGLViewType);
			Assert.Equal(iFaces, Polygons().Count);
			// the side faces are see-through, the tops and bottoms not
			Assert.Equal(iFaces - 2 * 2 * 2, Polygons().FindAll(p => p.fShade == 2).Count);

			Get<ToolStripMenuItem>("hIddenLinesShownToolStripMenuItem").PerformClick();
			Assert.Equal(2, RTData.iCsGLViewType);
			Assert.False(RTData.bCsGLHiddenLineRemoval);
			Assert.DoesNotContain(Polygons(), p => p.fShade == 2);

			Get<ToolStripMenuItem>("planToolStripMenuItem").PerformClick();
			Assert.False(RTData.bElevation);
		}

		// Back in plan, a model with a geometry fault is refused by the context menu and by the 3D button
		[Fact]
		public void GeometryFaultKeepsThePlanView()
		{
			// The refusals show modal message boxes that block PerformClick. The timer ticks in
			// their message loop and closes them.
			using (var tmrAnswer = new Timer { Interval = 20 })	// closes the message box of each refusal
			{
				tmrAnswer.Tick += delegate { foreach (Form frm in Application.OpenForms) if (frm.Modal) { frm.Close(); break; } };
				tmrAnswer.Start();
				Get<ToolStripMenuItem>("planToolStripMenuItem").PerformClick();
				PMData.ResGeometry.Area[0].selected = false;	// two reference nodes: no thicknesses
				Get<ToolStripMenuItem>("hIddenLinesShownToolStripMenuItem").PerformClick();
				Assert.False(PM3DViewer.Visible);

				objC2D.ClearReservoir(true);
				Get<Button>("btn3D").PerformClick();
				Assert.False(RTData.bElevation);
			}
		}

		[Fact]
		public void ToolbarButtonsAndFKeysChangeTheViewTheyName()
		{
			// Each function returns a value its button should increase. It is negated where the
			// button lowers the value, so one greater-than check covers both directions.
			var Changes = new Dictionary<string, Func<double>>
			{
				{ "tBtnReservoirThicknessZoomIn", () => RTData.dViewHeight }, { "tBtnReservoirThicknessZoomOut", () => -RTData.dViewHeight },
				{ "tBtnReservoirZoomIn", () => RTData.dViewZoom }, { "tBtnReservoirZoomOut", () => -RTData.dViewZoom },
				{ "tBtnWellZoomIn", () => RTData.dWellZoom }, { "tBtnWellZoomOut", () => -RTData.dWellZoom },
				{ "tBtnRotateXUp", () => -RTData.dViewAngle.x }, { "tBtnRotateXDown", () => RTData.dViewAngle.x },
				{ "tBtnRotateYLeft", () => RTData.dViewAngle.z }, { "tBtnRotateYRight", () => -RTData.dViewAngle.z },
				{ "tBtnRotateZLeft", () => -RTData.dViewAngle.y }, { "tBtnRotateZRight", () => RTData.dViewAngle.y },
				{ "tBtnPanUp", () => -RTData.dPanUpDown }, { "tBtnPanDown", () => RTData.dPanUpDown },
				{ "tBtnPanLeft", () => RTData.dPanRightLeft }, { "tBtnPanRight", () => -RTData.dPanRightLeft },
			};
			foreach (var Change in Changes)
			{
				double dBefore = Change.Value();
				Get<ToolStripButton>(Change.Key).PerformClick();
				Assert.True(Change.Value() > dBefore, Change.Key);
			}

			MethodInfo KeyDown = typeof(CFrmMain).GetMethod("tbCtlPanMesh_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
			double dRoll = RTData.dViewAngle.z;
			KeyDown.Invoke(objCFrmMain, new object[] { null, new KeyEventArgs(Keys.F5) });
			Assert.Equal(dRoll + 1, RTData.dViewAngle.z);
			// F9 writes temp.jpeg into the page folder. The bitmap is disposed so the file is
			// released before Dispose deletes the folder.
			KeyDown.Invoke(objCFrmMain, new object[] { null, new KeyEventArgs(Keys.F9) });
			using (var Dump = new Bitmap(szPagePath + "temp.jpeg"))
				Assert.Equal(Get<Panel>("ReservoirPanel").ClientSize, Dump.Size);
		}

		[Fact]
		public void PrintIn3DGetsBitmapOfThePanel()
		{
			using (Bitmap Picture = PM3DViewer.Dump3DScreen())
				Assert.Equal(Get<Panel>("ReservoirPanel").ClientSize, Picture.Size);
		}
	}
}
