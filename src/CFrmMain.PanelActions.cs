#region Using directives

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Text;

using PMNumDataPrep;

#endregion

namespace PMNumDataPrep
{
	public partial class CFrmMain : System.Windows.Forms.Form
	{
		private void ProcessZooming_MouseMove(MouseEventArgs e)
		{
			// Declarations
			Point [] ptZoomBox;
			Pen drawPen = null;
			ptZoomBox = null;

			Rectangle rPanel = ReservoirPanel.Bounds;

			// Release the temporary graphic and bitmap of the previous move
			if (objTempHdc != null)
			{
				// The bitmap is disposed together with the graphics, which relies on both having
				// been created together.
				objTempHdc.Dispose();
				objTempBitmap.Dispose();
			}

			// Create the temporary bitmap
			objTempBitmap = new Bitmap(rPanel.Width, rPanel.Height, PixelFormat.Format32bppArgb);
			// Hands the new bitmap to the calculation object so it no longer refers to the one
			// just disposed.
			objC2DCalculation.objTempBitmap = objTempBitmap;

			// Create a new graphic based on the temporary bitmap
			objTempHdc = Graphics.FromImage(objTempBitmap);
			
			// Copy the existing image to it
			objTempHdc.DrawImage(objC2DCalculation.objBitmap, 0, 0);

			// Draw the zoom area
			drawPen = objC2DCalculation.DrawingTools.objForeGroundPen_1;
			RTData.ptEnd.X = e.X;
			RTData.ptEnd.Y = e.Y;
			// Five points with the last equal to the first, because DrawLines does not close the
			// shape.
			ptZoomBox = new Point[5];
			ptZoomBox[0] = new Point(RTData.ptStart.X,	RTData.ptStart.Y);
			ptZoomBox[1] = new Point(RTData.ptEnd.X,	RTData.ptStart.Y);
			ptZoomBox[2] = new Point(RTData.ptEnd.X,	RTData.ptEnd.Y);
			ptZoomBox[3] = new Point(RTData.ptStart.X,	RTData.ptEnd.Y);
			ptZoomBox[4] = new Point(RTData.ptStart.X, RTData.ptStart.Y);
			objTempHdc.DrawLines(drawPen, ptZoomBox);

			objC2DCalculation.bRedraw = true;
		}


		private void ProcessPanning_MouseMove(MouseEventArgs e)
		{
			
			// Determine the change in position since the last move event
			Double dWindowXMoveDistance = objC2DCalculation.DLength2WLengthX(e.X - objC2DCalculation.iPanLastPointX);
			// Screen Y grows downward, so the Y distance has the opposite sign to X. After the
			// subtractions below, the view rectangle moves against the drag and the picture
			// follows the mouse.
			Double dWindowYMoveDistance = -1 * objC2DCalculation.DLength2WLengthY(e.Y - objC2DCalculation.iPanLastPointY);

			// Adjust the current zoom rectangle to reflect the change in view

			// Handle the Y coordinates
			objC2DCalculation.rCurrentZoomRectangle.bottom	-= dWindowYMoveDistance;
			// Both edges move by the same amount, so the view only translates and the zoom level
			// is kept.
			objC2DCalculation.rCurrentZoomRectangle.top		-= dWindowYMoveDistance;

			// Handle the X coordinates
			objC2DCalculation.rCurrentZoomRectangle.left	-= dWindowXMoveDistance;
			objC2DCalculation.rCurrentZoomRectangle.right	-= dWindowXMoveDistance;

			// Save the latest mouse position
			objC2DCalculation.iPanLastPointX = e.X;
			// Saving the position makes the next move measure only its own step. Without it the
			// offsets would pile up.
			objC2DCalculation.iPanLastPointY = e.Y;	
			objC2DCalculation.bRedraw = true;
		}


        /// <summary>
        /// The deltas are in pixels and are converted to world lengths. e is used only to record
        /// the last pan point.
        /// </summary>
        private void PanDrawBy(MouseEventArgs e, int i_ddelta_X, int i_ddelta_Y)
        {
            // Determine the change in position since the last move event
            Double dWindowXMoveDistance = objC2DCalculation.DLength2WLengthX(i_ddelta_X);
            Double dWindowYMoveDistance = objC2DCalculation.DLength2WLengthY(i_ddelta_Y);

            // The line's start point is shifted in screen pixels opposite to the scroll, so it
            // stays on the same spot of the drawing while the view moves.
            RTData.ptStart.X = RTData.ptStart.X - i_ddelta_X;
            RTData.ptStart.Y = RTData.ptStart.Y - i_ddelta_Y;

            // Adjust the current zoom rectangle to reflect the change in view
            objC2DCalculation.rCurrentZoomRectangle.left += dWindowXMoveDistance;
            objC2DCalculation.rCurrentZoomRectangle.right += dWindowXMoveDistance;

            objC2DCalculation.rCurrentZoomRectangle.bottom -= dWindowYMoveDistance;
            objC2DCalculation.rCurrentZoomRectangle.top -= dWindowYMoveDistance;

            // Save the latest mouse position
            objC2DCalculation.iPanLastPointX = e.X;
            objC2DCalculation.iPanLastPointY = e.Y;

            objC2DCalculation.bRedraw = true;
        
        }


		private void ProcessDrawingLine_MouseMove(object sender, MouseEventArgs e)
		{
			Graphics objLineHdc = null;
			Pen drawPen = null;
			Point ptMouse = new Point(e.X, e.Y);

			// Snap the end of the line to the grid
			if(objC2DCalculation.bSnapToGrid)
			{
				ptMouse.X = objC2DCalculation.SnapToGridX(e.X);
				ptMouse.Y = objC2DCalculation.SnapToGridY(e.Y);
			}

			// Shift key: draw horizontal or vertical lines only
			if(objC2DCalculation.bLockXorYMovement)
			{
				// Locks the line to its dominant axis. Start (100,100) with mouse (130,110) gives
				// |30| > |10|, so Y = 100 and the line is horizontal. On a tie X is kept and the
				// line is vertical.
				if(Math.Abs(ptMouse.X - RTData.ptStart.X) > Math.Abs(ptMouse.Y - RTData.ptStart.Y))
					ptMouse.Y = RTData.ptStart.Y;
				else
					ptMouse.X = RTData.ptStart.X;
			}

			RTData.ptEnd = ptMouse;
			// A zero-length line leaves bLineDrawn false. On mouse-up that click then adds no
			// node.
			objC2DCalculation.bLineDrawn = (RTData.ptEnd != RTData.ptStart);

			// Remove the last line by redrawing the picture, then draw the new line on top of it
			if(bFirstLine || objC2DCalculation.bRedraw)
			{
				objC2DCalculation.DoPaint();
				objKeyWindow.DrawAnnotWnd();
				objC2DCalculation.bRedraw = false;
			}

			// Pen colour combined with the picture as the drawing mode says: blend (XOR) or overwrite
			drawPen = new Pen(RTData.cPenColor);
			if(RTData.iDrawingMode == (int)SgTkCxModeConstants.SgTkCxCOMPLMENT)
			{
				Color cBack = objC2DCalculation.DrawingTools.BackGround;
				// In complement mode each RGB channel of the pen is XORed with the background, so
				// the line shows against it. For example, pen (255,0,0) on background
				// (255,255,255) gives (0,255,255). The three-argument FromArgb makes the result
				// fully opaque.
				drawPen.Color = Color.FromArgb(RTData.cPenColor.R ^ cBack.R, RTData.cPenColor.G ^ cBack.G, RTData.cPenColor.B ^ cBack.B);
			}
			// Drawn straight onto the panel, not into the bitmap, so the next repaint removes it.
			// The graphics and pen are created and disposed on every move.
			objLineHdc = ReservoirPanel.CreateGraphics();
			objLineHdc.DrawLine(drawPen, RTData.ptStart, RTData.ptEnd);
			objLineHdc.Dispose();
			drawPen.Dispose();
			bFirstLine = true;
		}


		private void CheckDrawAndPan(MouseEventArgs e)
		{
			// Scroll the view when drawing at or past the edge of the panel
			const int iEdge = 10;
			int iDeltaX = 0, iDeltaY = 0;

			if(e.X < iEdge)
				iDeltaX = -iEdge;
			else if(e.X > ReservoirPanel.Width - iEdge)
				iDeltaX = iEdge;

			if(e.Y < iEdge)
				iDeltaY = -iEdge;
			else if(e.Y > ReservoirPanel.Height - iEdge)
				iDeltaY = iEdge;

			if(iDeltaX != 0 || iDeltaY != 0)
			{
				PanDrawBy(e, iDeltaX, iDeltaY);
			}
		}


		private void ProcessMovingObject_MouseMove(object sender, MouseEventArgs e)
		{
			double dXStart = 0, dYStart = 0, dXMouse = 0, dYMouse = 0;
			double dX, dY;
			int iX = 0, iY = 0;

			if(!objC2DCalculation.bMovingSomething)
			{
				return;
			}

			// Offset in world coordinates from where the object was picked up
			objC2DCalculation.Trans2World(RTData.ptMovementStart.X, RTData.ptMovementStart.Y, ref dXStart, ref dYStart);
			objC2DCalculation.Trans2World(e.X, e.Y, ref dXMouse, ref dYMouse);
			RTData.dXFull = dXMouse - dXStart;
			RTData.dYFull = dYMouse - dYStart;

			// Shift key: move horizontally or vertically only
			if(objC2DCalculation.bLockXorYMovement)
			{
				// Only the larger component is kept. On a tie the X offset is zeroed, so the move
				// is vertical.
				if(Math.Abs(RTData.dXFull) > Math.Abs(RTData.dYFull))
					RTData.dYFull = 0;
				else
					RTData.dXFull = 0;
			}

			// New position of the object (node, well, or mid point of edge or line)
			dX = RTData.dXPreMovement + RTData.dXFull;
			dY = RTData.dYPreMovement + RTData.dYFull;
			if(objC2DCalculation.bSnapToGrid)
			{
				objC2DCalculation.SnapToGrid(ref dX, ref dY, RTData.dXFull, RTData.dYFull);
			}

			if(objC2DCalculation.bMovingRes)
			{
				// Every node moves by the same offset as the picked-up point, snapping included,
				// so the outline keeps its shape. The pre-movement arrays must hold at least
				// iNumNodes entries.
				for(int i = 0; i < PMData.ResGeometry.iNumNodes; i++)
				{
					PMData.ResGeometry.Area[i].x = RTData.dXsPreMovement[i] + (dX - RTData.dXPreMovement);
					PMData.ResGeometry.Area[i].y = RTData.dYsPreMovement[i] + (dY - RTData.dYPreMovement);
				}
				objC2DCalculation.SetWellPosition(RTData.dXWellPreMovement + (dX - RTData.dXPreMovement), RTData.dYWellPreMovement + (dY - RTData.dYPreMovement));
			}
			else if(objC2DCalculation.bMovingWell)
			{
				objC2DCalculation.SetWellPosition(dX, dY);
			}
			else if(objC2DCalculation.bMovingNode)
			{
				PMData.ResGeometry.Area[objC2DCalculation.iMovingNode].x = dX;
				PMData.ResGeometry.Area[objC2DCalculation.iMovingNode].y = dY;
			}
			else if(objC2DCalculation.bMovingEdge)
			{
				objC2DCalculation.SetEdgePositionUsingMidPoint(objC2DCalculation.iMovingEdge, dX, dY);
			}
			else if(objC2DCalculation.bMovingLine)
			{
				objC2DCalculation.SetLinePositionUsingMidPoint(objC2DCalculation.iMovingLine, dX, dY);
			}

			// Arrow from where the object was to where it is now
			objC2DCalculation.Trans2Screen(dX, dY, ref iX, ref iY);
			RTData.ptMovementArrowEnd.X = iX;
			RTData.ptMovementArrowEnd.Y = iY;
			bFirstArrow = true;

			objC2DCalculation.bRedraw = true;
		}


		private void OutputCoordinates_MouseMove(MouseEventArgs e)
		{
			string szResult = null;
			int i;
			double dWX = 0, dWY = 0;

			// Diasble the coordinate window textboxes if the map has been activated but has not been properly initialised
			if(!RTData.bMapCoordsInit && RTData.bShowMap)
			{
				txtX.Text = "Scale";
				txtY.Text = "Not Set";
				return;
			}
		
			objC2DCalculation.Trans2World(e.X, e.Y, ref dWX, ref dWY);

			// The same variables serve as input and output of the conversion.
			if(!objC2DCalculation.UseNewMapping)
			{
				objC2DCalculation.ConvertFromSEtoNE(dWX, dWY, ref dWX, ref dWY);
			}
				
			szResult = CUnitConversion.DisplayStringValue(5, dWX);
			// Trims to two decimals by truncating, not rounding. For example, "123.45678" has its
			// dot at 3 and length 9 > 5, so it becomes Substring(0,6) = "123.45". Strings with no
			// "." or a leading "." are left as they are.
			i = szResult.IndexOf(".");

			// Assume there's a maximum of 2 decimal places

			if((i > 0) && (szResult.Length > (i+2)))
			{
				szResult = szResult.Substring(0,i+3);
			}
			txtX.Text = szResult;
				
			szResult = CUnitConversion.DisplayStringValue(5, dWY);
			i = szResult.IndexOf(".");

			// Assume there's a maximum of 2 decimal places

			if((i > 0) && (szResult.Length > (i+2)))
			{
				szResult = szResult.Substring(0,i+3);
			}
			txtY.Text = szResult;
			// Forces the text boxes to repaint now, during the stream of mouse moves.
			txtX.Update();
			txtY.Update();
		}


		private void ReservoirPanel_MouseUp(object sender, MouseEventArgs e)
		{
			// Check which button was unclicked.
			if( e.Button == MouseButtons.Middle )
			{
				// Middle mouse button used to pan, so we have stopped panning 
				RTData.bPanning = false;
			}
			else if ( e.Button == MouseButtons.Right )
			{
				// Right mouse button used to move the drawing x/y axis intersect point, so we have stopped moving
				objC2DCalculation.bMovingYAxis = false;
				objC2DCalculation.bMovingXAxis = false;
			}
			else if ( e.Button == MouseButtons.Left )
			{
				ReservoirPanel_LeftMouseUp(sender, e);
			}
			SetCursor();
		}


		private void ReservoirPanel_LeftMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			iMouseState = 1; // Left Mouse Mode

			// Handle Moving Reservoir Here
			if(objC2DCalculation.bMovingRes)
			{
				objC2DCalculation.MovingReservoir(false, 0);
				objCFrmNodeLayerConfig.PopulateDataGrid(false, 2, 0);
				objC2DCalculation.ZoomExtents();
				objC2DCalculation.DoPaint();

				objKeyWindow.DrawAnnotWnd();
				
				// Store the results in the model file
				objC2DCalculation.SaveCurrentModel();
			}

			// Handle Moving Well Head Nodes Here
			if(objC2DCalculation.bMovingWell)
			{
				objC2DCalculation.MovingWell(false);
				objC2DCalculation.DoPaint();
				objKeyWindow.DrawAnnotWnd();
				
				// Store the results in the model file
				objC2DCalculation.SaveCurrentModel();
			}
            
			// Handle Moving Nodes Here
			if(objC2DCalculation.bMovingNode)
			{
				objC2DCalculation.MovingNode(false, 0);
				objCFrmNodeLayerConfig.PopulateDataGrid(true, 0, 0);
				objC2DCalculation.DoPaint();
				objKeyWindow.DrawAnnotWnd();
				
				// Store the results in the model file
				objC2DCalculation.SaveCurrentModel();
			}

			// Handle Moving Edge Here
			if(objC2DCalculation.bMovingEdge)
			{
				objC2DCalculation.MovingEdge(false, 0);
				objCFrmNodeLayerConfig.PopulateDataGrid(true, 0, 0);
				objC2DCalculation.DoPaint();
				objKeyWindow.DrawAnnotWnd();
				
				// Store the results in the model file
				objC2DCalculation.SaveCurrentModel();
			}

			// Handle Moving Line Here
			if(objC2DCalculation.bMovingLine)
			{
				objC2DCalculation.MovingLine(false, 0);
				objCFrmNodeLayerConfig.PopulateDataGrid(true, 0, 0);
				objC2DCalculation.DoPaint();

				objKeyWindow.DrawAnnotWnd();
				
				// Store the results in the model file
				objC2DCalculation.SaveCurrentModel();
			}

			// Reset bMovingSomething
			objC2DCalculation.bMovingSomething = false;
			objC2DCalculation.bLockXorYMovement = false;

			ReservoirPanel.Cursor = Cursors.Arrow;

			if(RTData.bZooming)
			{
				IntPtr hWnd = ReservoirPanel.Handle;
				// Zoom into the drawn zoom window
				// Redraw the zoomed out image
				objC2DCalculation.ZoomGraph(hWnd);
				objC2DCalculation.DoPaint();

				objKeyWindow.DrawAnnotWnd();
			}

			if(RTData.bPanning)
			{
				RTData.bPanning = false;
			}

			// Always reset bDrawing to False, in case there was a problem with the defintion and they want to start again.
			if(RTData.bDrawing == false && objC2DCalculation.bDrawingLine == false)
			{
				return;
			}

			RTData.bDrawing = false;

		
			if(objC2DCalculation.bLineDrawn)
			{
				// If it is the first node of the inner line, then initialise the variables
				if(objC2DCalculation.bDrawingLine == false)
				{
					// Increment the node counter but not too far
					int iLastNum;

					// The new node goes at the old count, which is the first free slot, and the
					// count is raised before the node is defined.
					iLastNum = PMData.ResGeometry.iNumNodes;
					PMData.ResGeometry.iNumNodes++;

					// Define the zero line node
					objC2DCalculation.SetReservoirGeometry(iLastNum, RTData.ptEnd.X, RTData.ptEnd.Y);
				}
				else
				{
					// Process the termination of the line.  Call the function that processes the line and then update the screen.
					objC2DCalculation.bDrawingLine = false;
					
					// add  the region line to the list of defined 
					if(objC2DCalculation.AddArealDefinition(RTData.ptStart, RTData.ptEnd) == true)
					{
						// Store the results in the model file
						objC2DCalculation.SaveCurrentModel();
	
						// Update the graphics window
						objC2DCalculation.DoPaint();
						objKeyWindow.DrawAnnotWnd();
					}
				}
            
			}
			else
			{
				// Need to be able to cancel a line and another point without confusing the program
				if( PMData.ResGeometry.iNumNodes == 1)
				{
					objCFrmNodeLayerConfig.PopulateDataGrid(true, 0, 0);
					objC2DCalculation.DoPaint();
					objKeyWindow.DrawAnnotWnd();
					return;
				}
			}

			// Check for a closed outline and handle the line closure
			if(PMData.ResGeometry.bDrawn == false && objC2DCalculation.bCheckForClosure())
			{
				
				// The reservoir has now been closed so we want to use the end on the start, get rid of the last one and prevent
				// the addtion of more nodes too.

                PMData.ResGeometry.Area[PMData.ResGeometry.iNumNodes - 1].id = -1;
				PMData.ResGeometry.iNumNodes--;
				PMData.ReservoirAreal.Regions[0].iNumNodes--;
				PMData.ResGeometry.bDrawn = true;

				objC2DCalculation.DoPaint();
				objKeyWindow.DrawAnnotWnd();
			}
			else
			{
				// Reaching exactly 20 nodes ends the outline as if it had been closed.
				if(PMData.ResGeometry.iNumNodes == 20)
				{
					PMData.ResGeometry.bDrawn = true;
				}

				objCFrmNodeLayerConfig.PopulateDataGrid(true, 0, 0);
				objC2DCalculation.DoPaint();

				objKeyWindow.DrawAnnotWnd();
			}


			IntPtr hWnd3 = ReservoirPanel.Handle;
			// The end marker is drawn after the repaints above so they do not wipe it.
			objC2DCalculation.DrawMarker(hWnd3, RTData.ptEnd, true);
		}


        private void ReservoirPanel_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Check which button was double-clicked and call the appropriate event handler.
            if (e.Button == MouseButtons.Right)
            {
                ReservoirPanel_RightMouseDoubleClick(sender, e);
            }
            else if (e.Button == MouseButtons.Left)
            {
                ReservoirPanel_LeftMouseDoubleClick(sender, e);
            }
            SetCursor();
        }


		private void ReservoirPanel_RightMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( RTData.bElevation )
			{
				ReservoirPanel_RightMouseDoubleClick3D(sender, e);
			}
			else
			{
				ReservoirPanel_RightMouseDoubleClick2D(sender, e);
			}
		}


		private void ReservoirPanel_RightMouseDoubleClick3D(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}


		private void ReservoirPanel_RightMouseDoubleClick2D(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			CFrmRegionDelete objCFrmRegionDelete = null;
			int i;

			// Set the point for the line.
			RTData.ptStart = e.Location;
			objC2DCalculation.bDrawingLine = false;

			// If the object being selected is a line, then delete it
			i = 0;

			if (objC2DCalculation.bCheckIfRegionLine(RTData.ptStart, ref i) == true)
			{
				// Deleting a region line is only offered in select mode.
				if(objC2DCalculation.iMouseMode != CPublic.Mouse_Select)
				{
					return;
				}

				RTData.iCurrentLine = i;
				objCFrmRegionDelete = new CFrmRegionDelete(objC2DCalculation,RTData, PMData);
				objCFrmRegionDelete.ShowDialog(this);
				objCFrmRegionDelete.Dispose();

			}
			else
			{
				// A double-click away from any region line clears the reservoir whatever the mouse
				// mode.
				clearReservoirToolStripMenuItem_Click(null, null);
			}
		}


		private void ReservoirPanel_LeftMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( RTData.bElevation )
			{
				ReservoirPanel_LeftMouseDoubleClick3D(sender, e);
			}
			else
			{
				ReservoirPanel_LeftMouseDoubleClick2D(sender, e);
			}
		}


		private void ReservoirPanel_LeftMouseDoubleClick3D(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}


		private void ReservoirPanel_LeftMouseDoubleClick2D(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Edit the object under the mouse
			RTData.ptStart = e.Location;
			EditObject();
		}


		private void EditObject()
		{
			// Create new objects for the forms to be opened on the same data but different references.
			CFrmBoundaryParamaterConfig objCFrmBoundaryParamaterConfig = null;

			if(objC2DCalculation.iMouseMode != CPublic.Mouse_Select)
			{
				return;
			}

			objC2DCalculation.bDrawingLine = false;

			// If the object being selected is a node....
			int i = 0;

			// The order of the checks sets priority: node, edge, region line, well, then region.
			if (objC2DCalculation.bCheckIfNode())
			{
				objCFrmNodeLayerConfig.ShowIndex();
			}
			else if (objC2DCalculation.bCheckIfEdge())
			{
				// If the object being selected is an edge
				objCFrmBoundaryParamaterConfig = new CFrmBoundaryParamaterConfig(RTData, PMData);
				objCFrmBoundaryParamaterConfig.ShowDialog(this);
				objCFrmBoundaryParamaterConfig.Dispose();

				// If the data grid has been newly extended we will need to update all of the underlying parameter arrays for the new layer
				// but DON'T DO THIS UNTIL THE LAYER DATA GRID SHOWS WE NEED TO !!

				if(objCFrmNodeLayerConfig.dataGridView1.ColumnCount < PMData.ResGeometry.iNumSubLayers + 8)
				{
					objCFrmNodeLayerConfig.numericUpDown1.Value = PMData.ResGeometry.iNumSubLayers;
				}


				// Update the data grid in case the boundary config dialog has changed any of the shared resevoir parameters.
				objCFrmNodeLayerConfig.PopulateDataGrid(true, 0, 0);
				objCFrmNodeLayerConfig.Refresh();
				ReservoirPanel.Refresh();
			}
			else if (objC2DCalculation.bCheckIfRegionLine(RTData.ptStart, ref i))
			{
				RTData.iCurrentLine = i;
				EditInternalNoFlowBoundaries();
			}
			else if(objC2DCalculation.bCheckIfWell())
			{
				tbCtlPanMesh.SelectedIndex = (int)Panmesh_Module_Tab_Positions.WELL;
			}
			else if (objC2DCalculation.bCheckIfInRegion())
			{
				// With two radial regions, the current region index is advanced by one before the
				// PVT tab opens.
				if (PMData.ResGeometry.iNumRadialRegions == 2)	// handle case of two well radii differently
				{
					RTData.iCurrentRegion++;
				}
				tbCtlPanMesh.SelectedIndex = (int)Panmesh_Module_Tab_Positions.PVT;
			}
		}


      	private void ReservoirPanel_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (RTData.bElevation == false)
			{
				double dTempZoomFactor;

				if(e.Delta > 0)
				{
					// One wheel step scales both axes by 0.9 (up) or 1/0.9 ≈ 1.111 (down), so one
					// step each way restores the scale. The aspect ratio is kept. This only
					// applies in plan view.
					dTempZoomFactor = 0.9;
				}
				else
				{
					dTempZoomFactor = 1/0.9;	
				}			

				double dNewX = objC2DCalculation.CurrentScaleX * dTempZoomFactor;
				objC2DCalculation.AlterScaleX(dNewX);
				double dNewY = objC2DCalculation.CurrentScaleY * dTempZoomFactor;
				objC2DCalculation.AlterScaleY(dNewY);

				objC2DCalculation.DoPaint();
			}
		}

		
		private void btnStartNewBatch_Click(object sender, System.EventArgs e)
		{
			string szTmp = null;

			// Confirmation is only asked once a batch file has been saved. Answering No leaves the
			// batch state untouched.
			if (RTData.iBatchNum > 0)	// we have already saved a batch file and wish to start over
			{
				if(MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_GEN_22"), RTData.resManager.GetString("ST_GENERAL_STRING1"),
					MessageBoxButtons.YesNo) == DialogResult.No)
					return;
			}
			RTData.bSettingUpBatch = true;
			RTData.iBatchNum = 0;
			szBatchName = "";
			txtBatchName.Text = "";
			txtBatchName.Enabled = true;
			btnExtendBatchSetup.Enabled = false;
			btnEndBatchSetup.Enabled = true;
			btnOK.Text = RTData.resManager.GetString("ST_PANMESH_GEN_24");
			btnOK.Enabled = true; 
			btnSavePanFile.Visible = true;
			btnSavePanFile.Enabled = true;
			szTmp = RTData.resManager.GetString("ST_PANMESH_GEN_23") + System.Convert.ToString(RTData.iBatchNum);
			txtRunsInBatch.Text = szTmp;
			btnCancel.Enabled = false;
		}

		private void btnExtendBatchSetup_Click(object sender, System.EventArgs e)
		{
			RTData.bSettingUpBatch = true;
			btnOK.Text = RTData.resManager.GetString("ST_PANMESH_GEN_24");
			btnCancel.Enabled = false;
			btnEndBatchSetup.Enabled = true;
			btnSavePanFile.Visible = true;
			btnSavePanFile.Enabled = true;
		}

		private void btnEndBatchSetup_Click(object sender, System.EventArgs e)
		{
			RTData.bSettingUpBatch = false;
			btnOK.Text = RTData.resManager.GetString("ST_GEN_1");
			btnCancel.Enabled = true;
			btnSavePanFile.Enabled = false; 
			btnSavePanFile.Visible = false;
			btnExtendBatchSetup.Enabled = true;
			btnEndBatchSetup.Enabled = false;
		}

		private void rbGbModeSingleRun_CheckedChanged(object sender, System.EventArgs e)
		{
			RTData.bBatchMode = false;
			RTData.bSettingUpBatch = false;
			btnOK.Text = RTData.resManager.GetString("ST_GEN_1");
			btnCancel.Enabled = true;
			btnSavePanFile.Visible = false;
			btnSavePanFile.Enabled = false; 
			btnEndBatchSetup.Enabled = false;
			btnExtendBatchSetup.Enabled = false;
			btnStartNewBatch.Enabled = false;
			txtBatchName.Enabled = false;
		}

		private void rbGbModeBatch_CheckedChanged(object sender, System.EventArgs e)
		{
			RTData.bBatchMode = true;
			btnStartNewBatch.Enabled = true;
			if (RTData.iBatchNum > 0)	// we have already saved a new pan file 
			{
				btnExtendBatchSetup.Enabled = true;
				txtBatchName.Enabled = true;
			}
		}

		private void txtBatchName_TextChanged(object sender, System.EventArgs e)
		{
			szBatchName = txtBatchName.Text;
		}


		private void btnSavePanFile_Click(object sender, System.EventArgs e)
		{	
			objCFileManager.SavePanFile();
		}

		private void objContextMenu_VisibleChanged(object sender, System.EventArgs e)
		{
			if(objContextMenu.Visible == true)
			{
				InitialiseMenu();
			}
		}

		private void unZoomToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			objC2DCalculation.ResetGraph();
		}

		private void planToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			//Toggle back to 2D
			if( RTData.bElevation )
			{
				RTData.bElevation = false;
				TurnOff3DView();
				Switch2DControls();

				// Controls[0] and Controls[1] are taken by position, so the order of controls in
				// that panel must not change.
				PM3DViewer.Parent.Parent.Parent.Controls[0].Visible = false;// Outer View Panel -> Outer Panel -> Inner View Panel -> Inner Panel
				PM3DViewer.Parent.Parent.Parent.Controls[1].Visible = true;
				PM3DViewer.Hide();
				PM3DViewer.Refresh();

				ReservoirPanel.Controls.Remove(PM3DViewer);
			}
		}

		private void transparentToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Set3DViewType(4);
		}

		private void opaqueToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Set3DViewType(3);
		}

		private void hiddenLinesRemovedToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			RTData.bCsGLHiddenLineRemoval = true;
			Set3DViewType(2);
		}

		private void hIddenLinesShownToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			RTData.bCsGLHiddenLineRemoval = false;
			Set3DViewType(2);
		}

		private void showToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if( RTData.bMapPorted )
			{
				RTData.bUsingMap = true;
				RTData.bShowMap = true;
				objC2DCalculation.DoPaint();
			}
		}

		private void noShowToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			RTData.bShowMap = false;
			objC2DCalculation.DoPaint();
		}

		private void offToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			RTData.bShowRegionColours = false;
			RTData.bShowColoursByMaterial = false;
			RTData.bShowNodeID = true;
			objC2DCalculation.DoPaint();
		}

		private void byRegionIndexToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			RTData.bShowRegionColours = true;
			RTData.bShowColoursByMaterial = false;
			RTData.bShowNodeID = true;

			objC2DCalculation.AssignColoursToRegionsByIndex();
			objC2DCalculation.DoPaint();
		}

		private void byMaterialPropertiesToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			RTData.bShowColoursByMaterial = true;
			RTData.bShowRegionColours = false;
			RTData.bShowNodeID = false;
			// Region colours end up on together with the material flag.
			RTData.bShowRegionColours = true;

			objC2DCalculation.AssignColoursToRegionsByMaterial();
			objC2DCalculation.DoPaint();
		}


		private void ReservoirPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Nothing is painted while a template preview is shown.
			if (RTData.bTemplatePreview)
			{
				return;
			}
			// The reservoir clear is carried out here, on the next paint, and the flag is reset so
			// it runs once.
			if(RTData.bClearReservoir == true)
			{
				objC2DCalculation.ClearReservoir(true);
				objCFrmNodeLayerConfig.DeleteColumns();
				objCFrmNodeLayerConfig.Update(true,0,0);
				RTData.bClearReservoir = false;
			}

			Rectangle rScreen = ReservoirPanel.Bounds;
			objC2DCalculation.rScreen = rScreen;

			objC2DCalculation.DoPaint();
			objKeyWindow.DrawAnnotWnd();
			
			// Hands focus back to the form when the key window has taken it.
			if(objKeyWindow.Focused == true)
			{
				this.Focus();
			}

		}
	

		// Sets the type of solid model used to draw the mesh
		private void Set3DViewType( int iType )
		{
			StringBuilder szErrorMsg = null;

			// The view type is stored first, so the 3D view picks it up whether it is rebuilt here
			// or switched on below.
			RTData.iCsGLViewType = iType;

			if( RTData.bElevation )
			{
				PM3DViewer.Hide();
				PM3DViewer.InitGLContext();
				ReservoirPanel.Refresh();
				PM3DViewer.Show();
			}
			else
			{
				int iRetVal;
				szErrorMsg = new StringBuilder();

				// Only a general geometry error stops the switch to 3D. Other return codes go
				// ahead.
				iRetVal = objC2DCalculation.CheckGeometry(szErrorMsg);
				if(iRetVal == puConstants.GEOMETRY_ERR_GENERAL)	// General error detected
				{
					MessageBox.Show(RTData.resManager.GetString("MESSAGE9"), RTData.resManager.GetString("ST_INFO_MSG"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				TurnOn3DView();
				Switch2DControls();
			}
		}
		
		private void Handle2DToolStripDropDownButton_MouseEnter(object sender, EventArgs e)
		{

			ToolStripDropDownButton tempToolStrip = null;
			tempToolStrip = (ToolStripDropDownButton)sender;
			objToolTip.SetToolTip(toolStrip1, tempToolStrip.ToolTipText);
		}

        private void ReservoirPanel_Resize(object sender, EventArgs e)
        {


            // Panel resizes reuse the form's resize handling.
            CFrmMain_Resize(null, null);
        }


		private void Handle3DEvents_MouseClick(object sender, System.EventArgs e)
		{
			ToolStripButton s = null;

			s = (ToolStripButton)sender;

			if(s.Name == tBtnReservoirThicknessZoomIn.Name)
			{
				PM3DViewer.Handle3DEvents(1);
			}
			else if(s.Name == tBtnReservoirThicknessZoomOut.Name)
			{
				PM3DViewer.Handle3DEvents(2);
			}
			else if(s.Name == tBtnReservoirZoomIn.Name)
			{
				PM3DViewer.Handle3DEvents(3);
			}
			else if(s.Name == tBtnReservoirZoomOut.Name)
			{
				PM3DViewer.Handle3DEvents(4);
			}
			else if(s.Name == tBtnWellZoomIn.Name)
			{
				PM3DViewer.Handle3DEvents(5);
			}
			else if(s.Name == tBtnWellZoomOut.Name)
			{
				PM3DViewer.Handle3DEvents(6);
			}
			else if(s.Name == tBtnRotateXUp.Name)
			{
				PM3DViewer.Handle3DEvents(7);
			}
			else if(s.Name == tBtnRotateXDown.Name)
			{
				PM3DViewer.Handle3DEvents(8);
			}
			else if(s.Name == tBtnRotateYLeft.Name)
			{
				// The Y rotate buttons send 11 and 12 and the Z rotate buttons send 9 and 10.
				PM3DViewer.Handle3DEvents(11);
			}
			else if(s.Name == tBtnRotateYRight.Name)
			{
				PM3DViewer.Handle3DEvents(12);
			}
			else if(s.Name == tBtnRotateZLeft.Name)
			{
				PM3DViewer.Handle3DEvents(9);
			}
			else if(s.Name == tBtnRotateZRight.Name)
			{
				PM3DViewer.Handle3DEvents(10);
			}
			else if(s.Name == tBtnPanUp.Name)
			{
				PM3DViewer.Handle3DEvents(13);
			}
			else if(s.Name == tBtnPanDown.Name)
			{
				PM3DViewer.Handle3DEvents(14);
			}
			else if(s.Name == tBtnPanLeft.Name)
			{
				PM3DViewer.Handle3DEvents(15);
			}
			else if(s.Name == tBtnPanRight.Name)
			{
				PM3DViewer.Handle3DEvents(16);
			}
		}

		private void PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			Graphics myGraphics;
			Bitmap	TempBitmap;
			Bitmap obj3DBitmap = null;
			TempBitmap = null;
			myGraphics = null;

			if(RTData.bElevation )
			{
				// The screen dump is copied and disposed at once. Only the copy is scaled into the
				// margins, which may change its aspect ratio.
				using (Bitmap obj3DScreen = PM3DViewer.Dump3DScreen())
					obj3DBitmap = new Bitmap(obj3DScreen);
				e.Graphics.DrawImage(obj3DBitmap, e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, e.MarginBounds.Height);
				obj3DBitmap.Dispose();
			}
			else // print 2D
			{
				// bPrinting is set only around drawing the print picture and is cleared
				// afterwards.
				objC2DCalculation.bPrinting = true;
				objC2DCalculation.DrawStandardPicture(System.IntPtr.Zero, System.IntPtr.Zero);
				TempBitmap = new Bitmap(objC2DCalculation.objBitmap.Width,objC2DCalculation.objBitmap.Height);
				myGraphics = Graphics.FromImage(TempBitmap);
				myGraphics.DrawImage(objC2DCalculation.objBitmap,0,0);
				// The key is drawn onto the copy only, not onto the calculation bitmap.
				if( objC2DCalculation.bShowRegionKey && objKeyWindow != null)
				{
					objKeyWindow.DrawAnnotWnd(myGraphics);	
				}
				e.Graphics.DrawImage(TempBitmap, e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, e.MarginBounds.Height);
				myGraphics.Dispose();
				TempBitmap.Dispose();
				objC2DCalculation.bPrinting = false;


			}
		}

		private void tBtnPrint_Click(object sender, System.EventArgs e)
		{
			// PrintPage draws the 2D picture (with its key) or the 3D view
			try
			{
				objPrintDocument.Print();
			}
			catch (InvalidPrinterException ex)
			{
				CExceptionHandler.ShowErrors(ex);
			}
		}

		private void CFrmMain_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			string szhelpfilename = null;

			if(String.Compare(e.KeyCode.ToString(),"F1") == 0)
			{ 
				// F1 Online help
				szhelpfilename = objC2DCalculation.GetRunTimeFolder() + "\\help\\pansys.chm";
				Help.ShowHelp(this, szhelpfilename, HelpNavigator.TopicId, iCurrentHelpid.ToString());
			}
			// Handled stays false so the key still reaches other handlers.
			e.Handled = false;
		}

		private void txtDAMAGERADEDIT_TextChanged(object sender, System.EventArgs e)
		{
			PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dMechSkin = CUnitConversion.fGetDialogValue(txtMECHSKINEDIT, CUnitConversion.MECH_SKIN_UNIT);			
			// The damage radius and permeability are only read and recalculated when the
			// mechanical skin is positive. Otherwise they keep their previous values.
			if(PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dMechSkin > 0)
			{
				PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius = CUnitConversion.fGetDialogValue(txtDAMAGERADEDIT, CUnitConversion.LENGTH_UNIT_SMALL);				

				objC2DCalculation.CalculateKD(PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamageRadius, RTData.iCurrentSubLayer);
				CUnitConversion.DisplayParameterValue(CUnitConversion.DARCY_PERMEABILITY_UNIT, txtDAMAGEKEDIT, lblDAMAGEKEDIT, PMData.MaterialProperties.Well[RTData.iCurrentSubLayer].dDamagePerm);
			}
		}

		private void toolStrip1_MouseEnter(object sender, System.EventArgs e)
		{
			Handle2DEvents_MouseEnter(null, null);
		}

		private void Handle2DEvents_MouseEnter(object sender, System.EventArgs e)
		{
			ToolStripButton s = null;
			// A null sender comes from the tool strip's own enter handler and shows the strip's
			// general tip.
			if(sender == null) // backup if user hover on the gap between buttons
			{
				objToolTip.SetToolTip(toolStrip1, "2D Toolbar");
				return;
			}
			
			s = (ToolStripButton)sender;
			objToolTip.SetToolTip(toolStrip1, s.ToolTipText);
			
		}

		private void toolStrip2_MouseEnter(object sender, System.EventArgs e)
		{
			Handle3DEvents_MouseEnter(null, null);
		}

		private void toolStrip3_MouseEnter(object sender, System.EventArgs e)
		{
			Handle2DEvents_MouseEnter_v2(null, null);

		}
		private void Handle2DEvents_MouseEnter_v2(object sender, System.EventArgs e)
		{
			ToolStripButton s = null;
			if(sender == null) // backup if user hover on the gap between buttons
			{
				objToolTip.SetToolTip(toolStrip3, "Draw Toolbar");
				return;
			}
			
			s = (ToolStripButton)sender;
			objToolTip.SetToolTip(toolStrip3, s.ToolTipText);
		}


		private void toolStrip1_MouseLeave(object sender, System.EventArgs e)
		{
			objToolTip.RemoveAll();
		}

		private void toolStrip2_MouseLeave(object sender, System.EventArgs e)
		{
			objToolTip.RemoveAll();
		}

		private void toolStrip3_MouseLeave(object sender, System.EventArgs e)
		{
			objToolTip.RemoveAll();
		}
		
		private void Handle3DEvents_MouseDown(object sender, MouseEventArgs e)
		{
			int i;
			ToolStripButton s = null;

			s = (ToolStripButton)sender;   
			// -1 is kept when the button matches none of the names below.
			i = -1;
	
			if(s.Name == tBtnReservoirThicknessZoomIn.Name)
			{
				i = (int)PM3DViewerDigEvents.THICKNESS_ZOOM_IN;
			}
			else if(s.Name == tBtnReservoirThicknessZoomOut.Name)
			{
				i = (int)PM3DViewerDigEvents.THICKNESS_ZOOM_OUT;
			}
			else if(s.Name == tBtnReservoirZoomIn.Name)
			{
				i = (int)PM3DViewerDigEvents.RESERVOIR_ZOOM_IN;
			}
			else if(s.Name == tBtnReservoirZoomOut.Name)
			{
				i = (int)PM3DViewerDigEvents.RESERVOIR_ZOOM_OUT;
			}
			else if(s.Name == tBtnWellZoomIn.Name)
			{
				i = (int)PM3DViewerDigEvents.WELL_ZOOM_IN;
			}
			else if(s.Name == tBtnWellZoomOut.Name)
			{
				i = (int)PM3DViewerDigEvents.WELL_ZOOM_OUT;
			}
			else if(s.Name == tBtnRotateXUp.Name)
			{
				i = (int)PM3DViewerDigEvents.ROTATE_X_UP;
			}
			else if(s.Name == tBtnRotateXDown.Name)
			{
				i = (int)PM3DViewerDigEvents.ROTATE_X_DOWN;
			}
			else if(s.Name == tBtnRotateYLeft.Name)
			{
				i = (int)PM3DViewerDigEvents.ROTATE_Y_LEFT;
			}
			else if(s.Name == tBtnRotateYRight.Name)
			{
				i = (int)PM3DViewerDigEvents.ROTATE_Y_RIGHT;
			}
			else if(s.Name == tBtnRotateZLeft.Name)
			{
				i = (int)PM3DViewerDigEvents.ROTATE_Z_LEFT;
			}
			else if(s.Name == tBtnRotateZRight.Name)
			{
				i = (int)PM3DViewerDigEvents.ROTATE_Z_RIGHT;
			}
			else if(s.Name == tBtnPanUp.Name)
			{
				i = (int)PM3DViewerDigEvents.PAN_UP;
			}
			else if(s.Name == tBtnPanDown.Name)
			{
				i = (int)PM3DViewerDigEvents.PAN_DOWN;
			}
			else if(s.Name == tBtnPanLeft.Name)
			{
				i = (int)PM3DViewerDigEvents.PAN_LEFT;
			}
			else if(s.Name == tBtnPanRight.Name)
			{
				i = (int)PM3DViewerDigEvents.PAN_RIGHT;
			}
			Toggle3DFlags(i, true);

		}


		private void Handle3DEvents_MouseUp(object sender, MouseEventArgs e)
		{
			// Releasing any button clears every 3D flag.
			Toggle3DFlags(-1, false);
		}


	}
}
