namespace PMNumDataPrep
{
    using PanSysData;
    public class CopyStructures
    {
        public unsafe static void UnitTitleCopy(TITLEDATA_Info* titleData)
        {
            int count;
            CReservoirData resData = null;
            resData = new CReservoirData();
            CUnitConversion.TitleData_PM = new TITLEDATA_PMNumDataPrep();
            if (titleData == null)
            {
                System.Windows.Forms.MessageBox.Show(resData.resManager.GetString("ST_UNIT_CONVERTION"), resData.resManager.GetString("ST_GENERAL_STRING4"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                CUnitConversion.TitleData_PM.iNoOfTitles = ((TITLEDATA_Info*)titleData)->iNoOfTitles;
                for (count = 0; count < 31; count++)
                {
                    CUnitConversion.TitleData_PM.getTitleData[count].szTitleName = new string(((TITLEDATA_Info*)titleData)->getTitleData[count].szTitleName);
                    CUnitConversion.TitleData_PM.getTitleData[count].szTitleSymbol = new string(((TITLEDATA_Info*)titleData)->getTitleData[count].szTitleSymbol);
                    CUnitConversion.TitleData_PM.getTitleData[count].dLower = ((TITLEDATA_Info*)titleData)->getTitleData[count].dLower;
                    CUnitConversion.TitleData_PM.getTitleData[count].dUpper = ((TITLEDATA_Info*)titleData)->getTitleData[count].dUpper;
                    CUnitConversion.TitleData_PM.getTitleData[count].szUnitName = new string(((TITLEDATA_Info*)titleData)->getTitleData[count].szUnitName);
                    CUnitConversion.TitleData_PM.getTitleData[count].dShift = ((TITLEDATA_Info*)titleData)->getTitleData[count].dShift;
                    CUnitConversion.TitleData_PM.getTitleData[count].dMultiply = ((TITLEDATA_Info*)titleData)->getTitleData[count].dMultiply;
                    CUnitConversion.TitleData_PM.getTitleData[count].szFloatFormat = new string(((TITLEDATA_Info*)titleData)->getTitleData[count].szFloatFormat);
                    CUnitConversion.TitleData_PM.getTitleData[count].szExpFormat = new string(((TITLEDATA_Info*)titleData)->getTitleData[count].szExpFormat);
                    CUnitConversion.TitleData_PM.getTitleData[count].iReserved1 = ((TITLEDATA_Info*)titleData)->getTitleData[count].iReserved1;
                    CUnitConversion.TitleData_PM.getTitleData[count].iReserved2 = ((TITLEDATA_Info*)titleData)->getTitleData[count].iReserved2;
                }
            }
        }
        public unsafe static void InitialiseFromPMVars(PANMESHVariables* pmVars)
        {
            CFrmMain.RTData.bPanMeshDataValid = ((PANMESHVariables*)pmVars)->bPanMeshDataValid;
            CFrmMain.RTData.bPanMeshDataInit = ((PANMESHVariables*)pmVars)->bPanMeshDataInit;
            CFrmMain.RTData.bDoingPanMesh = ((PANMESHVariables*)pmVars)->bDoingPanMesh;
            CFrmMain.objC2DCalculation.bDoingPanMeshTCX = ((PANMESHVariables*)pmVars)->bDoingPanMeshTCX;
            CFrmMain.RTData.bBatchMode = ((PANMESHVariables*)pmVars)->bBatchMode;
            CFrmMain.RTData.bgDataToSave = ((PANMESHVariables*)pmVars)->bgDataToSave;
            CFrmMain.RTData.dSimTime = ((PANMESHVariables*)pmVars)->dSimTime;
        }
        public unsafe static void InitialisePMVars(PANMESHVariables* pmVars)
        {
            ((PANMESHVariables*)pmVars)->bPanMeshDataValid = CFrmMain.RTData.bPanMeshDataValid;
            ((PANMESHVariables*)pmVars)->bPanMeshDataInit = CFrmMain.RTData.bPanMeshDataInit;
            ((PANMESHVariables*)pmVars)->bDoingPanMesh = CFrmMain.RTData.bDoingPanMesh;
            ((PANMESHVariables*)pmVars)->bDoingPanMeshTCX = CFrmMain.objC2DCalculation.bDoingPanMeshTCX;
            ((PANMESHVariables*)pmVars)->bBatchMode = CFrmMain.RTData.bBatchMode;
            ((PANMESHVariables*)pmVars)->bgDataToSave = CFrmMain.RTData.bgDataToSave;
            ((PANMESHVariables*)pmVars)->iProductionLayer = CFrmMain.RTData.iProductionLayer;
            ((PANMESHVariables*)pmVars)->iProductionRegion = CFrmMain.RTData.iProductionRegion;
        }
    }
}
