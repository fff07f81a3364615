/*
 * Holds three points, each starting at the origin, and a line color that starts as black.
 */
using System.Drawing;

namespace CustomControl
{
    public class SubLine
    {
        public Point m_ptCenter = new Point(0, 0);
        public Point m_ptFrom = new Point(0, 0);
        public Point m_ptTo = new Point(0, 0);
        public Color m_clrLine = Color.Black;
    }
}
