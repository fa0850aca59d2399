/*
 * Builds and draws a 3D OpenGL view of a layered reservoir model and its well inside a CsGL
 * control. CsGLInitializeScene runs three steps in order. CsGLSetViewport sizes the projection.
 * CsGLSetScene turns each region of each sub-layer into top, side and bottom faces, keeping them
 * in a static linked list along with the model's bounding box, and compiles the well cylinder
 * lists. CsGLCompileScene then tessellates that face list into one reservoir display list plus
 * well cap lists. Each glDraw call repeats a held viewer button and calls CsGLDrawScene, which
 * fits a perspective camera to the bounding box and applies the view state held in RTData, which
 * mouse handlers and Handle3DEvents change.
 */
using System ;
using System.Drawing ;
using System.Windows.Forms ;
using System.Drawing.Imaging ;
using CsGL.OpenGL ;
using System.Runtime.InteropServices ;
using PMNumDataPrep ;

#pragma warning disable 114

namespace PMNumDataPrep
{
public partial class C3DCalculation : CsGL.OpenGL.OpenGLControl 
	{
/// <summary>
/// Number of faces added to the face list since the last CsGLRemovePolygons; like every static
/// field here it is shared by all instances of the control.
/// </summary>
private 		static int count = 0;
/// <summary>
/// Head of the face list: CsGLAddPolygon prepends boxed POLYGON values here, so walking from the
/// head visits faces newest first; null means the list is empty.
/// </summary>
private 		static System.ValueType pPolygons = null ;
/// <summary>
/// Quadric created in CsGLSetScene and reused by the well cylinders and by CsGLCompileCaps, so caps
/// can only be compiled after CsGLSetScene; freed in CsGLDelete.
/// </summary>
private		static CsGL.OpenGL.GLUquadric qObj;
		/// <summary>
		/// Vertical field of view in degrees for gluPerspective; Handle3DEvents keeps it between 25
		/// and 80 in steps of 1.
		/// </summary>
		double dFOV = 45.0;
public C2DCalculation PM2DVals;

public CReservoirData RTData;
public PMResData PMData;
		/// <summary>
		/// View modes compared against RTData.iCsGLViewType; CsGLCompileScene picks the polygon
		/// mode from them and CsGLDrawScene uses them for culling and well caps.
		/// </summary>
		private const int RESERVOIR_VIEW_POINTS = 1;
		private const int RESERVOIR_VIEW_LINES = 2;
		private const int RESERVOIR_VIEW_TRANSPARENT = 4;
		/// <summary>
		/// Step codes understood by Handle3DEvents; glDraw translates held viewer buttons into
		/// them.
		/// </summary>
		private const int C3D_BUTTON_UP = 1;
		private const int C3D_BUTTON_DOWN = 2;
		private const int C3D_BUTTON_ZOOM_IN = 3;
		private const int C3D_BUTTON_ZOOM_OUT = 4;
		private const int C3D_BUTTON_WELL_IN = 5;
		private const int C3D_BUTTON_WELL_OUT = 6;
		private const int C3D_BUTTON_X_ANTI = 7;
		private const int C3D_BUTTON_X_ROT = 8;
		private const int C3D_BUTTON_Y_ANTI = 9;
		private const int C3D_BUTTON_Y_ROT = 10;
		private const int C3D_BUTTON_Z_ANTI = 11;
		private const int C3D_BUTTON_Z_ROT = 12;
		private const int C3D_BUTTON_PAN_UP = 13;
		private const int C3D_BUTTON_PAN_DOWN = 14;
		private const int C3D_BUTTON_PAN_RIGHT = 15;
		private const int C3D_BUTTON_PAN_LEFT = 16;
		private const int C3D_BUTTON_ROLL_ANTI = 17;
		private const int C3D_BUTTON_ROLL_ROT = 18;
		private const int C3D_BUTTON_PERS_OUT = 19;
		private const int C3D_BUTTON_PERS_IN = 20;
		private const int C3D_BUTTON_DUMP = 21;
		/// <summary>
		/// Display list names from glGenLists; zero until CsGLInitializeScene first runs, and
		/// released together by CsGLDelete.
		/// </summary>
		private static uint iReservoirList;
		private static uint iWellList;
		private static uint iRadialCompositeList;	
		/// <summary>
		/// First of six consecutive list names, one per perforation at offset i.
		/// </summary>
		private static uint iOpenList;		
		private static uint iDamageRadiusList;
		private static uint iRadialCompositeCapList;
		private static uint iDamageZoneCapList;
		private static uint iWellCapList;	
		/// <summary>
		/// Client width over height, set by CsGLSetViewport and reused by every projection built in
		/// CsGLDrawScene.
		/// </summary>
		private static double daspect;
/// <summary>
/// Stipple mask for see-through side faces, filled in the constructor.
/// </summary>
private		byte[] polyStipple;	 
/// <summary>
/// Tessellator callbacks are held in fields so the delegates stay reachable while native GLU code
/// holds pointers to them.
/// </summary>
private		GLUtessBeginProc tessBegin;
private		GLUtessVertexProc tessVertex;
private		GLUtessEndProc tessEnd;
/// <summary>
/// Clear colour as RGB; palette colours 49 and 50 of CsGLSetColour use it and its inverse.
/// </summary>
private		double[] dCsGLBackground = new double[3] { 0.8f, 0.8f, 1.0 };
		/// <summary>
		/// Bounding box of all face vertices in GL coordinates, rebuilt by CsGLSetScene and used by
		/// CsGLDrawScene to place the camera.
		/// </summary>
		private static double dMinX , dMaxX , dMinY , dMaxY , dMinZ , dMaxZ ;
		private static double  dWellRadius , dDamageRadius , dWellLength ;
		/// <summary>
		/// Well top point in GL coordinates; dWellXBot, dWellYBot and dWellZBot hold the bottom
		/// point.
		/// </summary>
		private static double  dWellX , dWellY , dWellZ ;
		private static double  dWellXBot , dWellYBot , dWellZBot ;
		private static int iWellOrientation ;				 
		private static double  dWellAzimuth , dWellDeviation;
		private static double  dRadialComposite;
		/// <summary>
		/// Clip plane equations in (A, B, C, D) form for glClipPlane, filled in CsGLSetScene from
		/// IFPlanes.
		/// </summary>
		private static double[] dClipPlane0=new double[4] ;
		private static double[] dClipPlane1=new double[4] ;
		private static double[] dClipPlane2=new double[4] ;

/// <summary>
/// References copied from PMData in the constructor; CsGLSetScene reads geometry, regions, well and
/// materials through them.
/// </summary>
public PANMESH_GEOMETRY ResGeometry ;
public RESERVOIR_AREAL_REGIONS ResRegions ;
public WELL_CONFIG WellConfig ;
public MATERIAL_PROPERTIES MaterialProperties ; 
		//----------declarations for viewer---------// 
		float zDepth = 0.0f;
		float xTranslate = 0.0f;
		float yTranslate = 0.0f;
		
		float xRotation = 0.0f;
		float yRotation = 0.0f;
		
		/// <summary>
		/// Last and current mouse positions; OnMouseMove turns their difference into view changes
		/// and then copies current into old.
		/// </summary>
		int oldMouseX = 0;
		int oldMouseY = 0;
		int currentMouseX = 0;
		int currentMouseY = 0;
		/// <summary>
		/// Button-held flags set in OnMouseDown and cleared in OnMouseUp; OnMouseMove checks them
		/// in a fixed priority.
		/// </summary>
		bool isLeftMouseActive = false;
		bool isRightMouseActive = false;
		bool isMiddleMouseActive=false;
/// <summary>
/// Folder prefix for CsGLDumpToFile; the file name is appended directly, so the path needs its
/// trailing separator.
/// </summary>
public string strSavePath;	
/// <summary>
/// Set from outside: while bEvent is true and the left button is held, glDraw repeats the action
/// for iButtonClicked, a PM3DViewerDigEvents value, using iCount as a frame counter.
/// </summary>
public bool bEvent;
public int iButtonClicked,iCount,chkCount;
public Form mainForm;
/// <summary>
/// Copied from ResGeometry.iDirection; 1 makes the first face of each region wind clockwise, see
/// CsGLSetScene.
/// </summary>
public int iOrientation;
		/// <summary>
		/// Sizes the viewport to the client area and loads a first perspective projection with a
		/// fixed far plane of 10000, then resets the modelview; CsGLDrawScene later replaces the
		/// projection with planes fitted to the model.
		/// </summary>
		bool CsGLSetViewport()
		{
			int width , height ;			
			Rectangle rect = ClientRectangle ;
			width = rect.Right - rect.Left ;
			height = rect.Bottom-rect.Top ;
			// A zero-height client area would divide by zero, so the aspect falls back to the
			// width itself.
			if (height==0)
				daspect = width ;
			else
				daspect = (double)width/(double)height ;
			OpenGL.glViewport(0 , 0 , width , height) ;			   			
			OpenGL.glClearColor((float)dCsGLBackground[0],(float)dCsGLBackground[1],(float)dCsGLBackground[2],0);
			OpenGL.glMatrixMode(OpenGL.GL_PROJECTION);
			OpenGL.glLoadIdentity();
		
            OpenGL.gluPerspective (dFOV , daspect , 1.0 , 10000);
									
			OpenGL.glMatrixMode(OpenGL.GL_MODELVIEW);
			OpenGL.glLoadIdentity();
			return true ;			
		}
		//----------------------------------------------------------------------
		//----------------------- Methods ---------------------------//
		bool CsGLSetScene()
		{
			// For each sub-layer k and region j, emits the region outline at interface k, one quad
			// per outline edge between interfaces k and k+1, and the outline at interface k+1,
			// widening the bounding box as it goes. It then fills the clip planes and compiles the
			// well, perforation, composite and damage cylinder lists. The face list must be
			// emptied first, or new faces are added to the old ones.
			int	 j=0, i0, iOrient, k;
			int iShape,iColour;
			int iRadialRegionSize=0;
			int iColourBase=1;
			double X2 ;
			double Y2 ;		
			int iWellTopRegion=0,iWellBotRegion=0;
			VERTEX[] polygon=null;
			// Horizontal wells take their height straight from dZPosition, negated by this factor.
			double yfactor=-1.0;
			// Scratch vertex buffer reused for every face; CsGLAddPolygon copies out the vertices
			// it needs.
			polygon=new VERTEX[1000];
			// The box starts inverted so the first vertex sets both ends.
			dMinZ = System.Single.MaxValue ;
			dMinY = System.Single.MaxValue ;
			dMinX = System.Single.MaxValue ;
			dMaxX = System.Single.MinValue ;
			dMaxY = System.Single.MinValue ;
			dMaxZ = System.Single.MinValue ;
			// With two radial regions, colour and material entries are read one slot later: region
			// j uses slot j+1.
			if (ResGeometry.iNumRadialRegions==2)
				iRadialRegionSize=1;
			
			dWellRadius = WellConfig.dWellBoreRadius ;			
			// The well length is the end of the last perforation, so iNumPerforations must be at
			// least 1 or the index becomes -1.
			dWellLength = WellConfig.perforations[WellConfig.iNumPerforations - 1].dEnd ;						
			dWellAzimuth = WellConfig.dAzimuth;
			dWellDeviation = WellConfig.dDeviation;
			
			// GL x is the model x and GL z the negated model y, through dGetX and dGetZ.
			dWellX = dGetX(WellConfig.dXPosition) ;
			dWellZ = dGetZ(WellConfig.dYPosition);

			iWellOrientation = WellConfig.iOrientation ;

			// Non-horizontal wells sit on the first interface: their height comes from IFPlanes[0]
			// at the well's areal position.
			if (iWellOrientation==(int)enPMNumWellOrientation.well_orientation_horizontal)
				dWellY=yfactor*WellConfig.dZPosition;
			else
				dWellY = dGetY(0 , WellConfig.dXPosition, WellConfig.dYPosition) ;
			// Only vertical wells get a bottom point, at the last interface, from the areal
			// position bCheckVertWellSlant writes back; other orientations keep the static bottom
			// values from earlier.
			if (iWellOrientation == (int)enPMNumWellOrientation.well_orientation_vertical)
			{
				PM2DVals.bCheckVertWellSlant(ref dWellXBot, ref dWellZBot);
				dWellXBot = dGetX(dWellXBot);
				dWellZBot = dGetZ(dWellZBot);
				dWellYBot = dGetY(ResGeometry.iNumSubLayers, dWellXBot , dWellZBot) ;
			}
			// the 2D checks take the model's y, which dGetZ reflects
			if (!PM2DVals.bCheckIfInReservoir(dWellX, -dWellZ, puConstants.CHECKIF_UPPERPLANE , ref iWellTopRegion)||!PM2DVals.bCheckRadialComposite(dWellX,-dWellZ,0))
				iWellTopRegion=-1; //default
			// A region index of -1 matches no j, so no face is flagged for a well cap.
			if (!PM2DVals.bCheckIfInReservoir(dWellXBot, -dWellZBot, puConstants.CHECKIF_UPPERPLANE, ref iWellBotRegion) || !PM2DVals.bCheckRadialComposite(dWellXBot, -dWellZBot,ResGeometry.iNumSubLayers-1))
				iWellBotRegion=-1;  //default			
			// iColourBase flips between 1 and 21 after each sub-layer, so adjacent layers use
			// palette colours 1-20 and 21-40.
			for( k = 0 ; k < ResGeometry.iNumSubLayers ; k++ ) 
			{
			for( j = 0 ; j < ResRegions.iNumRegions ; j++ ) 
			{
				// iOrientation 1 starts with clockwise front faces; anything else starts
				// counter-clockwise.
				if (iOrientation==1)
					iShape	= OpenGL.GL_CW ;
				else
					iShape	= OpenGL.GL_CCW ;
				
				// Top outline of the region at interface k.
				for( i0 = 0 ; i0 < ( ResRegions.Regions[j].iNumNodes ) ; i0++ ) 
				{
					int iNode;					
					iNode = ResRegions.Regions[j].Nodes[i0];
					X2 = GetX(iNode , ResGeometry ) ;
					Y2 =  GetY(iNode , ResGeometry ) ;

					polygon[i0].x = dGetX(X2 ) ;
					polygon[i0].y = dGetY(k , X2 , Y2);										
					polygon[i0].z = dGetZ(Y2) ;
					if( polygon[i0].x < dMinX ) dMinX = polygon[i0].x ;
					if( polygon[i0].y < dMinY ) dMinY = polygon[i0].y ;
					if( polygon[i0].z < dMinZ ) dMinZ = polygon[i0].z ;
					if( polygon[i0].x > dMaxX ) dMaxX = polygon[i0].x ;
					if( polygon[i0].y > dMaxY ) dMaxY = polygon[i0].y ;
					if( polygon[i0].z > dMaxZ ) dMaxZ = polygon[i0].z ;
					
				}

				bool bWellTopInRegion=false;
					
				// Flags this face for a well cap; the cap height is solved from the face plane in
				// CsGLAddPolygon.
				if (j==iWellTopRegion) //if well in this region
					bWellTopInRegion=true;
                
                // Example: iColourIndex 23 on the second layer, where the base is 21, gives 21 + 3
                // = 24, which CsGLSetColour maps to case 23.
                iColour = iColourBase + ResRegions.Regions[j + iRadialRegionSize].iColourIndex[k]%20;
                
                // iOrient follows the winding and sets the sign of the normal stored by
                // CsGLAddPolygon.
                if (iShape == OpenGL.GL_CCW)
					iOrient=1;
				else
					iOrient=-1;
					CsGLAddPolygon(polygon , ResRegions.Regions[j].iNumNodes , iShape ,
                    iColour,iOrient,MaterialProperties.Regional[k , j + iRadialRegionSize].bActive , 1, bWellTopInRegion,dWellX, dWellZ);

				// Side quads wind opposite to the top face.
				if (iShape == OpenGL.GL_CW)
					iShape = OpenGL.GL_CCW ;
				else
					iShape = OpenGL.GL_CW;			
				
				// One quad per outline edge; the modulo wraps the last node back to the first, so
				// a 4-node outline gives 4 quads.
				for( i0 = 0 ; i0 < ( ResRegions.Regions[j].iNumNodes ) ; i0++ ) 
				{
					int iNode,iNextNode;
					iNode = ResRegions.Regions[j].Nodes[i0];
					iNextNode=ResRegions.Regions[j].Nodes[(i0+1)%ResRegions.Regions[j].iNumNodes];
					X2 = GetX(iNode , ResGeometry ) ;
					Y2 = GetY(iNode , ResGeometry ) ;					
					double X1=GetX(iNextNode, ResGeometry);
					double Y1=GetY(iNextNode, ResGeometry);
	                // Corners in order: this node and the next at interface k, then the next node
	                // and this one at interface k+1. These reuse outline points already counted,
	                // so the box needs no update.
	                polygon[0].x = dGetX(X2 ) ;
	                polygon[0].y = dGetY(k , X2 , Y2 ) ;
	                polygon[0].z = dGetZ(Y2) ;
	                
    	            polygon[1].x = dGetX(X1) ;
	                polygon[1].y = dGetY(k , X1 , Y1) ;
	                polygon[1].z = dGetZ(Y1) ;
	                
	                polygon[2].x = dGetX(X1) ;
	                polygon[2].y = dGetY(k+1 , X1 , Y1 ) ;
	                polygon[2].z = dGetZ(Y1) ;
	                
	                polygon[3].x = dGetX(X2) ;
	                polygon[3].y = dGetY(k+1 , X2 , Y2 ) ;
 	                polygon[3].z = dGetZ(Y2) ;
 	                
 	                int iShade;
 	                iShade = 1;
 	                // In the transparent view, side faces get shade 2, which turns on stippling in
 	                // CsGLCompileScene.
 	                if( RTData.iCsGLViewType == RESERVOIR_VIEW_TRANSPARENT )
						iShade = 2 ;
						
					if (iShape == OpenGL.GL_CCW)
						iOrient=1;
					else
						iOrient=-1;
					
					CsGLAddPolygon(polygon , 4 , iShape , iColour ,
						iOrient ,MaterialProperties.Regional[k , j + iRadialRegionSize].bActive , iShade,false, 0, 0);
				}

				// The bottom outline uses the same node order as the top, so its winding differs
				// for its front to face the other way. iOrientation 1 gives counter-clockwise and
				// 2 clockwise. Any other value keeps the clockwise shape left by the side quads,
				// the same result as 2.
				if( iOrientation == 1 )
					iShape = OpenGL.GL_CCW ;
				else if( iOrientation == 2)
					iShape = OpenGL.GL_CW;
				for( i0 = 0 ; i0 <  ( ResRegions.Regions[j].iNumNodes ) ; i0++ ) 
				{
					
					int iNode;					
					iNode = ResRegions.Regions[j].Nodes[i0];					
					X2 = GetX(iNode , ResGeometry ) ;					
					Y2 = GetY(iNode , ResGeometry ) ;

					polygon[i0].x = dGetX(X2 ) ;
					polygon[i0].y = dGetY(k + 1 , X2 , Y2) ;					
					polygon[i0].z = dGetZ(Y2) ;

					
					if( polygon[i0].x < dMinX ) dMinX = polygon[i0].x ;
					if( polygon[i0].y < dMinY ) dMinY = polygon[i0].y ;
					if( polygon[i0].z < dMinZ ) dMinZ = polygon[i0].z ;
					if( polygon[i0].x > dMaxX ) dMaxX = polygon[i0].x ;
					if( polygon[i0].y > dMaxY ) dMaxY = polygon[i0].y ;
					if( polygon[i0].z > dMaxZ ) dMaxZ = polygon[i0].z ;
				}
				
				bool bWellBotInRegion=false;
					
				// Bottom caps use the bottom well point, which is computed only for vertical
				// wells.
				if (j==iWellBotRegion) //if well in this region
					bWellBotInRegion=true;
                if (iShape == OpenGL.GL_CCW)
					iOrient=1;
				else
					iOrient=-1;
				CsGLAddPolygon(polygon , ResRegions.Regions[j].iNumNodes , iShape , iColour ,
					iOrient,MaterialProperties.Regional[k , j + iRadialRegionSize].bActive , 1 , bWellBotInRegion,dWellXBot, dWellZBot);
    		}

				// Toggled once per sub-layer, outside the region loop.
				if( iColourBase == 1 ) 
					iColourBase = 21 ;
				else 
					iColourBase = 1 ;
			}
			// Plane 0 takes IFPlanes[0] with its coefficients rearranged to GL axes and signs
			// changed. Plane 1 takes the same arrangement of the last interface with every
			// coefficient negated once more, so it keeps the opposite side.
			dClipPlane0[0] = PMData.IFPlanes[0].a;
			dClipPlane0[1] = -PMData.IFPlanes[0].c;
			dClipPlane0[2] = PMData.IFPlanes[0].b;
			dClipPlane0[3] = -PMData.IFPlanes[0].d;

			dClipPlane1[0] = PMData.IFPlanes[ResGeometry.iNumSubLayers].a *-1;
			dClipPlane1[1] = -PMData.IFPlanes[ResGeometry.iNumSubLayers].c * -1 ;
			dClipPlane1[2] = PMData.IFPlanes[ResGeometry.iNumSubLayers].b * -1;
			dClipPlane1[3] = -PMData.IFPlanes[ResGeometry.iNumSubLayers].d * -1;

			// Well tube: a cylinder along its local z axis from 0 to dWellLength, with 15 slices
			// and 15 stacks.
			iWellList = OpenGL.glGenLists( 1 ) ;
			qObj = OpenGL.gluNewQuadric() ;
			OpenGL.glNewList(iWellList , OpenGL.GL_COMPILE ) ;
			OpenGL.gluCylinder( qObj , dWellRadius , dWellRadius , dWellLength  ,15, 15 ) ;
			OpenGL.glEndList() ;
	        // Create display list for open well.
			iOpenList = OpenGL.glGenLists(6);
			// Each perforation gets a cylinder as long as dEnd - dStart; CsGLDrawScene shifts it
			// to dStart.
			for( i0 = 0 ; i0 < WellConfig.iNumPerforations ; i0++ ) 
			{
				OpenGL.glNewList( iOpenList + (uint)i0 , OpenGL.GL_COMPILE ) ;
				OpenGL.gluCylinder(qObj , dWellRadius , dWellRadius , 
					PMData.WellConfig.perforations[i0].dEnd - PMData.WellConfig.perforations[i0].dStart , 15 , 5) ;
				OpenGL.glEndList() ;
			}

	        /* -------------------------------------------------------------- */
        
			dRadialComposite = ResGeometry.dRegionWidths[ 0 ] ;
			// The composite radius is the first region width.
			iRadialCompositeList = OpenGL.glGenLists( 1 ) ;
	        /* Create display list for composite Radial */
			OpenGL.gluQuadricDrawStyle( qObj , OpenGL.GLU_LINE ) ;
			OpenGL.gluQuadricNormals( qObj , OpenGL.GLU_SMOOTH ) ;
			// The line draw style is quadric state, not list state, so it carries into the damage
			// cylinder and CsGLCompileCaps. Lighting disabled inside this list stays disabled
			// after the list runs, while polygon mode is restored to fill.
			OpenGL.glNewList(iRadialCompositeList , OpenGL.GL_COMPILE ) ;
			OpenGL.glPolygonMode(OpenGL.GL_FRONT_AND_BACK, OpenGL.GL_LINE);
			OpenGL.glDisable(OpenGL.GL_LIGHTING)	;		
			OpenGL.gluCylinder( qObj , dRadialComposite , dRadialComposite , dWellLength  , 15 , 15 ) ;
			OpenGL.glPolygonMode(OpenGL.GL_FRONT_AND_BACK , OpenGL.GL_FILL);
			OpenGL.glEndList() ;

			// Damage radius comes from the first well material entry; the cylinder is scaled by
			// dWellZoom at draw time.
			dDamageRadius = MaterialProperties.Well[ 0 ].dDamageRadius ;
			iDamageRadiusList = OpenGL.glGenLists( 1 ) ;

	        /* Create display list for damage radial */
			OpenGL.gluQuadricDrawStyle( qObj , OpenGL.GLU_LINE ) ;
			OpenGL.gluQuadricNormals( qObj , OpenGL.GLU_SMOOTH ) ;
			OpenGL.glNewList(iDamageRadiusList , OpenGL.GL_COMPILE ) ;
			OpenGL.glPolygonMode(OpenGL.GL_FRONT_AND_BACK , OpenGL.GL_LINE);
			OpenGL.glDisable(OpenGL.GL_LIGHTING);		
			OpenGL.gluCylinder( qObj , dDamageRadius , dDamageRadius , dWellLength , 15 , 15 ) ;			
			OpenGL.glPolygonMode(OpenGL.GL_FRONT_AND_BACK , OpenGL.GL_FILL);
			OpenGL.glEndList() ;
			polygon=null;
			return true ;
		}
			
		/// <summary>
		/// Identity mapping of model x to GL x, with a factor of 1.
		/// </summary>
		double dGetX( double dX1 ) 
		{
			double dValue ;
			double dReflect=1.0;						
			dValue = dReflect * dX1 ;
			return(dValue) ;
		}
		
		/// <summary>
		/// Height of interface iSubLayer above areal point (x, y). Solving a*x + b*y + c*h = d
		/// gives h = (d - a*x - b*y)/c once the two sign flips cancel; for example a = 0, b = 0, c
		/// = 1, d = -50 gives -50. c must be non-zero.
		/// </summary>
		double dGetY(int iSubLayer , double dX1 , double dY1 ) 
		{
			double dValue ;
			double dReflect=-1;						
			dValue = dReflect * ( -( PMData.IFPlanes[ iSubLayer ].d - ( PMData.IFPlanes[ iSubLayer ].a * dX1 +
	        PMData.IFPlanes[ iSubLayer ].b * dY1 ) ) / PMData.IFPlanes[ iSubLayer ].c ) ;
			return(dValue) ;
		}

		/// <summary>
		/// Reflects model y into GL z, so a model y of 10 becomes a GL z of -10.
		/// </summary>
		double dGetZ(double dY1)
		{
			double dValue ;
			double dReflect=-1.0;
			dValue = dReflect * dY1 ;
			return(dValue) ;
		}

		/// <summary>
		/// Fits a perspective camera to the sphere around the bounding box and applies RTData's
		/// zoom, pan, height scale and rotation. It then calls the reservoir list and draws the
		/// well between the clip planes. It relies on the bounds and list names from
		/// CsGLInitializeScene.
		/// </summary>
		bool CsGLDrawScene()
		{			
			int i;
			double   xc, yc, zc, xo , yo , zo, r , ke;
			double   near_plane , far_plane ;			
			double x0,y0,z0;			
			WELL_CONFIG pWellConfig = null ;
			pWellConfig = PMData.WellConfig ;
			double dViewAngle_x , dViewAngle_y , dViewAngle_z , dViewZoom , dWellZoom ;
			double dPanUpDown , dPanRightLeft , dViewHeight ;

			// Control.Invalidate queues another paint of the control, so painting keeps recurring.
			Invalidate() ; 			
			double dResMaxWidth , dResMaxHeight , dResMaxDepth ;

			dViewAngle_x = RTData.dViewAngle.x ;
			dViewAngle_y = RTData.dViewAngle.y ;
			dViewAngle_z = RTData.dViewAngle.z ;
			dViewZoom = RTData.dViewZoom ;
			dWellZoom = RTData.dWellZoom;
			dPanUpDown = RTData.dPanUpDown ;
			dPanRightLeft = RTData.dPanRightLeft ;
			dViewHeight = RTData.dViewHeight ;
			dResMaxWidth = dMaxX - dMinX ;
			dResMaxHeight = dMaxY - dMinY ;
			dResMaxDepth = dMaxZ - dMinZ ;			

			// Centre and radius of the sphere around the box. Example: a box 200 wide, 20 high and
			// 100 deep gives r = sqrt(100² + 10² + 50²) ≈ 112.2.
			x0 = ( dMaxX + dMinX ) / 2.0 ;
			y0 = ( dMaxY + dMinY ) / 2.0 ;
			z0 = ( dMaxZ + dMinZ ) / 2.0 ;
			r = Math.Sqrt( ( dMaxX - x0 ) * ( dMaxX - x0 ) +
				( dMaxY - y0 ) * ( dMaxY - y0 ) +
				( dMaxZ - z0 ) * ( dMaxZ - z0 ) ) ;

			ke = 2 * r ;

			/* near and far clipping planes are set to fit the reservoir exactly */
			zc = z0 + r / Math.Tan( dFOV / 2.0 / 180 * Math.PI ) ;
		

			// The base distance puts the sphere inside the field of view: at 45 degrees tan(22.5°)
			// ≈ 0.414, so r = 100 places the eye about 241 beyond z0. dViewZoom is a percentage of
			// that position, so 10 moves zc from 241.4 to 217.3 when z0 is 0.
			zc -= (zc * dViewZoom) / 100.0 ;
			// Pans are percentages of the box size: dPanRightLeft 10 on a 200-wide box moves both
			// eye and target by 20 along x.
			xc = x0 + ( dPanRightLeft / 100.0 ) * dResMaxWidth ;
			yc = y0 + ( dPanUpDown / 100.0 ) * dResMaxHeight ;
			// The eye looks straight along -z at the centre depth, so panning keeps the view
			// direction.
			xo = xc;
			yo = yc ;
			zo = z0;
			// Near and far span the sphere's depth 2r from the eye, with near held at 1 or more;
			// for example zc - z0 = 241.4 and r = 100 give 141.4 to 341.4.
			near_plane = zc - z0 - r ;
			if( near_plane < 1 )
				near_plane = 1 ;
			far_plane = near_plane + ke ;
			OpenGL.glMatrixMode( OpenGL.GL_PROJECTION ) ;
			OpenGL.glLoadIdentity() ;
			
            OpenGL.gluPerspective (dFOV , daspect , near_plane , far_plane);
			
			// Scaling y in the projection stretches the vertical by 1 + dViewHeight after
			// perspective, so each UP step of 0.05 adds 5 percent.
			OpenGL.glScaled( 1 , ( 1.0 + dViewHeight ) , 1 ) ;
			
			OpenGL.glMatrixMode( OpenGL.GL_MODELVIEW ) ;
			OpenGL.glLoadIdentity() ;
			OpenGL.glClearColor((float) dCsGLBackground[0],(float)dCsGLBackground[1],(float)dCsGLBackground[2],0);

			// Pushed once here and popped at the end; the well section pushes again inside.
			OpenGL.glPushMatrix();
			OpenGL.glClear( OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT ) ;
			
			OpenGL.gluLookAt(xc , yc , zc , xo , yo , zo , 0.0 , 1.0 , 0.0 ) ;
			// Rotations turn about the box centre: move it to the origin, rotate about x, then y,
			// then z, and move it back.
			OpenGL.glTranslated( x0 , y0 , z0 ) ;
			
			OpenGL.glRotated( dViewAngle_x , 1 , 0 , 0 ) ;
			OpenGL.glRotated( dViewAngle_y , 0 , 1 , 0 ) ;
			OpenGL.glRotated( dViewAngle_z , 0 , 0 , 1 ) ;	
			
			OpenGL.glTranslated( ( -x0 ) , -y0 , ( -z0 ) ) ;
			
			// The transparent view shows back faces; other modes cull by the winding each face set
			// with glFrontFace.
			if( RTData.iCsGLViewType == RESERVOIR_VIEW_TRANSPARENT )
				OpenGL.glDisable( OpenGL.GL_CULL_FACE ) ;
			else
				OpenGL.glEnable( OpenGL.GL_CULL_FACE ) ;
			
			OpenGL.glCallList( iReservoirList ) ;
			
			// Well caps are drawn only in the points view, where the reservoir shows just its
			// vertices; the damage cap is widened by dWellZoom in x and z.
			if( RTData.iCsGLViewType == RESERVOIR_VIEW_POINTS ) 
			{ 
				CsGLSetColour( 42 ) ;
				OpenGL.glCallList( iRadialCompositeCapList ) ;
				OpenGL.glPushMatrix() ; 
				
				CsGLSetColour( 27 ) ; 
				OpenGL.glScaled( dWellZoom , 1.0 , dWellZoom ) ;
				OpenGL.glCallList( iDamageZoneCapList ) ;
				
				
				CsGLSetColour( 3 ) ;
				OpenGL.glCallList( iWellCapList ) ; 
				OpenGL.glPopMatrix() ; 
			}

			// The planes are given under the current rotation and before the well translation, so
			// they stay fixed to the model; they are enabled only for vertical wells.
			OpenGL.glClipPlane(OpenGL.GL_CLIP_PLANE0, dClipPlane0);
			OpenGL.glClipPlane(OpenGL.GL_CLIP_PLANE1, dClipPlane1);
			OpenGL.glDisable(OpenGL.GL_CULL_FACE);
			OpenGL.glPolygonMode(OpenGL.GL_FRONT_AND_BACK , OpenGL.GL_FILL);
			// From here on the frame is the well's own: origin at the well top, then turned so the
			// cylinders' local z axis runs along the well. With deviation 0, the 90 degree turn
			// about x points local z down along -y.
			OpenGL.glTranslated(dWellX, dWellY, dWellZ);
			
			if (iWellOrientation == (int)enPMNumWellOrientation.well_orientation_vertical)
			{					
				OpenGL.glEnable(OpenGL.GL_CLIP_PLANE0);  
				OpenGL.glEnable(OpenGL.GL_CLIP_PLANE1);
                OpenGL.glRotated(360 - dWellAzimuth, 0.0, 1.0, 0.0);
                OpenGL.glRotated(90+dWellDeviation, 1.0, 0.0, 0.0); 
			}	
			else 
				OpenGL.glRotated(180 - dWellAzimuth, 0.0, 1.0, 0.0);
			
		
			
			OpenGL.glPushMatrix() ; 
			CsGLSetColour( 5 ) ;
			OpenGL.glCallList( iWellList ) ;
			
			// Perforations and damage zone are widened across the well by dWellZoom but not
			// lengthened along it.
			OpenGL.glScaled( dWellZoom , dWellZoom , 1.0 ) ;
			CsGLSetColour( 3 ) ;

			for( i = 0 ; i < pWellConfig.iNumPerforations ; i++ ) 
			{
				// Each perforation is moved to its start depth and back, so the translations do
				// not accumulate.
				OpenGL.glTranslated( 0 , 0 , pWellConfig.perforations[ i ].dStart ) ;
				OpenGL.glCallList(iOpenList + (uint) i);
				OpenGL.glTranslated( 0 , 0 , -pWellConfig.perforations[ i ].dStart ) ;
			}
			
			CsGLSetColour( 27 ) ;
			OpenGL.glCallList(iDamageRadiusList ) ;
			// The composite cylinder is drawn after the pop, so dWellZoom does not widen it.
			OpenGL.glPopMatrix() ;
			
			CsGLSetColour( 42 ) ;
			OpenGL.glCallList(iRadialCompositeList ) ;
			
			OpenGL.glPolygonMode(OpenGL.GL_FRONT_AND_BACK , OpenGL.GL_FILL);
			OpenGL.glEnable(OpenGL.GL_CULL_FACE);
			OpenGL.glDisable(OpenGL.GL_CLIP_PLANE0);  
			OpenGL.glDisable(OpenGL.GL_CLIP_PLANE1);
			OpenGL.glPopMatrix();
			OpenGL.glFinish();			
			OpenGL.glFlush();			
				
			return true ;
		}

			
		/*--------------------------------------------------------------------------------*/
		
		void CsGLSetColour( int iColour )
		{
			// Sets both the material colour for lit drawing and the current colour from a 1-based
			// palette index: the value minus one selects a case, so 1 maps to case 0. Indices 1-48
			// are fixed colours, 49 is the background and 50 its inverse; any other value leaves
			// all four channels at zero.
			double red,green,blue,alpha;
			float[] colour1;
			int offset;
			red=green=blue=alpha=0;
			offset=iColour;

			offset--;

			switch(offset)
			{
				case 0:
					red=0.0;
					green=0.0;
					blue=1.0;
					alpha=1.0;
					break;
				case 1:
					red=0.0;
					green=1.0;
					blue=0.0;
					alpha=1.0;

					break;
				case 2:
					red=1.0;
					green=0.0;
					blue=0.0;
					alpha=1.0;				

					break;
				case 3:

					red=0.0;
					green=1.0;
					blue=1.0;
					alpha=1.0;
				break;
				case 4:

					red=1.0;
					green=1.0;
					blue=0.0;
					alpha=1.0;
					break;
				case 5:

					red=1.0;
					green=0.0;
					blue=1.0;
					alpha=1.0;					

					break;
				case 6:
					red=1.0;
					green=0.45;
					blue=0.3;
					alpha=1.0;
					break;
				case 7:

					red=0.6;
					green=0.4;
					blue=0.0;
					alpha=1.0;
					break;
				case 8:

					red=1.0;
					green=0.0;
					blue=0.4;
					alpha=1.0;
					break;
				case 9:
					
					red=0.5;
					green=0.15;
					blue=0.0;
					alpha=1.0;
					break;
				case 10:
					
					red=0.7;
					green=0.45;
					blue=0.3;
					alpha=1.0;
					break;
				case 11:

					red=0.25;
					green=0.0;
					blue=0.25;
					alpha=1.0;
					break;
				case 12:
					
					red=1.0;
					green=0.3;
					blue=0.0;
					alpha=1.0;
					break;
				case 13:
					
					red=0.65;
					green=0.25;
					blue=0.0;
					alpha=1.0;
					break;
				case 14:
					
					red=0.3;
					green=0.05;
					blue=0.0;
					alpha=1.0;
					break;
				case 15:
					
					red=0.5;
					green=0.0;
					blue=0.55;
					alpha=1.0;
					break;
				case 16:
					red=0.1;
					green=0.0;
					blue=0.30;
					alpha=1.0;
					break;
				case 17:
					red=0.0;
					green=0.35;
					blue=0.25;
					alpha=1.0;
					break;
				case 18:
					red=0.7;
					green=0.45;
					blue=0.2;
					alpha=1.0;
					break;
				case 19:
					
					red=0.0;
					green=0.3;
					blue=1.0;
					alpha=1.0;
					break;
				case 20:
					
					red=0.0;
					green=0.0;
					blue=0.5;
					alpha=1.0;
					break;
				case 21:
					
					red=0.0;
					green=0.5;
					blue=0.0;
					alpha=1.0;
					break;					
				case 22:

					red=0.5;
					green=0.0;
					blue=0.0;
					alpha=1.0;
					break;
				case 23:
					red=0.0;
					green=0.5;
					blue=0.5;
					alpha=1.0;
					break;
				case 24:
					red=0.5;
					green=0.5;
					blue=0.0;
					alpha=1.0;
					break;
				case 25:
					red=0.5;
					green=0.0;
					blue=0.5;
					alpha=1.0;
					break;
				case 26:
					red=0.5;
					green=0.45;
					blue=0.25;
					alpha=1.0;
					break;
				case 27:
					
					red=0.4;
					green=0.16;
					blue=0.0;
					alpha=1.0;
					break;

				case 28:
					
					red=0.75;
					green=0.0;
					blue=0.3;
					alpha=1.0;
					break;
				case 29:
					
					red=0.33;
					green=0.1;
					blue=0.0;
					alpha=1.0;
					break;					
				case 30:
					
					red=0.50;
					green=0.30;
					blue=0.20;
					alpha=1.0;
					break;
				case 31:
					
					red=0.3;
					green=0.0;
					blue=0.30;
					alpha=1.0;
					break;
				case 32:
					
					red=0.75;
					green=0.20;
					blue=0.00;
					alpha=1.0;
					break;
				case 33:
					
					red=0.45;
					green=0.15;
					blue=0.00;
					alpha=1.0;
					break;
				case 34:
					red=0.4;
					green=0.07;
					blue=0.0;
					alpha=1.0;
					break;
				case 35:
					red=0.4;
					green=0.0;
					blue=0.45;
					alpha=1.0;
					break;
				case 36:
					red=0.2;
					green=0.0;
					blue=0.60;
					alpha=1.0;
					break;
				case 37:
					red=0.0;
					green=0.45;
					blue=0.35;
					alpha=1.0;
					break;
				case 38:
					red=0.5;
					green=0.35;
					blue=0.15;
					alpha=1.0;
					break;
				case 39:
					
					red=0.0;
					green=0.1;
					blue=0.8;
					alpha=1.0;
					break;
				case 40:
					
					red=0.4;
					green=0.4;
					blue=0.4;
					alpha=1.0;
					break;
				case 41:
					
					red=1.0;
					green=1.0;
					blue=1.0;
					alpha=1.0;
					break;					
				case 42:
					
					red=0.7;
					green=0.7;
					blue=0.7;
					alpha=1.0;
					break;
				case 43:
					
					red=0.55;
					green=0.55; 
					blue=0.55; 
					alpha=1.0;
					break;
				case 44:
					
					red= 0.06;
					green= 0.06; 
					blue= 0.06; 
					alpha=1.0;
					break;
				case 45:
					red=0;
					green=0;
					blue=0;
					alpha=1;
					break;
				case 46:
					red= 0.25; 
					green= 0.25; 
					blue= 0.25; 
					alpha=1.0;
					break;
				case 47:
					red= 0.12; 
					green= 0.12; 
					blue= 0.12; 
					alpha=1.0;
					break;
				case 48:
					red=dCsGLBackground[0];
					green=dCsGLBackground[1];
					blue=dCsGLBackground[2];
					alpha=1;
					break;
				case 49:
					red=1.0-dCsGLBackground[0];
					green=1.0-dCsGLBackground[1];
					blue=1.0-dCsGLBackground[2];
					alpha=1;
					break;
			}
			colour1=new float[4];
			colour1[0]=(float)red;
			colour1[1]=(float)green;
			colour1[2] = (float)blue;
			colour1[3] = (float)alpha;
			OpenGL.glMaterialfv( OpenGL.GL_FRONT_AND_BACK , OpenGL.GL_AMBIENT_AND_DIFFUSE , colour1 ) ;
			OpenGL.glColor4fv( colour1 ) ;
	}
		
		/// <summary>
		/// Writes the current framebuffer to strSavePath plus "temp.jpeg", replacing any earlier
		/// dump; the pixel capture is the same as in Dump3DScreen.
		/// </summary>
		bool CsGLDumpToFile()
		{
			Bitmap objBitmap;
			BitmapData objData;
			string filename;
			
			objBitmap = new Bitmap(Width , Height ,PixelFormat.Format32bppArgb);
			
			Rectangle graphicsRect = new Rectangle(0,0,Width,Height);
			objData= objBitmap.LockBits(graphicsRect ,
				ImageLockMode.WriteOnly,PixelFormat.Format32bppArgb);
			
			IntPtr pPixels = objData.Scan0;
			
			// GL_BGRA bytes match the memory layout of Format32bppArgb, and a 32-bit row's stride
			// equals Width * 4, so the pixels land without conversion.
			OpenGL.glReadPixels(0 , 0 , Width , Height , OpenGL.GL_BGRA , OpenGL.GL_UNSIGNED_BYTE , pPixels);
			objBitmap.UnlockBits(objData);
			// OpenGL rows start at the bottom; Rotate180FlipX is a vertical flip that puts the top
			// row first.
			objBitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
			
			filename=strSavePath +"temp.jpeg";
			
			objBitmap.Save(filename , System.Drawing.Imaging.ImageFormat.Jpeg);
			objBitmap.Dispose();
			
			return true ;
		}

		/// <summary>
		/// Tessellator callbacks: each output primitive is wrapped in glBegin and glEnd, and its
		/// vertices are read from the pinned array CsGLCompileScene passes as vertex data.
		/// </summary>
		void beginCallback(uint mode)
		{
			OpenGL.glBegin(mode);
		}

		void vertexCallback(IntPtr data)
		{
			double[] vertex=null;
			vertex = new double[3];
			
			// data points at three consecutive doubles inside the pinned dVertices array.
			Marshal.Copy(data,vertex,0,3);
			OpenGL.glVertex3dv(vertex) ;			
		}

		void endCallback()
		{
			OpenGL.glEnd();
		}

		/// <summary>
		/// Plane through three points as (nx, ny, nz, d), with n = (p2 - p1) × (p3 - p1) and n · p
		/// = d, scaled so the largest normal component has magnitude 1. Example: (0,0,0), (1,0,0),
		/// (0,0,1) give n = (0,-1,0) and d = 0. Collinear points give a zero normal, which is left
		/// unscaled, and the result is true either way.
		/// </summary>
		bool CsGLCalculatePlanes(double[] dPoint1, double[] dPoint2 , double[] dPoint3 , double[] Planes)
		{
			double[] v1 , v2 ;
			double per ;
			v1 = null; v2 = null;
			v1 = new double[ 3 ] ;
			v2 = new double[ 3 ] ;

			v1[0] = dPoint2[0] - dPoint1[0] ;
			v1[1] = dPoint2[1] - dPoint1[1] ;
			v1[2] = dPoint2[2] - dPoint1[2] ;
			v2[0] = dPoint3[0] - dPoint1[0] ;
			v2[1] = dPoint3[1] - dPoint1[1] ;
			v2[2] = dPoint3[2] - dPoint1[2] ;
		
			Planes[0] = v1[1] * v2[2] - v1[2] * v2[1];
			Planes[1] = v1[2] * v2[0] - v1[0] * v2[2];
			Planes[2] = v1[0] * v2[1] - v1[1] * v2[0];

			Planes[3] = Planes[0] * dPoint1[0] + Planes[1] * dPoint1[1] + Planes[2] * dPoint1[2] ;
			per = Math.Abs(Planes[0] ) ;
			if (Math.Abs(Planes[1]) > per)
				per = Math.Abs(Planes[1]);
			if (Math.Abs(Planes[2]) > per)
				per = Math.Abs(Planes[2]);

			if (per > 0)
			{
				Planes[0] = Planes[0] / per;
				Planes[1] = Planes[1] / per;
				Planes[2] = Planes[2] / per;
				Planes[3] = Planes[3] / per;

			}
			
			return true ;
		}
		
	double GetY(int iNode, PANMESH_GEOMETRY ResGeometry)
	{
		int i,j,iTemp,iLineNode;
		if (iNode>=ResGeometry.iNumNodes)
		{
			iLineNode=iNode-ResGeometry.iNumNodes;
			iTemp=0;
			for (i=0;i<ResGeometry.ArealConfig.iNoLines ;i++)
			{
				for (j=0;j<ResGeometry.ArealConfig.Lines[i].iNumControlPoints ;j++)
				{			
					if (iLineNode==iTemp)
						return ResGeometry.ArealConfig.Lines[i].ControlPoints[j].y;
					iTemp++;
				}
			}
		}
		return ResGeometry.Area[iNode].y ;
	}
	/// <summary>
	/// Same lookup as GetY, returning x.
	/// </summary>
	double GetX(int iNode, PANMESH_GEOMETRY ResGeometry)
	{
		int i,j,iTemp,iLineNode;
		if (iNode>=ResGeometry.iNumNodes)
		{
			iLineNode=iNode-ResGeometry.iNumNodes;
			iTemp=0;
			for (i=0;i<ResGeometry.ArealConfig.iNoLines ;i++)
			{
				for (j=0;j<ResGeometry.ArealConfig.Lines[i].iNumControlPoints ;j++)
				{			
					if (iLineNode==iTemp)
						return ResGeometry.ArealConfig.Lines[i].ControlPoints[j].x;
					iTemp++;
				}
			}
		}
		return ResGeometry.Area[iNode].x ;
	}

		/*--------------------------------------------------------------------------*/
		private void EnableMainFrmControls()
		{			
			((CFrmMain)mainForm).Switch2DControls();
		}
			

		/// <summary>
		/// Stores the shared data objects and picks out the model parts CsGLSetScene reads; no GL
		/// work happens here, so CsGLInitializeScene or InitGLContext must run before drawing.
		/// </summary>
		public C3DCalculation(Panel ResPanel , CReservoirData RTData , PMResData PMData , C2DCalculation PM2DView ,string strPagingPath
			,System.Windows.Forms.Form cfrmMain)
			: base()
		{
			mainForm=cfrmMain;
			
			// 128 bytes, the 32 by 32 bit mask size glPolygonStipple reads.
			polyStipple = new byte[]
			{
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
				0xAA , 0xAA , 0xAA , 0xAA , 0x55 , 0x55 , 0x55 , 0x55 , 
			} ;
			
			this.PM2DVals = PM2DView ;
			this.RTData = RTData ;
			this.PMData = PMData ;								
			strSavePath = strPagingPath;				
			
			ResGeometry = PMData.ResGeometry;
			ResRegions = PMData.ReservoirAreal ;
			iOrientation = PMData.ResGeometry.iDirection;
			WellConfig = PMData.WellConfig ;
			MaterialProperties = PMData.MaterialProperties ; 				
			chkCount=0;
			bEvent=false;
			// -1 matches no viewer event, so glDraw repeats nothing until a button is chosen.
			iButtonClicked=-1;
		}

		public void CsGLInitializeScene() 
		{
			// Order matters: the viewport sets daspect, CsGLSetScene fills the face list, bounds,
			// radii and qObj, and CsGLCompileScene consumes all of them.
			CsGLSetViewport() ;
			CsGLSetScene() ;		
			CsGLCompileScene();
		}

		// Keeps a copy of a face of the model, with its normal, in the polygon list
		bool CsGLAddPolygon( VERTEX[] poly , int nVerts , int iShape , int iColour , int iOrient ,
			bool bActive , int iShade , bool bWellInPoly , double dWellXPos , double dWellZPos )
		{
			// Copies the first nVerts vertices, so the caller may reuse its buffer. The normal
			// comes from the first three vertices with its sign set by iOrient, so nVerts must be
			// at least 3.
			POLYGON pPolygon ;
			double[] dPlanes = new double[ 4 ] ;

			pPolygon = new POLYGON() ;
			pPolygon.pVertices = new VERTEX[ nVerts ] ;
			Array.Copy( poly , pPolygon.pVertices , nVerts ) ;
			pPolygon.iNoVertices = nVerts ;
			pPolygon.iType = iShape ;
			pPolygon.iColour = iColour ;
			pPolygon.iOrientation = iOrient ;
			pPolygon.bActive = bActive ;
			pPolygon.fShade = iShade ;
			pPolygon.bWellInPoly = bWellInPoly ;

			CsGLCalculatePlanes( new double[] { poly[0].x , poly[0].y , poly[0].z } ,
				new double[] { poly[1].x , poly[1].y , poly[1].z } ,
				new double[] { poly[2].x , poly[2].y , poly[2].z } , dPlanes ) ;
			pPolygon.Normal.x = dPlanes[0] * iOrient ;
			pPolygon.Normal.y = dPlanes[1] * iOrient ;
			pPolygon.Normal.z = dPlanes[2] * iOrient ;
			if( bWellInPoly )
			{
				// the well point lies in the plane of the face
				pPolygon.WellX = dWellXPos ;
				pPolygon.WellZ = dWellZPos ;
				// Solves nx*x + ny*y + nz*z = d for y at the well's x and z; for example, normal
				// (0,-1,0) with d = 30 gives y = -30.
				pPolygon.WellY = ( dPlanes[3] - dPlanes[0] * dWellXPos - dPlanes[2] * dWellZPos ) / dPlanes[1] ;
			}
			// Prepended, so the list head is always the newest face.
			pPolygon.next = pPolygons ;
			pPolygons = pPolygon ;
			count++ ;
			return true ;
		}

		// Builds the reservoir display list from the polygon list, and the cap lists
		bool CsGLCompileScene()
		{
			// Records every face into one reservoir display list using the view type's polygon
			// mode, then records three cap lists at the composite, damage and well radii. The
			// lists are compiled, not drawn, so state set here takes effect each time
			// CsGLDrawScene calls them.
			System.ValueType pNext ;
			POLYGON pPolygon ;
			GLUtesselator tess ;
			GCHandle hVertices ;
			double[] dVertices ;
			int i0 ;

			iReservoirList = OpenGL.glGenLists( 1 ) ;
			OpenGL.glNewList( iReservoirList , OpenGL.GL_COMPILE ) ;
			switch( RTData.iCsGLViewType )
			{
				case RESERVOIR_VIEW_POINTS :
					OpenGL.glPolygonMode( OpenGL.GL_FRONT_AND_BACK , OpenGL.GL_POINT ) ;
					break ;
				case RESERVOIR_VIEW_LINES :
					OpenGL.glPolygonMode( OpenGL.GL_FRONT_AND_BACK , OpenGL.GL_LINE ) ;
					// hidden lines shown: the back faces are drawn too
					if( !RTData.bCsGLHiddenLineRemoval )
						OpenGL.glDisable( OpenGL.GL_CULL_FACE ) ;
					break ;
				case RESERVOIR_VIEW_TRANSPARENT :
					OpenGL.glPolygonMode( OpenGL.GL_FRONT_AND_BACK , OpenGL.GL_FILL ) ;
					OpenGL.glPolygonStipple( polyStipple ) ;
					break ;
				default :
					OpenGL.glPolygonMode( OpenGL.GL_FRONT_AND_BACK , OpenGL.GL_FILL ) ;
					break ;
			}

			// faces may be concave: the tessellator splits them
			tessBegin = new GLUtessBeginProc( beginCallback ) ;
			tessVertex = new GLUtessVertexProc( vertexCallback ) ;
			tessEnd = new GLUtessEndProc( endCallback ) ;
			tess = OpenGL.gluNewTess() ;
			OpenGL.gluTessCallback( tess , OpenGL.GLU_TESS_BEGIN , tessBegin ) ;
			OpenGL.gluTessCallback( tess , OpenGL.GLU_TESS_VERTEX , tessVertex ) ;
			OpenGL.gluTessCallback( tess , OpenGL.GLU_TESS_END , tessEnd ) ;
			// Each face gets its colour, stipple, winding and normal before it is tessellated.
			for( pNext = pPolygons ; pNext != null ; pNext = pPolygon.next )
			{
				pPolygon = (POLYGON)pNext ;
				// inactive regions are grey
				if( pPolygon.bActive )
					CsGLSetColour( pPolygon.iColour ) ;
				else
					CsGLSetColour( 41 ) ;
				// shade 2: see-through side face of the transparent view
				if( pPolygon.fShade == 2 )
					OpenGL.glEnable( OpenGL.GL_POLYGON_STIPPLE ) ;
				else
					OpenGL.glDisable( OpenGL.GL_POLYGON_STIPPLE ) ;
				// The winding chosen in CsGLSetScene decides which side is front for culling in
				// CsGLDrawScene.
				OpenGL.glFrontFace( (uint)pPolygon.iType ) ;
				OpenGL.glNormal3d( pPolygon.Normal.x , pPolygon.Normal.y , pPolygon.Normal.z ) ;

				dVertices = new double[ 3 * pPolygon.iNoVertices ] ;
				for( i0 = 0 ; i0 < pPolygon.iNoVertices ; i0++ )
				{
					dVertices[ 3 * i0 ] = pPolygon.pVertices[ i0 ].x ;
					dVertices[ 3 * i0 + 1 ] = pPolygon.pVertices[ i0 ].y ;
					dVertices[ 3 * i0 + 2 ] = pPolygon.pVertices[ i0 ].z ;
				}
				// Pinning keeps the vertex addresses fixed: the tessellator hands them to
				// vertexCallback during gluTessEndPolygon, and the handle is freed only after
				// that.
				hVertices = GCHandle.Alloc( dVertices , GCHandleType.Pinned ) ;
				OpenGL.gluTessBeginPolygon( tess , IntPtr.Zero ) ;
				OpenGL.gluTessBeginContour( tess ) ;
				for( i0 = 0 ; i0 < pPolygon.iNoVertices ; i0++ )
					OpenGL.gluTessVertex( tess , new double[] { dVertices[ 3 * i0 ] , dVertices[ 3 * i0 + 1 ] , dVertices[ 3 * i0 + 2 ] } ,
						Marshal.UnsafeAddrOfPinnedArrayElement( dVertices , 3 * i0 ) ) ;
				OpenGL.gluTessEndContour( tess ) ;
				OpenGL.gluTessEndPolygon( tess ) ;
				hVertices.Free() ;
			}
			// Stipple is switched off at the end of the list so it does not carry into later
			// drawing.
			OpenGL.gluDeleteTess( tess ) ;
			OpenGL.glDisable( OpenGL.GL_POLYGON_STIPPLE ) ;
			OpenGL.glEndList() ;

			// The three cap lists share one routine and differ only in radius.
			iRadialCompositeCapList = OpenGL.glGenLists( 1 ) ;
			CsGLCompileCaps( iRadialCompositeCapList , dRadialComposite ) ;
			iDamageZoneCapList = OpenGL.glGenLists( 1 ) ;
			CsGLCompileCaps( iDamageZoneCapList , dDamageRadius ) ;
			iWellCapList = OpenGL.glGenLists( 1 ) ;
			CsGLCompileCaps( iWellCapList , dWellRadius ) ;
			return true ;
		}

		// Caps of the given radius where the well passes the top and bottom faces
		void CsGLCompileCaps( uint iList , double dRadius )
		{
			// Records one disk of dRadius at the well point of each face flagged bWellInPoly.
			// gluDisk lies in its local xy plane, so turning 90 degrees about x lays it flat in
			// the horizontal xz plane. Culling disabled here stays disabled after the list runs.
			System.ValueType pNext ;
			POLYGON pPolygon ;

			OpenGL.glNewList( iList , OpenGL.GL_COMPILE ) ;
			OpenGL.glPolygonMode( OpenGL.GL_FRONT_AND_BACK , OpenGL.GL_FILL ) ;
			OpenGL.glDisable( OpenGL.GL_CULL_FACE ) ;
			for( pNext = pPolygons ; pNext != null ; pNext = pPolygon.next )
			{
				pPolygon = (POLYGON)pNext ;
				if( pPolygon.bWellInPoly )
				{
					OpenGL.glPushMatrix() ;
					OpenGL.glTranslated( pPolygon.WellX , pPolygon.WellY , pPolygon.WellZ ) ;
					OpenGL.glRotated( 90 , 1 , 0 , 0 ) ;
					OpenGL.gluDisk( qObj , 0 , dRadius , 15 , 1 ) ;
					OpenGL.glPopMatrix() ;
				}
			}
			OpenGL.glEndList() ;
		}

		void CsGLRemovePolygons()
		{
			// Clearing the head drops the whole chain, since each face reaches the rest only
			// through next.
			pPolygons = null ;
			count = 0 ;
		}

		// Rebuilds the scene from the model CFrmMain has handed over
		public void InitGLContext()
		{
			// Deleting first frees the previous lists and empties the static face list, so the
			// rebuild does not add a second copy of every face.
			CsGLDelete() ;
			CsGLInitializeScene() ;
		}

/// <summary>
/// Frees every display list and the quadric and empties the face list; the names and qObj are
/// static, so this affects every instance.
/// </summary>
public bool CsGLDelete()
{
	if(pPolygons != null)
		CsGLRemovePolygons();
	pPolygons = null ;

	OpenGL.glDeleteLists(iReservoirList, 1);
	OpenGL.glDeleteLists(iWellList, 1);
	OpenGL.glDeleteLists(iRadialCompositeList, 1);
	OpenGL.glDeleteLists(iOpenList,6);
	OpenGL.glDeleteLists(iDamageRadiusList, 1);
	OpenGL.glDeleteLists(iRadialCompositeCapList, 1);
	OpenGL.glDeleteLists(iDamageZoneCapList, 1);
	OpenGL.glDeleteLists(iWellCapList, 1);	
	OpenGL.gluDeleteQuadric(qObj);
	return true;
}

		/// <summary>
		/// Same capture as CsGLDumpToFile, returned instead of saved; the caller owns the bitmap
		/// and must dispose of it.
		/// </summary>
		public Bitmap Dump3DScreen()
		{
			Bitmap objBitmap ;
			BitmapData objData;
			objBitmap = new Bitmap(Width , Height ,PixelFormat.Format32bppArgb);
			
			Rectangle graphicsRect = new Rectangle(0,0,Width,Height);
			objData= objBitmap.LockBits(graphicsRect ,
				ImageLockMode.WriteOnly,PixelFormat.Format32bppArgb);
			
			IntPtr pPixels = objData.Scan0;
			
			OpenGL.glReadPixels(0 , 0 , Width , Height , OpenGL.GL_BGRA , OpenGL.GL_UNSIGNED_BYTE , pPixels);
			objBitmap.UnlockBits(objData);			
			objBitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
			
			
			return objBitmap ;
		}
		
		/// <summary>
		/// Applies one step of a C3D_BUTTON code to the view state, and unknown codes do nothing.
		/// CsGLDrawScene reads RTData and dFOV afresh, so changes show on the next draw. Steps are
		/// 0.05 for height, 1 for zoom and angles, 8 for vertical pan and 1 for horizontal pan.
		/// </summary>
		public void Handle3DEvents(int iParam)
		{
			switch(iParam) 
			{
				case  C3D_BUTTON_UP:
					RTData.dViewHeight += 0.05 ;									
					break ;
				case  C3D_BUTTON_DOWN:
					RTData.dViewHeight -= 0.05 ;
					break ;
				case  C3D_BUTTON_ZOOM_IN:
					RTData.dViewZoom += 1 ;					
					break ;
				case  C3D_BUTTON_ZOOM_OUT:
					RTData.dViewZoom  -= 1 ;					
					break ;
				case  C3D_BUTTON_WELL_IN:
					RTData.dWellZoom += 1 ;						    	                
					break ;
				case  C3D_BUTTON_WELL_OUT:
					RTData.dWellZoom -= 1 ;						    	                	
					break ;

				case  C3D_BUTTON_X_ANTI:
					RTData.dViewAngle.x -= 1 ;															
					break ;
				case  C3D_BUTTON_X_ROT:
					RTData.dViewAngle.x += 1 ;									    						
					break ;
				case  C3D_BUTTON_Y_ANTI:
					RTData.dViewAngle.y -= 1 ;									    						
					break ;
				case  C3D_BUTTON_Y_ROT:
					RTData.dViewAngle.y += 1 ;									    						
					break ;
				// Z_ANTI and ROLL_ANTI both add 1 to the z angle; Z_ROT and ROLL_ROT both subtract
				// 1.
				case  C3D_BUTTON_Z_ANTI:
					RTData.dViewAngle.z += 1 ;									    						
					break ;					
				case  C3D_BUTTON_Z_ROT:
					RTData.dViewAngle.z -= 1 ;									    						
					break ;
				case  C3D_BUTTON_PAN_UP:
					RTData.dPanUpDown -=  8 ;									    						
					break ;
				case  C3D_BUTTON_PAN_DOWN:
					RTData.dPanUpDown += 8 ;									    						
					break ;
				case  C3D_BUTTON_PAN_RIGHT:
					RTData.dPanRightLeft += 1 ;									    						
					break ;
				case  C3D_BUTTON_PAN_LEFT:
					RTData.dPanRightLeft -= 1 ;									    						
					break ;
				case C3D_BUTTON_ROLL_ANTI :
					RTData.dViewAngle.z += 1;
					break ;
				case C3D_BUTTON_ROLL_ROT :
					RTData.dViewAngle.z += -1 ;
					break ;
				case C3D_BUTTON_PERS_OUT :
					// Starting from 45 in steps of 1, the field of view stops at exactly 80 or 25:
					// at 79 one more step gives 80, after which the check fails.
					if (dFOV < 80.0)
						dFOV+=1 ;
					break ;
				case C3D_BUTTON_PERS_IN:
					if (dFOV > 25)
						dFOV -= 1 ;
					break;
				
				case C3D_BUTTON_DUMP :
					CsGLDumpToFile() ;
					break ;
			}
		}
public override void DisposeContext()
		{
			Context.Drop();
			
		}
/// <summary>
/// Repeats the held viewer button, then draws the scene.
/// </summary>
public override void glDraw()
		{
			if (bEvent==true && MouseButtons.Left==Control.MouseButtons)
			{
				// iCount counts calls while the button is held: the 26th call finds it at 25,
				// applies one step and restarts. A held button therefore steps once every 26
				// draws, and releasing it or clearing bEvent resets the count.
				if (iCount==25)
				{
					iCount=0;
					// GL y holds the model's height and GL z its negated y, so the Y rotate events
					// turn the z angle and the Z rotate events turn the y angle.
					switch((PM3DViewerDigEvents)iButtonClicked)
					{
					case PM3DViewerDigEvents.THICKNESS_ZOOM_IN:
						Handle3DEvents(C3D_BUTTON_UP);								
						break;
					case PM3DViewerDigEvents.THICKNESS_ZOOM_OUT:
						Handle3DEvents(C3D_BUTTON_DOWN);								
						break;
					case PM3DViewerDigEvents.RESERVOIR_ZOOM_IN:
						Handle3DEvents(C3D_BUTTON_ZOOM_IN);	
						break;
					case PM3DViewerDigEvents.RESERVOIR_ZOOM_OUT:
						Handle3DEvents(C3D_BUTTON_ZOOM_OUT);								
						break;
					case PM3DViewerDigEvents.WELL_ZOOM_IN:
						Handle3DEvents(C3D_BUTTON_WELL_IN);	
						break;
					case PM3DViewerDigEvents.WELL_ZOOM_OUT:
						Handle3DEvents(C3D_BUTTON_WELL_OUT);	
						break;
					case PM3DViewerDigEvents.ROTATE_X_UP:
						Handle3DEvents(C3D_BUTTON_X_ANTI);	
						break;
					case PM3DViewerDigEvents.ROTATE_X_DOWN:
						Handle3DEvents(C3D_BUTTON_X_ROT);	
						break;
					case PM3DViewerDigEvents.ROTATE_Y_LEFT:
						Handle3DEvents(C3D_BUTTON_Z_ANTI);	
						break;
					case PM3DViewerDigEvents.ROTATE_Y_RIGHT:
						Handle3DEvents(C3D_BUTTON_Z_ROT);	
						break;
					case PM3DViewerDigEvents.ROTATE_Z_LEFT:
						Handle3DEvents(C3D_BUTTON_Y_ANTI);	
						break;
					case PM3DViewerDigEvents.ROTATE_Z_RIGHT:
						Handle3DEvents(C3D_BUTTON_Y_ROT);	
						break;
					case PM3DViewerDigEvents.PAN_UP:
						Handle3DEvents(C3D_BUTTON_PAN_UP);	
						break;
					case PM3DViewerDigEvents.PAN_DOWN:
						Handle3DEvents(C3D_BUTTON_PAN_DOWN);	
						break;
					case PM3DViewerDigEvents.PAN_LEFT:
						Handle3DEvents(C3D_BUTTON_PAN_RIGHT);	
						break;
					case PM3DViewerDigEvents.PAN_RIGHT:
						Handle3DEvents(C3D_BUTTON_PAN_LEFT);	
						break;
					}
				}
				else
					iCount++;
			}
			else
				iCount=0;
	

			OpenGL.glTranslatef(xTranslate , yTranslate , zDepth) ;			
			OpenGL.glRotatef(-yRotation , 1.0f , 0.0f , 0.0f) ;
			OpenGL.glRotatef(-xRotation , 0.0f , 1.0f , 0.0f) ;
			CsGLDrawScene();			
		}
/// <summary>
/// Skipped while the main form is minimised, when the client area can shrink to nothing; otherwise
/// the viewport and aspect are reset before the base handler runs.
/// </summary>
protected override void OnSizeChanged(System.EventArgs e)
		{
			// reset projection matrix for new shape.
			if (mainForm.WindowState==System.Windows.Forms.FormWindowState.Minimized)
				return;

			CsGLSetViewport();

			base.OnSizeChanged(e);
		}
protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// Setting old and current to the press point makes the first move's delta zero.
			currentMouseX = e.X;
			oldMouseX = currentMouseX;
			currentMouseY = e.Y;
			oldMouseY = currentMouseY;
			switch(e.Button) 
			{
				case MouseButtons.Left:
					isLeftMouseActive = true;
					break ;
				case MouseButtons.Right:
					isRightMouseActive = true ;
					break ;
				case MouseButtons.Middle:
					isMiddleMouseActive=true;
					break ;
				default  :
					break ;
			}
			base.OnMouseDown(e);
		}
protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			switch(e.Button) 
			{
				case MouseButtons.Left:
					isLeftMouseActive = false;
					break ;
				case MouseButtons.Right:
					isRightMouseActive = false ;
					break ;
				case MouseButtons.Middle:
					isMiddleMouseActive=false;
				break ;				
				default  :
					break ;
			}	
		base.OnMouseUp(e);
		}
/// <summary>
/// One zoom step per wheel event regardless of how large Delta is; a Delta of 0 counts as zoom out.
/// </summary>
protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Delta > 0)
				RTData.dViewZoom += 1 ;
			else
				RTData.dViewZoom -= 1 ;
			CsGLDrawScene() ;	
			base.OnMouseWheel(e);
		}
protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
		}
protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			currentMouseX = e.X;
			currentMouseY = e.Y;

			// Checked in priority order: left and right together pan, left alone rotates, middle
			// pans, right alone zooms.
			if(isLeftMouseActive && isRightMouseActive)
			{
				// Vertical pan is 2 percent of box height per pixel and horizontal a quarter
				// percent of width per pixel: a drag of 8 pixels right and 5 down gives -2 and
				// +10.
				RTData.dPanUpDown += (currentMouseY - oldMouseY ) * 2 ;
				RTData.dPanRightLeft -= (currentMouseX - oldMouseX ) / 4.0;
				CsGLDrawScene();
			}

			else if(isLeftMouseActive)
			{							
				// A drag of 10 pixels right adds 10 degrees to the y angle, and 10 pixels down
				// adds 10 to the x angle.
				RTData.dViewAngle.y -= (oldMouseX - currentMouseX) ;			
				RTData.dViewAngle.x -= (oldMouseY - currentMouseY) ;					
				CsGLDrawScene() ;
			}

			else if(isMiddleMouseActive)
			{
				RTData.dPanUpDown += (currentMouseY - oldMouseY ) * 2 ;
				RTData.dPanRightLeft -= (currentMouseX - oldMouseX ) / 4.0;
				CsGLDrawScene();
			}

			else if(isRightMouseActive)
			{
				// Dragging up 10 pixels adds 10 to the zoom percentage.
				RTData.dViewZoom +=  (oldMouseY - currentMouseY) ;
				CsGLDrawScene() ;
			}

			// Stored after every move, so each event applies only the change since the last one.
			oldMouseX = currentMouseX;
			oldMouseY = currentMouseY;
			base.OnMouseMove(e);
		}
	}
}
