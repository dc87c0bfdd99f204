using System;
using System.Runtime.InteropServices;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    /// <summary>
    /// Windows GDI calls.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Frees a GDI object (a bitmap handle from Bitmap.GetHbitmap).
        /// </summary>
        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool DeleteObject(IntPtr hObject);
    }
}
