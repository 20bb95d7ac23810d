using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace MitaBex.Controls
{
    /// <summary>
    /// Puts an enhanced metafile on the clipboard, which the managed Clipboard cannot do, through
    /// the Windows clipboard API (under Mono a saved metafile cannot even be loaded, so GraphView's
    /// copy stops before this).
    /// </summary>
    public static class ClipboardMetafileHelper
    {
        const uint CF_ENHMETAFILE = 14;

        [DllImport("user32.dll")] static extern bool OpenClipboard(IntPtr hWndNewOwner);
        [DllImport("user32.dll")] static extern bool EmptyClipboard();
        [DllImport("user32.dll")] static extern IntPtr SetClipboardData(uint uFormat, IntPtr hMem);
        [DllImport("user32.dll")] static extern bool CloseClipboard();
        [DllImport("gdi32.dll")] static extern IntPtr CopyEnhMetaFile(IntPtr hemfSrc, IntPtr hNull);
        [DllImport("gdi32.dll")] static extern bool DeleteEnhMetaFile(IntPtr hemf);

        /// <summary>
        /// Returns true when the metafile is on the clipboard. The metafile is disposed.
        /// </summary>
        public static bool PutEnhMetafileOnClipboard(IntPtr hWnd, Metafile mf)
        {
            bool result = false;
            IntPtr hEMF = mf.GetHenhmetafile();
            if (!hEMF.Equals(IntPtr.Zero))
            {
                IntPtr hEMF2 = CopyEnhMetaFile(hEMF, IntPtr.Zero);
                if (!hEMF2.Equals(IntPtr.Zero) && OpenClipboard(hWnd) && EmptyClipboard())
                {
                    result = SetClipboardData(CF_ENHMETAFILE, hEMF2).Equals(hEMF2);
                    CloseClipboard();
                }
                DeleteEnhMetaFile(hEMF);
            }
            mf.Dispose();
            return result;
        }
    }
}
