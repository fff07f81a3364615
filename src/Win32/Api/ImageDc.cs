using System;
using System.Drawing;

namespace Win32.Api
{
    /// <summary>
    /// Off-screen device context of a given size; draw on Hdc, then BitBlt it to the window.
    /// </summary>
    internal class ImageDc : IDisposable
    {
        private Bitmap m_Bitmap;
        private Graphics m_Graphics;

        public IntPtr Hdc { get; private set; }

        public ImageDc(int width, int height)
        {
            m_Bitmap = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
            m_Graphics = Graphics.FromImage(m_Bitmap);
            Hdc = m_Graphics.GetHdc();
        }

        public void Dispose()
        {
            if (m_Graphics != null)
            {
                m_Graphics.ReleaseHdc(Hdc);
                m_Graphics.Dispose();
                m_Bitmap.Dispose();
                m_Graphics = null;
                m_Bitmap = null;
                Hdc = IntPtr.Zero;
            }
        }
    }
}
