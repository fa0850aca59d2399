/*
 * Value struct holding reservoir and well parameters: integer counts and type codes, a
 * layer-active flag and double-precision physical quantities such as permeability, porosity,
 * pressure, skin and compressibility.
 */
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
