// Stand-in for PanSystem, the host program of this module (PanSysData).
// PanSystem is not here and is not rebuilt: this file holds only the host
// types and members that PMNumDataPrep uses, so that the module builds and runs.
// Its PVT engine is not rebuilt either: CDataPrepInterface hands back the PVT
// values that the current layer already holds and answers each call as its
// caller reads a completed one.
namespace PanSysData
{
    using System.Runtime.InteropServices;

    // Title IDs of the host's unit table (1-based), as the module reads them.
    public enum DialogItems
    {
        REGIONAL_PERMEABILITY = 7,
        SNAP_GRID = 5,
        VISCOSITY = 13,
        GAS_VISCOSITY = 14,
        FVF = 15,
        GAS_FVF = 16,
        COMPRESSIBILITY = 17
    }

    public enum eFluidTypes
    {
        FT_OIL = 0,
        FT_GAS = 1,
        FT_CONDENSATE = 2
    }

    // Where the host keeps its registry settings.
    public struct PMRegistryData
    {
        public string szConf;
        public string szName;
        public string szIniFile;
        public string szKeyLocation;
    }

    public class OIL_PVT
    {
        public double fOilFVF;
        public double fOilViscosity;
        public double fSystemCompress;
    }

    public class GAS_PVT
    {
        public double fGasFVF;
        public double fGasViscosity;
        public double fSystemCompress;
    }

    public class ROCK_PROPERTIES
    {
        public double fAvPorosity;
        public double fLayerPressure;
        public double fTestPressure;
        public double fLayerTemperature;
        public double fTestTemperature;
        public double fGasSaturation;
        public double fWaterSaturation;
    }

    public class LAYER
    {
        public OIL_PVT OilPVT = new OIL_PVT();
        public GAS_PVT GasPVT = new GAS_PVT();
        public ROCK_PROPERTIES RockProp = new ROCK_PROPERTIES();
    }

    public class RESERVOIR_DATA
    {
        public LAYER[] lpLayers;

        public RESERVOIR_DATA()
        {
            lpLayers = new LAYER[32];
            for (int i = 0; i < lpLayers.Length; i++)
                lpLayers[i] = new LAYER();
        }
    }

    // The host's global data, handed to the module through SetPanSysGlobalData.
    public class CPanSysGlobalData
    {
        public RESERVOIR_DATA Reservoir = new RESERVOIR_DATA();
        public int iCurrentLayer;
        public int iFluidType;
        public bool bgMultiphasePseudo;
        public bool bgTempMPPseudo;
    }

    // The host's PVT calculations, called by the module's PVT buttons.
    public class CDataPrepInterface
    {
        // Returns true when done (button10_Click reads the values back on true).
        public bool PanMeshFluidProperties(CPanSysGlobalData objPanSys)
        {
            return true;
        }

        // Returns true on an error (button12_Click reads the values back on false).
        public bool PanMeshPseudoPressures(CPanSysGlobalData objPanSys)
        {
            return false;
        }

        public bool DoMphasePseudoRelPerms(CPanSysGlobalData objPanSys)
        {
            return false;
        }
    }

    // One row of the host's unit-title table, as the host lays it out.
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public unsafe struct TITLEDATA_Item
    {
        public fixed char szTitleName[64];
        public fixed char szTitleSymbol[32];
        public fixed char szUnitName[32];
        public fixed char szFloatFormat[16];
        public fixed char szExpFormat[16];
        public double dLower;
        public double dUpper;
        public double dShift;
        public double dMultiply;
        public int iReserved1;
        public int iReserved2;
    }

    public unsafe struct TITLEDATA_Info
    {
        public int iNoOfTitles;
        public TITLEDATA_Item* getTitleData;
    }

    // The host's PanMesh run-state flags.
    public struct PANMESHVariables
    {
        public bool bPanMeshDataValid;
        public bool bPanMeshDataInit;
        public bool bDoingPanMesh;
        public bool bDoingPanMeshTCX;
        public bool bBatchMode;
        public bool bgDataToSave;
        public double dSimTime;
        public int iProductionLayer;
        public int iProductionRegion;
    }

    // The host's reservoir record; the module only holds a pointer to it.
    public struct RESERVOIR
    {
    }
}
