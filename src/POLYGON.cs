/*
 * Plain value types for drawn polygons: POLYGON holds a colour, shade, orientation, vertex count,
 * active flag, a well position with a flag for a well inside it, a type, its VERTEX array and a
 * normal; VERTEX is one x, y, z point.
 */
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
