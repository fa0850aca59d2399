using PanSysData;
using System;

public struct RESERVOIR_COPY1
{
    public int iFluidType;
    public int iNoOfLayers;
    public int iNoOfWells;
    public int iWellOrientation;
    public int iModelType;
    public bool bLayerActive;
    public double fRadialPerm;
    public double fAvPorosity;
    public double fLayerPressure;
    public double fLayerTemperature;
    public double fLayerThickness;
    public double fWellboreRadius;
    public double fFVF;
    public double fViscosity;
    public double fSystemCompress;
    public double fDarcySkin;
    public double fNonDarcySkin;
    public int iBoundaryType;
    public double fAbsPerm;
    public double fInitZFactor;
}
namespace PMNumDataPrep
{
    using System;
    using System.Windows.Forms;
    using PanSysData;
    public struct POLYGON
    {
        /****************************************************************/
        /*  Structure to store polygon co-ordinates                     */
        /****************************************************************/
        public int iColour;
        public double fShade;
        public int iOrientation;
        public int iNoVertices;
        public bool bActive;
        public bool bWellInPoly;
        public double  WellX;
        public double WellY;
        public double WellZ;
        public int iType;

        public VERTEX[] pVertices;    //Pointer to array of vertices
        public VERTEX Normal;
        public ValueType next;
    }

    public struct VERTEX
    {
        public double x;
        public double y;
        public double z;
    }
    }
