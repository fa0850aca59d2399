/*
 * Three sequential doubles x, y and z packed into exactly 24 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 24)]
unsafe internal struct CRealPoint
{
    public double x;
    public double y;
    public double z;
}
