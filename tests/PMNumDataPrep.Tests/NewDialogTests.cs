/*
 * Builds the calculation object directly on a plain panel, without the main window, over a
 * rectangle split by one internal line into two regions. Each test then opens a dialog with that
 * shared data, drives its controls, and checks what it wrote back.
 */
using System.Drawing;
using System.Windows.Forms;
using PMNumDataPrep;
using Xunit;

namespace PMNumDataPrep.Tests
{
    // The five dialogs CFrmMain opens, each with the arguments CFrmMain gives it, on a 100 x 50 rectangle
    // cut by the internal line 4-5 (x = 50) into region 1 (nodes 0,4,5,3) and region 2 (nodes 4,1,2,5).
    // All six nodes lie on the boundary (iType 2, art_type_boundary).
    public class NewDialogTests
    {
        CReservoirData RTData = new CReservoirData();
        PMResData PMData = new PMResData();
        C2DCalculation objC2DCalculation;

        public NewDialogTests()
        {
            PanSystem.UnitTitles.Install();
            objC2DCalculation = new C2DCalculation(new RESERVOIR_COPY1(), RTData, PMData, new Panel { Width = 400, Height = 300 });

            PANMESH_GEOMETRY G = PMData.ResGeometry;
            // Nodes 4 and 5 are (50, 0) and (50, 50), the ends of the internal line.
            double[,] dXY = { { 0, 0 }, { 100, 0 }, { 100, 50 }, { 0, 50 }, { 50, 0 }, { 50, 50 } };
            for (int i = 0; i < 6; i++)
            {
                G.Area[i].x = dXY[i, 0];
                G.Area[i].y = dXY[i, 1];
                G.Area[i].id = i + 1;
                G.Area[i].iType = 2;
            }
            G.iNumNodes = 6;
            G.iNumInternalNodes = 2;
            G.bDrawn = true;
            RTData.no_external_bnds = 3;
            G.ArealConfig.iNoLines = 1;
            G.ArealConfig.Lines[0].pt1 = 4;
            G.ArealConfig.Lines[0].pt2 = 5;
            int[][] iRegionNodes = { new[] { 0, 4, 5, 3 }, new[] { 4, 1, 2, 5 } };
            PMData.ReservoirAreal.iNumRegions = 2;
            for (int r = 0; r < 2; r++)
            {
                PMData.ReservoirAreal.Regions[r].id = r + 1;
                PMData.ReservoirAreal.Regions[r].iNumNodes = 4;
                iRegionNodes[r].CopyTo(PMData.ReservoirAreal.Regions[r].Nodes, 0);
            }
            // Run after both regions are set up, so both have colours for the key and the region
            // tests.
            objC2DCalculation.AssignColoursToRegionsByIndex();
        }

        static T Find<T>(Form frm, string szName) where T : Control
        {
            return (T)frm.Controls.Find(szName, true)[0];
        }

        // Printing draws the key into the picture: one swatch per region in that region's colour
        [Fact]
        public void RegionKeyShowsTheRegionColours()
        {
            // The key window draws into any Graphics, so drawing onto a white bitmap lets the
            // swatches be checked pixel by pixel.
            var objKeyWindow = new CFrmAnnonateWindow(null, objC2DCalculation.ReservoirPanel, RTData, PMData, objC2DCalculation);
            var objBitmap = new Bitmap(400, 300);
            using (Graphics g = Graphics.FromImage(objBitmap))
            {
                g.Clear(Color.White);
                objKeyWindow.DrawAnnotWnd(g);
            }
            // The swatches are sampled 20 pixels apart at x = 292, with alpha forced to FF to
            // match ToArgb.
            Assert.Equal(unchecked((int)(0xFF000000 | RTData.ColorArray[0])), objBitmap.GetPixel(292, 23).ToArgb());
            Assert.Equal(unchecked((int)(0xFF000000 | RTData.ColorArray[1])), objBitmap.GetPixel(292, 43).ToArgb());
            objKeyWindow.Dispose();
        }

        // Deleting the line joins the two regions; the joined region takes the chosen region's properties
        [Fact]
        public void RegionDeleteJoinsTheRegionsOfTheCurrentLine()
        {
            // The two regions get X permeabilities of 10 and 20, so the surviving value shows
            // whose properties were kept.
            PMData.MaterialProperties.Regional[0, 0].dXPerm = 10;
            PMData.MaterialProperties.Regional[0, 1].dXPerm = 20;
            RTData.iCurrentLine = 0;
            var objCFrmRegionDelete = new CFrmRegionDelete(objC2DCalculation, RTData, PMData);
            objCFrmRegionDelete.Show();
            RadioButton rbKeep = Find<RadioButton>(objCFrmRegionDelete, "rbRegion1");
            // The test picks whichever radio button reads Region 2, so it does not depend on the
            // order in which the dialog lists the regions.
            if (rbKeep.Text != "Region 2")
                rbKeep = Find<RadioButton>(objCFrmRegionDelete, "rbRegion2");
            rbKeep.Checked = true;
            Find<Button>(objCFrmRegionDelete, "btnDelete").PerformClick();

            Assert.Equal(1, PMData.ReservoirAreal.iNumRegions);
            Assert.Equal(0, PMData.ResGeometry.ArealConfig.iNoLines);
            // A value of 20 in the one remaining region means region 2's properties replaced
            // region 1's.
            Assert.Equal(20, PMData.MaterialProperties.Regional[0, 0].dXPerm);
            objCFrmRegionDelete.Close();
        }

        [Fact]
        public void BoundaryDialogSetsTheTypeOfTheCurrentEdge()
        {
            RTData.iCurrentNode = 1;
            var objCFrmBoundaryParamaterConfig = new CFrmBoundaryParamaterConfig(RTData, PMData);
            objCFrmBoundaryParamaterConfig.Show();
            Find<RadioButton>(objCFrmBoundaryParamaterConfig, "rbConstantPressure").Checked = true;
            Find<Button>(objCFrmBoundaryParamaterConfig, "btnOK").PerformClick();

            Assert.True(PMData.ResGeometry.Area[1].flow);
            // Node 0 is checked as unchanged, so only the entry for the current node was set.
            Assert.False(PMData.ResGeometry.Area[0].flow);
        }

        // A control point added in the middle of the line; only its first segment is made no-flow
        [Fact]
        public void InternalLineGetsAControlPointAndANoFlowSegment()
        {
            RTData.iCurrentLine = 0;
            var objCFrmInternalNoFlow = new CFrmInternalNoFlow(objC2DCalculation, RTData, PMData);
            // Shown non-modally, so DialogResult is read from the form after OK instead of being
            // returned by ShowDialog.
            objCFrmInternalNoFlow.Show();
            DataGridView dgvSegments = Find<DataGridView>(objCFrmInternalNoFlow, "dgvSegments");
            Find<Button>(objCFrmInternalNoFlow, "btnAddPoint").PerformClick();
            dgvSegments.Rows[0].Cells[1].Value = true;
            Find<Button>(objCFrmInternalNoFlow, "btnOK").PerformClick();

            AREAL_LINE Line = PMData.ResGeometry.ArealConfig.Lines[0];
            Assert.Equal(DialogResult.OK, objCFrmInternalNoFlow.DialogResult);
            Assert.Equal(1, Line.iNumControlPoints);
            // The midpoint of (50, 0) and (50, 50) is (50, 25).
            Assert.Equal(50.0, Line.ControlPoints[0].x, 6);
            Assert.Equal(25.0, Line.ControlPoints[0].y, 3);
            // One control point splits the line into two segments. Only the first row was ticked,
            // so only Flags[0] is set.
            Assert.True(Line.Flags[0]);
            Assert.False(Line.Flags[1]);
        }
    }
}
