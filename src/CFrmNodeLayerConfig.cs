/*
 * Shows one grid row per reservoir node and writes the user's edits back into
 * PMData.ResGeometry.Area. Each row holds a selection image, a 1-based node number, x and y
 * converted for display, z, a boundary condition, and one thickness column per sub-layer.
 * PopulateDataGrid is the central refresh: handlers change node data, call it, then save the model
 * through objC2DCalculation and sometimes repaint. bPopulatingDataGrid is raised during
 * programmatic refreshes so the spinner and click handlers ignore the events those refreshes
 * cause. m_iNoOfSubLayersCol tracks how many thickness columns exist, and CreateColumn and
 * DeleteColumn keep it equal to iNumSubLayers. Closing the window only hides it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.Globalization;

namespace PMNumDataPrep
{
    public partial class CFrmNodeLayerConfig : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewImageColumn Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn Node;
        private System.Windows.Forms.DataGridViewTextBoxColumn x;
        private System.Windows.Forms.DataGridViewTextBoxColumn y;
        private System.Windows.Forms.DataGridViewTextBoxColumn z;
        private System.Windows.Forms.DataGridViewTextBoxColumn Boundary_Condition;
        private System.Windows.Forms.DataGridViewTextBoxColumn Sub_Layer_1_Thickness;
        private System.Windows.Forms.Button btnRemoveLayer;
        private System.Windows.Forms.Button btnInsertLayer;
        /// <summary>
        /// Last thickness value read from a cell in column 6 or later by CellClick or CellEndEdit,
        /// in the units the grid displays; btnApplyThickness_Click copies it to every node.
        /// </summary>
        public double dCurrentVal;
        /// <summary>
        /// Last z value read from column 4 by CellClick or CellEndEdit; btnZValue_Click copies it
        /// to every node.
        /// </summary>
        public double dCurrentZVal;
        /// <summary>
        /// Column of the last clicked cell, stored even for header clicks. The layer and apply
        /// buttons use it to pick their target; column 6 is sub-layer index 0.
        /// </summary>
        public int iCurrentColNum;
        /// <summary>
        /// Row of the last clicked cell; -1 when a header was clicked.
        /// </summary>
        public int iCurrentRowNum;
        private System.Windows.Forms.Button btnApplyThickness;
        private System.Windows.Forms.Button btnZValue;
        private System.Windows.Forms.Button btnHide;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.NumericUpDown numericUpDown1;
        /// <summary>
        /// Shared calculation object that saves the model, repaints, computes planes, counts
        /// selected nodes and inserts or removes layers.
        /// </summary>
        private C2DCalculation objC2DCalculation;
        private CReservoirData RTData;
        private PMResData PMData;
        private NODE[] CopyReservoirArea;

        /// <summary>
        /// Number of thickness columns currently in the grid; starts at 1 for the designer's first
        /// thickness column, and the column loops in PopulateDataGrid rely on it being exact.
        /// </summary>
        private int m_iNoOfSubLayersCol;
        private CFrmMain pParentForm;
        /// <summary>
        /// Raised while code rather than the user is filling the grid or setting numericUpDown1, so
        /// numericUpDown1_ValueChanged and dataGridView1_CellClick return early instead of saving
        /// or toggling.
        /// </summary>
        private Boolean bPopulatingDataGrid;
        private Boolean bChangingCell;
        private System.ComponentModel.Container components;


        public CFrmNodeLayerConfig(CFrmMain pParent, C2DCalculation objC2DCalculation, CReservoirData RTData, PMResData PMData)
        {
            // success stays false if InitializeComponent or an assignment throws, and the finally
            // block then disposes the half-built form before the exception propagates.
            bool success = false;

            try
            {
                InitializeComponent();
                this.objC2DCalculation = objC2DCalculation;
                this.PMData = PMData;
                this.RTData = RTData;
                dCurrentVal = 0.0;
                dCurrentZVal = 0.0;
                iCurrentColNum = 0;
                iCurrentRowNum = 0;
                m_iNoOfSubLayersCol = 1;
                pParentForm = pParent;
                bPopulatingDataGrid = false;
                bChangingCell = false;
                success = true;
            }
            finally
            {
                if (success == false)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch: clears rows, cuts back to the seven fixed and
        /// first-thickness columns, adds one row per node, and then adds columns for sub-layers 2
        /// and up.
        /// </summary>
        public void SetUpDataGrid()
        {
            int iNoOfSubLayersCol = 1;
            
            bPopulatingDataGrid = true;

            // Rows are cleared first, and setting ColumnCount to 7 drops any extra thickness
            // columns from the right end.
            dataGridView1.RowCount = 0;
            dataGridView1.ColumnCount = 7;


            // Set while bPopulatingDataGrid is raised, so this spinner change does not trigger a
            // save or a layer change.
            numericUpDown1.Value = Convert.ToDecimal(iNoOfSubLayersCol);
            // The counter is reset to 1 before CreateColumn increments it once per added column.
            // With iNumSubLayers = 3, the loop calls CreateColumn(2) and CreateColumn(3), and the
            // counter ends at 3.
            m_iNoOfSubLayersCol = 1;
            // Rows must exist before CreateColumn runs, because it writes a thickness into every
            // row.
            dataGridView1.Rows.Add(PMData.ResGeometry.iNumNodes);
            for (int i = 2; i <= PMData.ResGeometry.iNumSubLayers; ++i)
            {
                CreateColumn(i);
            }

            numericUpDown1.Value = Convert.ToDecimal(PMData.ResGeometry.iNumSubLayers);
            m_iNoOfSubLayersCol = PMData.ResGeometry.iNumSubLayers;

            bPopulatingDataGrid = false;
        }



        /// <summary>
        /// Forwards to PopulateDataGrid; this three-argument overload is separate from the
        /// parameterless Control.Update used in ShowIndex.
        /// </summary>
        public void Update(Boolean bRefresh, int iMoveCheck, int iNodeNum)
        {
            PopulateDataGrid(bRefresh, iMoveCheck, iNodeNum);

        }

        /// <summary>
        /// Appends the thickness column for sub-layer iNoSubLayer (1-based) and fills it from
        /// thickness[iNoSubLayer - 1]. Every Area entry up to RowCount must therefore have that
        /// many thickness values.
        /// </summary>
        public void CreateColumn(int iNoSubLayer)
        {
            DataGridViewTextBoxColumn col = null;
            int i;
            String strCurVal = null;

            /* Create Columns */
            col = new DataGridViewTextBoxColumn();
            // The header text puts the number between two resource strings with spaces for
            // display. The Name uses other resource strings without spaces, and that Name is the
            // key DeleteColumn and DeleteColumns use to remove the column.
            col.HeaderText = RTData.resManager.GetString("ST_SUB_LAYER1") + " " + iNoSubLayer + " " + RTData.resManager.GetString("ST_THICKNESS1");
            col.Name = RTData.resManager.GetString("ST_SUB_LAYER2") + iNoSubLayer + RTData.resManager.GetString("ST_THICKNESS2");
            col.Width = 75;
            Color cDefaultValue = Color.LightGray;
            col.DefaultCellStyle.BackColor = cDefaultValue;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(col);

            // Keeps the counter equal to the number of thickness columns; PopulateDataGrid's while
            // loop depends on this to terminate.
            ++m_iNoOfSubLayersCol;

            for (i = 0; i < dataGridView1.RowCount; ++i)
            {
                strCurVal = RTData.resManager.GetString("ST_SUB_LAYER2") + iNoSubLayer + RTData.resManager.GetString("ST_THICKNESS2");

                // Writes the stored value without unit conversion; when called from
                // PopulateDataGrid, its later row loop overwrites the cell with the user-unit
                // value.
                dataGridView1.Rows[i].Cells[strCurVal].Value = PMData.ResGeometry.Area[i].thickness[iNoSubLayer - 1];
            }
        }

        /************************PopulateDataGrid*****************************/
        /**                                                                    **/
        /**	Fills the table from the nodes: selection, id, x, y, z,            **/
        /**	boundary condition and the sub-layer thicknesses in user           **/
        /**	units. bRefresh also matches the rows and thickness columns        **/
        /**	to the number of nodes and sub-layers. With three nodes            **/
        /**	selected the planes set the z and thickness of the others.         **/
        /************************************************************************/
        public void PopulateDataGrid(Boolean bRefresh, int iMoveCheck, int iNodeNum)
        {
            ComponentResourceManager resources = null;
            Image imgCondition;
            Image imgNoConditions;
            TITLE_DATA TitleData = null;
            double dX = 0.0, dY = 0.0;
            int i, j;

            bPopulatingDataGrid = true;

            // When three nodes are selected, the planes are recalculated before any value is read,
            // so the rows show the updated z and thickness.
            if (GetNumberOfSelectedNodes() == (int)PM_SELECTED_NODES.TRIANGLE)
            {
                objC2DCalculation.CalculatePlanes(1);
            }

            if (bRefresh)
            {
                // Only a refresh changes the row count; non-refresh calls rely on the rows already
                // matching the nodes.
                dataGridView1.RowCount = PMData.ResGeometry.iNumNodes;

                // Adds columns one at a time from the right. For example, a counter of 1 with 3
                // sub-layers calls CreateColumn(2) and then CreateColumn(3).
                while (m_iNoOfSubLayersCol < PMData.ResGeometry.iNumSubLayers)
                {
                    CreateColumn(m_iNoOfSubLayersCol + 1);
                }
                // Removes columns from the right down to the sub-layer count, but never below 1,
                // because DeleteColumn cannot remove the first thickness column.
                while (m_iNoOfSubLayersCol > PMData.ResGeometry.iNumSubLayers && m_iNoOfSubLayersCol > 1)
                {
                    DeleteColumn(m_iNoOfSubLayersCol);
                }
                if (PMData.ResGeometry.iNumSubLayers >= 1)
                {
                    // Set while bPopulatingDataGrid is raised, so the spinner follows the model
                    // without re-entering its handler; UpdateParent then lets the main form
                    // rebuild its layer view.
                    numericUpDown1.Value = Convert.ToDecimal(PMData.ResGeometry.iNumSubLayers);
                    UpdateParent();
                }
            }

            // The tick and cross images are loaded from this form's resources on every call.
            resources = new ComponentResourceManager(typeof(CFrmNodeLayerConfig));
            imgCondition = ((Image)(resources.GetObject("tick1")));
            imgNoConditions = ((Image)(resources.GetObject("cross1")));
            TitleData = CUnitConversion.GetTitleData((int)PM_PARAMETER.DISTANCE);

            // Bounded by both counts, so a grid with fewer rows than nodes is filled only as far
            // as it goes.
            for (i = 0; i < PMData.ResGeometry.iNumNodes && i < dataGridView1.RowCount; ++i)
            {
                NODE objNode = PMData.ResGeometry.Area[i];
                DataGridViewRow objRow = dataGridView1.Rows[i];

                objRow.Cells[0].Value = objNode.selected ? imgCondition : imgNoConditions;
                // Node numbers are shown 1-based, while Area and the rows are 0-based.
                objRow.Cells[1].Value = i + 1;

                dX = objNode.x;
                dY = objNode.y;
                // Converts in place, with dX and dY used as both input and ref output, before the
                // user-unit conversion.
                objC2DCalculation.ConvertFromNEtoSE(dX, dY, ref dX, ref dY);
                objRow.Cells[2].Value = CUnitConversion.fConvertInternalToUserUnit(TitleData, dX);
                objRow.Cells[3].Value = CUnitConversion.fConvertInternalToUserUnit(TitleData, dY);
                objRow.Cells[4].Value = CUnitConversion.fConvertInternalToUserUnit(TitleData, objNode.z);

                // Boundary nodes are the first iNumNodes - iNumInternalNodes entries. With 10
                // nodes and 4 internal, rows 0 to 5 show a condition and rows 6 to 9 stay blank.
                if (i < PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes)
                {
                    objRow.Cells[5].Value = objNode.flow ? "Constant Pressure" : "No Flow";
                }
                else
                {
                    objRow.Cells[5].Value = "";
                }

                // Sub-layer j is column 6 + j; the column bound skips layers that have no column
                // yet.
                for (j = 0; j < PMData.ResGeometry.iNumSubLayers && 6 + j < dataGridView1.ColumnCount; ++j)
                {
                    objRow.Cells[6 + j].Value = CUnitConversion.fConvertInternalToUserUnit(TitleData, objNode.thickness[j]);
                }
            }

            // Shading is reapplied because selection may have changed since the last fill.
            ShadeZandThickness();

            bPopulatingDataGrid = false;
        }

        /************************DeleteColumns*********************************/
        /**                                                                    **/
        /**	Deletes a set number of columns from the right 			           **/
        /**	without deleting the fixed columns.       			               **/
        /************************************************************************/
        public void DeleteColumns()
        {
            int iCurSubLayer;
            int iNoColumnsToRemove = dataGridView1.ColumnCount - 7 + 1;
            int iStrSubLayerNum = dataGridView1.ColumnCount - 1;

            for (int i = iStrSubLayerNum; i >= 7; --i)
            {
                iCurSubLayer = iNoColumnsToRemove;
                --iNoColumnsToRemove;
                dataGridView1.Columns.Remove(RTData.resManager.GetString("ST_SUB_LAYER2") + iCurSubLayer + RTData.resManager.GetString("ST_THICKNESS2"));
            }
            // This spinner change is not wrapped in bPopulatingDataGrid, so if the value differs
            // from 1, numericUpDown1_ValueChanged runs its full path.
            numericUpDown1.Value = Convert.ToDecimal(1);
            m_iNoOfSubLayersCol = 1;
        }

        /// <summary>
        /// Shows the form with the x cell of node RTData.iCurrentNode selected and made current;
        /// other rows have their x cell deselected. A value of -1 leaves the selection untouched.
        /// </summary>
        public void ShowIndex()
        {
            int i;

            if (RTData.iCurrentNode != -1)
            {
                for (i = 0; i < dataGridView1.RowCount; ++i)
                {
                    if (RTData.iCurrentNode == i)
                    {
                        dataGridView1.Rows[i].Cells[2].Selected = true;
                        dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[2];
                    }
                    else
                    {
                        dataGridView1.Rows[i].Cells[2].Selected = false;
                    }
                }
            }
            this.Show();
            this.BringToFront();
            // This is the parameterless Control.Update, which repaints at once, not the
            // three-argument overload above.
            this.Update();
        }


        private void btnHide_Click(System.Object sender, System.EventArgs e)
        {
            Hide();
        }

        /************************numericUpDown1_ValueChanged*******************/
        /**                                                                    **/
        /**	Standard event handler which deals with            	               **/
        /**	the number of sub-layers being changed.       	               **/
        /************************************************************************/
        private void numericUpDown1_ValueChanged(System.Object sender, System.EventArgs e)
        {
            int index = 1;

            // Ignores changes made by code during a refresh.
            if (bPopulatingDataGrid == true)
                return;

            Decimal iNumThicknesses;

            bool bFlag = false;

            // With more than one node, the model is saved before the layer count changes, and
            // PopulateDataGrid(true, ...) then adds or removes thickness columns to match.
            if (PMData.ResGeometry.iNumNodes > 1)
            {
                // save current model
                objC2DCalculation.SaveCurrentModel();

                // Records whether layers were added, so materials are applied only on growth.
                if (PMData.ResGeometry.iNumSubLayers < Convert.ToInt32(numericUpDown1.Value))
                {
                    bFlag = true;
                }

                iNumThicknesses = numericUpDown1.Value;
                PMData.ResGeometry.iNumSubLayers = Convert.ToInt32(iNumThicknesses);

                PopulateDataGrid(true, 0, 0);
            }
            else
            {
                // With zero or one node, the spinner is pushed back down by one. Each set raises
                // this handler again, so the value steps back until it reaches 1; for example, a
                // change from 1 to 2 is reset to 1.
                Decimal Index = Convert.ToDecimal(index);
                if (numericUpDown1.Value > Index)
                {
                    Decimal Copy;

                    Copy = numericUpDown1.Value;
                    --Copy;
                    numericUpDown1.Value = Copy;
                }
            }

            UpdateParent();

            if (bFlag == true)
            {
                // Runs after the new count is stored and the grid and parent view are rebuilt.
                objC2DCalculation.ApplyMaterialsToNewLayer();
            }
        }

        /************************numericUpDown1_Click**************************/
        /**                                                                    **/
        /**	Standard event handler to update bPopulatingDataGrid.			   **/
        /************************************************************************/
        private void numericUpDown1_Click(System.Object sender, System.EventArgs e)
        {
            // Clears the guard on a click, so value changes made by the user are processed even if
            // an earlier refresh left the flag set.
            bPopulatingDataGrid = false;
        }

        /// <summary>
        /// Sets fonts, localizes texts when the current culture's display name differs from en-US,
        /// and fills the grid if nodes exist.
        /// </summary>
        private void CFrmNodeLayerConfig_Load(System.Object sender, System.EventArgs e)
        {
            int i;

            foreach (Control control in this.Controls)
            {
                // Only direct children of the form (groupBox1 and btnHide) are set here; nested
                // controls inherit the font unless they set their own.
                control.Font = new System.Drawing.Font("Calibri", 11);
            }

            CultureInfo enCulture = new CultureInfo("en-US");
            // if local culture is not English, modify default strings
            if (string.Compare(Thread.CurrentThread.CurrentCulture.DisplayName, enCulture.DisplayName) != 0)
            {
                foreach (Control control in this.Controls)
                {
                    CUnitConversion.LoadResourceString(control, "CFrmNodeLayerConfig", System.Reflection.Assembly.GetExecutingAssembly());
                }

                for (i = 0; i < dataGridView1.Columns.Count; i++)
                {
                    // A column header is replaced only when a string exists under the column's
                    // Name plus ".HeaderText"; otherwise the designer text stays.
                    if (!string.IsNullOrEmpty(CUnitConversion.szLoadString(string.Concat(dataGridView1.Columns[i].Name, ".HeaderText"), "CFrmNodeLayerConfig", System.Reflection.Assembly.GetExecutingAssembly())))
                    {
                        dataGridView1.Columns[i].HeaderText = CUnitConversion.szLoadString(string.Concat(dataGridView1.Columns[i].Name, ".HeaderText"), "CFrmNodeLayerConfig", System.Reflection.Assembly.GetExecutingAssembly());
                    }
                }

                if (!string.IsNullOrEmpty(CUnitConversion.szLoadString("CFrmNodeLayerConfig.Text", "CFrmNodeLayerConfig", System.Reflection.Assembly.GetExecutingAssembly())))
                {
                    this.Text = CUnitConversion.szLoadString("CFrmNodeLayerConfig.Text", "CFrmNodeLayerConfig", System.Reflection.Assembly.GetExecutingAssembly());
                }
            }

            // With no nodes there is nothing to show, and a refresh would set the row count to
            // zero.
            if (PMData.ResGeometry.iNumNodes > 0)
            {
                PopulateDataGrid(true, 0, 0);
            }
        }


        /********************** CFrmNodeLayerConfig *****************************/
        /**                                                                    **/
        /**	Standard event handler which deals with the                  	   **/
        /**	value in the currently selected cell     		       	           **/
        /**	being changed. This function also checks                 	       **/
        /**	if it is a valid input. And retrives that value          	       **/
        /**	from the selected cell where dataGridView1_Leave 	do not       **/
        /**	work, because when values are pressed then                   	   **/
        /**	clicked in the view are not updated         		       	       **/
        /************************************************************************/
        private void dataGridView1_CellEndEdit(System.Object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Header edits (row -1) and the image column are ignored. Each branch below is tried
            // in order, so the x and y columns bypass ValidCell.
            if (e.RowIndex == -1 || e.ColumnIndex <= 0)	// Not a valid row and col for editing
            {
                return;
            }

            int iNumObjSelected = GetNumberOfSelectedNodes();

            // x and y edits are always stored; the grid is refilled only when three nodes are
            // selected, because the planes depend on node positions.
            if (e.ColumnIndex == 2 || e.ColumnIndex == 3)
            {
                FillStructFrmGrid(e.ColumnIndex, e.RowIndex);

                if (iNumObjSelected == (int)PM_SELECTED_NODES.TRIANGLE)
                {
                    PopulateDataGrid(false, 0, 0);
                }

                objC2DCalculation.SaveCurrentModel();// saves the model, since something has changed  
                objC2DCalculation.DoPaint();
            }
            else if (!ValidCell(e.ColumnIndex, e.RowIndex))
            {
                PopulateDataGrid(false, 0, 0);
            }
            else if (iNumObjSelected != (int)PM_SELECTED_NODES.TRIANGLE)
            {
                FillStructFrmGrid(e.ColumnIndex, e.RowIndex);
                objC2DCalculation.SaveCurrentModel();// saves the model, since something has changed  
            }
            else if (e.ColumnIndex == 4)
            {
                // Remembers the new z for btnZValue_Click. CurrentCell is assumed to be the edited
                // cell, and a failed parse leaves 0.
                double.TryParse(dataGridView1.CurrentCell.Value.ToString(), out dCurrentZVal);

                FillStructFrmGrid(e.ColumnIndex, e.RowIndex);

                // The refill recalculates the planes, so the other nodes' z and thickness follow
                // the edit.
                PopulateDataGrid(false, 0, 0);
                objC2DCalculation.SaveCurrentModel();// saves the model, since something has changed  
            }
            else if (e.ColumnIndex >= 6)
            {
                // Remembers the thickness for btnApplyThickness_Click before it is stored and the
                // planes are refilled.
                double.TryParse(dataGridView1.CurrentCell.Value.ToString(), out dCurrentVal);
                FillStructFrmGrid(e.ColumnIndex, e.RowIndex);

                PopulateDataGrid(false, 0, 0);
                objC2DCalculation.SaveCurrentModel();// saves the model, since something has changed
            }
        }

        private void dataGridView1_CellClick(System.Object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            ComponentResourceManager resources = null;
            Image imgCondition;
            Image imgNoConditions = null;
            imgCondition = null;

            // Stored before the row check, so a header click still changes the column the buttons
            // act on.
            iCurrentColNum = e.ColumnIndex;
            iCurrentRowNum = e.RowIndex;
            if (iCurrentRowNum <= -1) return;

            if (bPopulatingDataGrid == true)
            {
                return;
            }

            switch (iCurrentColNum)
            {
                case 0:
                    // At most three nodes can be selected: once three are, clicking an unselected
                    // node does nothing, while clicking a selected one deselects it.
                    if (objC2DCalculation.GetNumberOfSelectedNodes() == (int)PM_SELECTED_NODES.TRIANGLE && PMData.ResGeometry.Area[iCurrentRowNum].selected == false)
                    {
                        break;
                    }

                    PMData.ResGeometry.Area[iCurrentRowNum].selected = !PMData.ResGeometry.Area[iCurrentRowNum].selected;

                    if (objC2DCalculation.GetNumberOfSelectedNodes() == (int)PM_SELECTED_NODES.TRIANGLE)
                    {
                        // Three collinear nodes cannot define a plane, so the new selection is
                        // undone after the error message; this break skips the repaint.
                        if (CheckForStraightLine())
                        {
                            MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_RES_ERR_22"),
                                            RTData.resManager.GetString("ST_GENERAL_STRING4"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                            PMData.ResGeometry.Area[iCurrentRowNum].selected = false;
                            break;
                        }
                        // A full refill runs only when the third node is selected, because the
                        // planes then change other rows.
                        PopulateDataGrid(false, 0, 0);
                    }
                    else
                    {
                        // In other cases, only this row's image and the shading are updated
                        // instead of refilling the whole grid.
                        resources = new ComponentResourceManager(typeof(CFrmNodeLayerConfig));
                        imgCondition = ((Image)(resources.GetObject("tick1")));
                        imgNoConditions = ((Image)(resources.GetObject("cross1")));

                        if (PMData.ResGeometry.Area[iCurrentRowNum].selected)
                        {
                            dataGridView1.Rows[iCurrentRowNum].Cells[0].Value = imgCondition;
                        }
                        else
                        {
                            dataGridView1.Rows[iCurrentRowNum].Cells[0].Value = imgNoConditions;
                        }
                        ShadeZandThickness();
                    }
                    objC2DCalculation.DoPaint();
                    break;
                case 4:
                    // Captures the z shown in the clicked cell; a failed parse leaves 0.
                    double.TryParse(dataGridView1.CurrentCell.Value.ToString(), out dCurrentZVal);
                    break;
                default:
                    if (iCurrentColNum >= 6)
                    {
                        // Captures the thickness shown in the clicked cell for the Apply Thickness
                        // button.
                        double.TryParse(dataGridView1.CurrentCell.Value.ToString(), out dCurrentVal);
                    }
                    break;
            }
        }


        /*************************************************************************/
        /**                                                                    **/
        /**   This is an event handler used to deal with the click Apply	   **/
        /**   Thickness button											       **/
        /*************************************************************************/
        private void btnApplyThickness_Click(System.Object sender, System.EventArgs e)
        {
            int i;
            String Value = null;

            // Acts only when the last clicked cell was a thickness column. For example, column 8
            // writes thickness[2] for every row, whether or not the node is selected.
            if (iCurrentColNum >= 6)
            {
                // The "R" format keeps the double's full value when it is turned into text for
                // fValidateForDoubleValue.
                Value = dCurrentVal.ToString("R");
                double fValue = CUnitConversion.fValidateForDoubleValue(Value, (int)PM_PARAMETER.DISTANCE);
                // apply the thickness into selected col for all valid cells

                if (dCurrentVal > 0.0)
                {
                    // Zero or negative thickness values are never applied. The loop follows the
                    // grid's row count, so Area must have at least that many entries.
                    for (i = 0; i < dataGridView1.RowCount; i++)
                    {
                        PMData.ResGeometry.Area[i].thickness[iCurrentColNum - 6] = fValue;
                    }

                    PopulateDataGrid(false, 0, 0);
                    objC2DCalculation.SaveCurrentModel();// saves the model since something has changed
                }
            }
        }

        private void dataGridView1_CellValueChanged(System.Object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
        }

        private void dataGridView1_CurrentCellDirtyStateChanged(System.Object sender, System.EventArgs e)
        {
            if (dataGridView1.IsCurrentCellDirty)
            {
                // Commits the pending edit as soon as the cell becomes dirty, so the cell's Value
                // holds the typed text without waiting for the edit to end.
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }



        /*************************************************************************/
        /**                                                                    **/
        /**   This is an event handler used to deal with the                   **/
        /**   click Setup Z Value button													       **/
        /*************************************************************************/
        private void btnZValue_Click(System.Object sender, System.EventArgs e)
        {
            int i;
            String Value = null;

            // Applies only when column 4 was last clicked. Unlike thickness, any value, including
            // zero or negative, is set on every row through SetZ.
            if (iCurrentColNum == 4)
            {
                Value = dCurrentZVal.ToString("R");
                double fValue = CUnitConversion.fValidateForDoubleValue(Value, (int)PM_PARAMETER.DISTANCE);

                // apply the z value into all valid cells
                for (i = 0; i < dataGridView1.RowCount; i++)
                {
                    PMData.ResGeometry.Area[i].SetZ(fValue);
                }

                PopulateDataGrid(false, 0, 0);
                objC2DCalculation.SaveCurrentModel();// saves the model since something has changed                
            }
        }

        /// <summary>
        /// Double-clicking the boundary column toggles the node's flow flag between "Constant
        /// Pressure" and "No Flow".
        /// </summary>
        private void dataGridView1_CellDoubleClick(System.Object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 5)	//check for conditions column
                return;

            // Only boundary rows toggle; with 10 nodes and 4 internal, rows 6 to 9 are ignored.
            if (e.RowIndex == -1 || e.RowIndex >= PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes)	//check boundary nodes only
            {
                return;
            }

            PMData.ResGeometry.Area[e.RowIndex].flow = !PMData.ResGeometry.Area[e.RowIndex].flow;

            PopulateDataGrid(false, 0, 0);
            objC2DCalculation.SaveCurrentModel();// saves the model, since something has changed                        
            objC2DCalculation.DoPaint();
        }

        /*
         * event handler for insert layer button
         **/
        private void btnInsertLayer_Click(System.Object sender, System.EventArgs e)
        {
            // Grid column 6 is layer index 0; for example, column 8 inserts at index 2.
            if (iCurrentColNum < 6)
            {
                MessageBox.Show(String.Format(RTData.resManager.GetString("ST_PICKLAYER1")));
                return;
            }

            InsertLayer(iCurrentColNum - 6);
        }

        /*
         * event handler for remove layer button
         **/
        private void btnRemoveLayer_Click(System.Object sender, System.EventArgs e)
        {
            if (iCurrentColNum < 6)
            {
                MessageBox.Show(String.Format(RTData.resManager.GetString("ST_PICKLAYER2")));
                return;
            }

            //Cannot remove layer if there is only 1 layer.
            else if(iCurrentColNum == 6 && PMData.ResGeometry.iNumSubLayers == 1)
            {
                MessageBox.Show(string.Format(RTData.resManager.GetString("ST_CANNOTREMOVELAYER")));
                return;
            }

            RemoveLayer(iCurrentColNum - 6);
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void dataGridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }
        /// <summary>
        /// The close is cancelled and the form is hidden, so the same instance stays alive for
        /// ShowIndex to show again.
        /// </summary>
        private void CFrmNodeLayerConfig_FormClosing(Object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }

        public void InsertLayer(int iLayer)
        {
            /*
             * 1. save current model
             * 2. call objC2DCalculation.InsertLayer(iLayer)
             * 3. update dialog
             * 4. done
             **/

            objC2DCalculation.SaveCurrentModel();
            objC2DCalculation.InsertLayer(iLayer);

            // A refresh makes PopulateDataGrid match the columns and spinner to whatever
            // iNumSubLayers objC2DCalculation left.
            Update(true, 0, 0);

        }
        public void RemoveLayer(int iLayer)
        {
            /*
             * 1. save current model
             * 2. call objC2DCalculation.RemoveLayer(iLayer)
             * 3. update dialog
             * 4. done
             **/
            objC2DCalculation.SaveCurrentModel();
            objC2DCalculation.RemoveLayer(iLayer);

            Update(true, 0, 0);
        }


        /// <summary>
        /// Builds the controls and wires all handlers. The grid starts with seven columns: the
        /// image, node number and boundary columns are read-only, and no column can be sorted, so
        /// row i always stays node i. The spinner is limited to 1 through 31 sub-layers, and
        /// FormClosing is hooked so closing hides the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFrmNodeLayerConfig));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnRemoveLayer = new System.Windows.Forms.Button();
            this.btnInsertLayer = new System.Windows.Forms.Button();
            this.btnZValue = new System.Windows.Forms.Button();
            this.btnApplyThickness = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column = new System.Windows.Forms.DataGridViewImageColumn();
            this.Node = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.x = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.y = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.z = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Boundary_Condition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Sub_Layer_1_Thickness = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnHide = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.btnRemoveLayer);
            this.groupBox1.Controls.Add(this.btnInsertLayer);
            this.groupBox1.Controls.Add(this.btnZValue);
            this.groupBox1.Controls.Add(this.btnApplyThickness);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.numericUpDown1);
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnZValue
            // 
            resources.ApplyResources(this.btnZValue, "btnZValue");
            this.btnZValue.MaximumSize = new System.Drawing.Size(250, 27);
            this.btnZValue.MinimumSize = new System.Drawing.Size(250, 27);
            this.btnZValue.Name = "btnZValue";
            this.btnZValue.UseVisualStyleBackColor = true;
            this.btnZValue.Click += new System.EventHandler(this.btnZValue_Click);
            // 
            // btnApplyThickness
            // 
            resources.ApplyResources(this.btnApplyThickness, "btnApplyThickness");
            this.btnApplyThickness.MaximumSize = new System.Drawing.Size(250, 27);
            this.btnApplyThickness.MinimumSize = new System.Drawing.Size(250, 27);
            this.btnApplyThickness.Name = "btnApplyThickness";
            this.btnApplyThickness.UseVisualStyleBackColor = true;
            this.btnApplyThickness.Click += new System.EventHandler(this.btnApplyThickness_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.MaximumSize = new System.Drawing.Size(293, 17);
            this.label1.MinimumSize = new System.Drawing.Size(293, 17);
            this.label1.Name = "label1";
            // 
            // numericUpDown1
            // 
            resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
            this.numericUpDown1.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            this.numericUpDown1.Click += new System.EventHandler(this.numericUpDown1_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column,
            this.Node,
            this.x,
            this.y,
            this.z,
            this.Boundary_Condition,
            this.Sub_Layer_1_Thickness});
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataGridView1_KeyPress);
            // 
            // Column
            // 
            DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightGray;
            dataGridViewCellStyle1.NullValue = null;
            this.Column.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.Column, "Column");
            this.Column.Name = "Column";
            this.Column.ReadOnly = true;
            // 
            // Node
            // 
            DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.LightGray;
            this.Node.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.Node, "Node");
            this.Node.Name = "Node";
            this.Node.ReadOnly = true;
            this.Node.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // x
            // 
            resources.ApplyResources(this.x, "x");
            this.x.Name = "x";
            this.x.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // y
            // 
            resources.ApplyResources(this.y, "y");
            this.y.Name = "y";
            this.y.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // z
            // 
            DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.LightGray;
            this.z.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.z, "z");
            this.z.Name = "z";
            this.z.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Boundary_Condition
            // 
            DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.LightGray;
            this.Boundary_Condition.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.Boundary_Condition, "Boundary_Condition");
            this.Boundary_Condition.Name = "Boundary_Condition";
            this.Boundary_Condition.ReadOnly = true;
            this.Boundary_Condition.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Boundary_Condition.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Sub_Layer_1_Thickness
            // 
            DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.LightGray;
            this.Sub_Layer_1_Thickness.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.Sub_Layer_1_Thickness, "Sub_Layer_1_Thickness");
            this.Sub_Layer_1_Thickness.Name = "Sub_Layer_1_Thickness";
            this.Sub_Layer_1_Thickness.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Sub_Layer_1_Thickness.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // btnHide
            // 
            resources.ApplyResources(this.btnHide, "btnHide");
            this.btnHide.MaximumSize = new System.Drawing.Size(87, 27);
            this.btnHide.MinimumSize = new System.Drawing.Size(87, 27);
            this.btnHide.Name = "btnHide";
            this.btnHide.UseVisualStyleBackColor = true;
            this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
            // 
            // btnRemoveLayer
            // 
            resources.ApplyResources(this.btnRemoveLayer, "btnRemoveLayer");
            this.btnRemoveLayer.MaximumSize = new System.Drawing.Size(250, 27);
            this.btnRemoveLayer.MinimumSize = new System.Drawing.Size(250, 27);
            this.btnRemoveLayer.Name = "btnRemoveLayer";
            this.btnRemoveLayer.UseVisualStyleBackColor = true;

            this.btnRemoveLayer.Click += new System.EventHandler(this.btnRemoveLayer_Click);
            // 
            // btnInsertLayer
            // 
            resources.ApplyResources(this.btnInsertLayer, "btnInsertLayer");
            this.btnInsertLayer.MaximumSize = new System.Drawing.Size(250, 27);
            this.btnInsertLayer.MinimumSize = new System.Drawing.Size(250, 27);
            this.btnInsertLayer.Name = "btnInsertLayer";
            this.btnInsertLayer.UseVisualStyleBackColor = true;

            this.btnInsertLayer.Click += new System.EventHandler(this.btnInsertLayer_Click);
            // 
            // CFrmNodeLayerConfig
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnHide);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFrmNodeLayerConfig";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CFrmNodeLayerConfig_Load);
            this.FormClosing += CFrmNodeLayerConfig_FormClosing;
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Disposes components when present, and base.Dispose is reached through finally even if
        /// that throws.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing == true)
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
        /// <summary>
        /// Sub-layer 1 is never removed here, because the designer column has a different Name. The
        /// counter is decremented only when a column is actually removed.
        /// </summary>
        private void DeleteColumn(int iNoSubLayer)
        {
            if (iNoSubLayer > 1)
            {
                dataGridView1.Columns.Remove(RTData.resManager.GetString("ST_SUB_LAYER2") + iNoSubLayer + RTData.resManager.GetString("ST_THICKNESS2"));
                --m_iNoOfSubLayersCol;
            }
        }

        /*****************************FillStructFrmGrid************************/
        /**                                                                    **/
        /**	Fills in the struct fields with the values from the column  	   **/
        /**	and row index into the dataGridView1 table you pass in           	   **/
        /************************************************************************/
        private void FillStructFrmGrid(int iColIndex, int iRowIndex)
        {
            String Value = null;
            double fValue;

            double x, y;
            double.TryParse(Convert.ToString(dataGridView1.Rows[iRowIndex].Cells["x"].Value), out x);
            double.TryParse(Convert.ToString(dataGridView1.Rows[iRowIndex].Cells["y"].Value), out y);
            objC2DCalculation.ConvertFromSEtoNE(x, y, ref x, ref y);
            
            // Shifted so x is case 0. Column 4 reads z by cell name, column 5 stores nothing,
            // column 6 writes thickness[0], and columns 7 and up write thickness[col - 6]; for
            // example, column 8 writes thickness[2].
            switch (iColIndex - 2)
            {
                case 0:
                    // Index, X , Y , Z 
                    Value = x.ToString();
                    fValue = CUnitConversion.fValidateForDoubleValue(Value, (int)PM_PARAMETER.DISTANCE);
                    PMData.ResGeometry.Area[iRowIndex].x = fValue;
                    break;
                case 1:
                    Value = y.ToString();
                    fValue = CUnitConversion.fValidateForDoubleValue(Value, (int)PM_PARAMETER.DISTANCE);
                    PMData.ResGeometry.Area[iRowIndex].y = fValue;
                    break;
                case 2:
                    Value = dataGridView1.Rows[iRowIndex].Cells["z"].Value.ToString();
                    fValue = CUnitConversion.fValidateForDoubleValue(Value, (int)PM_PARAMETER.DISTANCE);
                    PMData.ResGeometry.Area[iRowIndex].SetZ(fValue);
                    break;
                case 3:
                    break;
                case 4:
                    Value = dataGridView1.Rows[iRowIndex].Cells[iColIndex].Value.ToString();
                    fValue = CUnitConversion.fValidateForDoubleValue(Value, (int)PM_PARAMETER.DISTANCE);
                    PMData.ResGeometry.Area[iRowIndex].thickness[iColIndex - 6] = fValue;
                    break;
                default:
                    if (iColIndex >= 7)
                    {
                        Value = dataGridView1.Rows[iRowIndex].Cells[iColIndex].Value.ToString();
                        fValue = CUnitConversion.fValidateForDoubleValue(Value, (int)PM_PARAMETER.DISTANCE);
                        PMData.ResGeometry.Area[iRowIndex].thickness[iColIndex - 6] = fValue;
                    }
                    break;
            }
        }

        /// <summary>
        /// Has the main form rebuild its layer view after the sub-layer count may have changed.
        /// </summary>
        private void UpdateParent()
        {
            pParentForm.SetUpViewLayer();
        }

        /**************************GetNumberOfSelectedNodes***********************/
        /**                                                                    **/
        /**	Returns the number of nodes that are currently selected.           **/
        /*************************************************************************/
        private int GetNumberOfSelectedNodes()
        {
            return objC2DCalculation.GetNumberOfSelectedNodes();
        }

        /**************************ValidCell*************************************/
        /**                                                                    **/
        /**	Checks whether the cell may be edited: z and thickness             **/
        /**	cells need their node to be selected. Returns TRUE                 **/
        /**	and FALSE 										                   **/
        /*************************************************************************/
        private Boolean ValidCell(int iColIndex, int iRowIndex)
        {
            // Check to see if it is one of the x or y values columns 
            switch (iColIndex - 2)
            {
                case 0:
                    return true;
                case 1:
                    return true;
                case 2:
                    if (PMData.ResGeometry.Area[iRowIndex].selected == false)
                    {
                        return false;
                    }
                    return true;
                case 3:
                    break;
                case 4:
                    if (PMData.ResGeometry.Area[iRowIndex].selected == false)
                    {
                        return false;
                    }
                    return true;
                default:
                    if (iColIndex >= 7)
                    {
                        if (PMData.ResGeometry.Area[iRowIndex].selected == false)
                        {
                            return false;
                        }
                        return true;
                    }
                    break;
            }
            return true;
        }
        /************************ShadeZandThickness****************************/
        /**                                                                    **/
        /**	When a row is selected we want to highlight the Z and            **/
        /**	thickness cells. This function takes care of that.           **/
        /************************************************************************/
        private void ShadeZandThickness()
        {
            for (int iRow = 0; iRow < PMData.ResGeometry.iNumNodes; ++iRow)
            {
                if (PMData.ResGeometry.Area[iRow].selected == true)
                {
                    Color cDefShadeValue = Color.White;
                    dataGridView1.Rows[iRow].Cells[4].Style.BackColor = cDefShadeValue;

                    for (int i = 0; i < PMData.ResGeometry.iNumSubLayers; ++i)
                    {
                        cDefShadeValue = Color.White;
                        dataGridView1.Rows[iRow].Cells[6 + i].Style.BackColor = cDefShadeValue;
                    }
                }
                else
                {
                    Color cDefShadeValue = Color.LightGray;
                    dataGridView1.Rows[iRow].Cells[4].Style.BackColor = cDefShadeValue;

                    for (int i = 0; i < PMData.ResGeometry.iNumSubLayers; ++i)
                    {
                        cDefShadeValue = Color.LightGray;
                        dataGridView1.Rows[iRow].Cells[6 + i].Style.BackColor = cDefShadeValue;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the first three selected rows in ascending order, stopping once the third is
        /// found, and asks objC2DCalculation whether they are collinear. It is called only with
        /// exactly three nodes selected, so no index stays -1.
        /// </summary>
        private Boolean CheckForStraightLine()
        {
            int iRow = 0;
            int indexOne, indexTwo, indexThree;
            indexOne = -1;
            indexTwo = -1;
            indexThree = -1;

            while (iRow < PMData.ResGeometry.iNumNodes && indexThree == -1)
            {
                if (PMData.ResGeometry.Area[iRow].selected == true)
                {
                    if (indexOne == -1)
                    {
                        indexOne = iRow;
                    }
                    else if (indexTwo == -1)
                    {
                        indexTwo = iRow;
                    }
                    else if (indexThree == -1)
                    {
                        indexThree = iRow;
                    }
                }
                iRow++;
            }                        
            
            return (objC2DCalculation.bCheckForStraightLine(indexOne, indexTwo, indexThree));            
        }
    }
}
