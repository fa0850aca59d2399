// Stand-in for the CsGL OpenGL binding (namespace CsGL.OpenGL), which is
// Windows-only and not rebuilt here: a renderer. It holds only what
// C3DCalculation uses, in one flat OpenGL class; the GL calls draw nothing
// and glReadPixels leaves the buffer as it is.
namespace CsGL.OpenGL
{
    using System;
    using System.Windows.Forms;

    public struct GLUquadric
    {
    }

    public struct GLUtesselator
    {
    }

    public delegate void GLUtessBeginProc(uint type);
    public delegate void GLUtessVertexProc(IntPtr data);
    public delegate void GLUtessEndProc();

    public class OpenGLContext
    {
        public void Drop()
        {
        }
    }

    public class OpenGLControl : Control
    {
        private OpenGLContext context = new OpenGLContext();
        private Timer timer = new Timer();

        // the frame loop of a GL control: the scene is drawn at a steady rate while the control is shown
        public OpenGLControl()
        {
            timer.Interval = 20;
            timer.Tick += delegate { if (Created && Visible) glDraw(); };
            timer.Start();
        }

        public OpenGLContext Context
        {
            get { return context; }
        }

        public virtual void glDraw()
        {
        }

        public virtual void DisposeContext()
        {
        }

        protected override void Dispose(bool disposing)
        {
            timer.Dispose();
            base.Dispose(disposing);
        }
    }

    public class OpenGL
    {
        public const int GL_MODELVIEW = 0x1700;
        public const int GL_PROJECTION = 0x1701;
        public const int GL_CW = 0x0900;
        public const int GL_CCW = 0x0901;
        public const int GL_COMPILE = 0x1300;
        public const int GL_POINT = 0x1B00;
        public const int GL_LINE = 0x1B01;
        public const int GL_FILL = 0x1B02;
        public const int GL_FRONT_AND_BACK = 0x0408;
        public const int GL_LIGHTING = 0x0B50;
        public const int GL_CULL_FACE = 0x0B44;
        public const int GL_POLYGON_STIPPLE = 0x0B42;
        public const int GL_COLOR_BUFFER_BIT = 0x4000;
        public const int GL_DEPTH_BUFFER_BIT = 0x0100;
        public const int GL_CLIP_PLANE0 = 0x3000;
        public const int GL_CLIP_PLANE1 = 0x3001;
        public const int GL_AMBIENT_AND_DIFFUSE = 0x1602;
        public const int GL_BGRA = 0x80E1;
        public const int GL_UNSIGNED_BYTE = 0x1401;
        public const int GLU_SMOOTH = 100000;
        public const int GLU_LINE = 100011;
        public const int GLU_TESS_BEGIN = 100100;
        public const int GLU_TESS_VERTEX = 100101;
        public const int GLU_TESS_END = 100102;

        private static uint iNextList = 1;

        /// <summary>
        /// Like every GL and GLU call in this class except glGenLists, this has an empty body, so
        /// nothing is drawn and no state is kept, unlike OpenGL, which renders to or changes the
        /// current context.
        /// </summary>
        public static void glViewport(int x, int y, int width, int height) { }
        public static void glClearColor(float red, float green, float blue, float alpha) { }
        public static void glClear(uint mask) { }
        public static void glMatrixMode(uint mode) { }
        public static void glLoadIdentity() { }
        public static void glPushMatrix() { }
        public static void glPopMatrix() { }
        public static void glScaled(double x, double y, double z) { }
        public static void glTranslated(double x, double y, double z) { }
        public static void glTranslatef(float x, float y, float z) { }
        public static void glRotated(double angle, double x, double y, double z) { }
        public static void glRotatef(float angle, float x, float y, float z) { }
        public static void glEnable(uint cap) { }
        public static void glDisable(uint cap) { }
        public static void glPolygonMode(uint face, uint mode) { }
        public static void glPolygonStipple(byte[] mask) { }
        public static void glFrontFace(uint mode) { }
        public static void glClipPlane(uint plane, double[] equation) { }
        public static void glMaterialfv(uint face, uint pname, float[] param) { }
        public static void glColor4fv(float[] v) { }
        public static void glNormal3d(double nx, double ny, double nz) { }
        public static void glBegin(uint mode) { }
        public static void glVertex3dv(double[] v) { }
        public static void glEnd() { }
        public static void glFinish() { }
        public static void glFlush() { }
        /// <summary>
        /// This stub writes nothing, so the memory at pixels keeps its old contents, whereas OpenGL
        /// fills it with framebuffer pixels in the given format and type.
        /// </summary>
        public static void glReadPixels(int x, int y, int width, int height, uint format, uint type, IntPtr pixels) { }

        // Display lists: names are handed out as a real context would.
        public static uint glGenLists(int range)
        {
            // Names start at 1 and grow by range with no context needed, and deleted names are
            // never reused; a range of 0 gives the current counter, where OpenGL returns 0.
            uint iFirst = iNextList;
            iNextList += (uint)range;
            return iFirst;
        }
        public static void glNewList(uint list, uint mode) { }
        public static void glEndList() { }
        public static void glCallList(uint list) { }
        public static void glDeleteLists(uint list, int range) { }

        public static void gluPerspective(double fovy, double aspect, double zNear, double zFar) { }
        public static void gluLookAt(double eyex, double eyey, double eyez, double centerx, double centery, double centerz, double upx, double upy, double upz) { }
        public static GLUquadric gluNewQuadric() { return new GLUquadric(); }
        public static void gluDeleteQuadric(GLUquadric quad) { }
        public static void gluQuadricDrawStyle(GLUquadric quad, uint draw) { }
        public static void gluQuadricNormals(GLUquadric quad, uint normal) { }
        public static void gluCylinder(GLUquadric quad, double baseRadius, double topRadius, double height, int slices, int stacks) { }
        public static void gluDisk(GLUquadric quad, double inner, double outer, int slices, int loops) { }
        public static GLUtesselator gluNewTess() { return new GLUtesselator(); }
        public static void gluTessCallback(GLUtesselator tess, uint which, GLUtessBeginProc fn) { }
        public static void gluTessCallback(GLUtesselator tess, uint which, GLUtessVertexProc fn) { }
        public static void gluTessCallback(GLUtesselator tess, uint which, GLUtessEndProc fn) { }
        public static void gluTessBeginPolygon(GLUtesselator tess, IntPtr data) { }
        public static void gluTessBeginContour(GLUtesselator tess) { }
        public static void gluTessVertex(GLUtesselator tess, double[] location, IntPtr data) { }
        public static void gluTessEndContour(GLUtesselator tess) { }
        public static void gluTessEndPolygon(GLUtesselator tess) { }
        public static void gluDeleteTess(GLUtesselator tess) { }
    }
}
