// Stand-in for PanSystem, the host program of PMNumDataPrep: the launcher.
// It does only the host's part of starting the PanMesh data preparation: it fills the
// unit-title table, a reservoir record (RESERVOIR_COPY1), the host's global data and
// registry data (folders under one folder of this machine), hands them to CFrmMain,
// shows the window and, after it closes, prints what the module handed back.
// Folder: the first argument, else $PANSYSTEM_HOME, else ~/PanSystem.
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using PanSysData;
using PMNumDataPrep;

namespace PanSystem
{
    static class Program
    {
        [STAThread]
        static unsafe int Main(string[] args)
        {
            string szBaseFolder, szPageFolder;
            RESERVOIR_COPY1 ResData = new RESERVOIR_COPY1();
            CPanSysGlobalData objPanSys = new CPanSysGlobalData();
            PMRegistryData RegData = new PMRegistryData();
            PANMESHVariables PMVars = new PANMESHVariables();
            CFrmMain frmMain = null;
            DialogResult dlgResult;

            // Folders of the host: run-time folder (help, templates) and the page folder (PanMesh files)
            szBaseFolder = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PANSYSTEM_HOME");
            if (String.IsNullOrEmpty(szBaseFolder))
                szBaseFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PanSystem");
            szPageFolder = Path.Combine(szBaseFolder, "page") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(szPageFolder);

            // Unit titles (oilfield), handed over through CopyStructures.UnitTitleCopy
            UnitTitles.Install();

            // The reservoir of the current test: one oil layer, vertical well
            ResData.iFluidType = 0;
            ResData.iNoOfLayers = 1;
            ResData.iNoOfWells = 1;
            ResData.iWellOrientation = 0;
            ResData.iModelType = 0;
            ResData.bLayerActive = true;
            ResData.fRadialPerm = 100.0;        // md
            ResData.fAbsPerm = 10.0;            // md, vertical
            ResData.fAvPorosity = 0.2;
            ResData.fLayerPressure = 5000.0;    // psia
            ResData.fLayerTemperature = 200.0;  // deg F
            ResData.fLayerThickness = 100.0;    // ft
            ResData.fWellboreRadius = 0.354;    // ft
            ResData.fFVF = 1.2;                 // rb/STB
            ResData.fViscosity = 1.0;           // cp
            ResData.fSystemCompress = 1.0e-5;   // 1/psi
            ResData.fDarcySkin = 0.0;
            ResData.fNonDarcySkin = 0.0;
            ResData.iBoundaryType = 0;
            ResData.fInitZFactor = 1.0;

            // The host's global data: the current layer's PVT and rock properties
            objPanSys.iCurrentLayer = 0;
            objPanSys.iFluidType = ResData.iFluidType;
            objPanSys.Reservoir.lpLayers[0].OilPVT.fOilFVF = ResData.fFVF;
            objPanSys.Reservoir.lpLayers[0].OilPVT.fOilViscosity = ResData.fViscosity;
            objPanSys.Reservoir.lpLayers[0].OilPVT.fSystemCompress = ResData.fSystemCompress;
            objPanSys.Reservoir.lpLayers[0].GasPVT.fGasFVF = 0.0035;        // ft3/scf
            objPanSys.Reservoir.lpLayers[0].GasPVT.fGasViscosity = 0.02;    // cp
            objPanSys.Reservoir.lpLayers[0].GasPVT.fSystemCompress = 2.0e-4;
            objPanSys.Reservoir.lpLayers[0].RockProp.fAvPorosity = ResData.fAvPorosity;
            objPanSys.Reservoir.lpLayers[0].RockProp.fLayerPressure = ResData.fLayerPressure;
            objPanSys.Reservoir.lpLayers[0].RockProp.fTestPressure = ResData.fLayerPressure;
            objPanSys.Reservoir.lpLayers[0].RockProp.fLayerTemperature = ResData.fLayerTemperature;
            objPanSys.Reservoir.lpLayers[0].RockProp.fTestTemperature = ResData.fLayerTemperature;
            objPanSys.Reservoir.lpLayers[0].RockProp.fWaterSaturation = 0.25;

            // The host's registry settings: where its run-time folder is recorded
            RegData.szKeyLocation = "SOFTWARE\\EPS";
            RegData.szIniFile = "PanSystem 3.5";
            RegData.szConf = "Config";
            RegData.szName = "RunTimeFolder";
            try
            {
                RegistryKey hKey = Registry.LocalMachine.CreateSubKey(RegData.szKeyLocation + "\\" + RegData.szIniFile + "\\" + RegData.szConf);
                hKey.SetValue(RegData.szName, szBaseFolder + Path.DirectorySeparatorChar);
                hKey.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Run-time folder not recorded in the registry: " + ex.Message);
            }

            CFrmMain.SetPanSysGlobalData(objPanSys);
            CFrmMain.SetPMRegData(RegData);
            CFrmMain.m_strPagePath = szPageFolder;

            frmMain = new CFrmMain(ResData);

            PMVars.bPanMeshDataValid = false;
            PMVars.bPanMeshDataInit = false;
            PMVars.bDoingPanMesh = true;
            PMVars.bDoingPanMeshTCX = false;
            PMVars.bBatchMode = false;
            PMVars.bgDataToSave = false;
            PMVars.dSimTime = 100.0;            // hours
            CopyStructures.InitialiseFromPMVars(&PMVars);

            dlgResult = frmMain.ShowDialog();

            CopyStructures.InitialisePMVars(&PMVars);

            Console.WriteLine("PanMesh closed: " + dlgResult);
            Console.WriteLine("  bPanMeshDataValid = " + PMVars.bPanMeshDataValid);
            Console.WriteLine("  bPanMeshDataInit  = " + PMVars.bPanMeshDataInit);
            Console.WriteLine("  bDoingPanMesh     = " + PMVars.bDoingPanMesh);
            Console.WriteLine("  bDoingPanMeshTCX  = " + PMVars.bDoingPanMeshTCX);
            Console.WriteLine("  bBatchMode        = " + PMVars.bBatchMode);
            Console.WriteLine("  bgDataToSave      = " + PMVars.bgDataToSave);
            Console.WriteLine("  iProductionLayer  = " + PMVars.iProductionLayer);
            Console.WriteLine("  iProductionRegion = " + PMVars.iProductionRegion);
            foreach (string szFile in Directory.GetFiles(szPageFolder))
                Console.WriteLine("  file: " + szFile);
            return 0;
        }
    }
}
