/*
 * Creates and keeps the GDI+ brushes, pens, fonts and a one-pixel bitmap that the drawing code
 * shares, built from settings in a CReservoirData. The tools fall into two groups. Tools coloured
 * from the current background/foreground scheme are disposed and rebuilt by
 * SetUpBackGroundDependentTools whenever the scheme changes. Fixed-colour tools and the fonts are
 * built by SetUpBackGroundIndependentTools. InitialiseObject fixes the order: alpha and dash
 * pattern first, because both groups read them, then the scheme colours, then the two groups.
 */
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace PMNumDataPrep
{
    public class CDrawingTools
    {
        /// <summary>
        /// Source of the alpha value and of the resource manager that supplies the font name; it
        /// must be non-null before InitialiseObject runs.
        /// </summary>
        public CReservoirData RTData;

        /// <summary>
        /// 1 means white background with black foreground and 2 the reverse; any other value is
        /// stored by SetColourScheme but leaves the colours as they were.
        /// </summary>
        public int iColourScheme;
        /// <summary>
        /// Copied from RTData only in InitialiseObject, so later changes in RTData are not seen
        /// until that runs again; Color.FromArgb throws ArgumentException unless it lies in 0..255.
        /// </summary>
        public int iAlphaBlending;

        public Color BackGround;
        public Color ForeGround;

        public SolidBrush objBackgroundBrush;
        public SolidBrush objForegroundBrush;
        public SolidBrush objRegionBrush;
        public SolidBrush objWhiteBrush;
        public SolidBrush objRedBrush;
        public SolidBrush objGreenBrush;
        public SolidBrush objGreyBrush;
        public SolidBrush objAxeslabelsBrush;

        public Pen objGeneralPen;
        public Pen objMajorAxesPen;
        public Pen objMinorAxesPen;
        public Pen objForeGroundPen_1;
        public Pen objForeGroundPen_2;
        public Pen objForeGroundPen_3;
        public Pen objForeGroundPen_5;
        public Pen objDottedForeGroundPen_2;
        public Pen objWhiteDottedPen;
        public Pen objThinBlackDottedPen;
        public Pen objBlackDottedPen;
        public Pen objThickBlackDottedPen;
        public Pen objThinBlackPen;
        public Pen objBlackPen;
        public Pen objThickBlackPen;
        public Pen objWhitePenThin;
        public Pen objWhitePenVeryThin;
        public Pen objWhitePenThick;
        public Pen objWhitePenUltraThick;
        public Pen objRedPenVeryThin;
        public Pen objRedPenUltraThick;
        public Pen objGreyThinPen;
        public Pen objGreyPen;
        public Pen objGreyDottedPen;
        public Pen objHighlightCPBoundPen1;
        public Pen objHighlightCPBoundPen2;
        public Pen objRegionsOFFOutlinePen;

        public Font objNodeFont;
        public Font objHightLightNodeFont;

        /// <summary>
        /// A 1×1 bitmap whose single pixel is the foreground colour, rebuilt with each scheme
        /// change.
        /// </summary>
        public Bitmap objPixelBitmap;

        /// <summary>
        /// Shared by every dashed pen; GDI+ scales dash and gap lengths by pen width, so 3,3 on a
        /// 2-wide pen gives 6-unit dashes and 6-unit gaps.
        /// </summary>
        public float[] dashValues;

        public CDrawingTools(CReservoirData RTData)
        {
            this.RTData = RTData;

            InitialiseObject();
        }

        public void InitialiseObject()
        {
            iAlphaBlending = this.RTData.iAlphaBlending;

            var dashPattern = new float[2];
            dashPattern[0] = 3;
            dashPattern[1] = 3;
            dashValues = dashPattern;

            // Scheme 1 is the starting point; it must be set before SetUpBackGroundDependentTools,
            // which reads BackGround and ForeGround.
            SetColourScheme(1);

            SetUpBackGroundDependentTools();
            SetUpBackGroundIndependentTools();
        }

        public void SetColourScheme(int i)
        {
            iColourScheme = i;
            switch (i)
            {
                case 1:
                    BackGround = Color.White;

                    ForeGround = Color.Black;
                    break;
                case 2:
                    BackGround = Color.Black;

                    ForeGround = Color.White;

                    break;
                // Unknown scheme numbers keep the previous colours, and ToggleBackGround then
                // moves from such a value to scheme 1.
                default:
                    break;
            }

        }

        /// <summary>
        /// Only the scheme-coloured tools are rebuilt; the fixed-colour pens, brushes and fonts
        /// stay as they are.
        /// </summary>
        public void ChangeToColourScheme(int i)
        {
            SetColourScheme(i);
            SetUpBackGroundDependentTools();

        }

        /// <summary>
        /// Any value other than 1 goes to 1, so 1 gives 2 and 2 gives 1.
        /// </summary>
        public void ToggleBackGround()
        {
            if (iColourScheme == 1)
            {
                iColourScheme = 2;
            }
            else
            {
                iColourScheme = 1;
            }

            SetColourScheme(iColourScheme);
            SetUpBackGroundDependentTools();
        }

        public void SetUpBackGroundDependentTools()
        {
            // the tools of the previous scheme are released before they are replaced
            foreach (System.IDisposable objOld in new System.IDisposable[] { objBackgroundBrush, objForegroundBrush, objPixelBitmap, objForeGroundPen_1, objForeGroundPen_2,
                objForeGroundPen_3, objForeGroundPen_5, objDottedForeGroundPen_2, objHighlightCPBoundPen1, objRegionBrush, objGeneralPen })
                if (objOld != null)
                    objOld.Dispose();

            objBackgroundBrush = new SolidBrush(BackGround);
            objForegroundBrush = new SolidBrush(ForeGround);
            objPixelBitmap = new Bitmap(1, 1);
            objPixelBitmap.SetPixel(0, 0, ForeGround);
            objForeGroundPen_1 = new Pen(ForeGround, 1);
            objForeGroundPen_2 = new Pen(ForeGround, 2);
            objForeGroundPen_3 = new Pen(ForeGround, 3);
            objForeGroundPen_5 = new Pen(ForeGround, 5);

            objDottedForeGroundPen_2 = new Pen(ForeGround, 2);
            // Dashed variant of the 2-wide foreground pen, using the shared dashValues.
            objDottedForeGroundPen_2.DashPattern = dashValues;

            objHighlightCPBoundPen1 = new Pen(ForeGround, 6);

            // Example: iAlphaBlending 64 on scheme 1 gives ARGB(64,0,0,0), a translucent black
            // through which earlier drawing stays visible.
            var regionColour = Color.FromArgb(iAlphaBlending, ForeGround);
            objRegionBrush = new SolidBrush(regionColour);
            // Pen(Color) makes a pen of width 1.
            objGeneralPen = new Pen(ForeGround);
        }

        /// <summary>
        /// Called only from InitialiseObject; nothing here reads the scheme, so
        /// ChangeToColourScheme and ToggleBackGround leave these tools untouched.
        /// </summary>
        public void SetUpBackGroundIndependentTools()
        {
            // Only the major axes pen is blended with iAlphaBlending; the minor axes pen below is
            // opaque green.
            var majorAxesPenColor = Color.FromArgb(iAlphaBlending, 255, 0, 0);
            objMajorAxesPen = new Pen(majorAxesPenColor, 2);

            var minorAxesPenColor = Color.FromArgb(0, 128, 0);
            // Width 0 makes GDI+ draw the thinnest line the device allows, whatever the graphics
            // transform.
            objMinorAxesPen = new Pen(minorAxesPenColor, 0);

            Color colorBlack = Color.Black;

            objThinBlackDottedPen = new Pen(colorBlack, 2);
            objThinBlackDottedPen.DashPattern = dashValues;

            Color colorBlack2 = Color.Black;
            objBlackDottedPen = new Pen(colorBlack2, 3);
            objBlackDottedPen.DashPattern = dashValues;

            Color colorBlack3 = Color.Black;
            objThickBlackDottedPen = new Pen(colorBlack3, 5);
            objThickBlackDottedPen.DashPattern = dashValues;

            Color colorBlack4 = Color.Black;
            objThinBlackPen = new Pen(colorBlack4, 2);

            Color colorBlack5 = Color.Black;
            objBlackPen = new Pen(colorBlack5, 3);

            Color colorBlack6 = Color.Black;
            objThickBlackPen = new Pen(colorBlack6, 5);

            Color colorWhite = Color.White;
            objWhiteDottedPen = new Pen(colorWhite, 2);
            objWhiteDottedPen.DashPattern = dashValues;

            var colorWhite2 = Color.FromArgb(255, 255, 255);
            objWhitePenThin = new Pen(colorWhite2, 3);

            var colorWhite3 = Color.FromArgb(255, 255, 255);
            objWhitePenVeryThin = new Pen(colorWhite3, 2);

            var colorWhite4 = Color.FromArgb(255, 255, 255);
            objWhitePenThick = new Pen(colorWhite4, 5);

            var colorWhite5 = Color.FromArgb(255, 255, 255);
            objWhitePenUltraThick = new Pen(colorWhite5, 10);

            var colorRed1 = Color.FromArgb(255, 0, 0);
            objRedPenVeryThin = new Pen(colorRed1, 2);

            var colorRed2 = Color.FromArgb(255, 0, 0);
            objRedPenUltraThick = new Pen(colorRed2, 10);

            Color colorGrey = Color.Gray;
            objGreyDottedPen = new Pen(colorGrey, 2);
            objGreyDottedPen.DashPattern = dashValues;

            Color colorGrey1 = Color.Gray;
            objGreyThinPen = new Pen(colorGrey1, 2);

            Color colorGrey2 = Color.Gray;
            objGreyPen = new Pen(colorGrey2, 3);

            Color colorOrange = Color.Orange;
            // Fixed orange at width 4, unlike objHighlightCPBoundPen1, which follows the
            // foreground colour at width 6.
            objHighlightCPBoundPen2 = new Pen(colorOrange, 4);

            SetUpRegionsOFFOutlinePen();

            var whiteColor = Color.FromArgb(255, 255, 255, 255);
            objWhiteBrush = new SolidBrush(whiteColor);

            var redColor = Color.FromArgb(255, 255, 0, 0);
            objRedBrush = new SolidBrush(redColor);

            var greenColor = Color.FromArgb(255, 0, 200, 0);
            objGreenBrush = new SolidBrush(greenColor);

            var greyColor = Color.FromArgb(255, 128, 128, 128);
            objGreyBrush = new SolidBrush(greyColor);

            var axeslabelsColor = Color.FromArgb(255, 255, 128, 0);
            objAxeslabelsBrush = new SolidBrush(axeslabelsColor);

            // The font family name comes from the DRAW_FONT resource string; both fonts are bold,
            // sized in points, 8.75 normal and 10.75 highlighted.
            objNodeFont = new Font(RTData.resManager.GetString("DRAW_FONT"), 8.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            objHightLightNodeFont = new Font(RTData.resManager.GetString("DRAW_FONT"), 10.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        }

        /// <summary>
        /// Each call makes a new 2-wide dashed blue pen from the shared dashValues, so it needs
        /// InitialiseObject to have set them first.
        /// </summary>
        public void SetUpRegionsOFFOutlinePen()
        {
            var RegionsOFFOutlineColor = Color.Blue;
            objRegionsOFFOutlinePen = new Pen(RegionsOFFOutlineColor, 2);
            objRegionsOFFOutlinePen.DashPattern = dashValues;
        }
    }
}
