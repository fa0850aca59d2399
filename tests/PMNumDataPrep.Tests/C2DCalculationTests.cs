/*
 * Drives the PanMesh 2D engine through the objects CFrmMain creates, as the form's own mouse and
 * menu handlers would. The model lives in CFrmMain's static fields, so the constructor nulls them,
 * builds a new form and reads them back; xUnit makes a new instance for each test, so each test
 * starts from its own form and an empty model on the fixed view. Helpers replay the draw-mode
 * mouse steps (DrawOutline), look up a point's region (Region) and answer modal dialogs (Answer).
 * Tests then draw outlines, add areal lines, zoom and pan, compute planes and wells, and check the
 * node, line and region counts.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PMNumDataPrep;
using Xunit;

namespace PMNumDataPrep.Tests
{
	// The 2D engine as CFrmMain builds and drives it, on an 800 x 400 pixel view of x -2000..2000, y -1000..1000
	// (5 world units a pixel): pixel (200,100) is world (-1000,500), pixel (600,300) is world (1000,-500).
	public class C2DCalculationTests : IDisposable
	{
		/// <summary>
		/// Used here only so Dispose can release the form.
		/// </summary>
		CFrmMain objCFrmMain;
		/// <summary>
		/// Shortcuts to the form's static run-time data, model data and 2D engine; every helper
		/// works through these.
		/// </summary>
		CReservoirData RTData;
		PMResData PMData;
		C2DCalculation objC2D;

		public C2DCalculationTests()
		{
			// The unit-title table is installed before the form is built, as the launcher does.
			PanSystem.UnitTitles.Install();
			CFrmMain.RTData = null;
			CFrmMain.PMData = null;
			CFrmMain.objC2DCalculation = null;
			objCFrmMain = new CFrmMain(new RESERVOIR_COPY1());
			RTData = CFrmMain.RTData;
			PMData = CFrmMain.PMData;
			objC2D = CFrmMain.objC2DCalculation;
			// 10 world units is two pixels at this view's 5 units a pixel.
			objC2D.dSnapGridSpacing = 10;
			NewModel();
		}

		// as CFrmMain_Load, then the view of an 800 x 400 panel
		void NewModel()
		{
			objC2D.InitialiseReservoir();
			objC2D.ResetReservoirScale();
			// rScreen is set before SetZoomWindow, so the mapping is computed for this panel size.
			objC2D.rScreen = new Rectangle(0, 0, 800, 400);
			objC2D.SetZoomWindow();
		}

		public void Dispose()
		{
			objCFrmMain.Dispose();
		}

		// Draw mode: press on the last node (anywhere for the first), drag, release at the next point (DoDraw, LeftMouseUp)
		bool DrawOutline(params Point[] Clicks)
		{
			// The first click only needs continuity and becomes node 0.
			RTData.ptStart = Clicks[0];
			Assert.True(objC2D.bCheckForContinuity());
			PMData.ResGeometry.iNumNodes++;
			objC2D.SetReservoirGeometry(0, Clicks[0].X, Clicks[0].Y);
			// The loop stops once the outline is drawn, so clicks after the closing one are
			// ignored.
			for (int i = 1; i < Clicks.Length && !PMData.ResGeometry.bDrawn; i++)
			{
				RTData.ptStart = Clicks[i - 1];
				Assert.True(objC2D.bCheckForContinuity());
				// The old count is the index of the node this click adds.
				int iLastNum = PMData.ResGeometry.iNumNodes;
				PMData.ResGeometry.iNumNodes++;
				objC2D.SetReservoirGeometry(iLastNum, Clicks[i].X, Clicks[i].Y);
				// On closure the just-added node duplicates node 0, so it gets id -1 and leaves
				// both the node count and region 0's count.
				if (objC2D.bCheckForClosure())
				{
					PMData.ResGeometry.Area[PMData.ResGeometry.iNumNodes - 1].id = -1;
					PMData.ResGeometry.iNumNodes--;
					PMData.ReservoirAreal.Regions[0].iNumNodes--;
					PMData.ResGeometry.bDrawn = true;
				}
			}
			return PMData.ResGeometry.bDrawn;
		}

		// The rectangle x -1000..1000, y -500..500
		void DrawRectangle()
		{
			// The fifth click is 2 and 1 pixels off node 0 and closes the outline, leaving 4
			// nodes.
			Assert.True(DrawOutline(new Point(200, 100), new Point(600, 100), new Point(600, 300), new Point(200, 300), new Point(202, 101)));
		}

		int Region(double dX, double dY)
		{
			int iRegion = -1;
			// Fails unless the world point lies inside; returns the region bCheckIfInReservoir
			// writes back.
			Assert.True(objC2D.bCheckIfInReservoir(dX, dY, puConstants.CHECKIF_UPPERPLANE, ref iRegion));
			return iRegion;
		}

		[Fact]
		public void ClickedOutlineClosesIntoAReservoir()
		{
			DrawRectangle();

			Assert.Equal(4, PMData.ResGeometry.iNumNodes);
			Assert.Equal(4, PMData.ReservoirAreal.Regions[0].iNumNodes);
			// Node 2 is the third click, pixel (600,300).
			Assert.Equal(1000.0, PMData.ResGeometry.Area[2].x);
			Assert.Equal(-500.0, PMData.ResGeometry.Area[2].y);
			Assert.Equal(0, Region(0, 0));
		}

		[Fact]
		public void EachStandardShapeDraws()
		{
			int[] iVertices = { 3, 4, 5, 6, 8 };
			for (int iShape = 1; iShape <= 5; iShape++)
			{
				// Each shape starts from an empty model, so the node counts don't add up.
				NewModel();
				PMData.ResGeometry.iStandardShape = iShape;
				objC2D.DrawStandardShape(objC2D.ReservoirPanel.Handle);
				objC2D.SaveCurrentModel();
				objC2D.ZoomExtents();
				objC2D.DoPaint();

				Assert.True(PMData.ResGeometry.bDrawn);
				Assert.Equal(iVertices[iShape - 1], PMData.ResGeometry.iNumNodes);
				Assert.Equal(iVertices[iShape - 1], PMData.ReservoirAreal.Regions[0].iNumNodes);
				Assert.Equal(0, Region(0, 0));
				Assert.True(PMData.ResGeometry.Area[0].thickness[0] > 0);
			}
			// the painted back buffer shows the outline over the background
			Assert.NotEqual(objC2D.DrawingTools.BackGround.ToArgb(), objC2D.objBitmap.GetPixel(objC2D.objBitmap.Width / 2, objC2D.objBitmap.Height / 2).ToArgb());
		}

		[Fact]
		public void LineAcrossTheReservoirSplitsARegionInTwo()
		{
			DrawRectangle();
			objC2D.bDrawingLine = false;

			// Pixels (150,200) to (650,200) are world x -1250..1250 at y 0, past both sides, so
			// the line crosses the left and right edges: two boundary nodes (4 to 6), no internal
			// one.
			Assert.True(objC2D.AddArealDefinition(new Point(150, 200), new Point(650, 200)));

			Assert.Equal(2, PMData.ReservoirAreal.iNumRegions);
			Assert.Equal(6, PMData.ResGeometry.iNumNodes);
			Assert.Equal(0, PMData.ResGeometry.iNumInternalNodes);
			Assert.Equal(1, PMData.ResGeometry.ArealConfig.iNoLines);
			Assert.NotEqual(Region(0, 250), Region(0, -250));
			// the new boundary nodes sit in the outline, between the nodes of the edges they split
			Assert.Equal(0.0, PMData.ResGeometry.Area[2].y);
			Assert.Equal(1000.0, PMData.ResGeometry.Area[2].x);
		}

		[Fact]
		public void NodeEdgeLineAndWellAreFoundUnderTheMouse()
		{
			DrawRectangle();
			objC2D.AddArealDefinition(new Point(150, 200), new Point(650, 200));
			// World (500,250) is pixel ((500+2000)/5, (1000-250)/5) = (500,150);
			// ReCalcScreenCoords brings the screen position up to date.
			PMData.WellConfig.dXPosition = 500;
			PMData.WellConfig.dYPosition = 250;
			objC2D.ReCalcScreenCoords();
			int iLine = -1;

			// 2 pixels from pixel (600,300), which after the split is node 3.
			RTData.ptStart = new Point(602, 298);
			Assert.True(objC2D.bCheckIfNode());
			Assert.Equal(3, RTData.iCurrentNode);

			// 3 pixels below the top edge, between nodes 0 and 1.
			RTData.ptStart = new Point(400, 103);
			Assert.True(objC2D.bCheckIfEdge());
			Assert.Equal(0, RTData.iCurrentNode);

			Assert.True(objC2D.bCheckIfRegionLine(new Point(400, 198), ref iLine));
			Assert.Equal(0, iLine);

			// 1 pixel from the well at (500,150).
			RTData.ptStart = new Point(501, 150);
			Assert.True(objC2D.bCheckIfWell());

			// selected, and moved as DoMoveObject and the mouse-up do
			RTData.ptStart = new Point(200, 100);
			Assert.True(objC2D.bCheckIfNode());
			objC2D.MovingNode(true, RTData.iCurrentNode);
			Assert.True(objC2D.bMovingNode);
			Assert.Equal(0, objC2D.iMovingNode);
		}

		[Fact]
		public void ZoomPanAndZoomExtents()
		{
			DrawRectangle();
			int iX = 0, iY = 0;

			// wheel: the scale shrinks by 0.9 about the centre of the view
			objC2D.AlterScaleX(objC2D.CurrentScaleX * 0.9);
			objC2D.AlterScaleY(objC2D.CurrentScaleY * 0.9);
			objC2D.SetZoomWindow();
			// 5 units a pixel times 0.9; the view's centre, world (0,0), stays at pixel (400,200).
			Assert.Equal(4.5, objC2D.CurrentScaleX, 9);
			objC2D.Trans2Screen(0, 0, ref iX, ref iY);
			Assert.Equal(new Point(400, 200), new Point(iX, iY));

			// pan: drag 20 pixels right (ProcessPanning_MouseMove)
			double dMove = objC2D.DLength2WLengthX(20);
			// At 4.5 units a pixel, 20 pixels are 90 units; moving the window 90 units left puts
			// world x 0 at 400 + 20 = 420.
			objC2D.rCurrentZoomRectangle.left -= dMove;
			objC2D.rCurrentZoomRectangle.right -= dMove;
			objC2D.SetZoomWindow();
			objC2D.Trans2Screen(0, 0, ref iX, ref iY);
			Assert.Equal(420, iX);

			// extents: the whole reservoir in view, centred
			objC2D.ZoomExtents();
			objC2D.SetZoomWindow();
			// The corner (-1000,500) lands inside the upper-left quarter of the panel.
			objC2D.Trans2Screen(-1000, 500, ref iX, ref iY);
			Assert.InRange(iX, 1, 399);
			Assert.InRange(iY, 1, 199);
			objC2D.Trans2Screen(0, 0, ref iX, ref iY);
			Assert.Equal(new Point(400, 200), new Point(iX, iY));
		}

		[Fact]
		public void UndoAndRedoStepThroughTheSavedModels()
		{
			DrawRectangle();
			// Saved after the rectangle and again after the split, so one step back gives the
			// plain rectangle.
			objC2D.SaveCurrentModel();
			objC2D.AddArealDefinition(new Point(150, 200), new Point(650, 200));
			objC2D.SaveCurrentModel();

			Assert.True(objC2D.GetLastModel());
			Assert.Equal(1, PMData.ReservoirAreal.iNumRegions);
			Assert.Equal(4, PMData.ResGeometry.iNumNodes);
			Assert.True(objC2D.GetNextModel());
			Assert.Equal(2, PMData.ReservoirAreal.iNumRegions);
			Assert.Equal(6, PMData.ResGeometry.iNumNodes);
		}

		[Fact]
		public void ClearEmptiesTheModel()
		{
			DrawRectangle();
			objC2D.AddArealDefinition(new Point(150, 200), new Point(650, 200));

			// Clearing keeps one region, now with no nodes.
			objC2D.ClearReservoir(true);

			Assert.Equal(0, PMData.ResGeometry.iNumNodes);
			Assert.False(PMData.ResGeometry.bDrawn);
			Assert.Equal(1, PMData.ReservoirAreal.iNumRegions);
			Assert.Equal(0, PMData.ReservoirAreal.Regions[0].iNumNodes);
			Assert.Equal(0, PMData.ResGeometry.ArealConfig.iNoLines);
		}

		[Fact]
		public void ThreeSelectedNodesGiveThePlanesAndThicknesses()
		{
			DrawRectangle();
			// nodes (-1000,500) (1000,500) (1000,-500) at 1000 ft, 10, 20 and 30 ft thick
			for (int i = 0; i < 4; i++)
				PMData.ResGeometry.Area[i].SetZ(1000);
			// Only the three selected nodes feed CalculatePlanes; node 3 is left for it to fill
			// in.
			for (int i = 0; i < 3; i++)
			{
				PMData.ResGeometry.Area[i].selected = true;
				PMData.ResGeometry.Area[i].thickness[0] = 10 * (i + 1);
			}

			Assert.True(objC2D.CalculatePlanes(1));

			// thickness = 20 + x/200 - y/100, so 20 at the fourth node (-1000,-500)
			Assert.Equal(20.0, PMData.ResGeometry.Area[3].thickness[0], 6);
			// The first plane solved at x = y = 0: z = d / c = -1000, the 1000 ft of SetZ as an
			// elevation below zero.
			Assert.Equal(-1000.0, (PMData.IFPlanes[0].d - PMData.IFPlanes[0].a * 0 - PMData.IFPlanes[0].b * 0) / PMData.IFPlanes[0].c, 6);
			// At the origin both x and y terms vanish, leaving 20.
			Assert.Equal(20.0, objC2D.DetermineThicknessAtPoint(0, 0), 6);
			// 0 is puConstants.NO_ERROR.
			Assert.Equal(0, objC2D.CheckGeometry(new StringBuilder()));
		}

		// Rules the jobs rest on

		[Fact]
		public void OutlineClosesOnlyOnItsFirstNodeAfterThreeOthers()
		{
			// back on the first node after two others: a line, not a reservoir
			Assert.False(DrawOutline(new Point(200, 100), new Point(600, 100), new Point(201, 100)));
			// Clears the open line before the second outline.
			NewModel();
			// four nodes, the last far from the first: still open
			Assert.False(DrawOutline(new Point(200, 100), new Point(600, 100), new Point(600, 300), new Point(200, 300)));
			// The last click is 200 pixels below node 0, so nothing closes and all four nodes
			// stay.
			Assert.Equal(4, PMData.ResGeometry.iNumNodes);
		}

		[Fact]
		public void HitsAreWithinSixPixels()
		{
			DrawRectangle();

			// (205,105) is 5 pixels off on each axis, about 7.1 in a straight line, yet hits; the
			// range is counted per axis.
			RTData.ptStart = new Point(205, 105);
			Assert.True(objC2D.bCheckIfNode());
			RTData.ptStart = new Point(207, 100);
			Assert.False(objC2D.bCheckIfNode());

			// 6 pixels below the edge hits, 8 misses.
			RTData.ptStart = new Point(400, 106);
			Assert.True(objC2D.bCheckIfEdge());
			RTData.ptStart = new Point(400, 108);
			Assert.False(objC2D.bCheckIfEdge());
		}

		[Fact]
		public void LineCuttingAnInternalLineSplitsItAndKeepsTheNeighbourClosed()
		{
			DrawRectangle();
			objC2D.AddArealDefinition(new Point(150, 200), new Point(650, 200));
			int iUpper = Region(0, 250), iLower = Region(0, -250);

			// x = -500 from above the reservoir down to its middle line
			Assert.True(objC2D.AddArealDefinition(new Point(300, 50), new Point(300, 200)));

			// Pixel (300,50) to (300,200) is world x -500 from y 750 down to 0: it enters through
			// the top edge and ends on the middle line, adding an internal node at (-500,0),
			// cutting the middle line in two (3 lines) and splitting the upper region.
			Assert.Equal(3, PMData.ReservoirAreal.iNumRegions);
			Assert.Equal(1, PMData.ResGeometry.iNumInternalNodes);
			Assert.Equal(3, PMData.ResGeometry.ArealConfig.iNoLines);
			Assert.NotEqual(Region(-750, 250), Region(0, 250));
			Assert.Equal(iLower, Region(0, -250));
			// the lower region now also passes through the new node on the middle line
			Assert.Equal(5, PMData.ReservoirAreal.Regions[iLower].iNumNodes);
			Assert.Equal(iUpper, Region(0, 250));
		}

		[Fact]
		public void PointInRegionFollowsAConcaveOutline()
		{
			// an L: x -1000..1000, y -500..500 without the quarter x > 0, y > 0
			Assert.True(DrawOutline(new Point(200, 100), new Point(400, 100), new Point(400, 200), new Point(600, 200),
				new Point(600, 300), new Point(200, 300), new Point(201, 101)));
			int iRegion = -1;

			// Mode 2 is CHECKIF_UPPERPLANE; (500,250) lies in the cut-out quarter and (-1500,0)
			// left of the outline.
			Assert.True(objC2D.bCheckIfInReservoir(-500, 250, 2, ref iRegion));
			Assert.True(objC2D.bCheckIfInReservoir(500, -250, 2, ref iRegion));
			Assert.False(objC2D.bCheckIfInReservoir(500, 250, 2, ref iRegion));
			Assert.False(objC2D.bCheckIfInReservoir(-1500, 0, 2, ref iRegion));
		}

		// Answers each message box that comes up
		static Timer Answer(DialogResult drAnswer)
		{
			// A WinForms timer ticks on the thread's message loop, which a modal dialog keeps
			// running, so the tick can close the dialog that blocks the call; disposing the timer
			// at the end of the using block stops it.
			var tmr = new Timer { Interval = 20 };
			tmr.Tick += delegate { foreach (Form frm in Application.OpenForms) if (frm.Modal) { frm.DialogResult = drAnswer; break; } };
			tmr.Start();
			return tmr;
		}

		// The rectangle at 1000 ft, one layer 100 ft thick: planes at -1000 and -1100
		void FlatRectangle()
		{
			DrawRectangle();
			for (int i = 0; i < 4; i++)
			{
				PMData.ResGeometry.Area[i].SetZ(1000);
				PMData.ResGeometry.Area[i].thickness[0] = 100;
				// The first three nodes define the planes, as PM_SELECTED_NODES.TRIANGLE counts.
				PMData.ResGeometry.Area[i].selected = i < 3;
			}
			Assert.True(objC2D.CalculatePlanes(1));
		}

		[Fact]
		public void DeviatedWellLeavesThroughTheBaseAlongItsAzimuth()
		{
			FlatRectangle();
			PMData.WellConfig.dDeviation = 45;
			PMData.WellConfig.dAzimuth = 90;
			double dX = 0, dY = 0;

			Assert.True(objC2D.bCheckVertWellSlant(ref dX, ref dY));

			// A 100 ft layer at 45 degrees: the well moves tan 45 x 100 = 100 ft along azimuth 90,
			// here +x, and runs 100 / cos 45 = 141.4 ft to the base at -1100.
			Assert.Equal(100.0, dX, 6);
			Assert.Equal(0.0, dY, 6);
			Assert.Equal(-1100.0, PMData.WellConfig.dZPositionExit, 6);
			Assert.Equal(100 * Math.Sqrt(2), PMData.WellConfig.dPenetrationLength, 6);
		}

		[Fact]
		public void YesNoCancelQuestionFollowsTheAnswer()
		{
			// Yes gives true; No and Cancel both give false.
			foreach (var answer in new[] { Tuple.Create(DialogResult.Yes, true), Tuple.Create(DialogResult.No, false), Tuple.Create(DialogResult.Cancel, false) })
				using (Answer(answer.Item1))
					Assert.Equal(answer.Item2, objC2D.bHandleError(objC2D.ReservoirPanel, 105, "Save the changes?"));
		}

		[Fact]
		public void ToggledBackgroundTurnsEveryForegroundTool()
		{
			CDrawingTools objTools = objC2D.DrawingTools;

			objTools.ToggleBackGround();

			Assert.Equal(Color.Black.ToArgb(), objTools.BackGround.ToArgb());
			Assert.Equal(Color.White.ToArgb(), objTools.objForeGroundPen_1.Color.ToArgb());
			Assert.Equal(Color.White.ToArgb(), objTools.objGeneralPen.Color.ToArgb());
			// The region brush keeps its alpha and only takes the new colour.
			Assert.Equal(Color.FromArgb(objTools.iAlphaBlending, Color.White), objTools.objRegionBrush.Color);
			objTools.ToggleBackGround();
			Assert.Equal(Color.White.ToArgb(), objTools.BackGround.ToArgb());
		}

		[Fact]
		public void NoVerticalPermeabilityGivesNoDamagePermeability()
		{
			FlatRectangle();
			// 1 is the horizontal orientation; with dZPerm 0 both calculations leave the damage
			// permeabilities at 0.
			PMData.WellConfig.iOrientation = 1;
			PMData.WellConfig.dWellBoreRadius = 0.354;
			PMData.MaterialProperties.Well[0].dMechSkin = 5;
			PMData.MaterialProperties.Regional[0, Region(0, 0)].dXPerm = 100;
			PMData.MaterialProperties.Regional[0, Region(0, 0)].dYPerm = 100;
			PMData.MaterialProperties.Regional[0, Region(0, 0)].dZPerm = 0;

			objC2D.CalculateKD(2, 0);
			Assert.Equal(0.0, PMData.MaterialProperties.Well[0].dDamagePermX);
			Assert.Equal(0.0, PMData.MaterialProperties.Well[0].dDamagePermZ);

			objC2D.CalculateSkin(2, 10, 0);
			Assert.Equal(0.0, PMData.MaterialProperties.Well[0].dDamagePermX);
			Assert.Equal(0.0, PMData.MaterialProperties.Well[0].dDamagePermZ);
		}

		[Fact]
		public void DetachedNodesGoAndTheRestKeepTheirNodes()
		{
			DrawRectangle();
			// two internal nodes no region uses, between the first outline node and the others
			NODE[] Area = PMData.ResGeometry.Area;
			// NODE is a reference type (Assert.Same below), so these are the node objects
			// themselves: entries 4 and 5, past the 4 outline nodes, become internal nodes 1 and
			// 2, and the outline moves to 0, 3, 4, 5.
			NODE[] Old = { Area[0], Area[1], Area[2], Area[3], Area[4], Area[5] };
			Area[1] = Old[4];
			Area[2] = Old[5];
			Area[3] = Old[1];
			Area[4] = Old[2];
			Area[5] = Old[3];
			Area[1].iType = Area[2].iType = puConstants.INTERNAL_NODE;
			PMData.ResGeometry.iNumNodes = 6;
			PMData.ResGeometry.iNumInternalNodes = 2;
			new[] { 0, 3, 4, 5 }.CopyTo(PMData.ReservoirAreal.Regions[0].Nodes, 0);
			PMData.ResGeometry.ArealConfig.Lines[0].pt1 = 3;
			PMData.ResGeometry.ArealConfig.Lines[0].pt2 = 5;
			PMData.ResGeometry.ArealConfig.iNoLines = 1;

			// RemoveDetachedNodes is private, so reflection calls it.
			typeof(C2DCalculation).GetMethod("RemoveDetachedNodes", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(objC2D, null);

			Assert.Equal(4, PMData.ResGeometry.iNumNodes);
			Assert.Equal(0, PMData.ResGeometry.iNumInternalNodes);
			Assert.Equal(new[] { 0, 1, 2, 3 }, PMData.ReservoirAreal.Regions[0].Nodes.Take(4));
			Assert.Same(Old[1], Area[1]);
			Assert.Equal(1, PMData.ResGeometry.ArealConfig.Lines[0].pt1);
			Assert.Equal(3, PMData.ResGeometry.ArealConfig.Lines[0].pt2);
			Assert.Equal(0, Region(0, 0));
		}

		[Fact]
		public void InternalNodeOnOneLineIsNotDeleted()
		{
			DrawRectangle();
			objC2D.AddArealDefinition(new Point(150, 200), new Point(650, 200));
			// an internal node that only one line, from the first node, reaches
			int iNode = PMData.ResGeometry.iNumNodes;
			PMData.ResGeometry.Area[iNode].x = 0;
			PMData.ResGeometry.Area[iNode].y = 250;
			PMData.ResGeometry.Area[iNode].iType = puConstants.INTERNAL_NODE;
			PMData.ResGeometry.iNumNodes++;
			PMData.ResGeometry.iNumInternalNodes++;
			PMData.ResGeometry.ArealConfig.Lines[1].pt1 = 0;
			PMData.ResGeometry.ArealConfig.Lines[1].pt2 = iNode;
			PMData.ResGeometry.ArealConfig.iNoLines = 2;
			int iPt1 = PMData.ResGeometry.ArealConfig.Lines[0].pt1, iPt2 = PMData.ResGeometry.ArealConfig.Lines[0].pt2;

			// DeleteNode shows a dialog, answered OK, and refuses; lines and regions stay as they
			// were.
			using (Answer(DialogResult.OK))
				Assert.False(objC2D.DeleteNode(iNode));

			Assert.Equal(2, PMData.ResGeometry.ArealConfig.iNoLines);
			Assert.Equal(iPt1, PMData.ResGeometry.ArealConfig.Lines[0].pt1);
			Assert.Equal(iPt2, PMData.ResGeometry.ArealConfig.Lines[0].pt2);
			Assert.Equal(2, PMData.ReservoirAreal.iNumRegions);
		}

		[Fact]
		public void HundredAndFirstRegionHasRoom()
		{
			// 200 is past NUM_MAX_REGIONS_MASTER (100); Regional is [layer, region], and layer 30
			// is the last of MAX_NUMBER_OF_LAYER (31).
			Assert.True(objC2D.bReAllocRegions(200));

			Assert.Equal(200, RTData.iCurrentMaxRegions);
			Assert.Equal(200, PMData.ReservoirAreal.Regions.Length);
			Assert.NotNull(PMData.ReservoirAreal.Regions[150].Nodes);
			Assert.NotNull(PMData.MaterialProperties.Regional[30, 150]);
		}
	}
}
