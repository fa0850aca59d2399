/*
 * Edits the radial region width of the reservoir geometry. Load copies
 * PMData.ResGeometry.dRegionWidths into a working array and shows the width of the current
 * sublayer. OK applies a non-negative typed width to every layer, writes the array back, recounts
 * the radial regions, updates the areal region IDs and repaints. Pressing Return in the text box
 * clicks OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.ComponentModel;
using System.Globalization;
using System.Threading;

namespace PMNumDataPrep
{
    public class CFrmRadialConfiguration : Form
    {

        C2DCalculation objC2DCalculation = null;
        CReservoirData RTData = null;
        PMResData PMData = null;
        /// <summary>
        /// Working copy of the per-layer widths, created in Load; the OK handler depends on Load
        /// having run first.
        /// </summary>
        double[] dCopyRegionWidths;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtRadialRegion;
        private System.Windows.Forms.Label lbl_RadialRegion;
        private System.Windows.Forms.Label lbl_Units;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public CFrmRadialConfiguration(C2DCalculation objC2DCalculation, CReservoirData RTData, PMResData PMData)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.RTData = RTData;
            this.PMData = PMData;
            this.objC2DCalculation = objC2DCalculation;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFrmRadialConfiguration));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbl_Units = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtRadialRegion = new System.Windows.Forms.TextBox();
            this.lbl_RadialRegion = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.lbl_Units);
            this.groupBox1.Controls.Add(this.txtRadialRegion);
            this.groupBox1.Controls.Add(this.lbl_RadialRegion);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            resources.ApplyResources(this.lbl_Units, "lbl_Units");
            this.lbl_Units.MaximumSize = new System.Drawing.Size(30, 17);
            this.lbl_Units.MinimumSize = new System.Drawing.Size(30, 17);
            this.lbl_Units.Name = "lbl_Units";
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.MaximumSize = new System.Drawing.Size(87, 27);
            this.btnCancel.MinimumSize = new System.Drawing.Size(87, 27);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.MaximumSize = new System.Drawing.Size(87, 27);
            this.btnOK.MinimumSize = new System.Drawing.Size(87, 27);
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            resources.ApplyResources(this.txtRadialRegion, "txtRadialRegion");
            this.txtRadialRegion.Name = "txtRadialRegion";
            this.txtRadialRegion.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txtRadialRegion_PreviewKeyDown);
            resources.ApplyResources(this.lbl_RadialRegion, "lbl_RadialRegion");
            this.lbl_RadialRegion.MaximumSize = new System.Drawing.Size(180, 17);
            this.lbl_RadialRegion.MinimumSize = new System.Drawing.Size(180, 17);
            this.lbl_RadialRegion.Name = "lbl_RadialRegion";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFrmRadialConfiguration";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CFrmRadialConfiguration_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            int i;
            double dRegionWidth = CUnitConversion.fGetDialogValue(txtRadialRegion, (int)PM_PARAMETER.DISTANCE);
            // A negative value leaves the copied widths unchanged, but the code below still writes
            // them back and recounts the regions.
            if (dRegionWidth >= 0)
            {
                dCopyRegionWidths[RTData.iCurrentSubLayer] = dRegionWidth;

                // The typed width replaces the width of every layer, not only that of the current
                // sublayer.
                for (i = 0; i < puConstants.MAX_NUMBER_OF_LAYER; i++)
                {                
                    this.dCopyRegionWidths[i] = dRegionWidth;
                }
            }

            // The region count starts at 1 and gains one for each positive layer width, capped at
            // 2, so it ends as 1 when no layer width is positive and 2 otherwise. Example: widths
            // of 0 on all layers give 1; a width of 50 copied to all layers counts 1+1 and then
            // stays capped at 2. The current region is reset to 0 at the same time.
            PMData.ResGeometry.iNumRadialRegions = 1;
            RTData.iCurrentRegion = 0;
            for(i=0;i<puConstants.MAX_NUMBER_OF_LAYER;i++)
            {
                PMData.ResGeometry.dRegionWidths[i] = this.dCopyRegionWidths[i];
                
                if (PMData.ResGeometry.dRegionWidths[i] > 0)
                {
                    PMData.ResGeometry.iNumRadialRegions = PMData.ResGeometry.iNumRadialRegions + 1;
                }

                if (PMData.ResGeometry.iNumRadialRegions > 2)
                {
                    PMData.ResGeometry.iNumRadialRegions = 2;
                }
            }

            // Runs after the count is final so the model's region IDs follow iNumRadialRegions.
            objC2DCalculation.UpdateArealRegionsID(PMData.ResGeometry.iNumRadialRegions);

            objC2DCalculation.DoPaint();

            this.Close ();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close ();
        }

        private void CFrmRadialConfiguration_Load(object sender, System.EventArgs e)
        {
            //
            //  set the dialog window's font to Calibri size 11
            //
            int i;

            // Only direct children get the font; the controls inside groupBox1 inherit it.
            foreach (Control ctrl in this.Controls)
            {
                ctrl.Font = new System.Drawing.Font("Calibri", 11);
            }

            CultureInfo cinfo = new CultureInfo("en-US");
            if (string.Compare(Thread.CurrentThread.CurrentCulture.DisplayName, cinfo.DisplayName) != 0)
            {
                foreach (Control ctrl in this.Controls)
                {
                    CUnitConversion.LoadResourceString(ctrl, "CFrmRadialConfiguration", System.Reflection.Assembly.GetExecutingAssembly());
                }

                if (!string.IsNullOrEmpty(CUnitConversion.szLoadString("CFrmRadialConfiguration.Text", "CFrmRadialConfiguration", System.Reflection.Assembly.GetExecutingAssembly())))
                {
                    this.Text = CUnitConversion.szLoadString("CFrmRadialConfiguration.Text", "CFrmRadialConfiguration", System.Reflection.Assembly.GetExecutingAssembly());
                }
            }

            // Rebuilt from the shared geometry each time the form loads, so an earlier cancelled
            // edit leaves nothing behind.
            dCopyRegionWidths = new double[puConstants.MAX_NUMBER_OF_LAYER];
            for (i = 0; i < puConstants.MAX_NUMBER_OF_LAYER; i++)
            {
                dCopyRegionWidths[i] = PMData.ResGeometry.dRegionWidths[i];
            }

            // Shows only the current sublayer's width, although OK applies the entered value to
            // all layers.
            CUnitConversion.DisplayParameterValue((int)PM_PARAMETER.DISTANCE, this.txtRadialRegion, this.lbl_Units, this.dCopyRegionWidths[RTData.iCurrentSubLayer]);
        }

        private void txtRadialRegion_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnOK.PerformClick();
            }
        }
    }
}
