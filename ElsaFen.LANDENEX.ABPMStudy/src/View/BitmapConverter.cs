/*
 * Extension methods that convert System.Drawing images to WPF BitmapSource objects through a GDI
 * HBITMAP handle, which is deleted after the copy is made.
 */
using System;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    public static class BitmapConverter
    {
        public static System.Windows.Media.Imaging.BitmapSource ToBitmapSource(this System.Drawing.Image source)
        {
            // Copying into a new Bitmap lets any Image subclass reach the Bitmap overload; the
            // temporary copy is disposed once the WPF bitmap exists.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(source);

            var bitSrc = ToBitmapSource(bitmap);

            bitmap.Dispose();

            return bitSrc;
        }

        public static System.Windows.Media.Imaging.BitmapSource ToBitmapSource(this System.Drawing.Bitmap source)
        {
            System.Windows.Media.Imaging.BitmapSource bitSrc = null;
            // GetHbitmap creates a GDI object owned by the caller, so it is deleted in the finally
            // block whether or not the conversion succeeds.
            var hBitmap = source.GetHbitmap();
            try
            {
                bitSrc = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    hBitmap,
                    IntPtr.Zero,
                    System.Windows.Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

            }
            catch (System.ComponentModel.Win32Exception)
            {
                // A Win32Exception makes the method return null, so callers must handle a null
                // result.
                bitSrc = null;
            }
            finally
            {
                NativeMethods.DeleteObject(hBitmap);
            }
            return bitSrc;
        }
       
    }
}
