/*
 * Lists every areal line and deletes the chosen one, letting the user pick which of its two
 * bordering regions the joined region copies. Picking a line asks C2DCalculation.GetRegions for
 * the two region indices, which label the radio buttons and are kept for the delete. After a
 * successful delete the drawing's selection is cleared and the model is saved and repainted. The
 * list is then rebuilt with no line selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PMNumDataPrep
{
    // Removes regions: deleting an internal line joins the two regions it separates (C2DCalculation.DeleteRegion).
    // The line RTData.iCurrentLine is selected when the dialog opens.
    public class CFrmRegionDelete : System.Windows.Forms.Form
    {
        C2DCalculation objC2DCalculation = null;
        CReservoirData RTData = null;
        PMResData PMData = null;

        /// <summary>
        /// Indices into PMData.ReservoirAreal.Regions of the regions on either side of the selected
        /// line. lstLines_SelectedIndexChanged sets them and btnDelete_Click reads them.
        /// </summary>
        int iRegion1;
        int iRegion2;

        private System.Windows.Forms.ListBox lstLines;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbRegion1;
        private System.Windows.Forms.RadioButton rbRegion2;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnClose;

        public CFrmRegionDelete(C2DCalculation objC2DCalculation, CReservoirData RTData, PMResData PMData)
        {
            InitializeComponent();
            this.objC2DCalculation = objC2DCalculation;
            this.RTData = RTData;
            this.PMData = PMData;

            FillLines(RTData.iCurrentLine);
        }

        private void InitializeComponent()
        {
            this.lstLines = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbRegion1 = new System.Windows.Forms.RadioButton();
            this.rbRegion2 = new System.Windows.Forms.RadioButton();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.lstLines.Location = new System.Drawing.Point(12, 12);
            this.lstLines.Name = "lstLines";
            this.lstLines.Size = new System.Drawing.Size(260, 134);
            this.lstLines.SelectedIndexChanged += new System.EventHandler(this.lstLines_SelectedIndexChanged);
            this.groupBox1.Controls.Add(this.rbRegion1);
            this.groupBox1.Controls.Add(this.rbRegion2);
            this.groupBox1.Location = new System.Drawing.Point(12, 152);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(260, 76);
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Joined region takes the properties of";
            this.rbRegion1.Checked = true;
            this.rbRegion1.Location = new System.Drawing.Point(12, 20);
            this.rbRegion1.Name = "rbRegion1";
            this.rbRegion1.Size = new System.Drawing.Size(240, 22);
            this.rbRegion2.Location = new System.Drawing.Point(12, 46);
            this.rbRegion2.Name = "rbRegion2";
            this.rbRegion2.Size = new System.Drawing.Size(240, 22);
            this.btnDelete.Location = new System.Drawing.Point(92, 238);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(87, 27);
            this.btnDelete.Text = "Delete line";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(185, 238);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(87, 27);
            this.btnClose.Text = "Close";
            this.AcceptButton = this.btnDelete;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(284, 277);
            this.Controls.Add(this.lstLines);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFrmRegionDelete";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Remove regions";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void FillLines(int iSelectedLine)
        {
            lstLines.Items.Clear();
            for (int i = 0; i < PMData.ResGeometry.ArealConfig.iNoLines; i++)
            {
                AREAL_LINE Line = PMData.ResGeometry.ArealConfig.Lines[i];
                lstLines.Items.Add(String.Format("Line {0}: node {1} to node {2}", i + 1, Line.pt1 + 1, Line.pt2 + 1));
            }
            // A value of -1 or one past the end leaves nothing selected, which disables Delete and
            // the region choice below. A valid value raises SelectedIndexChanged, which labels the
            // regions.
            if (iSelectedLine >= 0 && iSelectedLine < lstLines.Items.Count)
                lstLines.SelectedIndex = iSelectedLine;
            btnDelete.Enabled = (lstLines.SelectedIndex >= 0);
            groupBox1.Enabled = btnDelete.Enabled;
        }

        private void lstLines_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skips the -1 index seen when no line is selected, so GetRegions never gets it.
            if (lstLines.SelectedIndex < 0)
                return;
            objC2DCalculation.GetRegions(lstLines.SelectedIndex, ref iRegion1, ref iRegion2);
            rbRegion1.Text = String.Format("Region {0}", PMData.ReservoirAreal.Regions[iRegion1].id);
            rbRegion2.Text = String.Format("Region {0}", PMData.ReservoirAreal.Regions[iRegion2].id);
            btnDelete.Enabled = true;
            groupBox1.Enabled = true;
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            RTData.iCurrentLine = lstLines.SelectedIndex;
            // The checked radio button picks whose properties survive, from the indices stored at
            // the last selection change.
            if (objC2DCalculation.DeleteRegion(RTData.iCurrentLine, rbRegion1.Checked ? iRegion1 : iRegion2))
            {
                objC2DCalculation.iSelectedLine = -1;
                objC2DCalculation.bSomethingSelected = false;
                objC2DCalculation.SaveCurrentModel();
                objC2DCalculation.DoPaint();
            }
            // Runs whether or not the delete succeeded, so the list follows the current line count
            // and ends with nothing selected.
            FillLines(-1);
        }
    }
}
