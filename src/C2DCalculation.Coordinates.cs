/*
 * Converts between three coordinate spaces: drawing-panel pixels, world coordinates and pixels of
 * an imported map bitmap. It uses these conversions to set up the view. Zoom commands fill
 * rCurrentZoomRectangle and the RTData extents, SetZoomWindow turns that rectangle into a scale
 * and origin for the panel, SetMapPosition works out which part of the map bitmap is visible, and
 * DoPaint runs these steps before drawing. The class also shows message boxes, copies material
 * properties between regions and sublayers through two paste buffers, and inserts or removes
 * sublayers. The material routines read the current region and sublayer from RTData, so callers
 * move those indices and restore them afterwards.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace PMNumDataPrep
{
	public partial class C2DCalculation: IDisposable
	{
		/// <summary>
		/// Action codes for CutPasteRegionalMaterials: 1 copies the current region's and well's
		/// properties into the paste buffers, and 2 writes the buffers back onto the current region
		/// and well.
		/// </summary>
		private const int COPY_MATERIALS = 1;
		private const int PASTE_MATERIALS = 2;

		public bool bPrinting = false;

		/// <summary>
		/// Holds a boxed System.Drawing.Rectangle with the panel bounds; SetZoomWindow,
		/// AlterScaleX/Y and SetMapPosition unbox it, so anything stored here must be a Rectangle
		/// or those casts throw.
		/// </summary>
		public System.ValueType rScreen;		

		//Drawing Tools object
		public CDrawingTools DrawingTools = null;

		public int iCurrentLayer;
		public int iProductionLayer = 0;
		public int iProductionRegion = 0;
		public int iWellRegion;

		public bool bReferenceLayerSetByUser = false;
		public double dSTDRadius;

		public bool[] bVerticalMeshRefinement;
		public bool bMovingYAxis;
		public bool bMovingXAxis;
		public bool bShowRegionKey;
		public bool bCanBackSpace;
		public bool b2DRegionKeyState;
		public bool bDoingPanMeshTCX;
		public bool bDrawingLine;
		public bool bLineDrawn;
		public bool bMovingRes;
		public bool bMovingNode;
		public bool bMovingEdge;
		public bool bMovingLine;
		public bool bMovingWell;
		public bool bMovingSomething;
		public bool bHighlightNode;
		public bool bHighlightEdge;
		public bool bHighlightAllEdges;
		public bool bHighlightWell;
		public bool bHighlightLine;
		public bool bSomethingWasHighlighted;
		public bool bSomethingSelected;
		public bool bLockXorYMovement;

		public int iSelectedNode;
		public int iSelectedEdge;
		public int iSelectedLine;
		public int iSelectedWell;
		public int iMovingNode;
		public int iHighlightNode;
		public int iMovingEdge;
		public int iHighlightEdge;
		public int iMovingLine;
		public int iHighlightLine;
		public int iMouseMode;
		public double dOldXMax;
		public double dOldXMin;
		public double dOldYMax;
		public double dOldYMin;

		public Bitmap objBitmap;
		public Graphics objBitmapHdc;
		public Bitmap objTempBitmap;
		public Graphics objTempHdc;
		public uint[] ColorArray;

		public Panel ReservoirPanel;
		public Panel ResBackPanel;

		//new stuff
		public bool UseNewMapping;
		/// <summary>
		/// World coordinates of the panel's top-left pixel; together with CurrentScaleX/Y (world
		/// units per pixel) they define the screen mapping used by DPtoWP and WPtoDP, and
		/// SetZoomWindow sets them.
		/// </summary>
		public double  WOriginX;
		public double  WOriginY;
		public double  CurrentScaleX;
		public double  CurrentScaleY;
		public double  PreZoomScaleX;
		public double  PreZoomScaleY;
		public bool bLockXYScales;
		public double YX_ratio;
		public double d_gridspacing_X;
		public double d_gridspacing_Y;
		/// <summary>
		/// The same kind of mapping for the map bitmap: the world position of bitmap pixel (0,0)
		/// and world units per bitmap pixel, set by SetBMPScale.
		/// </summary>
		public double BMP_WOriginX;
		public double BMP_WOriginY;
		public double BMP_ScaleX;
		public double BMP_ScaleY;
		public int iPanLastPointX;
		public int iPanLastPointY;
		public bool NeedNewGridSpacing;
		/// <summary>
		/// The visible part of the map in panel pixels and the matching bitmap pixel rectangle,
		/// both filled by SetMapPosition; the references are readonly, so code changes their fields
		/// and never replaces the objects.
		/// </summary>
		public readonly IRECT rScreenBMP_Position = new IRECT();
		public readonly IRECT rBMP_Portion = new IRECT();
		/// <summary>
		/// The requested view in world units; the zoom methods write it, and SetZoomWindow fits it
		/// to the panel.
		/// </summary>
		public readonly DRECT rCurrentZoomRectangle = new DRECT();//SW and NE corners
		public bool bRedraw;
		public string strToolTipString;
		public bool bToolTipStringSet;
		public bool bSetZoomWindow;

		public bool MapNotInDrawingWindow;

		/// <summary>
		/// Clamp limits for the world-to-pixel conversions; the constructor sets them to the full
		/// int range, so far-off values saturate instead of overflowing the int cast.
		/// </summary>
		public int iMax;
		public int iMin;
		public double dSnapGridSpacing;
		public bool bSnapToGrid;

		public RESERVOIR_SHAPE[] SavedModels;
		public int iCurrentModel;
		public int iMaxModel;
		public bool bMaxModelsReached;
		public bool bSomethingSaved;
		public bool bInUndoMode;

		public ValueType PanSystemReservoirData;
		/// <summary>
		/// Buffers for the material copy and paste actions, created once in the constructor and
		/// written in place, so one copy can be pasted any number of times.
		/// </summary>
		REGIONAL_MATERIAL_PROPS PasteBuf;
		WELLBORE_MATERIAL_PROPS Paste2Buf;
		CReservoirData RTData;
		PMResData PMData;

		/// <summary>
		/// Stores the shared data objects and panel bounds, builds the reservoir and well through
		/// CreateReservoir, InitialiseReservoir and InitialiseWell, then starts with nothing
		/// selected (indices -1), draw mouse mode, locked X/Y scales and snap-to-grid on.
		/// </summary>
		public C2DCalculation(ValueType PSResData, CReservoirData RTData, PMResData PMData, Panel ReservoirPanel)
		{
			TITLE_DATA TitleData=null;
			bPrinting = false;

			this.ReservoirPanel = ReservoirPanel;
			this.RTData = RTData;
			this.PMData = PMData;

			rScreen = ReservoirPanel.Bounds; //controls coordinates

			bVerticalMeshRefinement = new bool[puConstants.MAX_NUMBER_OF_LAYER];
			PanSystemReservoirData = PSResData;
			
			CreateReservoir();

			PasteBuf = new REGIONAL_MATERIAL_PROPS();
			Paste2Buf = new WELLBORE_MATERIAL_PROPS();

			InitialiseReservoir();
			InitialiseWell(true);

			UseNewMapping = true;

			bMovingRes = false;
			bMovingNode = false;
			bMovingEdge = false;
			bMovingLine = false;
			bMovingWell = false;
			bMovingSomething = false;
			bHighlightNode = false;
			bHighlightEdge = false;
			bHighlightWell = false;
			bHighlightLine = false;
			bSomethingWasHighlighted = false;
			bSomethingSelected = false;
			iSelectedNode = -1;
			iSelectedEdge = -1;
			iSelectedLine = -1;
			iSelectedWell = -1;
            bLockXorYMovement = false;
			NeedNewGridSpacing = true;
			iMouseMode = CPublic.Mouse_Draw;
			bSetZoomWindow = true;
			YX_ratio = 1.0;
			bLockXYScales = true;

			iMax = int.MaxValue;
			iMin = Int32.MinValue;
			dSnapGridSpacing = 10.0;
			TitleData = new TITLE_DATA();

			// The snap spacing starts as 10 in the user's length unit from this title data and is
			// converted to internal units, so the stored value depends on the active unit system.
			TitleData = CUnitConversion.GetTitleData(5);////L
			dSnapGridSpacing = CUnitConversion.fConvertUserToInternalUnit(TitleData, dSnapGridSpacing);			
			bSnapToGrid = true;

			iCurrentModel = -1;
			iMaxModel = -1;
			bMaxModelsReached = false;
			bSomethingSaved = false;
			bInUndoMode = false;
			bReferenceLayerSetByUser=false;
			DrawingTools = new CDrawingTools(RTData); 
		}

		/// <summary>
		/// Pixel-to-world entry point; the flag picks the mapping, but both branches end in DPtoWP.
		/// </summary>
		public void Trans2World(int iX, int iY, ref double dX, ref double dY)
		{
			if(UseNewMapping)
				DPtoWP(iX, iY, ref dX, ref dY);
			else
				SetRealWorldCoords(iX, iY, ref dX, ref dY);
		}

		/// <summary>
		/// A linear map from panel pixel to world point; screen y grows downward while world y
		/// grows upward, hence the subtraction. Example: origin (100,500), scales 0.5, pixel
		/// (40,40) gives world (120,480). This direction does no clamping.
		/// </summary>
		public void DPtoWP(int iX, int iY, ref double dX, ref double dY)
		{
			dX = (double)iX*CurrentScaleX + WOriginX;
			dY = WOriginY - (double)iY*CurrentScaleY;
		}

		public void DPtoWPX(int iX, ref double dX)
		{
			dX = (double)iX*CurrentScaleX + WOriginX;
		}

		public void DPtoWPY(int iY, ref double dY)
		{
			dY = WOriginY - (double)iY*CurrentScaleY;
		}

		/// <summary>
		/// Converts a pixel distance to a world distance using only the scale and no origin, so it
		/// fits sizes rather than positions.
		/// </summary>
		public double DLength2WLengthX(int iX)
		{
			double dX = (double)iX*CurrentScaleX;
			return dX;
		}

		public void DLength2WLengthX(int iX, ref double dX)
		{
			dX = (double)iX*CurrentScaleX;
		}

		public double DLength2WLengthY(int iY)
		{
			double dY = (double)iY*CurrentScaleY;
			return dY;
		}

		public void DLength2WLengthY(int iY, ref double dY)
		{
			dY = (double)iY*CurrentScaleY;
		}

		/// <summary>
		/// World-to-pixel entry point; both branches reach WPtoDP.
		/// </summary>
		public void Trans2Screen(double dX, double dY, ref int iX, ref int iY)
		{
			if(UseNewMapping)
				WPtoDP(dX, dY, ref iX, ref iY);
			else
				TransformToScreenCoords(dX, dY, ref iX, ref iY);
		}

		/// <summary>
		/// The inverse of DPtoWP, clamped to iMin..iMax before the int cast, which truncates toward
		/// zero. Example with origin (100,500) and scales 0.5: world (120.9,480) gives 41.8, so x
		/// is 41 and y is 40.
		/// </summary>
		public void WPtoDP(double dX, double dY, ref int iX, ref int iY)
		{
			double dTempX;
			double dTempY;

			dTempX = (dX-WOriginX)/CurrentScaleX;
			dTempY = -(dY-WOriginY)/CurrentScaleY;

			if(dTempX >= iMax)
				iX = iMax;
			else if(dTempX <= iMin)
				iX = iMin;
			else
				iX = (int)dTempX;

			if(dTempY >= iMax)			
				iY = iMax;
			else if(dTempY <= iMin)			
				iY = iMin;
			else
				iY = (int)dTempY;
		}

		/// <summary>
		/// A single-axis form of WPtoDP with the same clamp and truncation; keep it in step with
		/// the two-axis version.
		/// </summary>
		public void WPtoDPY(double dY, ref int iY)
		{
			double dTempY;

			dTempY = -(dY-WOriginY)/CurrentScaleY;
			if(dTempY >= iMax)			
				iY = iMax;
			else if(dTempY <= iMin)			
				iY = iMin;
			else
				iY = (int)dTempY;
		}

		public void WPtoDPX(double dX, ref int iX)
		{
			double dTempX;

			dTempX = (dX-WOriginX)/CurrentScaleX;
			if(dTempX >= iMax)
				iX = iMax;
			else if(dTempX <= iMin)
				iX = iMin;
			else
				iX = (int)dTempX;
		}

		/// <summary>
		/// World length to pixel length with the same clamp; negative lengths stay negative.
		/// </summary>
		public int WLength2DLengthX(double dX)
		{
			int iX;

			dX = dX/CurrentScaleX;

			if(dX >= iMax)
				iX = iMax;
			else if(dX <= iMin)
				iX = iMin;
			else
				iX = (int)dX;

			return iX;
		}

		public void WLength2DLengthX(double dX, ref int iX)
		{
			dX = dX/CurrentScaleX;
			if(dX >= iMax)
				iX = iMax;
			else if(dX <= iMin)
				iX = iMin;
			else
				iX = (int)dX;
		}

		public int WLength2DLengthY(double dY)
		{
			int iY;

			dY = dY/CurrentScaleY;
			if(dY >= iMax)			
				iY = iMax;
			else if(dY <= iMin)			
				iY = iMin;
			else
				iY = (int)dY;

			return iY;
		}

		public void WLength2DLengthY(double dY, ref int iY)
		{
			dY = dY/CurrentScaleY;
			if(dY >= iMax)			
				iY = iMax;
			else if(dY <= iMin)			
				iY = iMin;
			else
				iY = (int)dY;
		}


		/// <summary>
		/// Maps a bitmap pixel to a world point in the same form as DPtoWP, using the bitmap origin
		/// and scales from SetBMPScale.
		/// </summary>
		public void BMPtoWP(int iX, int iY, ref double dX, ref double dY)
		{
			dX = (double)iX*BMP_ScaleX + BMP_WOriginX;
			dY = BMP_WOriginY - (double)iY*BMP_ScaleY;
		}

		public void BMPtoWPX(int iX, ref double dX)
		{
			dX = (double)iX*BMP_ScaleX + BMP_WOriginX;
		}

		public void BMPtoWPY(int iY, ref double dY)
		{
			dY = BMP_WOriginY - (double)iY*BMP_ScaleY;
		}

		/// <summary>
		/// World point to bitmap pixel, the inverse of BMPtoWP, clamped and truncated like WPtoDP.
		/// </summary>
		public void WPtoBMP(double dX, double dY, ref int iX, ref int iY)
		{
			double dTempX;
			double dTempY;

			dTempX = (dX-BMP_WOriginX)/BMP_ScaleX;
			dTempY = -(dY-BMP_WOriginY)/BMP_ScaleY;

			if(dTempX >= iMax)
				iX = iMax;
			else if(dTempX <= iMin)
				iX = iMin;
			else
				iX = (int)dTempX;

			if(dTempY >= iMax)			
				iY = iMax;
			else if(dTempY <= iMin)			
				iY = iMin;
			else
				iY = (int)dTempY;
		}

		public void WPtoBMPX(double dX, ref int iX)
		{
			double dTempX;

			dTempX = (dX-BMP_WOriginX)/BMP_ScaleX;
			if(dTempX >= iMax)
				iX = iMax;
			else if(dTempX <= iMin)
				iX = iMin;
			else
				iX = (int)dTempX;
		}

		public void WPtoBMPY(double dY, ref int iY)
		{
			double dTempY;

			dTempY = -(dY-BMP_WOriginY)/BMP_ScaleY;
			if(dTempY >= iMax)			
				iY = iMax;
			else if(dTempY <= iMin)			
				iY = iMin;
			else
				iY = (int)dTempY;
		}

		// the old mapping is never active (UseNewMapping stays true): both go through the new one
		public void SetRealWorldCoords(int iX, int iY, ref double dX, ref double dY)
		{
			DPtoWP(iX, iY, ref dX, ref dY);
		}

		public void TransformToScreenCoords(double dX, double dY, ref int iX, ref int iY)
		{
			WPtoDP(dX, dY, ref iX, ref iY);
		}

		/// <summary>
		/// Fits rCurrentZoomRectangle into the panel. It derives a scale per axis, optionally makes
		/// the two equal, places the origin so the rectangle's centre lands at the panel centre,
		/// and writes the visible extents to RTData. Width and height are floored at 1 so a
		/// collapsed panel does not divide by zero.
		/// </summary>
		public void SetZoomWindow()
		{
			System.Drawing.Rectangle rect = (System.Drawing.Rectangle)rScreen;
			int iWidth = Math.Max(rect.Width, 1);
			int iHeight = Math.Max(rect.Height, 1);
			double dXCentre, dYCentre;

			// world units per pixel of the zoom rectangle
			CurrentScaleX = (rCurrentZoomRectangle.right - rCurrentZoomRectangle.left)/iWidth;
			CurrentScaleY = (rCurrentZoomRectangle.top - rCurrentZoomRectangle.bottom)/iHeight;

			// Using the larger scale keeps the whole rectangle visible. Example: a 200×100 panel
			// and a rectangle with x 0..400 and y 0..100 give scales 2 and 1, both become 2, and
			// the centre is (200,50). WOriginX is 0 and WOriginY is 150, so visible y runs from
			// -50 to 150.
			if(bLockXYScales)
			{
				// one scale for both axes, the whole rectangle stays in view
				CurrentScaleX = Math.Max(CurrentScaleX, CurrentScaleY);
				CurrentScaleY = CurrentScaleX;
			}
			else if(CurrentScaleX != 0)
				YX_ratio = CurrentScaleY/CurrentScaleX;

			// centre the rectangle in the window
			dXCentre = (rCurrentZoomRectangle.left + rCurrentZoomRectangle.right)/2;
			dYCentre = (rCurrentZoomRectangle.bottom + rCurrentZoomRectangle.top)/2;
			WOriginX = dXCentre - CurrentScaleX*iWidth/2;
			WOriginY = dYCentre + CurrentScaleY*iHeight/2;

			// These extents describe the whole visible window, which with locked scales is larger
			// than the zoom rectangle along one axis.
			RTData.dXMin = WOriginX;
			RTData.dXMax = WOriginX + CurrentScaleX*iWidth;
			RTData.dYMax = WOriginY;
			RTData.dYMin = WOriginY - CurrentScaleY*iHeight;
			RTData.dXDistance = RTData.dXMax-RTData.dXMin;
			RTData.dYDistance = RTData.dYMax-RTData.dYMin;

			// Tells later drawing code that the grid spacing must be recalculated for the new
			// scale.
			NeedNewGridSpacing = true;
		}

		/// <summary>
		/// Sets the X scale directly by resizing the zoom rectangle to dScale times the panel width
		/// around its current centre. Example: centre 50, width 200 px and dScale 0.5 give left 0
		/// and right 100.
		/// </summary>
		public void AlterScaleX(double dScale)
		{
			System.Drawing.Rectangle rect = (System.Drawing.Rectangle)rScreen;
			double dCentre = (rCurrentZoomRectangle.left + rCurrentZoomRectangle.right)/2;

			// keep the centre of the view, the next SetZoomWindow uses the new rectangle
			rCurrentZoomRectangle.left = dCentre - dScale*rect.Width/2;
			rCurrentZoomRectangle.right = dCentre + dScale*rect.Width/2;
			CurrentScaleX = dScale;
		}

		/// <summary>
		/// The Y counterpart of AlterScaleX, using the panel height and the rectangle's vertical
		/// centre.
		/// </summary>
		public void AlterScaleY(double dScale)
		{
			System.Drawing.Rectangle rect = (System.Drawing.Rectangle)rScreen;
			double dCentre = (rCurrentZoomRectangle.bottom + rCurrentZoomRectangle.top)/2;

			rCurrentZoomRectangle.bottom = dCentre - dScale*rect.Height/2;
			rCurrentZoomRectangle.top = dCentre + dScale*rect.Height/2;
			CurrentScaleY = dScale;
		}

		/// <summary>
		/// Finds where the map bitmap lies on the panel and which bitmap pixels fill that area,
		/// going bitmap to world to screen and back. It reads the current screen mapping, so it
		/// must run after SetZoomWindow. With no bitmap loaded it only marks the map as off-screen.
		/// </summary>
		public void SetMapPosition()
		{
			System.Drawing.Rectangle rect = (System.Drawing.Rectangle)rScreen;
			int iLeft = 0, iTop = 0, iRight = 0, iBottom = 0;
			double dX = 0, dY = 0;

			if(RTData.objMapBitmap == null)
			{
				MapNotInDrawingWindow = true;
				return;
			}

			// screen position of the whole map
			BMPtoWP(0, 0, ref dX, ref dY);
			WPtoDP(dX, dY, ref iLeft, ref iTop);
			BMPtoWP(RTData.objMapBitmap.Width, RTData.objMapBitmap.Height, ref dX, ref dY);
			WPtoDP(dX, dY, ref iRight, ref iBottom);

			// the part of it inside the drawing window
			rScreenBMP_Position.left = Math.Max(iLeft, 0);
			rScreenBMP_Position.top = Math.Max(iTop, 0);
			rScreenBMP_Position.right = Math.Min(iRight, rect.Width);
			rScreenBMP_Position.bottom = Math.Min(iBottom, rect.Height);

			// An empty or inverted intersection means no part of the map is on the panel;
			// rBMP_Portion is then left as it was and bMapRedo is not cleared.
			MapNotInDrawingWindow = rScreenBMP_Position.left >= rScreenBMP_Position.right || rScreenBMP_Position.top >= rScreenBMP_Position.bottom;
			if(MapNotInDrawingWindow)
				return;

			// and the bitmap pixels that fill it
			DPtoWP(rScreenBMP_Position.left, rScreenBMP_Position.top, ref dX, ref dY);
			WPtoBMP(dX, dY, ref rBMP_Portion.left, ref rBMP_Portion.top);
			DPtoWP(rScreenBMP_Position.right, rScreenBMP_Position.bottom, ref dX, ref dY);
			WPtoBMP(dX, dY, ref rBMP_Portion.right, ref rBMP_Portion.bottom);
			RTData.bMapRedo = false;
		}

		/// <summary>
		/// Sets the zoom rectangle to the whole map bitmap. Bitmap rows grow downward, so pixel (0,
		/// Height) gives the world SW corner and (Width, 0) the NE corner. SetZoomWindow must come
		/// before SetMapPosition because the latter reads the new origin and scales.
		/// </summary>
		public void ZoomMapExtents()
		{
			double dTemp1 = new double();
			double dTemp2 = new double();

			if(RTData.objMapBitmap == null)
				return;
			
			rBMP_Portion.top = 0;
			rBMP_Portion.bottom = RTData.objMapBitmap.Height;
			rBMP_Portion.left = 0;
			rBMP_Portion.right = RTData.objMapBitmap.Width;
			
			BMPtoWP(rBMP_Portion.left, rBMP_Portion.bottom, ref dTemp2, ref dTemp1);
			rCurrentZoomRectangle.left = dTemp2;
			rCurrentZoomRectangle.bottom = dTemp1;
			
			BMPtoWP(rBMP_Portion.right, rBMP_Portion.top, ref dTemp2, ref dTemp1);
			rCurrentZoomRectangle.right = dTemp2;
			rCurrentZoomRectangle.top = dTemp1;
			
			SetZoomWindow();
			SetMapPosition();
		}

		/// <summary>
		/// Calibrates the bitmap mapping from two reference points, each a world coordinate paired
		/// with a bitmap pixel. Each axis scale is world distance over pixel distance, and the
		/// origin is chosen so the second point maps exactly. The absolute values assume world y
		/// rises as bitmap rows go down. Example: dx {0,1000} with ibmpx {0,500} gives scale 2 and
		/// origin 0. dy {0,1000} with ibmpy {500,0} gives scale 2 and origin 1000, so row 500 maps
		/// to world 0. Equal pixel coordinates give a zero divisor and an infinite or NaN scale.
		/// </summary>
		public void SetBMPScale(double[] dx, double[] dy, int[] ibmpx, int[] ibmpy)
		{
			BMP_ScaleX = Math.Abs(dx[1] - dx[0])/Math.Abs(ibmpx[1] - ibmpx[0]);
			BMP_ScaleY = Math.Abs(dy[1] - dy[0])/Math.Abs(ibmpy[1] - ibmpy[0]);
			BMP_WOriginX = dx[1] - BMP_ScaleX*ibmpx[1];
			BMP_WOriginY = dy[1] + BMP_ScaleY*ibmpy[1];
		}

		/// <summary>
		/// Negates y only under the old mapping; with UseNewMapping set, the outputs are not
		/// written and keep whatever the caller passed in.
		/// </summary>
		public void ConvertFromSEtoNE(double dx, double dy, ref double dxNew, ref double dyNew)
		{
			if(!UseNewMapping)
			{
				dyNew = -dy;
				dxNew = dx;
			}
		}

		/// <summary>
		/// Resolves the control's window handle and delegates to the handle overload.
		/// </summary>
		public bool bHandleError(System.Windows.Forms.Control hWndParent, int iErrorType, string strMessage)
		{
			bool bRet;
			IntPtr hWnd;

			hWnd = hWndParent.Handle;
			bRet = bHandleError(hWnd, iErrorType, strMessage);

			return bRet;
		}

		/// <summary>
		/// Codes 100 to 105 pick the icon, buttons and resource-string title; any other code gets
		/// an information box with OK. The result is true for OK on 102 and Yes on 104 and 105, and
		/// false for any other answer to those codes, so on 105 No and Cancel both give false.
		/// Every other code returns true once the box closes.
		/// </summary>
		public bool bHandleError(IntPtr hWndParent, int iErrorType, string strMessage)
		{
			string strBoxTitle=null;
			MessageBoxButtons ermbButtons;
			MessageBoxIcon erIcon;
			bool bRetVal;

			switch(iErrorType-100)
			{
				case 0:
					erIcon = System.Windows.Forms.MessageBoxIcon.Information;
					ermbButtons = System.Windows.Forms.MessageBoxButtons.OK;
					strBoxTitle = RTData.resManager.GetString("ST_INFORMATION");
					break;
				case 1:
					erIcon = System.Windows.Forms.MessageBoxIcon.Exclamation;
					ermbButtons = System.Windows.Forms.MessageBoxButtons.OK;
					strBoxTitle =  RTData.resManager.GetString("ST_GENERAL_STRING4");
					break;
				case 2:
					erIcon = System.Windows.Forms.MessageBoxIcon.Warning;
					ermbButtons = System.Windows.Forms.MessageBoxButtons.OKCancel;
					strBoxTitle =  RTData.resManager.GetString("ST_WARNING");
					break;
				case 3:
					erIcon = System.Windows.Forms.MessageBoxIcon.Stop;
					ermbButtons = System.Windows.Forms.MessageBoxButtons.OK;
					strBoxTitle =  RTData.resManager.GetString("ST_GENERAL_STRING3");
					break;
				case 4:
					erIcon = System.Windows.Forms.MessageBoxIcon.Question;
					ermbButtons = System.Windows.Forms.MessageBoxButtons.YesNo;
					strBoxTitle =  RTData.resManager.GetString("ST_CONFIRM");
					break;
				case 5:
					erIcon = System.Windows.Forms.MessageBoxIcon.Information;
					ermbButtons = System.Windows.Forms.MessageBoxButtons.YesNoCancel;
					strBoxTitle =  RTData.resManager.GetString("ST_CONFIRM_ABORT");
					break;
				default:
					erIcon = System.Windows.Forms.MessageBoxIcon.Information;
					ermbButtons = System.Windows.Forms.MessageBoxButtons.OK;
					strBoxTitle = RTData.resManager.GetString("ST_CONFORMATION");
					break;
			}
			
			DialogResult dr = System.Windows.Forms.MessageBox.Show(System.Windows.Forms.Control.FromHandle(hWndParent), strMessage, strBoxTitle, ermbButtons, erIcon);

			switch(iErrorType)
			{
				case 102:
					if(dr == DialogResult.OK)
						bRetVal = true;
					else
						bRetVal = false;
					break;
				case 104:
					if(dr == DialogResult.Yes)
						bRetVal = true;
					else
						bRetVal = false;
					break;
				case 105:
					if(dr == DialogResult.Yes)
						bRetVal = true;
					else
						bRetVal = false;
					break;
				default:
					bRetVal = true;
					break;
			}

			return bRetVal;
		}

		/// <summary>
		/// A hit test for dragging an axis: a point less than 6 pixels from the Y axis column or
		/// the X axis row sets the matching moving flag. This method only sets the flags; clearing
		/// them is left to the caller.
		/// </summary>
		public bool bCheckIfXYAxis(Point ptPoint)
		{
			// we need to see that the CDrawingTools of the 2dcalc object is created first

			if(Math.Abs(ptPoint.X - RTData.iXAxisShift) < 6)
				bMovingYAxis = true;
			if(Math.Abs(ptPoint.Y - RTData.iYAxisShift) < 6)
				bMovingXAxis = true;
			if(bMovingXAxis || bMovingYAxis)
				return true;
			else
				return false;			
		}

		public void UpdateGraphScales()
		{
			return;
		}

        /// <summary>
        /// Redraws the panel. Drawing is skipped during template preview, and during zooming a
        /// pending temporary bitmap is blitted once. Otherwise it refreshes the bounds, refits the
        /// zoom window when requested, positions the map when shown, and draws through a device
        /// context taken from the panel graphics. It flips buffers when direct draw is used outside
        /// the elevation view.
        /// </summary>
        public void DoPaint()
        {
            // When generating a mesh template, it may request drawing
            // Therefore exit here...
            if (RTData.bTemplatePreview)
            {
                return;
            }
            if (RTData.bZooming && objTempBitmap != null)
            {
                using (Graphics objPanelDC = ReservoirPanel.CreateGraphics())
                    objPanelDC.DrawImage(
                 objTempBitmap, 0, 0);
                // Clearing the reference means the temporary image is shown once; the next paint
                // while zooming takes the full redraw path.
                objTempBitmap = null; // Release the blank image 
                                      // from memory
                return;
            }

            IntPtr dc, hWnd;
            rScreen = ReservoirPanel.Bounds; // controls coordinates

            if (ReservoirPanel != null)
            {
                if (UseNewMapping && bSetZoomWindow)
                    SetZoomWindow();

                if (RTData.bShowMap)
                    SetMapPosition();

                Graphics objPanelDC = ReservoirPanel.CreateGraphics();
                dc = objPanelDC.GetHdc();
                hWnd = ReservoirPanel.Handle;
                DrawStandardPicture(hWnd, dc);
                // The HDC is released before the Graphics is disposed; while GetHdc is held, GDI+
                // calls on that Graphics object fail.
                objPanelDC.ReleaseHdc(dc);
                objPanelDC.Dispose();
                
                if (RTData.bUsingDirectDraw && !RTData.bElevation)
                {
                    hWnd = ReservoirPanel.Handle;
                    FlipBuffers(hWnd);
                }

                // Forces a full collection and waits for finalizers after every full paint, which
                // adds a blocking cost to each redraw.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
        }

		/// <summary>
		/// Chooses a view covering the model. A ported map whose coordinates are not yet set up, or
		/// a model with no nodes and a shown map, gets the map extents. A model with no nodes and
		/// no map gets the reservoir scale reset. Otherwise the view is the box around all nodes
		/// and the well. This branch only sets the rectangle and RTData, and the panel mapping
		/// follows on the next SetZoomWindow.
		/// </summary>
		public void ZoomExtents()		
		{
			if(RTData.bMapPorted == true)
			{
				if(!RTData.bMapCoordsInit)
				{
					ZoomMapExtents();
					return;
				}
			}

			if(PMData.ResGeometry.iNumNodes == 0)
			{
				if((RTData.bMapPorted == true) && (RTData.bShowMap == true))
					ZoomMapExtents();
				else
					ResetReservoirScaleNew();
				return;
			}

			int i;	
			// Seeds of ±1e20 make the first node replace them.
			double dXMax = -1.0e20;
			double dXMin = 1.0e20;
			double dYMax = -1.0e20;
			double dYMin = 1.0e20;
			// The half-width and half-height are scaled by 1.15 about the centre, so the view is
			// 15% larger on each axis. Example: x from 0 to 100 gives centre 50 and half-width 50,
			// so left is -7.5 and right is 107.5. RTData receives the unexpanded box.
			double dScale = 1.15;

			for(i=0; i<PMData.ResGeometry.iNumNodes; i++)
			{
				dXMax = Math.Max(dXMax, PMData.ResGeometry.Area[i].x);
				dXMin = Math.Min(dXMin, PMData.ResGeometry.Area[i].x);
				dYMax = Math.Max(dYMax, PMData.ResGeometry.Area[i].y);
				dYMin = Math.Min(dYMin, PMData.ResGeometry.Area[i].y);
			}

			// Includes the well position so the well is inside the view even if it lies outside
			// the node outline.
			dXMax = Math.Max(dXMax, PMData.WellConfig.dXPosition);
			dXMin = Math.Min(dXMin, PMData.WellConfig.dXPosition);
			dYMax = Math.Max(dYMax, PMData.WellConfig.dYPosition);
			dYMin = Math.Min(dYMin, PMData.WellConfig.dYPosition);

			double dX;
			double dY;
			double dw;
			double dh;

			dX = (dXMin+dXMax)/2;
			dY = (dYMin+dYMax)/2;
			dw = (dXMax-dXMin)/2;
			dh = (dYMax-dYMin)/2;
			
			rCurrentZoomRectangle.left = dX-dScale*dw;
			rCurrentZoomRectangle.right = dX+dScale*dw;
			rCurrentZoomRectangle.bottom = (dY-dScale*dh); //get rid of Y scale effect
			rCurrentZoomRectangle.top = (dY+dScale*dh);

			RTData.dXMin = dXMin;
			RTData.dXMax = dXMax;
			RTData.dYMin = dYMin;
			RTData.dYMax = dYMax;
			RTData.dXDistance = RTData.dXMax-RTData.dXMin;
			RTData.dYDistance = RTData.dYMax-RTData.dYMin;
		}

		/// <summary>
		/// Acts only for vertical orientation; zero deviation falls back to the entry point.
		/// Otherwise it builds a square view centred on the exit point returned by
		/// bCheckVertWellSlant.
		/// </summary>
		public void ZoomToExitPoint()
		{
			double dXMax, dXMin, dYMax, dYMin;		
			double dTemp, dSafetyFactor;
			int unused = 0;

			if (PMData.WellConfig.iOrientation != (int)enPMNumWellOrientation.well_orientation_vertical) 
				return;
            if (PMData.WellConfig.dDeviation == 0.0)            
				ZoomToEntryPoint();
            else
            {			
			    // The side is 2 × the larger of the max damage radius and the wellbore radius,
			    // times 1.5, floored at 1. Example: radii 0.3 and 0.2 give 0.9, so the side is 1;
			    // radius 2 gives 6.
			    dTemp = 2 * Math.Max(GetMaxDamageRadius(ref unused), PMData.WellConfig.dWellBoreRadius);
                dSafetyFactor = 1.5;
                dTemp =	dSafetyFactor * dTemp;

                if(dTemp < 1)
				    dTemp = 1;

                double dXExit = 0;
                double dYExit = 0;
                bCheckVertWellSlant(ref dXExit, ref dYExit);

                dXMin = dXExit - dTemp/2;
                dXMax = dXExit + dTemp/2;
                dYMin = dYExit - dTemp/2;
                dYMax = dYExit + dTemp/2;

                rCurrentZoomRectangle.right = dXMax;
                rCurrentZoomRectangle.left = dXMin;
                rCurrentZoomRectangle.top = dYMax;
                rCurrentZoomRectangle.bottom = dYMin;
                RTData.dXMax = dXMax;
                RTData.dXMin = dXMin;
                RTData.dYMax = dYMax;
                RTData.dYMin = dYMin;
                RTData.dXDistance = RTData.dXMax-RTData.dXMin;
                RTData.dYDistance = RTData.dYMax-RTData.dYMin;
                // Flags the map position for recalculation, since the view has moved.
                RTData.bMapRedo = true;
            }
		}

		/// <summary>
		/// Picks the entry-point zoom by orientation; the horizontal version calls the vertical
		/// one, so both get the same square.
		/// </summary>
		public void ZoomToEntryPoint()
		{
			if (PMData.WellConfig.iOrientation == (int)enPMNumWellOrientation.well_orientation_vertical)
				ZoomToEntryPointVertical();
			else
				ZoomToEntryPointHorizontal();
		}

		/// <summary>
		/// Builds a square view centred on the well's entry position (dXPosition, dYPosition),
		/// sized the same way as ZoomToExitPoint.
		/// </summary>
		public void ZoomToEntryPointVertical()
		{
			double dXMax, dXMin, dYMax, dYMin;		
			double dTemp, dSafetyFactor;
			int unused = 0;

			dTemp = 2*Math.Max(GetMaxDamageRadius(ref unused), PMData.WellConfig.dWellBoreRadius);
			dSafetyFactor= 1.5;
			dTemp =	dSafetyFactor * dTemp;
			if(dTemp < 1)
				dTemp = 1;	

			dXMin = PMData.WellConfig.dXPosition - dTemp/2;
			dXMax = PMData.WellConfig.dXPosition + dTemp/2;
			dYMin = PMData.WellConfig.dYPosition - dTemp/2;
			dYMax = PMData.WellConfig.dYPosition + dTemp/2;

			rCurrentZoomRectangle.right = dXMax;
			rCurrentZoomRectangle.left = dXMin;
			rCurrentZoomRectangle.top = dYMax;
			rCurrentZoomRectangle.bottom = dYMin;
			RTData.dXMax = dXMax;
			RTData.dXMin = dXMin;
			RTData.dYMax = dYMax;
			RTData.dYMin = dYMin;
			RTData.dXDistance = RTData.dXMax-RTData.dXMin;
			RTData.dYDistance = RTData.dYMax-RTData.dYMin;
			RTData.bMapRedo = true;
		}

		public void ZoomToEntryPointHorizontal()
		{
			ZoomToEntryPointVertical();
		}

		/// <summary>
		/// Frames the whole slanted vertical well from entry to exit; other orientations leave the
		/// view unchanged.
		/// </summary>
		public void ZoomToEntireWell()
		{
			if (PMData.WellConfig.iOrientation != (int)enPMNumWellOrientation.well_orientation_vertical) 
			{
			}
			else
			{
				double dXMax, dXMin, dYMax, dYMin, dTemp, dSafetyFactor;
				double dXExit = 0;
				double dYExit = 0;

				bCheckVertWellSlant(ref dXExit, ref dYExit);
                
				// The side is 1.5 × the larger of the x and y offsets between entry and exit,
				// floored at 1, centred on their midpoint. Example: entry (0,0) and exit (10,4)
				// give side 15, so x runs -2.5..12.5 and y runs -5.5..9.5.
				dTemp =	Math.Max(Math.Abs(PMData.WellConfig.dXPosition - dXExit),
								 Math.Abs(PMData.WellConfig.dYPosition - dYExit));
				dSafetyFactor= 1.5;
				dTemp =	dSafetyFactor * dTemp;
				if(dTemp < 1)
					dTemp = 1;	

				dXMin = (PMData.WellConfig.dXPosition+dXExit)/2 - dTemp/2;
				dXMax = (PMData.WellConfig.dXPosition+dXExit)/2 + dTemp/2;
				dYMin = (PMData.WellConfig.dYPosition+dYExit)/2 - dTemp/2;
				dYMax = (PMData.WellConfig.dYPosition+dYExit)/2 + dTemp/2;

				rCurrentZoomRectangle.right = dXMax;
				rCurrentZoomRectangle.left = dXMin;
				rCurrentZoomRectangle.top = dYMax;
				rCurrentZoomRectangle.bottom = dYMin;
				RTData.dXMax = dXMax;
				RTData.dXMin = dXMin;
				RTData.dYMax = dYMax;
				RTData.dYMin = dYMin;
				RTData.dXDistance = RTData.dXMax-RTData.dXMin;
				RTData.dYDistance = RTData.dYMax-RTData.dYMin;
				RTData.bMapRedo = true;
			}
		}

		/// <summary>
		/// Copies one region's property values onto another region in the same sublayer, field by
		/// field into the existing object, so the two entries stay separate objects. dXPrincipalDir
		/// is not copied.
		/// </summary>
		public void CopyRegionMaterials(int iSubLayer, int iFrom, int iTo)
		{
			REGIONAL_MATERIAL_PROPS temp2 = null;
			REGIONAL_MATERIAL_PROPS temp = null;

			temp = null;
			temp2 = null;
			temp2 = PMData.MaterialProperties.Regional[iSubLayer, iFrom];
			temp = PMData.MaterialProperties.Regional[iSubLayer, iTo];

			temp.dFVF = temp2.dFVF;
			temp.dViscosity = temp2.dViscosity;
			temp.dCompressibility = temp2.dCompressibility;
			temp.dTemperature = temp2.dTemperature;
			temp.dPressure = temp2.dPressure;
			temp.dXPerm = temp2.dXPerm;
			temp.dYPerm = temp2.dYPerm;
			temp.dZPerm = temp2.dZPerm;
			temp.dPorosity = temp2.dPorosity;
			temp.bActive = temp2.bActive;			
		}

		public void CutPasteRegionalMaterials(int iAction)
		{
			REGIONAL_MATERIAL_PROPS temp = null;
			REGIONAL_MATERIAL_PROPS temp2 = null;

			temp = null;
			temp2 = null;

			WELLBORE_MATERIAL_PROPS temp3 = null;
			WELLBORE_MATERIAL_PROPS temp4 = null; 

			temp3 = null;
			temp4 = null;
			
			// iAction must be one of the two constants; any other value leaves these references
			// null, and the first field assignment throws NullReferenceException.
			if(iAction == PASTE_MATERIALS)
			{
				temp = PasteBuf;
				temp2 = PMData.MaterialProperties.Regional[RTData.iCurrentSubLayer, RTData.iCurrentRegion];

				temp3 = Paste2Buf;
				temp4 = PMData.MaterialProperties.Well[RTData.iCurrentSubLayer];
			}
			else if(iAction == COPY_MATERIALS)
			{
				temp = PMData.MaterialProperties.Regional[RTData.iCurrentSubLayer, RTData.iCurrentRegion];
				temp2 = PasteBuf;

				temp3 = PMData.MaterialProperties.Well[RTData.iCurrentSubLayer];
				temp4 = Paste2Buf;
			}

			// Only these regional fields pass through the buffer; bActive and dXPrincipalDir do
			// not, so callers that need them copy them directly, as CopyAllPropertiesToLayer does.
			temp2.dFVF = temp.dFVF;
			temp2.dViscosity = temp.dViscosity;
			temp2.dCompressibility = temp.dCompressibility;
			temp2.dTemperature = temp.dTemperature;
			temp2.dPressure = temp.dPressure;
			temp2.dXPerm = temp.dXPerm;
			temp2.dYPerm = temp.dYPerm;
			temp2.dZPerm = temp.dZPerm;
			temp2.dPorosity = temp.dPorosity;

			// Well properties are per sublayer, not per region, so every region copy or paste also
			// copies or pastes the current sublayer's well properties.
			temp4.dDamagePerm = temp3.dDamagePerm;
			temp4.dDamagePermX = temp3.dDamagePermX;
			temp4.dDamagePermY = temp3.dDamagePermY;
			temp4.dDamagePermZ = temp3.dDamagePermZ;
			temp4.dDamageRadius = temp3.dDamageRadius;
			temp4.dMechSkin = temp3.dMechSkin;
			temp4.dRateSkin = temp3.dRateSkin;
		}

		/// <summary>
		/// Copies every region's properties from the current sublayer into the last sublayer
		/// (iNumSubLayers - 1). RTData.iCurrentRegion itself is the loop counter because
		/// CutPasteRegionalMaterials reads region and sublayer from RTData, and both are saved and
		/// restored around the loop. bActive is not copied here.
		/// </summary>
		public void ApplyMaterialsToNewLayer()
		{
			int i;
			int z = PMData.ResGeometry.iNumSubLayers-1;
			int CurrentRegion = RTData.iCurrentRegion;
			i = RTData.iCurrentSubLayer;
		
			// The loop covers iNumRadialRegions + iNumRegions - 1 regions, switching the sublayer
			// between source and target between each copy and paste.
			for(RTData.iCurrentRegion=0; RTData.iCurrentRegion < PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1; RTData.iCurrentRegion++)
			{
				RTData.iCurrentSubLayer = i;
				CutPasteRegionalMaterials(COPY_MATERIALS);
				RTData.iCurrentSubLayer = z;
				CutPasteRegionalMaterials(PASTE_MATERIALS);		

				PMData.MaterialProperties.Regional[z, RTData.iCurrentRegion].dXPrincipalDir = PMData.MaterialProperties.Regional[i, RTData.iCurrentRegion].dXPrincipalDir;
			}
		
			RTData.iCurrentRegion = CurrentRegion;
			RTData.iCurrentSubLayer = i;
		}

		/// <summary>
		/// Inserts a sublayer at jLayer (0..count-1) and shifts the thicknesses and properties of
		/// jLayer and above up one. The thickness loop writes the index equal to the old count, so
		/// each node's thickness array needs room for one more layer. Example: with count 3 and
		/// insert at 1, thickness[3]←[2], [2]←[1], [1]=0, count becomes 4, and properties copy 2→3
		/// then 1→2.
		/// </summary>
		public bool InsertLayer(int jLayer)
		{
			int i, j;
			if(jLayer < 0 || jLayer > PMData.ResGeometry.iNumSubLayers-1)
				return false;
			for(i=PMData.ResGeometry.iNumSubLayers; i>jLayer; i--)
				for(j=0; j<PMData.ResGeometry.iNumNodes; j++)
					PMData.ResGeometry.Area[j].thickness[i] = PMData.ResGeometry.Area[j].thickness[i-1];
			for(j=0; j<PMData.ResGeometry.iNumNodes; j++)
				PMData.ResGeometry.Area[j].thickness[jLayer] = 0;
			// The count must grow before properties are copied, because CopyAllPropertiesToLayer
			// rejects indices at or above it. Copying from the top down reads each source before
			// it is overwritten. The new layer keeps its old properties, and only its thickness is
			// zeroed.
			PMData.ResGeometry.iNumSubLayers = PMData.ResGeometry.iNumSubLayers + 1;
			for(i=PMData.ResGeometry.iNumSubLayers-1; i>jLayer; i--)
				CopyAllPropertiesToLayer(i-1, i);
			return true;
		}

		/// <summary>
		/// Returns without effect if either index is outside the current sublayer count. For each
		/// region it copies the buffered fields, well properties, dXPrincipalDir and bActive,
		/// saving and restoring RTData's region and sublayer indices around the loop.
		/// </summary>
		public void CopyAllPropertiesToLayer(int iFromLayer, int iToLayer)
		{
			if(iFromLayer < 0 || iFromLayer > PMData.ResGeometry.iNumSubLayers-1)
				return;
			if(iToLayer < 0 || iToLayer > PMData.ResGeometry.iNumSubLayers-1)
				return;
			int CurrentRegion = RTData.iCurrentRegion;
			int i = RTData.iCurrentSubLayer;			
			for(RTData.iCurrentRegion=0; RTData.iCurrentRegion<PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 1;RTData.iCurrentRegion++)
			{
				RTData.iCurrentSubLayer = iFromLayer;
				CutPasteRegionalMaterials(COPY_MATERIALS);
				RTData.iCurrentSubLayer = iToLayer;
				CutPasteRegionalMaterials(PASTE_MATERIALS);		
				PMData.MaterialProperties.Regional[iToLayer, RTData.iCurrentRegion].dXPrincipalDir = PMData.MaterialProperties.Regional[iFromLayer, RTData.iCurrentRegion].dXPrincipalDir;
				PMData.MaterialProperties.Regional[iToLayer, RTData.iCurrentRegion].bActive = PMData.MaterialProperties.Regional[iFromLayer, RTData.iCurrentRegion].bActive;
			}
			RTData.iCurrentRegion = CurrentRegion;
			RTData.iCurrentSubLayer = i;
		}

		/// <summary>
		/// Deletes sublayer jLayer and shifts the layers above it down one; it refuses an
		/// out-of-range index or removal of the sole layer. The thickness loop reads index i+1 up
		/// to the current count, so the arrays need room beyond the count. The count drops only
		/// after the property copies, so the bounds check still covers the old top layer.
		/// </summary>
		public bool RemoveLayer(int jLayer)
		{
			int i, j;
			if(jLayer < 0 || jLayer > PMData.ResGeometry.iNumSubLayers-1)
				return false;
			if(jLayer == 0 && (PMData.ResGeometry.iNumSubLayers == 1)) //Force there to be only 1 layer
				return false;
			for(i=jLayer; i < PMData.ResGeometry.iNumSubLayers; i++)
				for(j=0; j<PMData.ResGeometry.iNumNodes; j++)
					PMData.ResGeometry.Area[j].thickness[i] = PMData.ResGeometry.Area[j].thickness[i+1];
			for(i=jLayer; i < PMData.ResGeometry.iNumSubLayers; i++)
				CopyAllPropertiesToLayer(i+1, i);
			PMData.ResGeometry.iNumSubLayers = PMData.ResGeometry.iNumSubLayers - 1;
			return true;
		}
	}
}
