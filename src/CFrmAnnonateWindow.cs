using System;
using System.Drawing;
using System.Windows.Forms;

namespace PMNumDataPrep
{
    // Region key: a small floating window beside the 2D drawing with the colour of every region
    // in the current sub-layer (RTData.ColorArray[Regions[k].iColourIndex[sub-layer]]).
    public class CFrmAnnonateWindow : System.Windows.Forms.Form
    {
        private const int iRowHeight = 20;
        private const int iKeyWidth = 120;

        public bool bMainFormClosed;

        CFrmMain objFrmMain = null;
        Panel ReservoirPanel = null;
        CReservoirData RTData = null;
        PMResData PMData = null;
        C2DCalculation objC2DCalculation = null;

        public CFrmAnnonateWindow(CFrmMain objFrmMain, Panel ReservoirPanel, CReservoirData RTData, PMResData PMData, C2DCalculation objC2DCalculation)
        {
            InitializeComponent();
            this.objFrmMain = objFrmMain;
            this.ReservoirPanel = ReservoirPanel;
            this.RTData = RTData;
            this.PMData = PMData;
            this.objC2DCalculation = objC2DCalculation;
            // As an owned window the key stays above the main window and is minimised and closed
            // with it.
            this.Owner = objFrmMain;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(iKeyWidth, iRowHeight);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CFrmAnnonateWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Region key";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CFrmAnnonateWindow_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CFrmAnnonateWindow_Paint);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The key is shown without taking focus from the main window.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        // Number of regions with a colour: the areal regions and the radial composite region
        private int iNumKeyRegions()
        {
            // Example: 3 areal regions and 2 radial regions give 4 key rows. DrawKey reads
            // Regions[k] for each row, so Regions must hold at least that many entries.
            return PMData.ReservoirAreal.iNumRegions + PMData.ResGeometry.iNumRadialRegions - 1;
        }

        // Brings the key up to date with the drawing; shows it beside the drawing when the key is switched on
        public void DrawAnnotWnd()
        {
            // In these cases the key is left as it is, neither shown nor hidden.
            if (!objC2DCalculation.bShowRegionKey || RTData.bElevation || !objFrmMain.Visible)
                return;
            if (!ReservoirPanel.Visible)
            {
                // another tab is shown: the key goes with the drawing
                this.Hide();
                return;
            }

            // Example: 4 rows give a client area of 120 by 88.
            this.ClientSize = new Size(iKeyWidth, iRowHeight * iNumKeyRegions() + 8);
            if (!this.Visible)
            {
                // The key is placed 8 px inside the panel's top right corner only when it is first
                // shown, so a window the user moved keeps its place on later updates.
                this.Location = ReservoirPanel.PointToScreen(new Point(ReservoirPanel.Width - this.Width - 8, 8));
                this.Show();
            }
            this.Invalidate();
        }

        // Draws the key into the top right corner of a picture (the printed drawing)
        public void DrawAnnotWnd(Graphics objGraphics)
        {
            RectangleF rBounds = objGraphics.VisibleClipBounds;
            // The box sits 8 px in from the right and top of the visible clip area and has the
            // same size as the window's client area.
            int iX = (int)rBounds.Right - iKeyWidth - 8;
            int iY = (int)rBounds.Top + 8;

            objGraphics.FillRectangle(Brushes.White, iX, iY, iKeyWidth, iRowHeight * iNumKeyRegions() + 8);
            objGraphics.DrawRectangle(Pens.Black, iX, iY, iKeyWidth, iRowHeight * iNumKeyRegions() + 8);
            DrawKey(objGraphics, iX, iY);
        }

        private void DrawKey(Graphics objGraphics, int iX, int iY)
        {
            for (int k = 0; k < iNumKeyRegions(); k++)
            {
                int iColour = PMData.ReservoirAreal.Regions[k].iColourIndex[RTData.iCurrentSubLayer];
                // The index is clamped to 0..Length-1, so an out-of-range colour index shows the
                // first or last colour. ColorArray must not be empty.
                uint uColour = RTData.ColorArray[Math.Min(Math.Max(iColour, 0), RTData.ColorArray.Length - 1)];
                // The top byte is forced to 0xFF, so every swatch is opaque whatever alpha the
                // entry holds.
                using (SolidBrush objBrush = new SolidBrush(Color.FromArgb((int)(0xFF000000 | uColour))))
                {
                    objGraphics.FillRectangle(objBrush, iX + 8, iY + 8 + k * iRowHeight, 24, iRowHeight - 6);
                }
                objGraphics.DrawRectangle(Pens.Black, iX + 8, iY + 8 + k * iRowHeight, 24, iRowHeight - 6);
                objGraphics.DrawString(String.Format("Region {0}", k + 1), this.Font, Brushes.Black, iX + 40, iY + 8 + k * iRowHeight);
            }
        }

        private void CFrmAnnonateWindow_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // With iY = -4 the rows start 4 px down. For 3 regions the client area is 68 px high
            // and the last swatch ends at 58.
            DrawKey(e.Graphics, 0, -4);
        }

        // Closing the key by hand only hides it (as the Hide key menu does); it closes with the main window
        private void CFrmAnnonateWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only a user close while the main window is open is cancelled; a close for any other
            // reason goes ahead.
            if (!bMainFormClosed && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                // Clearing bShowRegionKey makes DrawAnnotWnd return at once until the key is
                // switched on again.
                objC2DCalculation.bShowRegionKey = false;
                objC2DCalculation.b2DRegionKeyState = false;
                this.Hide();
            }
        }
    }
}
