/*
 * Asks for the East and North coordinates of a point picked on a map bitmap and, once two points
 * are given, sets the map's scale and origin. ibmpx and ibmpy are only read here, so their pixel
 * entries come from outside the form. Each OK stores the typed values in dx and dy at index iCount
 * and advances iCount. When the second pair is stored, SetBMPScale receives both coordinate pairs
 * and both pixel pairs, and RTData.bMapCoordsInit is set. The form hides instead of closing, so
 * one instance and its counter persist between points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Reflection;

namespace PMNumDataPrep
{   
    public partial class CFrmMapCoordinates : Form
    {
        #region Intialization
        public CFrmMapCoordinates(C2DCalculation objC2DCalculation,CReservoirData RTData, PMResData PMData)
        {
            try
            {
                InitializeComponent();
                objC2DCalc = objC2DCalculation;

                iCount = 0;
                // The arrays hold exactly two entries, one per reference point. TitleData supplies
                // the Geospatial unit name used for the unit labels, since bInUTMOnly starts true.
                dx = new double[2];
                dy = new double[2];
                ix = new int[2];
                iy = new int[2];
                ibmpx = new int[2];
                ibmpy = new int[2];
                this.RTData = RTData;
                this.PMData = PMData;
                TitleData = CUnitConversion.GetTitleData(Convert.ToInt32(modDefines.UNITCONSTANTS.Geospatial));
                bInUTMOnly = true;
            }
            catch (OutOfMemoryException a)
            {
                PerformGlobalSignaling.OnProgramTerminatingEvent(a, '0');
            }
            catch (Exception ex)
            {
                CExceptionHandler.ShowErrors(ex);
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFrmMapCoordinates));
            this.lblEast = new System.Windows.Forms.Label();
            this.lblNorth = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtEast = new System.Windows.Forms.TextBox();
            this.txtNorth = new System.Windows.Forms.TextBox();
            this.lblStaticEast = new System.Windows.Forms.Label();
            this.lblStaticNorth = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.lblEast, "lblEast");
            this.lblEast.MaximumSize = new System.Drawing.Size(70, 17);
            this.lblEast.MinimumSize = new System.Drawing.Size(70, 17);
            this.lblEast.Name = "lblEast";

            resources.ApplyResources(this.lblNorth, "lblNorth");
            this.lblNorth.MaximumSize = new System.Drawing.Size(90, 17);
            this.lblNorth.MinimumSize = new System.Drawing.Size(90, 17);
            this.lblNorth.Name = "lblNorth";

            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.MaximumSize = new System.Drawing.Size(87, 27);
            this.btnOK.MinimumSize = new System.Drawing.Size(87, 27);
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);

            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.MaximumSize = new System.Drawing.Size(87, 27);
            this.btnCancel.MinimumSize = new System.Drawing.Size(87, 27);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            resources.ApplyResources(this.txtEast, "txtEast");
            this.txtEast.Name = "txtEast";
            this.txtEast.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txtEast_PreviewKeyDown);

            resources.ApplyResources(this.txtNorth, "txtNorth");
            this.txtNorth.Name = "txtNorth";
            this.txtNorth.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txtNorth_PreviewKeyDown);

            resources.ApplyResources(this.lblStaticEast, "lblStaticEast");
            this.lblStaticEast.MaximumSize = new System.Drawing.Size(32, 17);
            this.lblStaticEast.MinimumSize = new System.Drawing.Size(32, 17);
            this.lblStaticEast.Name = "lblStaticEast";

            resources.ApplyResources(this.lblStaticNorth, "lblStaticNorth");
            this.lblStaticNorth.MaximumSize = new System.Drawing.Size(32, 17);
            this.lblStaticNorth.MinimumSize = new System.Drawing.Size(32, 17);
            this.lblStaticNorth.Name = "lblStaticNorth";
            this.lblStaticNorth.Click += new System.EventHandler(this.lblStaticNorth_Click);

            this.groupBox1.Controls.Add(this.txtEast);
            this.groupBox1.Controls.Add(this.lblStaticNorth);
            this.groupBox1.Controls.Add(this.lblEast);
            this.groupBox1.Controls.Add(this.txtNorth);
            this.groupBox1.Controls.Add(this.lblStaticEast);
            this.groupBox1.Controls.Add(this.lblNorth);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFrmMapCoordinates";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CFrmMapCoordinates_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CFrmMapCoordinates_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        #region Public Variables

        /// <summary>
        /// Index of the next point to store; reaching 2 triggers the scale calculation.
        /// </summary>
        public int iCount;
        public double[] dx;
        public double[] dy;
        public int[] ix;
        public int[] iy;
        /// <summary>
        /// Bitmap pixel positions of the two points, matched to dx and dy by index.
        /// </summary>
        public int[] ibmpx;
        public int[] ibmpy;
        public TITLE_DATA TitleData;
        /// <summary>
        /// When true, Load replaces both unit labels with the Geospatial unit name.
        /// </summary>
        public bool bInUTMOnly;
        #endregion Public Variables

        int iPixelX;
        int iPixelY;
        double dXFeet;
        double dYFeet;
        double dXFeetPerPixel;
        double dYFeetPerPixel;
        string szMessage;
        CReservoirData RTData;
        PMResData PMData;

        #region Windows Designer objects
        private GroupBox groupBox1;
        private Label lblEast;
        private Label lblNorth;
        private Button btnOK;
        private Button btnCancel;
        private C2DCalculation objC2DCalc;
        private TextBox txtEast;
        private TextBox txtNorth;
        private Label lblStaticEast;
        private Label lblStaticNorth;
        private System.ComponentModel.Container components;
        #endregion Windows Designer objects

        /// <summary>
        /// This event is used when the form is closed by pressing 'X' on Control box/Alt+F4 etc.
        /// Used this event becoz we no longer using the From.Close() method anymore and used
        /// only the Hide().
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CFrmMapCoordinates_FormClosing(object sender, 
                                        FormClosingEventArgs e)
        {
            // Closing is cancelled and the form hidden, so the instance, its counter and its
            // stored points survive a close from the title bar or Alt+F4.
            e.Cancel = true;
            this.Hide();
        }


        private void txtEast_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter in either text box acts as OK.
            if (e.KeyCode == Keys.Return)
            {
                btnOK.PerformClick();
            }
        }

        private void txtNorth_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnOK.PerformClick();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel only hides the form: nothing is stored and iCount is unchanged, so the next
            // showing asks for the same point again.
            this.Hide();
        }

        /// <summary>
        /// Stores the East/North of the map point clicked (ibmpx/ibmpy[iCount]);
        /// the second point sets the map scale and origin.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Values are read in Geospatial units. iCount must be 0 or 1 here because the
                // arrays hold two entries; otherwise the store throws and the general catch
                // reports it.
                dx[iCount] = CUnitConversion.fGetDialogValue(txtEast, Convert.ToInt32(modDefines.UNITCONSTANTS.Geospatial));
                dy[iCount] = CUnitConversion.fGetDialogValue(txtNorth, Convert.ToInt32(modDefines.UNITCONSTANTS.Geospatial));
                ++iCount;

                // For example, the first OK stores index 0 and iCount becomes 1. The second stores
                // index 1, iCount becomes 2, and the scale is set.
                if (iCount == 2)
                {
                    objC2DCalc.SetBMPScale(dx, dy, ibmpx, ibmpy);
                    RTData.bMapCoordsInit = true;
                }
                // The form hides after every stored point, including the first.
                this.Hide();
            }
            catch (OutOfMemoryException a)
            {
                PerformGlobalSignaling.OnProgramTerminatingEvent(a, '0');
            }
            catch (Exception ex)
            {
                CExceptionHandler.ShowErrors(ex);
            }
        }
        
        #region Form Events
        private void CFrmMapCoordinates_Load(object sender, EventArgs e)
        {
            try
            {
                System.Collections.IEnumerator objEnumerator;
                foreach (Control control in Controls)
                    control.Font = new System.Drawing.Font("Calibri", 11);
                CultureInfo en = new CultureInfo("en-US");

                // Localisation is skipped when the culture's display name equals that of en-US.
                if (string.Compare(Thread.CurrentThread.CurrentCulture.DisplayName, en.DisplayName) != 0)
                {
                    //// Localization
                    objEnumerator = this.Controls.GetEnumerator();
                    while (objEnumerator.MoveNext())
                    {
                        Control c = (Control)objEnumerator.Current;
                        CUnitConversion.LoadResourceString(c, "CFrmMapCoordinates", Assembly.GetExecutingAssembly());
                    }

                    if (!string.IsNullOrEmpty(CUnitConversion.szLoadString("CFrmMapCoordinates.Text", "CFrmMapCoordinates", System.Reflection.Assembly.GetExecutingAssembly())))
                    { this.Text = CUnitConversion.szLoadString("CFrmMapCoordinates.Text", "CFrmMapCoordinates", System.Reflection.Assembly.GetExecutingAssembly()); }
                }

         
                // Both boxes start at 0, shown as short lengths with their unit labels; if
                // bInUTMOnly is set, those labels are then overwritten.
                CUnitConversion.DisplayParameterValue(modDefines.SCALAR_TYPE.SCALAR_SHORT_LENGTH, txtEast, lblStaticEast, 0);
            
                    CUnitConversion.DisplayParameterValue(modDefines.SCALAR_TYPE.SCALAR_SHORT_LENGTH, txtNorth, lblStaticNorth, 0);

                    if (bInUTMOnly)
                    {
                        lblStaticEast.Text = TitleData.szUnitName;
                        lblStaticNorth.Text = TitleData.szUnitName;
                    }
                }
            catch (OutOfMemoryException a)
            {
                PerformGlobalSignaling.OnProgramTerminatingEvent(a, '0');
            }
            catch (Exception ex)
            {
                CExceptionHandler.ShowErrors(ex);
            }
        }
        #endregion Form Events

        private void lblStaticNorth_Click(object sender, EventArgs e)
        {

        }

        
    }
}
