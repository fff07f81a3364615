// Stand-in for ComponentOne's 3D chart control (C1.Win.C1Chart3D.C1Chart3D). It keeps what the
// callers set and draws the grid data as a plain wire frame inside ChartArea, turned by
// ChartArea.View.RotationX/RotationZ, with the three axes and their titles.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Chart3D
{
    public class C1Chart3D : Control, ISupportInitialize
    {
        private int m_nUpdateDepth;

        public C1Chart3D()
        {
            ChartArea = new Chart3DArea(this);
            ChartGroups = new Chart3DGroups(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public Chart3DArea ChartArea { get; private set; }
        public Chart3DGroups ChartGroups { get; private set; }

        /// <summary>Saved settings of the designer; only kept.</summary>
        public string PropBag { get; set; }

        public void BeginInit()
        {
            m_nUpdateDepth++;
        }

        public void EndInit()
        {
            EndUpdate();
        }

        /// <summary>Holds back redrawing until the matching EndUpdate.</summary>
        public void BeginUpdate()
        {
            m_nUpdateDepth++;
        }

        public void EndUpdate()
        {
            if (m_nUpdateDepth > 0)
            {
                m_nUpdateDepth--;
            }
            Changed();
        }

        internal void Changed()
        {
            if (m_nUpdateDepth == 0)
            {
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Chart3DArea area = ChartArea;
            Chart3DDataSetGrid grid = ChartGroups[0].ChartData.SetIrGrid;
            double[] arX = Chart3DDataSetGrid.Positions(grid.ColumnOrigin, grid.ColumnDeltaArray);
            double[] arY = Chart3DDataSetGrid.Positions(grid.RowOrigin, grid.RowDeltaArray);
            Projection pj = new Projection(area);
            Chart3DAxis ax = area.AxisX, ay = area.AxisY, az = area.AxisZ;

            // Box floor and the three axes from the low corner
            using (Pen pen = new Pen(Color.Gray))
            {
                PointF p000 = pj.Map(ax.Min, ay.Min, az.Min);
                PointF p100 = pj.Map(ax.Max, ay.Min, az.Min);
                PointF p010 = pj.Map(ax.Min, ay.Max, az.Min);
                PointF p110 = pj.Map(ax.Max, ay.Max, az.Min);
                PointF p001 = pj.Map(ax.Min, ay.Min, az.Max);
                g.DrawPolygon(pen, new[] { p000, p100, p110, p010 });
                g.DrawLine(Pens.Black, p000, p100);
                g.DrawLine(Pens.Black, p000, p010);
                g.DrawLine(Pens.Black, p000, p001);
                DrawAxisText(g, ax, p000, p100);
                DrawAxisText(g, ay, p000, p010);
                DrawAxisText(g, az, p000, p001);
            }

            // Wire frame: a line along every row and every column
            using (Pen pen = new Pen(Color.Blue))
            {
                for (int j = 0; j < arY.Length && arX.Length > 1; j++)
                {
                    PointF[] line = new PointF[arX.Length];
                    for (int i = 0; i < arX.Length; i++)
                    {
                        line[i] = pj.Map(arX[i], arY[j], grid[i, j]);
                    }
                    g.DrawLines(pen, line);
                }
                for (int i = 0; i < arX.Length && arY.Length > 1; i++)
                {
                    PointF[] line = new PointF[arY.Length];
                    for (int j = 0; j < arY.Length; j++)
                    {
                        line[j] = pj.Map(arX[i], arY[j], grid[i, j]);
                    }
                    g.DrawLines(pen, line);
                }
            }
        }

        private void DrawAxisText(Graphics g, Chart3DAxis axis, PointF ptMin, PointF ptMax)
        {
            // Title and range at one end; the minimum ends of the axes meet in one corner
            PointF ptAnno = (axis.AnnoPosition == AnnoPositionEnum.Maximum) ? ptMax : ptMin;
            string strText = axis.Title + "\n" + axis.Min.ToString("0.##") + " - " + axis.Max.ToString("0.##");
            g.DrawString(strText, Font, Brushes.Black, ptAnno);
        }

        /// <summary>
        /// Scales each axis range to -1..1 (Z to -0.7..0.7), turns by RotationZ about the vertical
        /// axis, tilts by RotationX, and projects straight onto the centre of ChartArea.
        /// </summary>
        private class Projection
        {
            private readonly Chart3DArea m_area;
            private readonly double m_dCosZ, m_dSinZ, m_dCosX, m_dSinX, m_dScale;
            private readonly float m_fCx, m_fCy;

            public Projection(Chart3DArea area)
            {
                m_area = area;
                double rz = area.View.RotationZ * Math.PI / 180.0;
                double rx = area.View.RotationX * Math.PI / 180.0;
                m_dCosZ = Math.Cos(rz);
                m_dSinZ = Math.Sin(rz);
                m_dCosX = Math.Cos(rx);
                m_dSinX = Math.Sin(rx);
                // 1.6 is about the half diagonal of the scaled box, so every turn fits
                m_dScale = Math.Min(area.Size.Width, area.Size.Height) / 2.0 / 1.6;
                m_fCx = area.Location.X + area.Size.Width / 2f;
                m_fCy = area.Location.Y + area.Size.Height / 2f;
            }

            public PointF Map(double x, double y, double z)
            {
                double nx = Unit(x, m_area.AxisX);
                double ny = Unit(y, m_area.AxisY);
                double nz = Unit(z, m_area.AxisZ) * 0.7;
                double x1 = nx * m_dCosZ - ny * m_dSinZ;
                double y1 = nx * m_dSinZ + ny * m_dCosZ;
                double up = y1 * m_dCosX + nz * m_dSinX;
                return new PointF((float)(m_fCx + x1 * m_dScale), (float)(m_fCy - up * m_dScale));
            }

            private static double Unit(double v, Chart3DAxis axis)
            {
                double span = axis.Max - axis.Min;
                if (span == 0)
                {
                    return 0;
                }
                return (v - axis.Min) / span * 2.0 - 1.0;
            }
        }
    }
}
