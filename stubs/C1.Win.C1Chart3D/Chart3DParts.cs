// Stand-in for ComponentOne's 3D chart (C1.Win.C1Chart3D): the chart area, axes, view and
// irregular grid data set that the callers set. Each part only holds its values and asks its
// chart to redraw.
using System.Drawing;

namespace C1.Win.C1Chart3D
{
    /// <summary>Where an axis puts its annotation.</summary>
    public enum AnnoPositionEnum
    {
        Minimum,
        Maximum
    }

    /// <summary>One axis: range, tick units, title.</summary>
    public class Chart3DAxis
    {
        private readonly C1Chart3D m_owner;
        private double m_dMin;
        private double m_dMax;
        private string m_strTitle = "";

        internal Chart3DAxis(C1Chart3D owner, double max)
        {
            m_owner = owner;
            m_dMax = max;
        }

        public double Min { get { return m_dMin; } set { m_dMin = value; m_owner.Changed(); } }
        public double Max { get { return m_dMax; } set { m_dMax = value; m_owner.Changed(); } }
        public double UnitMinor { get; set; }
        public double UnitMajor { get; set; }
        public string Title { get { return m_strTitle; } set { m_strTitle = value; m_owner.Changed(); } }
        public AnnoPositionEnum AnnoPosition { get; set; }
    }

    /// <summary>Turn of the view in degrees.</summary>
    public class Chart3DView
    {
        private readonly C1Chart3D m_owner;
        private int m_nRotationX = 60;
        private int m_nRotationZ = 30;

        internal Chart3DView(C1Chart3D owner)
        {
            m_owner = owner;
        }

        /// <summary>Tilt: 0 looks straight down, 90 from the side.</summary>
        public int RotationX { get { return m_nRotationX; } set { m_nRotationX = value; m_owner.Changed(); } }
        /// <summary>Turn about the vertical axis.</summary>
        public int RotationZ { get { return m_nRotationZ; } set { m_nRotationZ = value; m_owner.Changed(); } }
    }

    /// <summary>The rectangle the chart is drawn in (control coordinates), axes and view.</summary>
    public class Chart3DArea
    {
        private readonly C1Chart3D m_owner;
        private Point m_ptLocation;
        private Size m_szSize = new Size(200, 150);

        internal Chart3DArea(C1Chart3D owner)
        {
            m_owner = owner;
            AxisX = new Chart3DAxis(owner, 1);
            AxisY = new Chart3DAxis(owner, 1);
            AxisZ = new Chart3DAxis(owner, 1);
            View = new Chart3DView(owner);
        }

        public Chart3DAxis AxisX { get; private set; }
        public Chart3DAxis AxisY { get; private set; }
        public Chart3DAxis AxisZ { get; private set; }
        public Chart3DView View { get; private set; }
        public Point Location { get { return m_ptLocation; } set { m_ptLocation = value; m_owner.Changed(); } }
        public Size Size { get { return m_szSize; } set { m_szSize = value; m_owner.Changed(); } }
    }

    /// <summary>
    /// Grid data: column i lies at ColumnOrigin + ColumnDeltaArray[0..i] summed, row j likewise,
    /// and this[i, j] is the height there. Setting a count resizes the delta array and the values.
    /// </summary>
    public class Chart3DDataSetGrid
    {
        private readonly C1Chart3D m_owner;
        private double m_dColumnOrigin;
        private double m_dRowOrigin;
        private double[] m_arColumnDelta = new double[0];
        private double[] m_arRowDelta = new double[0];
        private double[,] m_arValue = new double[0, 0];

        internal Chart3DDataSetGrid(C1Chart3D owner)
        {
            m_owner = owner;
        }

        public double ColumnOrigin { get { return m_dColumnOrigin; } set { m_dColumnOrigin = value; m_owner.Changed(); } }
        public double RowOrigin { get { return m_dRowOrigin; } set { m_dRowOrigin = value; m_owner.Changed(); } }
        public double[] ColumnDeltaArray { get { return m_arColumnDelta; } }
        public double[] RowDeltaArray { get { return m_arRowDelta; } }

        public int ColumnCount
        {
            get { return m_arColumnDelta.Length; }
            set { Resize(value, RowCount); }
        }

        public int RowCount
        {
            get { return m_arRowDelta.Length; }
            set { Resize(ColumnCount, value); }
        }

        public double this[int column, int row]
        {
            get { return m_arValue[column, row]; }
            set { m_arValue[column, row] = value; m_owner.Changed(); }
        }

        /// <summary>Position of every column (or row) from its origin and deltas.</summary>
        internal static double[] Positions(double origin, double[] deltas)
        {
            double[] ar = new double[deltas.Length];
            double d = origin;
            for (int i = 0; i < deltas.Length; i++)
            {
                d += deltas[i];
                ar[i] = d;
            }
            return ar;
        }

        private void Resize(int columns, int rows)
        {
            double[,] arValue = new double[columns, rows];
            for (int i = 0; i < System.Math.Min(columns, ColumnCount); i++)
            {
                for (int j = 0; j < System.Math.Min(rows, RowCount); j++)
                {
                    arValue[i, j] = m_arValue[i, j];
                }
            }
            m_arValue = arValue;
            System.Array.Resize(ref m_arColumnDelta, columns);
            System.Array.Resize(ref m_arRowDelta, rows);
            m_owner.Changed();
        }
    }

    /// <summary>Data of one chart group.</summary>
    public class Chart3DData
    {
        internal Chart3DData(C1Chart3D owner)
        {
            SetIrGrid = new Chart3DDataSetGrid(owner);
        }

        public Chart3DDataSetGrid SetIrGrid { get; private set; }
    }

    /// <summary>One chart group.</summary>
    public class Chart3DGroup
    {
        internal Chart3DGroup(C1Chart3D owner)
        {
            ChartData = new Chart3DData(owner);
        }

        public Chart3DData ChartData { get; private set; }
    }

    /// <summary>The chart groups (the callers use the first one).</summary>
    public class Chart3DGroups
    {
        private readonly Chart3DGroup[] m_arGroup;

        internal Chart3DGroups(C1Chart3D owner)
        {
            m_arGroup = new[] { new Chart3DGroup(owner) };
        }

        public Chart3DGroup this[int index]
        {
            get { return m_arGroup[index]; }
        }
    }
}
