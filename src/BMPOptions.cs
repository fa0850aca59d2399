/*
 * A dialog that manages the background map image in the 2D view. It can switch the map's display
 * on or off, reset the map's scale and origin, remove the map, or clear it and start a new import.
 * The constructor passes in references to the shared reservoir data, the 2D calculation object and
 * the main form. Each handler changes map flags on the reservoir data, resets the calculation
 * object's bitmap origin and scale where needed, and then repaints. Closing only hides the form,
 * so the same instance can be shown again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Reflection;

namespace PMNumDataPrep
{
	public class BMPOptions : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button btnClose;
        private CReservoirData RTData;
        private PMResData PMData;
        private C2DCalculation objC2DCalc;
        private CFrmMain objCFrmMain;
        private CheckBox ckbMapOn;
        private Button btnResetScale;
        private Button btnNewMap;
        private GroupBox groupBox1;
        private Button btnRemoveMap;
        private System.ComponentModel.Container components;

		/// <summary>
		/// If setup throws, the catch disposes the partly built form and then rethrows the same
		/// exception.
		/// </summary>
		public BMPOptions(C2DCalculation objC2DCalculation, CReservoirData RTData, PMResData PMData, CFrmMain ObjCFrmMain)
		{
			try
			{
				
				InitializeComponent();
				
                objC2DCalc = objC2DCalculation;
                this.RTData = RTData;
                this.PMData = PMData;
                objCFrmMain = ObjCFrmMain;
				
			}
			catch
			{
				this.Dispose();
				throw;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BMPOptions));
            this.btnClose = new System.Windows.Forms.Button();
            this.ckbMapOn = new System.Windows.Forms.CheckBox();
            this.btnResetScale = new System.Windows.Forms.Button();
            this.btnNewMap = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnRemoveMap = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.MaximumSize = new System.Drawing.Size(87, 27);
            this.btnClose.MinimumSize = new System.Drawing.Size(87, 27);
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ckbMapOn
            // 
            this.ckbMapOn.Checked = true;
            this.ckbMapOn.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.ckbMapOn, "ckbMapOn");
            this.ckbMapOn.MaximumSize = new System.Drawing.Size(150, 21);
            this.ckbMapOn.MinimumSize = new System.Drawing.Size(150, 21);
            this.ckbMapOn.Name = "ckbMapOn";
            this.ckbMapOn.UseVisualStyleBackColor = true;
            this.ckbMapOn.CheckedChanged += new System.EventHandler(this.ckbMapOn_CheckedChanged);
            // 
            // btnResetScale
            // 
            resources.ApplyResources(this.btnResetScale, "btnResetScale");
            this.btnResetScale.MaximumSize = new System.Drawing.Size(200, 27);
            this.btnResetScale.MinimumSize = new System.Drawing.Size(200, 27);
            this.btnResetScale.Name = "btnResetScale";
            this.btnResetScale.UseVisualStyleBackColor = true;
            this.btnResetScale.Click += new System.EventHandler(this.btnResetScale_Click);
            // 
            // btnNewMap
            // 
            resources.ApplyResources(this.btnNewMap, "btnNewMap");
            this.btnNewMap.MaximumSize = new System.Drawing.Size(200, 27);
            this.btnNewMap.MinimumSize = new System.Drawing.Size(200, 27);
            this.btnNewMap.Name = "btnNewMap";
            this.btnNewMap.UseVisualStyleBackColor = true;
            this.btnNewMap.Click += new System.EventHandler(this.btnNewMap_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnRemoveMap);
            this.groupBox1.Controls.Add(this.ckbMapOn);
            this.groupBox1.Controls.Add(this.btnNewMap);
            this.groupBox1.Controls.Add(this.btnResetScale);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MinimumSize = new System.Drawing.Size(216, 103);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnRemoveMap
            // 
            resources.ApplyResources(this.btnRemoveMap, "btnRemoveMap");
            this.btnRemoveMap.MaximumSize = new System.Drawing.Size(200, 27);
            this.btnRemoveMap.MinimumSize = new System.Drawing.Size(200, 27);
            this.btnRemoveMap.Name = "btnRemoveMap";
            this.btnRemoveMap.UseVisualStyleBackColor = true;
            this.btnRemoveMap.Click += new System.EventHandler(this.btnRemoveMap_Click);
            // 
            // BMPOptions
            // 
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BMPOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.BMPOptions_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		

		/// <summary>
		/// Hiding keeps the instance and its references alive. AcceptButton is this button, so
		/// pressing Enter also hides the dialog.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Hide();
		}

        /// <summary>
        /// Writes the shared flag first, then repaints, so the painter reads the new value.
        /// </summary>
        private void ckbMapOn_CheckedChanged(object sender, EventArgs e)
        {
            RTData.bShowMap = ckbMapOn.Checked;
            objC2DCalc.DoPaint();
        }

        /// <summary>
        /// Answering No returns before anything is changed.
        /// </summary>
        private void btnResetScale_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(RTData.resManager.GetString("ST_BMP_WARNING2"),
                RTData.resManager.GetString("ST_BMP_WARNING"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }

            this.Hide();
            // Clearing bMapCoordsInit marks the map coordinates as needing setup again. Origin 0,0
            // and scale 1,1 are the identity transform, so the image is drawn unscaled before
            // zooming to its extents.
            RTData.bMapCoordsInit = false;
            objC2DCalc.BMP_WOriginX = 0;
            objC2DCalc.BMP_WOriginY = 0;
            objC2DCalc.BMP_ScaleX = 1;
            objC2DCalc.BMP_ScaleY = 1;
            objC2DCalc.ZoomMapExtents();
            
            objC2DCalc.DoPaint();

            objCFrmMain.OpenCFrmReviewMsgBox();            

        }

        /// <summary>
        /// Uses the same confirmation text as removing a map. The map state is fully cleared and
        /// repainted before ImportMapImage runs, so the import starts from a no-map state.
        /// </summary>
        private void btnNewMap_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(RTData.resManager.GetString("ST_BMP_WARNING1"),
                RTData.resManager.GetString("ST_BMP_WARNING"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }
            this.Hide();

            RTData.bMapCoordsInit = false;
            RTData.bUsingMap = false;
            RTData.objMapBitmap = null;
            RTData.bShowMap = false;
            RTData.bMapPorted = false;
            // Placeholder name stored in place of a real file name.
            RTData.szMapFileName = "No-map-file";
            objC2DCalc.BMP_WOriginX = 0;
            objC2DCalc.BMP_WOriginY = 0;
            objC2DCalc.BMP_ScaleX = 1;
            objC2DCalc.BMP_ScaleY = 1;
            objC2DCalc.ZoomMapExtents();

            objC2DCalc.DoPaint();
            objCFrmMain.ImportMapImage();  
            
        }

        /// <summary>
        /// Does the same clearing as btnNewMap_Click but does not start a new import.
        /// </summary>
        private void btnRemoveMap_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(RTData.resManager.GetString("ST_BMP_WARNING1"),
                RTData.resManager.GetString("ST_BMP_WARNING"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }
            this.Hide();

            RTData.bMapCoordsInit = false;
            RTData.bUsingMap = false;
            RTData.objMapBitmap = null;
            RTData.bShowMap = false;
            RTData.bMapPorted = false;
            RTData.szMapFileName = "No-map-file";
            objC2DCalc.BMP_WOriginX = 0;
            objC2DCalc.BMP_WOriginY = 0;
            objC2DCalc.BMP_ScaleX = 1;
            objC2DCalc.BMP_ScaleY = 1;
            objC2DCalc.ZoomMapExtents();

            objC2DCalc.DoPaint();            
        }

        /// <summary>
        /// Both loops visit only the form's direct children, groupBox1 and btnClose. The buttons
        /// inside the group box take the Calibri font because Font is an ambient property.
        /// </summary>
        private void BMPOptions_Load(object sender, EventArgs e)
        {
            IEnumerator objEnumerator = null;
            Control ConSub = null;
            System.Globalization.CultureInfo objCultureInfo;
            objEnumerator = this.Controls.GetEnumerator();
            while (objEnumerator.MoveNext())
            {
                ConSub = (Control)objEnumerator.Current;
                ConSub.Font = new Font("Calibri", 11f);
            }
            objCultureInfo = new System.Globalization.CultureInfo("en-US");
            // Cultures are compared by DisplayName. Any culture other than en-US loads localized
            // text, and the title is replaced only when the lookup returns a non-empty string.
            if (String.Compare(System.Threading.Thread.CurrentThread.CurrentCulture.DisplayName, objCultureInfo.DisplayName) != 0)
            {
                objEnumerator = this.Controls.GetEnumerator();
                while (objEnumerator.MoveNext())
                {
                    ConSub = (Control)objEnumerator.Current;
                    CUnitConversion.LoadResourceString(ConSub, "BMPOptions", System.Reflection.Assembly.GetExecutingAssembly());
                }
                if (!String.IsNullOrEmpty(CUnitConversion.szLoadString("BMPOptions.Text", "BMPOptions", System.Reflection.Assembly.GetExecutingAssembly())))
                {
                    this.Text = CUnitConversion.szLoadString("BMPOptions.Text", "BMPOptions", System.Reflection.Assembly.GetExecutingAssembly());
                }
            }
        }
	}
}
