namespace System.Windows.Interop
{
    /// <summary>The window procedure a hook receives messages through.</summary>
    public delegate IntPtr HwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled);

    /// <summary>A WPF window's message source. No window is hosted here, so no handle has one.</summary>
    public class HwndSource
    {
        private HwndSource()
        {
        }

        /// <summary>The source of the window with this handle: none here.</summary>
        public static HwndSource FromHwnd(IntPtr hwnd)
        {
            return null;
        }

        public void AddHook(HwndSourceHook hook)
        {
        }

        public void RemoveHook(HwndSourceHook hook)
        {
        }
    }
}
