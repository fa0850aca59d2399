/*
 * Handles mouse input on the reservoir drawing panel of the main form. A press is dispatched by
 * button: middle always starts a pan, right toggles region activity, closes a freshly drawn
 * outline or resets the graph, and left acts on the current mouse mode (zoom, pan, select, move,
 * draw) or picks a map reference point while a ported map still lacks coordinates. A move is
 * routed by the zooming and panning flags and then by mode into helpers for tooltips,
 * highlighting, line drawing and dragging. Those helpers only set objC2DCalculation.bRedraw, so
 * the panel is repainted at most once per move. State is shared through RTData (points and flags),
 * PMData (geometry and well) and objC2DCalculation (mode, selection, moving flags, tooltip text),
 * and the parameterless hit tests run after RTData.ptStart has been set to the point being tested.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace PMNumDataPrep
{
	public partial class CFrmMain : System.Windows.Forms.Form
	{

		//**************************************************************************************
		// Panel Events
		//**************************************************************************************
		private void ReservoirPanel_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{

			// Middle button pans in every mode: it sets panning, clears zooming and stores the
			// press point as the last pan point for the following moves.
			if (e.Button == System.Windows.Forms.MouseButtons.Middle)
			{
				RTData.bPanning = true;
				RTData.bZooming = false;

				objC2DCalculation.iPanLastPointX = e.X;
				objC2DCalculation.iPanLastPointY = e.Y;
			}
			else if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// Right and left presses are handed to their own handlers; any other button only
				// refreshes the cursor below.
				ReservoirPanel_RightMouseDown(sender, e);
			}
			else if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				ReservoirPanel_LeftMouseDown(sender, e);
			}
			// Runs after every press, so a pan or zoom that has just started shows its own cursor
			// at once.
			SetCursor();
		}

		private void ReservoirPanel_RightMouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The press point is stored before the region check below is made.
			RTData.ptStart = e.Location;
			// under select mode, toggle region activity
			if (objC2DCalculation.iMouseMode == CPublic.Mouse_Select && objC2DCalculation.bCheckIfInRegion())
			{
				if (PMData.ResGeometry.iNumRadialRegions == 2)
				{
					// With two radial regions the hit-test index is one lower than the Regional
					// column it names, so it is bumped, e.g. region 0 toggles column 1. The
					// increment stays in RTData.iCurrentRegion itself, and the tooltip helpers
					// apply the same offset when numbering regions.
					RTData.iCurrentRegion++;
				}
				PMData.MaterialProperties.Regional[RTData.iCurrentSubLayer, RTData.iCurrentRegion].bActive = (PMData.MaterialProperties.Regional[RTData.iCurrentSubLayer, RTData.iCurrentRegion].bActive ? false : true);
				Refresh();
			}
			Point pt = new Point(e.X, e.Y);
			// The return value is not used; the call is made only for whatever it records about an
			// axis under the point.
			objC2DCalculation.bCheckIfXYAxis(pt);
			// when mouse right down, if the any node has been created
			// the geometric data array will be initialized refreshing redraw...
			if (!PMData.ResGeometry.bDrawn && PMData.ResGeometry.iNumNodes > 2)
			{
				// The first right click once more than two nodes exist closes the outline. bDrawn
				// is set first, so this block runs only once; the model is then saved, zoomed to
				// its extents and repainted.
				PMData.ResGeometry.bDrawn = true;
				objC2DCalculation.SaveCurrentModel();
				objC2DCalculation.ZoomExtents();
				objC2DCalculation.DoPaint();
				objKeyWindow.DrawAnnotWnd();
			}

			// Control.ModifierKeys equals Keys.Control only when Ctrl is the sole modifier, so
			// Ctrl+Shift falls through to the plain repaint branch.
			if (Control.ModifierKeys == Keys.ControlKey | Control.ModifierKeys == Keys.Control)
			{
				// With Ctrl held the graph is reset and the whole form refreshed; otherwise only
				// the panel and the annotation window are repainted.
				objC2DCalculation.ResetGraph();
				Refresh();
			}
			else
			{
				objC2DCalculation.DoPaint();
				objKeyWindow.DrawAnnotWnd();
			}
		}

		private void ReservoirPanel_LeftMouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Control ctrl = null;

			ctrl = (Control) sender;

			// Start and end points both get the press position, so any drag rectangle begins with
			// zero size.
			iMouseState = 2;
			RTData.ptStart.X = e.X;
			RTData.ptStart.Y = e.Y;
			RTData.ptEnd.X = e.X;
			RTData.ptEnd.Y = e.Y;
			// Through the Keys.Control test, Ctrl held alone turns the press into a zoom only when
			// the mode is already Zoom.
			bool bZoomKey = (Control.ModifierKeys == Keys.ControlKey) | ((Control.ModifierKeys == Keys.Control) & (objC2DCalculation.iMouseMode == CPublic.Mouse_Zoom));
			// Until the map coordinates are set, a click picks a reference point of the map
			if (RTData.bMapPorted && !RTData.bMapCoordsInit && !RTData.bElevation && !bZoomKey &&
				objC2DCalculation.iMouseMode != CPublic.Mouse_Zoom && objC2DCalculation.iMouseMode != CPublic.Mouse_Pan)
			{
				// A map calibration click takes priority and returns before the cursor, repaint
				// and focus steps at the end of this method.
				SetMapReferencePoint(e);
				return;
			}
			// In the 3D elevation view a left press changes no state; it only refreshes the
			// cursor, repaints and focuses the panel.
			if (!RTData.bElevation)
			{
				if ((objC2DCalculation.iMouseMode == CPublic.Mouse_Zoom) | bZoomKey)
				{
					RTData.bZooming = true;
					RTData.bPanning = false;
				}
				else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Pan)
				{
					RTData.bPanning = true;
					RTData.bZooming = false;

					objC2DCalculation.iPanLastPointX = e.X;
					objC2DCalculation.iPanLastPointY = e.Y;
				}
				else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Select)
				{
					DoSelectObject(e);
				}
				else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Move)
				{
					DoMoveObject(e);
				}
				else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Draw)
				{
					// DoDraw takes no event argument; it works from RTData.ptStart, set above.
					DoDraw();
				}
			}
			SetCursor();
			objC2DCalculation.DoPaint();
			objKeyWindow.DrawAnnotWnd();
			// Focus goes to the panel so that later key presses, such as the Backspace named in
			// the Draw hint, reach it.
			ctrl.Focus();
		}

		/// <summary>
		/// Each calibration click adds one reference point to the map-coordinates form. The form is
		/// created again when none exists or when its iCount is above 1, so a click after two
		/// points starts a new set.
		/// </summary>
		private void SetMapReferencePoint(System.Windows.Forms.MouseEventArgs e)
		{
			double dWX = 0, dWY = 0;
			int iPoint;

			// A new calibration starts with a new form
			if (objCFrmMapCoordinates == null || objCFrmMapCoordinates.iCount > 1)
			{
				objCFrmMapCoordinates = new CFrmMapCoordinates(objC2DCalculation, RTData, PMData);
			}

			// Screen and bitmap position of the point; the form asks for its map coordinates
			iPoint = objCFrmMapCoordinates.iCount;
			// iCount is read before the dialog opens and picks which slot of the form's arrays
			// this click fills.
			objCFrmMapCoordinates.ix[iPoint] = e.X;
			objCFrmMapCoordinates.iy[iPoint] = e.Y;
			// The click is converted from screen to world coordinates and then to the pixel of the
			// map bitmap under it. Both the screen and the bitmap positions go to the form.
			objC2DCalculation.Trans2World(e.X, e.Y, ref dWX, ref dWY);
			objC2DCalculation.WPtoBMPX(dWX, ref objCFrmMapCoordinates.ibmpx[iPoint]);
			objC2DCalculation.WPtoBMPY(dWY, ref objCFrmMapCoordinates.ibmpy[iPoint]);
			// The dialog is modal, so the checks below see whatever the form set, including
			// bMapCoordsInit.
			objCFrmMapCoordinates.ShowDialog(this);
			Enabled = true;	// the form hides instead of closing; Mono then leaves its owner disabled

			// Both points set: show the map in its own coordinates
			if (RTData.bMapCoordsInit)
			{
				// Runs only after the form has set bMapCoordsInit. SetCheckCursorHint then stops
				// showing the cross-hair that Draw, Select and Move used while the coordinates
				// were missing.
				objC2DCalculation.ZoomMapExtents();
				SetCheckCursorHint();
			}
			objC2DCalculation.DoPaint();
		}

		/// <summary>
		/// Handles a left press in Draw mode. A map waiting for coordinates blocks it. Once the
		/// outline is drawn, outside the 3D view, a press starts a region line. Otherwise, if
		/// drawing is allowed, it starts or continues a free-form outline when iStandardShape is 0,
		/// or draws a standard shape.
		/// </summary>
		private void DoDraw()
		{
			// If the Map Coords Need to be set, disallow line drawing until the coords are set
			if (RTData.bMapPorted && !RTData.bMapCoordsInit)
			{
				return;
			}

			// if already drawn, allow the creation of an active line which we use to draw region lines
			if (PMData.ResGeometry.bDrawn && !RTData.bElevation)
			{
				objC2DCalculation.bDrawingLine = true;
			}
			else if (RTData.bDrawingAllowed)
			{

				if (PMData.ResGeometry.iStandardShape == 0)
				{
					// Nothing is added unless bCheckForContinuity passes. Only the very first node
					// is stored here: the count goes from 0 to 1 before SetReservoirGeometry is
					// called with the old value 0, so slot 0 receives ptStart.
					if (objC2DCalculation.bCheckForContinuity())
					{
						if (PMData.ResGeometry.iNumNodes == 0)
						{
							int tmp = PMData.ResGeometry.iNumNodes;
							PMData.ResGeometry.iNumNodes = PMData.ResGeometry.iNumNodes + 1;
							objC2DCalculation.SetReservoirGeometry(tmp, RTData.ptStart.X, RTData.ptStart.Y);
						}

						// The marker is drawn straight onto the panel handle. bDrawing then makes
						// MouseMove run the rubber-band line helpers, and bCanBackSpace switches
						// the Draw hint to its Backspace text.
						objC2DCalculation.DrawMarker(ReservoirPanel.Handle, RTData.ptStart, false);

						RTData.bDrawing = true;

						objC2DCalculation.bCanBackSpace = true;
					}
				}
				else
				{
					// A standard shape is drawn whole. The data grid is then repopulated with true
					// as the first argument, which the comment below ties to hiding nodes in the
					// configuration tree.
					objC2DCalculation.DrawStandardShape(ReservoirPanel.Handle);

					// make nodes invisible in configuration tree
					objCFrmNodeLayerConfig.PopulateDataGrid(true, 0, 0);
				}

				// Both outline branches reset these flags; a region-line start or a refused draw
				// leaves them as they are.
				objC2DCalculation.bLineDrawn = false;
				bFirstLine = false;

			}
		}

		/// <summary>
		/// Starts a drag in Move mode. The hit tests run in priority order: well, then node (only
		/// without Shift), then edge, then region line. The first match marks its object as moving,
		/// stores RTData.ptStart as the movement start, and keeps the object's world position at
		/// press time.
		/// </summary>
		private void DoMoveObject(MouseEventArgs e)
		{
			int _y = 0, _x = 0;
			// Nothing can be moved before the outline exists.
			if (! PMData.ResGeometry.bDrawn)
			{
				return;
			}

			if (objC2DCalculation.bCheckIfWell())
			{
				objC2DCalculation.MovingWell(true);

				RTData.ptMovementStart = RTData.ptStart;

				RTData.dXPreMovement = PMData.WellConfig.dXPosition;
				RTData.dYPreMovement = PMData.WellConfig.dYPosition;

				// The arrow's start and end both sit on the object's screen position, so the
				// movement arrow begins with zero length.
				objC2DCalculation.Trans2Screen(RTData.dXPreMovement, RTData.dYPreMovement, ref _x, ref _y);
				RTData.ptMovementArrowStart.X = _x;
				RTData.ptMovementArrowStart.Y = _y;
				RTData.ptMovementArrowEnd.X = _x;
				RTData.ptMovementArrowEnd.Y = _y;
				bFirstArrow = false;

			}
			else if (objC2DCalculation.bCheckIfNode() & Control.ModifierKeys != Keys.Shift)
			{
				// move entire reservoir (all nodes) if user holds down ctrl key
				if ((Control.ModifierKeys == Keys.ControlKey | Control.ModifierKeys == Keys.Control))
				{
					// With Ctrl held the whole reservoir moves, anchored at the node that was
					// grabbed; otherwise only that node moves.
					objC2DCalculation.MovingReservoir(true, RTData.iCurrentNode);
				}
				else
				{
					objC2DCalculation.MovingNode(true, RTData.iCurrentNode);
				}

				RTData.ptMovementStart = RTData.ptStart;

				// For a node or reservoir move the reference position is the grabbed node,
				// RTData.iCurrentNode, as set by bCheckIfNode.
				RTData.dXPreMovement = PMData.ResGeometry.Area[RTData.iCurrentNode].x;
				RTData.dYPreMovement = PMData.ResGeometry.Area[RTData.iCurrentNode].y;

				// save positions of nodes and wellbore during res moves
				if (objC2DCalculation.bMovingRes)
				{
					// A reservoir move snapshots every node and the well before the drag. The
					// arrays are allocated again on each press at the current iNumNodes.
					RTData.dXsPreMovement = new double[PMData.ResGeometry.iNumNodes];
					RTData.dYsPreMovement = new double[PMData.ResGeometry.iNumNodes];
					for (int i = 0; i < PMData.ResGeometry.iNumNodes; i++)
					{
						RTData.dXsPreMovement[i] = PMData.ResGeometry.Area[i].x;
						RTData.dYsPreMovement[i] = PMData.ResGeometry.Area[i].y;
					}
					RTData.dXWellPreMovement = PMData.WellConfig.dXPosition;
					RTData.dYWellPreMovement = PMData.WellConfig.dYPosition;
				}

				objC2DCalculation.Trans2Screen(RTData.dXPreMovement, RTData.dYPreMovement, ref _x, ref _y);
				RTData.ptMovementArrowStart.X = _x;
				RTData.ptMovementArrowStart.Y = _y;
				RTData.ptMovementArrowEnd.X = _x;
				RTData.ptMovementArrowEnd.Y = _y;
				bFirstArrow = false;

			}
			else if (objC2DCalculation.bCheckIfEdge())
			{

				// Edges are indexed by RTData.iCurrentNode as set by bCheckIfEdge, and their
				// reference position is the edge midpoint.
				objC2DCalculation.MovingEdge(true, RTData.iCurrentNode);

				RTData.ptMovementStart = RTData.ptStart;

				objC2DCalculation.GetEdgeMidPoint(RTData.iCurrentNode, ref RTData.dXPreMovement, ref RTData.dYPreMovement);

				objC2DCalculation.Trans2Screen(RTData.dXPreMovement, RTData.dYPreMovement, ref _x, ref _y);
				RTData.ptMovementArrowStart.X = _x;
				RTData.ptMovementArrowStart.Y = _y;
				RTData.ptMovementArrowEnd.X = _x;
				RTData.ptMovementArrowEnd.Y = _y;
			}
			else
			{
				Point pt = e.Location;
				// Unlike the other hit tests, the region-line test takes the point explicitly and
				// writes the line index into RTData.iCurrentLine by reference.
				if (objC2DCalculation.bCheckIfRegionLine(pt, ref RTData.iCurrentLine))
				{

					objC2DCalculation.MovingLine(true, RTData.iCurrentLine);

					RTData.ptMovementStart = RTData.ptStart;
					objC2DCalculation.GetLineMidPoint(RTData.iCurrentLine, ref RTData.dXPreMovement, ref RTData.dYPreMovement);

					objC2DCalculation.Trans2Screen(RTData.dXPreMovement, RTData.dYPreMovement, ref _x, ref _y);
					RTData.ptMovementArrowStart.X = _x;
					RTData.ptMovementArrowStart.Y = _y;
					RTData.ptMovementArrowEnd.X = _x;
					RTData.ptMovementArrowEnd.Y = _y;
				}
			}
		}

		/// <summary>
		/// Selects one object on a left press in Select mode, using the same priority as
		/// DoMoveObject. Each hit first clears all selections, then records a single index: the
		/// well as iSelectedWell 1, an edge by its starting node index. A click that hits nothing
		/// leaves the previous selection in place.
		/// </summary>
		private void DoSelectObject(MouseEventArgs e)
		{
			if (!PMData.ResGeometry.bDrawn)
			{
				// nothing more to do, can't select till drawn
			}
			else if (objC2DCalculation.bCheckIfWell())
			{
				objC2DCalculation.UnSelectAll();
				objC2DCalculation.bSomethingSelected = true;
				objC2DCalculation.iSelectedWell = 1;
			}
			else if (objC2DCalculation.bCheckIfNode() & Control.ModifierKeys != Keys.Shift)
			{
				objC2DCalculation.UnSelectAll();
				objC2DCalculation.iSelectedNode = RTData.iCurrentNode;
				objC2DCalculation.bSomethingSelected = true;
			}
			else if (objC2DCalculation.bCheckIfEdge())
			{
				objC2DCalculation.UnSelectAll();
				objC2DCalculation.iSelectedEdge = RTData.iCurrentNode;
				objC2DCalculation.bSomethingSelected = true;
			}
			else
			{
				Point pt = e.Location;
				if (objC2DCalculation.bCheckIfRegionLine(pt, ref RTData.iCurrentLine))
				{
					objC2DCalculation.UnSelectAll();
					objC2DCalculation.iSelectedLine = RTData.iCurrentLine;
					objC2DCalculation.bSomethingSelected = true;
				}
			}
		}

		/// <summary>
		/// Handles pointer movement. An active zoom or pan takes precedence over the mouse mode.
		/// bRedraw is cleared first, and the helpers set it when highlighting changes or a drag
		/// moves something.
		/// </summary>
		private void ReservoirPanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// sometimes we get mouse events even if nothing has changed
			if ((e.X == Module1.xOldMouseEventPosition) && (e.Y == Module1.yOldMouseEventPosition))
			{
				return ;
			}
			lblHints.Visible = true;

			objC2DCalculation.bRedraw = false;
			if (RTData.bZooming)
			{
				ProcessZooming_MouseMove(e);
			}
			else if (RTData.bPanning)
			{
				ProcessPanning_MouseMove(e);
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Draw)
			{
				// The draw tooltip runs on every Draw-mode move. The rubber-band and edge-pan
				// helpers run only while an outline or region line is in progress.
				ProcessDrawTooltip_MouseMove(e);
				if ((RTData.bDrawing) | (objC2DCalculation.bDrawingLine))
				{
					// The Shift lock is worked out before the line is drawn, so it applies to this
					// same move.
					ProcessShift_MouseMove();
					ProcessDrawingLine_MouseMove(sender, e);
					CheckDrawAndPan(e);
				}
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Move)
			{
				ProcessShift_MouseMove();
				ProcessMoveTooltip_MouseMove(e);
				ProcessMovingObject_MouseMove(sender, e);
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Select)
			{
				ProcessSelectTooltip_MouseMove(e);
			}


			if (objC2DCalculation.bRedraw)
			{
				// One repaint per move at most, after all helpers have had their say.
				objC2DCalculation.DoPaint();
				objKeyWindow.DrawAnnotWnd();
			}

			// The tooltip, coordinate readout, toolbar checks, cursor and hint are refreshed on
			// every move that passes the early return, even when the tooltip text is empty.
			objToolTip.SetToolTip(ReservoirPanel, objC2DCalculation.strToolTipString);
			OutputCoordinates_MouseMove(e);
			SetCheckCursorHint();
		}

		//*****************************************************************************************
		//
		// SUPPORT ROUTINES
		//
		//*****************************************************************************************
		private void SetHint()
		{
            // set hints to appropriate text depending on current drawing state
			if (RTData.bElevation)
			{
				// The 3D view is tested before the mode, so its hint wins in every mode.
				// string.Format with no arguments returns the text unchanged.
				lblHints.Text = string.Format("Mode: 3D View - Use mouse to rotate.");
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Draw)
			{

				if (objC2DCalculation.bCanBackSpace)
				{
					lblHints.Text = string.Format("Mode: Draw - Backspace to delete last line");
				}
				else
				{
					lblHints.Text = string.Format("Mode: Draw");
				}
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Select)
			{
				lblHints.Text = string.Format("Mode: Left click to select well bore, node, line, or reservoir");
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Move)
			{
				lblHints.Text = string.Format("Mode: Move well bore, node, line, or reservoir (CTRL + Move Node)");
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Zoom)
			{
				lblHints.Text = string.Format("Mode: Zoom (Left button down & drag)");
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Pan)
			{
				lblHints.Text = string.Format("Mode: Pan (Left button down & drag)");
			}
		}

		/// <summary>
		/// All five mode buttons are cleared first, so at most one is checked; a mode matching none
		/// of them leaves all unchecked.
		/// </summary>
		private void SetCheck()
		{
			// toggle checkmarks on buttons depending on current drawing mode
			tBtnSelect.Checked = false;
			tBtnDraw.Checked = false;
			tBtnMove.Checked = false;
			tBtnZoom.Checked = false;
			tBtnPan.Checked = false;

			if (objC2DCalculation.iMouseMode == CPublic.Mouse_Draw)
			{
				tBtnDraw.Checked = true;
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Select)
			{
				tBtnSelect.Checked = true;
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Move)
			{
				tBtnMove.Checked = true;
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Zoom)
			{
				tBtnZoom.Checked = true;
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Pan)
			{
				tBtnPan.Checked = true;
			}
		}

		/// <summary>
		/// Picks the panel cursor. The 3D view always gets the arrow. Otherwise the mode sets a
		/// cursor loaded from an embedded resource, or the arrow for Select.
		/// </summary>
		private void SetCursor()
		{
			Stream s = null;
			Assembly assembly = null;
			s = null;
			if (RTData.bElevation)
			{
				ReservoirPanel.Cursor = Cursors.Arrow;
			}
			else
			{
				assembly = Assembly.GetExecutingAssembly();

				if (objC2DCalculation.iMouseMode == CPublic.Mouse_Draw)
				{
					s = assembly.GetManifestResourceStream("Pen.cur");
					SetResourceCursor(s);
				}
				else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Select)
				{
					ReservoirPanel.Cursor = Cursors.Arrow;
				}
				else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Move)
				{
					s = assembly.GetManifestResourceStream("Move.cur");
					SetResourceCursor(s);
				}
				else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Zoom)
				{
					s = assembly.GetManifestResourceStream("zoom2.cur");
					SetResourceCursor(s);
				}
				else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Pan)
				{
					s = assembly.GetManifestResourceStream("Pan.cur");
					SetResourceCursor(s);
				}

				// An active pan or zoom then overrides the mode cursor; for example, a
				// middle-button drag in Select mode shows the pan cursor.
				if (RTData.bPanning)
				{
					s = assembly.GetManifestResourceStream("Pan.cur");
					SetResourceCursor(s);
				}
				else if (RTData.bZooming)
				{
					s = assembly.GetManifestResourceStream("zoom2.cur");
					SetResourceCursor(s);
				}
			}
		}

		/// <summary>
		/// Sets the toolbar checks, cursor and hint together in one pass and is called on every
		/// mouse move. Unlike SetCursor and SetHint it has no 3D-view case, it shows a cross-hair
		/// in Draw, Select and Move while a shown map lacks coordinates, and only panning (not
		/// zooming) overrides the mode cursor.
		/// </summary>
		private void SetCheckCursorHint()
		{
			Stream s = null;
			Assembly assembly = null;
			s = null;
			tBtnSelect.Checked = false;
			tBtnMove.Checked = false;
			tBtnDraw.Checked = false;
			tBtnZoom.Checked = false;
			tBtnPan.Checked = false;

			assembly = Assembly.GetExecutingAssembly();

			if (objC2DCalculation.iMouseMode == CPublic.Mouse_Draw)
			{
				tBtnDraw.Checked = true;

				s = assembly.GetManifestResourceStream("Pen.cur");
				SetResourceCursor(s);

				if (objC2DCalculation.bCanBackSpace)
				{
					lblHints.Text = string.Format("Mode: Draw - Backspace to delete last line");
				}
				else
				{
					lblHints.Text = string.Format("Mode: Draw");
				}

                // if the map coordinates need to be set, use the cross-hair until the map coords are set
				if (!RTData.bMapCoordsInit && RTData.bShowMap)
				{
					// The cross-hair replaces the resource cursor just set; objResourceCursor
					// keeps that resource cursor until the next SetResourceCursor call releases
					// it.
					ReservoirPanel.Cursor = Cursors.Cross;
				}
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Select)
			{
				tBtnSelect.Checked = true;

				ReservoirPanel.Cursor = Cursors.Arrow;
				lblHints.Text = string.Format("Mode: Left click to select well bore, node, line, or reservoir");

				if (!RTData.bMapCoordsInit && RTData.bShowMap)
				{
					ReservoirPanel.Cursor = Cursors.Cross;
				}
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Move)
			{
				tBtnMove.Checked = true;

				s = assembly.GetManifestResourceStream("Move.cur");
				SetResourceCursor(s);
				lblHints.Text = string.Format("Mode: Move well bore, node, line, or reservoir (CTRL + Move Node)");

				if (!RTData.bMapCoordsInit && RTData.bShowMap)
				{
					ReservoirPanel.Cursor = Cursors.Cross;
				}
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Zoom)
			{
				tBtnZoom.Checked = true;

				s = assembly.GetManifestResourceStream("zoom2.cur");
				SetResourceCursor(s);
				lblHints.Text = string.Format("Mode: Zoom (Left button down & drag)");
			}
			else if (objC2DCalculation.iMouseMode == CPublic.Mouse_Pan)
			{
				tBtnPan.Checked = true;

				s = assembly.GetManifestResourceStream("Pan.cur");
				SetResourceCursor(s);

				lblHints.Text = string.Format("Mode: Pan (Left button down & drag)");
			}

			if (RTData.bPanning)
			{
				s = assembly.GetManifestResourceStream("Pan.cur");
				SetResourceCursor(s);
			}
		}

		// Shows on the panel the cursor read from a resource stream, and releases the one read before it
		private void SetResourceCursor(Stream s)
		{
			// The new cursor is put on the panel before the old one is disposed, so the panel
			// never holds a disposed cursor. Only cursors created here are tracked and disposed,
			// never the stock Cursors values, and this keeps the per-move calls from building up
			// cursor objects.
			Cursor objOldCursor = objResourceCursor;
			objResourceCursor = new System.Windows.Forms.Cursor(s);
			ReservoirPanel.Cursor = objResourceCursor;
			s.Dispose();
			if (objOldCursor != null)
			{
				objOldCursor.Dispose();
			}
		}

		/// <summary>
		/// Rounds the event position to the nearest grid point through objC2DCalculation and moves
		/// the system pointer there with Cursor.Position.
		/// </summary>
		private void SnapMousePosition(MouseEventArgs e)
		{
			// Called to set proper gridding of mouse
			int Y, X;
			Point cp ;
			IntPtr hCursor;
			string ss = null;

			X = objC2DCalculation.SnapToGridX(e.X);
			Y = objC2DCalculation.SnapToGridY(e.Y);

			// SnapToNode
			ss = string.Format(" {0},{0}", X, Y);

			hCursor = ReservoirPanel.Cursor.Handle;
			ReservoirPanel.Cursor = new System.Windows.Forms.Cursor(hCursor);

			IntPtr newHandle = ReservoirPanel.Cursor.Handle;

			// Set the new position for the mouse to the nearest gridpoint. (snap to grid) 			
			cp = new System.Drawing.Point(X, Y);
			Cursor.Position = cp;
		}

		/// <summary>
		/// While zooming the lock is left as it is. Otherwise it is set only when Shift is the sole
		/// modifier held, restricting a line or a drag to the horizontal or vertical.
		/// </summary>
		private void ProcessShift_MouseMove()
		{
			// Special tasks involving the use of the shift key
			// Allow lines to be drawn vertically or horizontally if shift key is pressed, move only vertically or horizontally if shift key is pressed
			if (RTData.bZooming)
			{
			}
			else if (Control.ModifierKeys == Keys.Shift)
			{
				objC2DCalculation.bLockXorYMovement = true;
			}
			else
			{
				objC2DCalculation.bLockXorYMovement = false;
			}
		}

		/// <summary>
		/// Builds the Move-mode tooltip. While merely hovering over a drawn outline, it highlights
		/// the object under the pointer and names the drag it allows. During a drag it shows the
		/// moving object's position and the distance moved so far.
		/// </summary>
		private void ProcessMoveTooltip_MouseMove(System.Windows.Forms.MouseEventArgs e)
		{

			string strDistance = null;
			int ii;
			bool bHighlighted;
			// indicates we need to update graph

			string StringValue = null;

			Point pt = new Point();
			Point ptnew = new Point();
			double dXDist;
			double dYDist;
			double dDistance;

			ptnew.X = e.X;
			ptnew.Y = e.Y;

			// We are simply hovering...keep the tooltip updated to show which object we are over...
			if (PMData.ResGeometry.bDrawn && !objC2DCalculation.bDrawingLine && !objC2DCalculation.bMovingSomething 
				    && !objC2DCalculation.bMovingXAxis && !objC2DCalculation.bMovingYAxis)
			{
				// Save current position
				pt = RTData.ptStart;

				// New position
				RTData.ptStart = ptnew;

				// Hover tests run in this order: node (with Ctrl the whole outline is highlighted
				// instead), then region line, well, region, edge and the radial area. During a
				// zoom no highlighting is done.
				objC2DCalculation.strToolTipString = "";
				bHighlighted = false;

				if (!RTData.bElevation)
				{
					if (objC2DCalculation.bCheckIfNode() && ! RTData.bZooming)
					{
						if (Control.ModifierKeys == Keys.ControlKey | Control.ModifierKeys == Keys.Control)
						{
							objC2DCalculation.HighLightReservoirOutline(true);
							bHighlighted = true;
							objC2DCalculation.strToolTipString = string.Format("Left button to Drag entire reservoir");
							lblHints.Text = string.Empty;
						}
						else
						{
							objC2DCalculation.HighLightNode(true, RTData.iCurrentNode);
							bHighlighted = true;
							objC2DCalculation.strToolTipString = string.Format("Left button to Drag & Drop Node {0}", RTData.iCurrentNode + 1);
							lblHints.Text = string.Format("Press CTRL to drag entire reservoir");
						}
					}
					else
					{
						pt = e.Location;
						if (objC2DCalculation.bCheckIfRegionLine(pt, ref RTData.iCurrentLine) && !RTData.bZooming)
						{
							objC2DCalculation.HighLightLine(true, RTData.iCurrentLine);
							bHighlighted = true;
							objC2DCalculation.strToolTipString = string.Format("Left button to Drag & Drop Line {0}", RTData.iCurrentLine + 1);
						}
						else if (objC2DCalculation.bCheckIfWell() && ! RTData.bZooming)
						{
							objC2DCalculation.HighLightWell(true);
							objC2DCalculation.strToolTipString = string.Format("Left button to Drag & Drop Well bore");
						}
						else if (objC2DCalculation.bCheckIfInRegion())
						{
							bHighlighted = true;
							objC2DCalculation.NoHighLight();
							// Displayed region numbers are 1-based and shifted by one more when
							// there are two radial regions. For example, index 0 shows as Region 2
							// with two radial regions and Region 1 otherwise; the radial area
							// itself is labelled Region 1.
							ii = RTData.iCurrentRegion;
							if (PMData.ResGeometry.iNumRadialRegions == 2)
							{
								ii = ii + 1;
							}
							ii = ii + 1;
							objC2DCalculation.strToolTipString = string.Format("Region {0}", ii);
						}
						else if (objC2DCalculation.bCheckIfEdge() && ! RTData.bZooming)
						{
							objC2DCalculation.HighLightEdge(true, RTData.iCurrentNode);
							bHighlighted = true;
							objC2DCalculation.strToolTipString = string.Format("Left button to Drag & Drop Edge {0}", RTData.iCurrentNode + 1);
						}
						else if (objC2DCalculation.bCheckIfInRadial())
						{
							objC2DCalculation.strToolTipString = "Region 1";
						}
						else
						{
							if (objC2DCalculation.bSomethingWasHighlighted)
							{
								bHighlighted = true;
							}
							objC2DCalculation.NoHighLight();
						}
					}

					// A redraw is requested when something was highlighted now, or when an earlier
					// highlight has to be cleared; the second case also resets
					// bSomethingWasHighlighted so it is cleared only once.
					if (bHighlighted && ! RTData.bZooming)
					{
						objC2DCalculation.bRedraw = true;
					}
					else if (objC2DCalculation.bSomethingWasHighlighted && ! RTData.bZooming)
					{
						objC2DCalculation.bRedraw = true;
						objC2DCalculation.bSomethingWasHighlighted = false;
					}
				}

				// Restore Current Position
				RTData.ptStart = pt;
			}
			else if (objC2DCalculation.bMovingSomething)
			{

				// We are in the act of moving a node, ledge, or region line(s)
				// Give the mid point then the distance between the movement start and end

				dYDist = 0;
				dXDist = 0;

				// diplsay midpoint coords
				if (objC2DCalculation.bMovingNode)
				{
					// The position shown is that of the object being dragged: the node, the well,
					// the edge or line midpoint, or the grabbed node for a whole-reservoir move.
					dXDist = PMData.ResGeometry.Area[objC2DCalculation.iMovingNode].x;
					dYDist = PMData.ResGeometry.Area[objC2DCalculation.iMovingNode].y;
				}
				else if (objC2DCalculation.bMovingWell)
				{
					dXDist = PMData.WellConfig.dXPosition;
					dYDist = PMData.WellConfig.dYPosition;
				}
				else if (objC2DCalculation.bMovingEdge)
				{
					objC2DCalculation.GetEdgeMidPoint(objC2DCalculation.iMovingEdge, ref dXDist, ref dYDist);
				}
				else if (objC2DCalculation.bMovingLine)
				{
					objC2DCalculation.GetLineMidPoint(objC2DCalculation.iMovingLine, ref dXDist, ref dYDist);
				}
				else if (objC2DCalculation.bMovingRes)
				{
					dXDist = PMData.ResGeometry.Area[RTData.iCurrentNode].x;
					dYDist = PMData.ResGeometry.Area[RTData.iCurrentNode].y;
				}

				StringValue = CUnitConversion.DisplayStringValue((int) CPublic.UnitIndex.denWidth, dXDist);
				// Values are cut, not rounded, to two decimals: if a '.' sits at index ii above 0
				// with more than two digits after it, ii + 3 characters are kept, e.g. "123.4567"
				// becomes "123.45".
				ii = StringValue.IndexOf(".");
				if (ii > 0 && StringValue.Length > ii + 2)
				{
					StringValue = StringValue.Substring(0, ii + 3);
				}
				objC2DCalculation.strToolTipString = StringValue + ", ";

				StringValue = CUnitConversion.DisplayStringValue((int) CPublic.UnitIndex.denWidth, dYDist);
				ii = StringValue.IndexOf(".");
				if (ii > 0 && StringValue.Length > ii + 2)
				{
					StringValue = StringValue.Substring(0, ii + 3);
				}
				objC2DCalculation.strToolTipString = objC2DCalculation.strToolTipString + (StringValue + "\r\n Distance: ");

				// calculate distance of movement
				dDistance = System.Math.Sqrt(RTData.dXFull * RTData.dXFull + RTData.dYFull * RTData.dYFull);

				// The distance moved is the straight-line length of RTData.dXFull and dYFull; for
				// example, 3 and 4 give 5.
				strDistance = CUnitConversion.DisplayStringValue((int) CPublic.UnitIndex.denWidth, dDistance);
				ii = strDistance.IndexOf(".");
				if (ii > 0 && strDistance.Length > ii + 2)
				{
					strDistance = strDistance.Substring(0, ii + 3);
				}

				objC2DCalculation.strToolTipString = objC2DCalculation.strToolTipString + strDistance;
			}
		}

		/// <summary>
		/// Builds the Select-mode tooltip and highlight for the object under the pointer, using
		/// node, region line, well, region and edge in that order, with no zoom checks.
		/// RTData.ptStart is left at the mouse position when this returns.
		/// </summary>
		private void ProcessSelectTooltip_MouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			bool bHighlighted;
			int ii;
			Point pt = new Point();
			Point ptnew = new Point();
			ptnew.X = e.X;
			ptnew.Y = e.Y;

			if (! PMData.ResGeometry.bDrawn)
			{
				// nothing more to do, can't select yet
				return;
			}

			// clear any highlighted objects
			bHighlighted = false;
			// Any earlier highlight is cleared first and counted as a change, so a redraw follows
			// even if the same object is highlighted again.
			if (objC2DCalculation.bSomethingWasHighlighted)
			{
				objC2DCalculation.NoHighLight();
				bHighlighted = true;
			}

			// Save current position
			pt = RTData.ptStart;

			// New position
			RTData.ptStart = ptnew;

			objC2DCalculation.strToolTipString = "";

			if (!RTData.bElevation)
			{
				// A node also puts its 1-based number in the hint label, e.g. index 2 reads "Click
				// Node 3 to select."
				if (objC2DCalculation.bCheckIfNode())
				{
					objC2DCalculation.HighLightNode(true, RTData.iCurrentNode);
					bHighlighted = true;
					objC2DCalculation.strToolTipString = string.Format("Double click to edit Node {0}", RTData.iCurrentNode + 1);
					lblHints.Text = string.Format("Click Node {0} to select.", RTData.iCurrentNode + 1);
				}
				else
				{
					Point p = e.Location;
					if (objC2DCalculation.bCheckIfRegionLine(p, ref RTData.iCurrentLine))
					{
						// Highlight tip line;
						objC2DCalculation.HighLightLine(true, RTData.iCurrentLine);
						bHighlighted = true;
						objC2DCalculation.strToolTipString = string.Format("Double click to edit Line {0}", RTData.iCurrentLine + 1);
					}
					// Highlight wellLine if true
					else if (objC2DCalculation.bCheckIfWell())
					{
						objC2DCalculation.HighLightWell(true);
						objC2DCalculation.strToolTipString = string.Format("Double click to edit Well bore");
					}
					else if (objC2DCalculation.bCheckIfInRegion())
					{
						bHighlighted = true;
						objC2DCalculation.NoHighLight();
						ii = RTData.iCurrentRegion;
						if (PMData.ResGeometry.iNumRadialRegions == 2)
						{
							ii = ii + 1;
						}
						ii = ii + 1;
						objC2DCalculation.strToolTipString = string.Format("Double click to edit Region {0}", ii);
					}
					else if (objC2DCalculation.bCheckIfEdge())
					{
						objC2DCalculation.HighLightEdge(true, RTData.iCurrentNode);
						bHighlighted = true;
						objC2DCalculation.strToolTipString = string.Format("Double click to edit Edge {0}", RTData.iCurrentNode + 1);
					}
					else
					{
						if (objC2DCalculation.bSomethingWasHighlighted)
						{
							bHighlighted = true;
						}
						objC2DCalculation.NoHighLight();
					}
				}

				if (bHighlighted)
				{
					objC2DCalculation.bRedraw = true;
				}
				else if (objC2DCalculation.bSomethingWasHighlighted)
				{
					objC2DCalculation.bRedraw = true;
					objC2DCalculation.bSomethingWasHighlighted = false;
				}
			}
		}

		/// <summary>
		/// Builds the Draw-mode tooltip. A node under the pointer is highlighted and labelled "To
		/// Node n" while a line is in progress or "From Node n" before one starts. Otherwise the
		/// tooltip shows the length of the line being drawn.
		/// </summary>
		private void ProcessDrawTooltip_MouseMove(System.Windows.Forms.MouseEventArgs e)
		{

			int ii;
			bool bHighlighted; 

			Point pt = new Point();

			double dDistance, dXDist = default(double), dYDist = default(double);
			Point ptnew = new Point();

			ptnew.X = e.X;
			ptnew.Y = e.Y;

			// Do some garbage collecting to keep memory usage down
			GC.Collect();
			// Save current position
			pt = RTData.ptStart;

			// New position
			RTData.ptStart = ptnew;
			objC2DCalculation.strToolTipString = "";
			bHighlighted = false;
			objC2DCalculation.bToolTipStringSet = false;

			if (!RTData.bElevation)
			{
				if (objC2DCalculation.bCheckIfNode() && ! RTData.bZooming)
				{
					objC2DCalculation.HighLightNode(true, RTData.iCurrentNode);
					bHighlighted = true;
					if ((RTData.bDrawing) | (objC2DCalculation.bDrawingLine))
					{
						objC2DCalculation.strToolTipString = string.Format("To Node {0}", RTData.iCurrentNode + 1);
					}
					else
					{
						objC2DCalculation.strToolTipString = string.Format("From Node {0}", RTData.iCurrentNode + 1);
					}
					objC2DCalculation.bToolTipStringSet = true;
				}
				else
				{
					// Clears the node highlight; the node index passed with false does not matter.
					objC2DCalculation.HighLightNode(false, 0);
					objC2DCalculation.strToolTipString = "";
					if (objC2DCalculation.bSomethingWasHighlighted)
					{
						objC2DCalculation.bSomethingWasHighlighted = false;
						bHighlighted = true;
					}
				}
			}

			if (bHighlighted)
			{
				objC2DCalculation.bRedraw = true;
			}

			// Restore Current Position
			RTData.ptStart = pt;

			// Runs after RTData.ptStart is set back to the line's start point, so the length is
			// measured from that start to ptEnd and not from the pointer. Each pixel difference is
			// converted to a world length and combined, e.g. 30 and 40 give 50, then cut to two
			// decimals as in the Move tooltip.
			if (! objC2DCalculation.bToolTipStringSet)
			{
				if (RTData.bDrawing | objC2DCalculation.bDrawingLine)
				{

					objC2DCalculation.DLength2WLengthX(RTData.ptEnd.X - RTData.ptStart.X, ref dXDist);
					objC2DCalculation.DLength2WLengthY(RTData.ptEnd.Y - RTData.ptStart.Y, ref dYDist);
					dDistance = System.Math.Sqrt(dXDist * dXDist + dYDist * dYDist);

					objC2DCalculation.strToolTipString = CUnitConversion.DisplayStringValue((int) CPublic.UnitIndex.denWidth, dDistance);
					ii = objC2DCalculation.strToolTipString.IndexOf(".");
					if (ii > 0 && objC2DCalculation.strToolTipString.Length > ii + 2)
					{
						objC2DCalculation.strToolTipString = objC2DCalculation.strToolTipString.Substring(0, ii + 3);
					}
				}
			}
		}
	}
}
