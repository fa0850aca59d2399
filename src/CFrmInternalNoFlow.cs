/*
 * Edits one internal line in a grid, working on local copies: the constructor turns each control
 * point's fraction z into a distance along the line, FillGrid and ReadGrid move the copies to and
 * from the grid, the add and remove buttons shift them, and only OK writes fractions, interpolated
 * x and y, and flags back to the line before repainting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PMNumDataPrep
{
    // Control points and no-flow flags of the internal line RTData.iCurrentLine.
    // The control points lie on the line (ControlPoints[i].z = distance from pt1 / line length) and cut it
    // into iNumControlPoints + 1 segments; Flags[i] marks segment i as a no-flow boundary.
    public class CFrmInternalNoFlow : System.Windows.Forms.Form
    {
        C2DCalculation objC2DCalculation = null;
        CReservoirData RTData = null;
        PMResData PMData = null;

        /// <summary>
        /// Both arrays hold iNumPoints + 1 live entries, one per segment, and 11 slots fit the
        /// ten-point limit set in FillGrid; dDistances[iNumPoints] always holds the line length.
        /// </summary>
        int iNumPoints;
        double dLength;
        double[] dDistances = new double[11];
        bool[] bFlags = new bool[11];

        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.DataGridView dgvSegments;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEnd;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colNoFlow;
        private System.Windows.Forms.Button btnAddPoint;
        private System.Windows.Forms.Button btnRemovePoint;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public CFrmInternalNoFlow(C2DCalculation objC2DCalculation, CReservoirData RTData, PMResData PMData)
        {
            InitializeComponent();
            this.objC2DCalculation = objC2DCalculation;
            this.RTData = RTData;
            this.PMData = PMData;

            AREAL_LINE Line = PMData.ResGeometry.ArealConfig.Lines[RTData.iCurrentLine];
            NODE Node1 = PMData.ResGeometry.Area[Line.pt1];
            NODE Node2 = PMData.ResGeometry.Area[Line.pt2];
            // Straight-line length between the end nodes; control-point fractions are scaled by it
            // here and divided by it again in btnOK_Click.
            dLength = Math.Sqrt((Node2.x - Node1.x) * (Node2.x - Node1.x) + (Node2.y - Node1.y) * (Node2.y - Node1.y));

            iNumPoints = Line.iNumControlPoints;
            for (int i = 0; i < iNumPoints; i++)
            {
                dDistances[i] = Line.ControlPoints[i].z * dLength;
            }
            dDistances[iNumPoints] = dLength;
            for (int i = 0; i <= iNumPoints; i++)
            {
                bFlags[i] = Line.Flags[i];
            }

            lblLine.Text = String.Format("Line {0}: node {1} to node {2}", RTData.iCurrentLine + 1, Line.pt1 + 1, Line.pt2 + 1);
            colEnd.HeaderText = String.Format("Segment end: distance from node {0} ({1})", Line.pt1 + 1, CUnitConversion.GetTitleData((int)PM_PARAMETER.DISTANCE).szUnitName);
            FillGrid();
        }

        private void InitializeComponent()
        {
            this.lblLine = new System.Windows.Forms.Label();
            this.dgvSegments = new System.Windows.Forms.DataGridView();
            this.colEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNoFlow = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnAddPoint = new System.Windows.Forms.Button();
            this.btnRemovePoint = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSegments)).BeginInit();
            this.SuspendLayout();
            this.lblLine.Location = new System.Drawing.Point(12, 9);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(390, 20);
            this.colEnd.Name = "colEnd";
            this.colEnd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colEnd.Width = 250;
            this.colNoFlow.HeaderText = "No flow";
            this.colNoFlow.Name = "colNoFlow";
            this.colNoFlow.Width = 70;
            this.dgvSegments.AllowUserToAddRows = false;
            this.dgvSegments.AllowUserToDeleteRows = false;
            this.dgvSegments.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSegments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colEnd,
            this.colNoFlow});
            this.dgvSegments.Location = new System.Drawing.Point(12, 32);
            this.dgvSegments.MultiSelect = false;
            this.dgvSegments.Name = "dgvSegments";
            this.dgvSegments.RowHeadersWidth = 50;
            this.dgvSegments.Size = new System.Drawing.Size(390, 200);
            this.btnAddPoint.Location = new System.Drawing.Point(12, 240);
            this.btnAddPoint.Name = "btnAddPoint";
            this.btnAddPoint.Size = new System.Drawing.Size(100, 27);
            this.btnAddPoint.Text = "Add point";
            this.btnAddPoint.Click += new System.EventHandler(this.btnAddPoint_Click);
            this.btnRemovePoint.Location = new System.Drawing.Point(118, 240);
            this.btnRemovePoint.Name = "btnRemovePoint";
            this.btnRemovePoint.Size = new System.Drawing.Size(100, 27);
            this.btnRemovePoint.Text = "Remove point";
            this.btnRemovePoint.Click += new System.EventHandler(this.btnRemovePoint_Click);
            this.btnOK.Location = new System.Drawing.Point(222, 276);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(87, 27);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(315, 276);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 27);
            this.btnCancel.Text = "Cancel";
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(414, 315);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.dgvSegments);
            this.Controls.Add(this.btnAddPoint);
            this.Controls.Add(this.btnRemovePoint);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFrmInternalNoFlow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Internal line boundary";
            ((System.ComponentModel.ISupportInitialize)(this.dgvSegments)).EndInit();
            this.ResumeLayout(false);
        }

        // One row per segment: its end point (a control point, or the line's end node in the last row) and its flag
        private void FillGrid()
        {
            dgvSegments.Rows.Clear();
            for (int i = 0; i <= iNumPoints; i++)
            {
                dgvSegments.Rows.Add(CUnitConversion.DisplayStringValue((int)PM_PARAMETER.DISTANCE, dDistances[i]), bFlags[i]);
                dgvSegments.Rows[i].HeaderCell.Value = (i + 1).ToString();
            }
            // The last row ends at the fixed end node, so its distance cannot be edited, and
            // ReadGrid skips it too.
            dgvSegments.Rows[iNumPoints].Cells[0].ReadOnly = true;
            btnAddPoint.Enabled = (iNumPoints < 10);
        }

        private void ReadGrid()
        {
            // Commits a cell still being edited so its value is read below.
            dgvSegments.EndEdit();
            for (int i = 0; i <= iNumPoints; i++)
            {
                if (i < iNumPoints)
                    dDistances[i] = CUnitConversion.fValidateForDoubleValue(Convert.ToString(dgvSegments.Rows[i].Cells[0].Value), (int)PM_PARAMETER.DISTANCE);
                bFlags[i] = Convert.ToBoolean(dgvSegments.Rows[i].Cells[1].Value);
            }
        }

        // Splits the selected segment at its middle
        private void btnAddPoint_Click(object sender, System.EventArgs e)
        {
            // With no cell selected the last segment is split: on a line of length 100 with one
            // point at 40, distances {40,100} become {40,70,100}, and both halves keep the split
            // segment's flag.
            int iSegment = (dgvSegments.CurrentCell != null) ? dgvSegments.CurrentCell.RowIndex : iNumPoints;
            ReadGrid();
            for (int i = iNumPoints + 1; i > iSegment; i--)
            {
                dDistances[i] = dDistances[i - 1];
                bFlags[i] = bFlags[i - 1];
            }
            // The new point is the midpoint of the segment's start (0 for the first segment) and
            // its end, which the shift has moved one slot up.
            dDistances[iSegment] = ((iSegment > 0 ? dDistances[iSegment - 1] : 0.0) + dDistances[iSegment + 1]) / 2.0;
            iNumPoints++;
            FillGrid();
        }

        // Removes the control point at the end of the selected segment, joining it to the next segment
        private void btnRemovePoint_Click(object sender, System.EventArgs e)
        {
            int iSegment = (dgvSegments.CurrentCell != null) ? dgvSegments.CurrentCell.RowIndex : iNumPoints;
            // The last row has no control point to remove.
            if (iSegment >= iNumPoints)
                return;
            ReadGrid();
            // Shifting down drops dDistances[iSegment], so the joined segment keeps the next
            // segment's flag: {40,70,100} with row 0 selected becomes {70,100}.
            for (int i = iSegment; i < iNumPoints; i++)
            {
                dDistances[i] = dDistances[i + 1];
                bFlags[i] = bFlags[i + 1];
            }
            bFlags[iNumPoints] = false;
            iNumPoints--;
            FillGrid();
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            ReadGrid();
            AREAL_LINE Line = PMData.ResGeometry.ArealConfig.Lines[RTData.iCurrentLine];
            NODE Node1 = PMData.ResGeometry.Area[Line.pt1];
            NODE Node2 = PMData.ResGeometry.Area[Line.pt2];

            Line.iNumControlPoints = iNumPoints;
            for (int i = 0; i < iNumPoints; i++)
            {
                // Turns the distance back into a fraction and places the point on the straight
                // line between the nodes: distance 25 on a line of length 100 gives z 0.25 and x =
                // x1 + 0.25 (x2 - x1).
                Line.ControlPoints[i].z = dDistances[i] / dLength;
                Line.ControlPoints[i].x = Node1.x + Line.ControlPoints[i].z * (Node2.x - Node1.x);
                Line.ControlPoints[i].y = Node1.y + Line.ControlPoints[i].z * (Node2.y - Node1.y);
            }
            for (int i = 0; i < 11; i++)
            {
                // All 11 slots are rewritten, so flags beyond the current segment count are
                // cleared.
                Line.Flags[i] = (i <= iNumPoints) && bFlags[i];
            }

            objC2DCalculation.DoPaint();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
