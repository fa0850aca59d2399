/*
 * Copies values between native PanSysData structures reached through pointers and the static state
 * held in CUnitConversion and CFrmMain. UnitTitleCopy builds a fresh managed title set from a
 * native one. InitialiseFromPMVars and InitialisePMVars move run-time flags in opposite
 * directions, but not symmetrically: only the first reads dSimTime, and only the second writes the
 * production layer and region. Callers must pass pointers that stay valid for the whole call.
 */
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
            // TitleData_PM has already been replaced by a new empty object, so a null pointer
            // leaves that empty set in place and only shows an error box.
            if (titleData == null)
            {
                System.Windows.Forms.MessageBox.Show(resData.resManager.GetString("ST_UNIT_CONVERTION"), resData.resManager.GetString("ST_GENERAL_STRING4"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                CUnitConversion.TitleData_PM.iNoOfTitles = titleData->iNoOfTitles;
                // All 31 entries are copied whatever iNoOfTitles holds.
                for (count = 0; count < 31; count++)
                {
                    // Each text field becomes a new managed string read up to its terminating null
                    // character, so later changes to the native buffers do not reach the copy.
                    CUnitConversion.TitleData_PM.getTitleData[count].szTitleName = new string(titleData->getTitleData[count].szTitleName);
                    CUnitConversion.TitleData_PM.getTitleData[count].szTitleSymbol = new string(titleData->getTitleData[count].szTitleSymbol);
                    CUnitConversion.TitleData_PM.getTitleData[count].dLower = titleData->getTitleData[count].dLower;
                    CUnitConversion.TitleData_PM.getTitleData[count].dUpper = titleData->getTitleData[count].dUpper;
                    CUnitConversion.TitleData_PM.getTitleData[count].szUnitName = new string(titleData->getTitleData[count].szUnitName);
                    CUnitConversion.TitleData_PM.getTitleData[count].dShift = titleData->getTitleData[count].dShift;
                    CUnitConversion.TitleData_PM.getTitleData[count].dMultiply = titleData->getTitleData[count].dMultiply;
                    CUnitConversion.TitleData_PM.getTitleData[count].szFloatFormat = new string(titleData->getTitleData[count].szFloatFormat);
                    CUnitConversion.TitleData_PM.getTitleData[count].szExpFormat = new string(titleData->getTitleData[count].szExpFormat);
                    CUnitConversion.TitleData_PM.getTitleData[count].iReserved1 = titleData->getTitleData[count].iReserved1;
                    CUnitConversion.TitleData_PM.getTitleData[count].iReserved2 = titleData->getTitleData[count].iReserved2;
                }
            }
        }
        public unsafe static void InitialiseFromPMVars(PANMESHVariables* pmVars)
        {
            // bDoingPanMeshTCX lives on objC2DCalculation rather than RTData, so both static
            // objects must exist before this runs.
            CFrmMain.RTData.bPanMeshDataValid = pmVars->bPanMeshDataValid;
            CFrmMain.RTData.bPanMeshDataInit = pmVars->bPanMeshDataInit;
            CFrmMain.RTData.bDoingPanMesh = pmVars->bDoingPanMesh;
            CFrmMain.objC2DCalculation.bDoingPanMeshTCX = pmVars->bDoingPanMeshTCX;
            CFrmMain.RTData.bBatchMode = pmVars->bBatchMode;
            CFrmMain.RTData.bgDataToSave = pmVars->bgDataToSave;
            CFrmMain.RTData.dSimTime = pmVars->dSimTime;
        }
        public unsafe static void InitialisePMVars(PANMESHVariables* pmVars)
        {
            pmVars->bPanMeshDataValid = CFrmMain.RTData.bPanMeshDataValid;
            pmVars->bPanMeshDataInit = CFrmMain.RTData.bPanMeshDataInit;
            pmVars->bDoingPanMesh = CFrmMain.RTData.bDoingPanMesh;
            pmVars->bDoingPanMeshTCX = CFrmMain.objC2DCalculation.bDoingPanMeshTCX;
            pmVars->bBatchMode = CFrmMain.RTData.bBatchMode;
            pmVars->bgDataToSave = CFrmMain.RTData.bgDataToSave;
            // These two fields are written to the native side only; nothing here reads them back.
            pmVars->iProductionLayer = CFrmMain.RTData.iProductionLayer;
            pmVars->iProductionRegion = CFrmMain.RTData.iProductionRegion;
        }
    }
}
