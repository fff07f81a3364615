/*
 * Builds a closed GraphicsPath outlining a rectangle whose corners are rounded according to a
 * RoundStyle value, for callers to fill or draw. Corner arcs and straight edges are appended in
 * clockwise screen order, and CloseFigure then joins the last point back to the first.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CustomControl
{
    /// <summary>
    /// RoundRect을 그리는 Class
    /// </summary>
    public static class GraphicsPathHelper //-》静态类：不可实例化
    {
        /// <summary>
        /// radius is passed as each arc's bounding width and height, so a rounded corner spans
        /// radius pixels along each edge. Consecutive AddArc and AddLine calls in one figure are
        /// joined by straight segments, which is how the unrounded sides get drawn.
        /// </summary>
        public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            //创建一个GraphicsPath对象
            GraphicsPath path = new GraphicsPath();

            // With correction on, the right and bottom edges move in one pixel. For a rectangle at
            // (0,0) sized 100 by 50 with radius 10, the top-right arc box starts at x = 100 - 10 -
            // 1 = 89, and the right edge runs along x = 99 instead of x = 100.
            int corr = 0;
            if (correction)
            {
                corr = 1;
            }
            switch (style)
            {
                case RoundStyle.None:
                    path.AddRectangle(rect);
                    break;
                case RoundStyle.All:
                    //AddArc: x, y, 宽, 高, 开始角(0为X轴正方向), 扫过角
                    path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    path.AddArc(rect.Right - radius - corr, rect.Y, radius, radius, 270, 90);
                    path.AddArc(rect.Right - radius - corr, rect.Bottom - radius - corr, radius, radius, 0, 90);
                    path.AddArc(rect.X, rect.Bottom - radius - corr, radius, radius, 90, 90);
                    break;
                case RoundStyle.Left:
                    path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    path.AddLine(rect.Right - corr, rect.Y, rect.Right - corr, rect.Bottom - corr);
                    path.AddArc(rect.X, rect.Bottom - radius - corr, radius, radius, 90, 90);
                    break;
                case RoundStyle.Right:
                    path.AddArc(rect.Right - radius - corr, rect.Y, radius, radius, 270, 90);
                    path.AddArc(rect.Right - radius - corr, rect.Bottom - radius - corr, radius, radius, 0, 90);
                    path.AddLine(rect.X, rect.Bottom - corr, rect.X, rect.Y);
                    break;
                case RoundStyle.Top:
                    path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    path.AddArc(rect.Right - radius - corr, rect.Y, radius, radius, 270, 90);
                    path.AddLine(rect.Right - corr, rect.Bottom - corr, rect.X, rect.Bottom - corr);
                    break;
                case RoundStyle.Bottom:
                    path.AddArc(rect.Right - radius - corr, rect.Bottom - radius - corr, radius, radius, 0, 90);
                    path.AddArc(rect.X, rect.Bottom - radius - corr, radius, radius, 90, 90);
                    path.AddLine(rect.X, rect.Y, rect.Right - corr, rect.Y);
                    break;
                // Only the bottom-left corner is rounded here. The two lines trace the square
                // top-left, top-right and bottom-right corners, and CloseFigure supplies the
                // bottom edge back to the arc's start.
                case RoundStyle.BottomLeft:
                    path.AddArc(rect.X, rect.Bottom - radius - corr, radius, radius, 90, 90);
                    path.AddLine(rect.X, rect.Y, rect.Right - corr, rect.Y);
                    path.AddLine(rect.Right - corr, rect.Y, rect.Right - corr, rect.Bottom - corr);
                    break;
                case RoundStyle.BottomRight:
                    path.AddArc(rect.Right - radius - corr, rect.Bottom - radius - corr, radius, radius, 0, 90);
                    path.AddLine(rect.X, rect.Bottom - corr, rect.X, rect.Y);
                    path.AddLine(rect.X, rect.Y, rect.Right - corr, rect.Y);
                    break;
            }
            path.CloseFigure();
            return path;
        }//-》用于绘制圆角矩形
    }
}
