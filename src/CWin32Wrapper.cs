/*
 * Declares P/Invoke entry points into user32.dll and gdi32.dll for raw GDI line drawing,
 * window-menu handling, window messages and re-parenting; the class holds no state, and its
 * constructor does nothing.
 */
using System;
using System.Runtime.InteropServices;


namespace PMNumDataPrep
{
    public class CWin32Wrapper
    {
        public CWin32Wrapper()
        {

        }

        /// <summary>
        /// Sets the raster operation of hDC, which decides how later LineTo output combines with
        /// the pixels already there; it returns the previous mode.
        /// </summary>
        [DllImport("Gdi32.dll")]
        public static extern int SetROP2(IntPtr hDC, int iDrawingMode);

        [DllImport("user32.dll")]
        public static extern bool DrawMenuBar(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetMenu(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        public static extern bool EnableMenuItem(IntPtr hMenu, UInt32 uIDEnableItem, UInt32 uEnable);

        [DllImport("user32.dll")]
        public static extern int GetMenuItemCount(IntPtr hMenu);

        /// <summary>
        /// The returned pen handle belongs to the caller and is released with DeleteObject once it
        /// is no longer selected into a DC.
        /// </summary>
        [DllImport("Gdi32.dll")]
        public static extern IntPtr CreatePen(int penStyle, int penWidth, UInt32 penColor);

        [DllImport("Gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("Gdi32.dll")]
        public static extern int MoveToEx(IntPtr hDC, int x, int y, ValueType lpPoint);

        [DllImport("Gdi32.dll")]
        public static extern bool LineTo(IntPtr hDC, int x, int y);

        [DllImport("user32.dll")]
        public static extern void PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        /// <summary>
        /// Returns the object previously selected into hDC, which can be selected back before the
        /// new object is deleted.
        /// </summary>
        [DllImport("Gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hPen);

        [DllImport("User32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDc);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern void SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
    }
}
