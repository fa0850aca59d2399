/*
 * Loads the flow flag of edge RTData.iCurrentNode into two radio buttons when the dialog is built,
 * and writes the choice back to PMData only when OK is clicked; Cancel closes without touching the
 * node.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PMNumDataPrep
{
    // Boundary type of the reservoir edge that starts at node RTData.iCurrentNode (NODE.flow: true = constant pressure)
    public class CFrmBoundaryParamaterConfig : System.Windows.Forms.Form
    {
        CReservoirData RTData = null;
        PMResData PMData = null;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbNoFlow;
        private System.Windows.Forms.RadioButton rbConstantPressure;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public CFrmBoundaryParamaterConfig(CReservoirData RTData, PMResData PMData)
        {
            InitializeComponent();
            this.RTData = RTData;
            this.PMData = PMData;

            groupBox1.Text = String.Format("Edge {0}", RTData.iCurrentNode + 1);
            rbConstantPressure.Checked = PMData.ResGeometry.Area[RTData.iCurrentNode].flow;
            rbNoFlow.Checked = !rbConstantPressure.Checked;
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbNoFlow = new System.Windows.Forms.RadioButton();
            this.rbConstantPressure = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.groupBox1.Controls.Add(this.rbNoFlow);
            this.groupBox1.Controls.Add(this.rbConstantPressure);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 76);
            this.groupBox1.TabStop = false;
            this.rbNoFlow.Location = new System.Drawing.Point(12, 20);
            this.rbNoFlow.Name = "rbNoFlow";
            this.rbNoFlow.Size = new System.Drawing.Size(180, 22);
            this.rbNoFlow.Text = "No flow";
            this.rbConstantPressure.Location = new System.Drawing.Point(12, 46);
            this.rbConstantPressure.Name = "rbConstantPressure";
            this.rbConstantPressure.Size = new System.Drawing.Size(180, 22);
            this.rbConstantPressure.Text = "Constant pressure";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(12, 98);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(87, 27);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(125, 98);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 27);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(224, 137);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFrmBoundaryParamaterConfig";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Boundary type";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Only the constant-pressure button is read: both buttons sit in groupBox1 and the
            // constructor checks exactly one, so No flow maps to false.
            PMData.ResGeometry.Area[RTData.iCurrentNode].flow = rbConstantPressure.Checked;
            this.Close();
        }
    }
}
