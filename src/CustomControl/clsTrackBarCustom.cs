/*
 * Draws a WinForms track bar by hand and overlays it with marker lines for a current value, upper
 * and lower limits, a base value, a zero point, warning levels and optional extra lines. Each
 * marker is placed by briefly moving Value to the marker's value, so that the thumb renderer
 * records the thumb's center at that spot, and then moving Value back. Every later paint reuses
 * those recorded centers. WM_PAINT is intercepted, and DrawTrackBar renders the background, ticks,
 * track and thumb, in that order, into an offscreen DC that is then copied to the window.
 * OnValueChanged and the thumb renderer keep the thumb between the limits, and a focus timer makes
 * the selected thumb's ring blink.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Win32.Api;
using Win32.Struct;

namespace CustomControl
{
    /// <summary>
    /// Subclasses the native trackbar. All painting is replaced through WndProc, while value,
    /// range, keyboard and mouse handling stay with the base control.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.TrackBar))] //툴바 아이콘 변경
    class TrackBarCustom : System.Windows.Forms.TrackBar
    {
        /// <summary>
        /// Set while DrawTrackBar runs inside WM_PAINT handling. A WM_PAINT that arrives meanwhile
        /// goes to the base control instead of starting a second custom paint.
        /// </summary>
        private bool m_bPainting = false;

        /// <summary>
        /// Fixed size of the thumb area drawn by OnRenderThumb, centered on the native thumb's
        /// center whatever size the native thumb has. The limit rectangles stored in m_rectBuf also
        /// have this size.
        /// </summary>
        private Size m_szThumbRect = new Size(24, 12);

        /// <summary>
        /// Seven per-marker slots indexed by ExtraItem casts. The From/To flags say whether a
        /// segment runs from the marker's center to its point in m_PtFrom or m_PtTo. m_bIsDraw says
        /// whether the marker is active at all. m_bGetRect asks the next thumb render to store its
        /// rectangle in m_rectBuf.
        /// </summary>
        bool[] m_bDrawFrom = new bool[7];
        bool[] m_bDrawTo = new bool[7];
        bool[] m_bIsDraw = new bool[7];
        bool[] m_bGetRect = new bool[7];

        Point[] m_PtFrom = new Point[7];
        Point[] m_PtTo = new Point[7];
        Point[] m_PtCenter = new Point[7];
        Rectangle[] m_rectBuf = new Rectangle[7];

        Color m_clrZeroLine = Color.Red;
        Color m_clrCurrntPt = Color.Green;
        /// <summary>
        /// Gates both limit clamps, the one in OnValueChanged and the one in OnRenderThumb.
        /// ZeroData and the warning setters clear it so their positions can be captured outside the
        /// limits.
        /// </summary>
        bool m_bEnableLmt = true;

        private bool m_bDrawThumb;   //true면 thumb 그림, false면 track만 그림
        /// <summary>
        /// When set, the current thumb is drawn 12 pixels wide and its ring blinks while focused.
        /// Otherwise it is a 10 pixel circle with a steady ring.
        /// </summary>
        private bool m_bSelected;    //photoMotion track bar

        /// <summary>
        /// Limit values in Value units. They are only enforced once the matching m_bIsDraw slot has
        /// been set by the UpLimit or LoLimit setter.
        /// </summary>
        private int m_nUpLimit;
        private int m_nDownLimit;

        private int m_nBaseData; //Setting값 표시를 위해
        /// <summary>
        /// When true, the blue background bar spans between the limit centers, and no circles are
        /// drawn on the limit lines.
        /// </summary>
        private bool m_bIndiLimit; //검/체크용이면 false, 조건설정용이면 true

        /// <summary>
        /// Enables the dark blue bar that OnRenderTrack draws along the track.
        /// </summary>
        bool m_bShowBackGd;

        /// <summary>
        /// Warning values. Their centers are recorded like the other markers, but they are drawn
        /// only as red bars in OnRenderTrack, with no From/To segments.
        /// </summary>
        private int m_nUpWarning;
        private int m_nLoWarning;

        private bool m_bMultiLine; //라인이 여러줄인지 여부
        /// <summary>
        /// Index into m_subLine. The center of this line follows the thumb on each paint, and
        /// DrawSubLine skips it.
        /// </summary>
        private int m_nActiveLine; //활성화 된 Line 번호

        /// <summary>
        /// Blink phase, set on focus gain and flipped every 500 ms. While it is false, a focused
        /// selected thumb gets its white inner ring.
        /// </summary>
        private bool m_bTenmetu;

        /// <summary>
        /// Empty until EnableMultiLine allocates it. The timer drives the blink and runs only
        /// between OnGotFocus and OnLostFocus.
        /// </summary>
        SubLine[] m_subLine = new SubLine[0]; //멀티 라인일 경우 활성화 된 라인 외에 비활성 라인들
        System.Windows.Forms.Timer m_tm500ms = new System.Windows.Forms.Timer();

        /// <summary>
        /// Registers the blink tick and the Ctrl+wheel handler. The timer itself is started only in
        /// OnGotFocus.
        /// </summary>
        public TrackBarCustom()
        {
            InitTrackBar();

            m_tm500ms.Interval = 500;
            m_tm500ms.Tick += new EventHandler(TimerTask_500ms);

            this.MouseWheel += new MouseEventHandler(TrackBarCustom_MouseWheel);
        }
        /// <summary>
        /// Clears the From/To and draw flags and all points of every slot. m_bGetRect, m_rectBuf,
        /// the stored values and the sub lines are left untouched. Always returns true.
        /// </summary>
        public bool InitTrackBar()
        {
            for (int i = 0; i < m_bDrawFrom.Length; i++)
            {
                m_bDrawFrom[i] = false;
                m_bDrawTo[i] = false;
                m_bIsDraw[i] = false;

                m_PtFrom[i] = new Point(0, 0);
                m_PtTo[i] = new Point(0, 0);
                m_PtCenter[i] = new Point(0, 0);
            }

            return true;
        }
        /// <summary>
        /// Takes a point in the parent's coordinates and stores it relative to this control. For
        /// example, Location (100, 50) and value (130, 80) give (30, 30). DrawLine then joins the
        /// current center to it, and only the part inside the control's own bitmap reaches the
        /// screen.
        /// </summary>
        public Point CurrentLineFrom { set { m_bDrawFrom[(int)ExtraItem.CurrentLine] = true; m_PtFrom[(int)ExtraItem.CurrentLine].X = value.X - this.Location.X; m_PtFrom[(int)ExtraItem.CurrentLine].Y = value.Y - this.Location.Y; } }
        public Point CurrentLineTo { set { m_bDrawTo[(int)ExtraItem.CurrentLine] = true; m_PtTo[(int)ExtraItem.CurrentLine].X = value.X - this.Location.X; m_PtTo[(int)ExtraItem.CurrentLine].Y = value.Y - this.Location.Y; } }
        /// <summary>
        /// Reverses the setters' conversion: returns the recorded center of the current line in the
        /// parent's coordinates.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Point CurrentCenter { get { int nIdx = (int)ExtraItem.CurrentLine; return new Point(m_PtCenter[nIdx].X + this.Location.X, m_PtCenter[nIdx].Y + this.Location.Y); } }

        /*====== UpLimit ======*/
        [System.ComponentModel.Browsable(false)]
        public int UpLimit
        {
            get { return m_nUpLimit; }

            // Marks the upper limit active and moves the thumb onto the new limit with m_bGetRect
            // raised. When OnRenderThumb renders there, it stores its 24x12 rectangle for the
            // clamp and updates the current center, which is then copied as the limit's center.
            // This relies on the thumb being rendered at the new position between the two Value
            // assignments.
            set
            {
                int nExtIdx = (int)ExtraItem.UpLimitLine;
                int nNormIdx = (int)ExtraItem.CurrentLine;

                m_bIsDraw[nExtIdx] = true;
                m_nUpLimit = value;

                int nOldValue = this.Value;

                m_bGetRect[nExtIdx] = true;
                this.Value = value;
                m_bGetRect[nExtIdx] = false;
                m_PtCenter[nExtIdx] = m_PtCenter[nNormIdx];
                // Restoring goes through OnValueChanged, which clamps. For example, with Value 80
                // and a new UpLimit of 60, the restored 80 is pulled down to 60.
                this.Value = nOldValue;
            }
        }
        public Point UpLimitLineFrom { set { m_bDrawFrom[(int)ExtraItem.UpLimitLine] = true; m_PtFrom[(int)ExtraItem.UpLimitLine].X = value.X - this.Location.X; m_PtFrom[(int)ExtraItem.UpLimitLine].Y = value.Y - this.Location.Y; } }
        public Point UpLimitLineTo { set { m_bDrawTo[(int)ExtraItem.UpLimitLine] = true; m_PtTo[(int)ExtraItem.UpLimitLine].X = value.X - this.Location.X; m_PtTo[(int)ExtraItem.UpLimitLine].Y = value.Y - this.Location.Y; } }
        [System.ComponentModel.Browsable(false)]
        public Point UpLimitCenter { get { int nIdx = (int)ExtraItem.UpLimitLine; return new Point(m_PtCenter[nIdx].X + this.Location.X, m_PtCenter[nIdx].Y + this.Location.Y); } }
        /// <summary>
        /// True from the first UpLimit assignment until InitTrackBar clears the draw flags.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsUpLimited { get { return m_bIsDraw[(int)ExtraItem.UpLimitLine]; } }


        /*====== DownLimit ======*/
        [System.ComponentModel.Browsable(false)]
        public int LoLimit
        {
            get { return m_nDownLimit; }

            // Mirrors UpLimit for the lower bound. A restored Value below the new limit is raised
            // to it by OnValueChanged.
            set
            {
                int nExtIdx = (int)ExtraItem.DownLimitLine;
                int nNormIdx = (int)ExtraItem.CurrentLine;

                m_bIsDraw[nExtIdx] = true;
                m_nDownLimit = value;

                int nOldValue = this.Value;

                m_bGetRect[nExtIdx] = true;
                this.Value = value;
                m_bGetRect[nExtIdx] = false;
                m_PtCenter[nExtIdx] = m_PtCenter[nNormIdx];
                this.Value = nOldValue;
            }
        }
        public Point DownLimitLineFrom { set { m_bDrawFrom[(int)ExtraItem.DownLimitLine] = true; m_PtFrom[(int)ExtraItem.DownLimitLine].X = value.X - this.Location.X; m_PtFrom[(int)ExtraItem.DownLimitLine].Y = value.Y - this.Location.Y; } }
        public Point DownLimitLineTo { set { m_bDrawTo[(int)ExtraItem.DownLimitLine] = true; m_PtTo[(int)ExtraItem.DownLimitLine].X = value.X - this.Location.X; m_PtTo[(int)ExtraItem.DownLimitLine].Y = value.Y - this.Location.Y; } }
        [System.ComponentModel.Browsable(false)]
        public Point DownLimitCenter { get { int nIdx = (int)ExtraItem.DownLimitLine; return new Point(m_PtCenter[nIdx].X + this.Location.X, m_PtCenter[nIdx].Y + this.Location.Y); } }
        [System.ComponentModel.Browsable(false)]
        public bool IsDownLimited { get { return m_bIsDraw[(int)ExtraItem.DownLimitLine]; } }


        /*====== BaseData ======*/
        public int BaseData
        {
            // Captures the base value's center by the same move-and-restore sequence. The setter
            // has no getter, and the marker is drawn as wide translucent red segments.
            set
            {
                int nExtraIdx = (int)ExtraItem.BaseDataLine;
                int nNormIdx = (int)ExtraItem.CurrentLine;

                m_bIsDraw[nExtraIdx] = true;
                m_nBaseData = value;

                int nOldValue = this.Value;

                m_bGetRect[nExtraIdx] = true;
                this.Value = value;
                m_bGetRect[nExtraIdx] = false;
                m_PtCenter[nExtraIdx] = m_PtCenter[nNormIdx];
                this.Value = nOldValue;
            }
        }
        public Point BaseDataLineFrom { set { m_bDrawFrom[(int)ExtraItem.BaseDataLine] = true; m_PtFrom[(int)ExtraItem.BaseDataLine].X = value.X - this.Location.X; m_PtFrom[(int)ExtraItem.BaseDataLine].Y = value.Y - this.Location.Y; } }
        public Point BaseDataLineTo { set { m_bDrawTo[(int)ExtraItem.BaseDataLine] = true; m_PtTo[(int)ExtraItem.BaseDataLine].X = value.X - this.Location.X; m_PtTo[(int)ExtraItem.BaseDataLine].Y = value.Y - this.Location.Y; } }
        [System.ComponentModel.Browsable(false)]
        public Point BaseDataCenter { get { int nIdx = (int)ExtraItem.BaseDataLine; return new Point(m_PtCenter[nIdx].X + this.Location.X, m_PtCenter[nIdx].Y + this.Location.Y); } }

        /*====== ZERO ======*/
        public int ZeroData
        {
            // Limits are switched off during the capture, so the zero position can lie beyond them
            // without OnValueChanged or the thumb renderer clamping it. The value itself is not
            // stored.
            set
            {
                int nExtraIdx = (int)ExtraItem.ZeroLine;
                int nNormIdx = (int)ExtraItem.CurrentLine;

                m_bIsDraw[nExtraIdx] = true;
                m_bEnableLmt = false;

                int nOldValue = this.Value;

                m_bGetRect[nExtraIdx] = true;
                this.Value = value;
                m_bGetRect[nExtraIdx] = false;
                m_PtCenter[nExtraIdx] = m_PtCenter[nNormIdx];
                m_bEnableLmt = true;
                this.Value = nOldValue;
            }
        }
        public Point ZeroLineFrom { set { m_bDrawFrom[(int)ExtraItem.ZeroLine] = true; m_PtFrom[(int)ExtraItem.ZeroLine].X = value.X - this.Location.X; m_PtFrom[(int)ExtraItem.ZeroLine].Y = value.Y - this.Location.Y; } }
        public Point ZeroLineTo { set { m_bDrawTo[(int)ExtraItem.ZeroLine] = true; m_PtTo[(int)ExtraItem.ZeroLine].X = value.X - this.Location.X; m_PtTo[(int)ExtraItem.ZeroLine].Y = value.Y - this.Location.Y; } }
        [System.ComponentModel.Browsable(false)]
        public Point ZeroCenter { get { int nIdx = (int)ExtraItem.ZeroLine; return new Point(m_PtCenter[nIdx].X + this.Location.X, m_PtCenter[nIdx].Y + this.Location.Y); } }

        /// <summary>
        /// The zero colour is used only for the zero line's pen. CurrentDataColor fills the current
        /// thumb circle.
        /// </summary>
        public Color ZeroLineColor { set { m_clrZeroLine = value; } get { return m_clrZeroLine; } }
        public Color CurrentDataColor { set { m_clrCurrntPt = value; } get { return m_clrCurrntPt; } }

        public bool IsDrawThumb { set { m_bDrawThumb = value; } get { return m_bDrawThumb; } }
        public bool IsSelected { set { m_bSelected = value; } get { return m_bSelected; } }
        /// <summary>
        /// These write-only flags are read during painting, and setting one does not trigger a
        /// repaint by itself.
        /// </summary>
        public bool IsIndividualLimit { set { m_bIndiLimit = value; } }
        public bool IsShowBackGround { set { m_bShowBackGd = value; } }

        /*====== UpWarning ======*/
        [System.ComponentModel.Browsable(false)]
        public int UpWarning
        {
            get { return m_nUpWarning; }

            // Records only a center, with no m_bGetRect rectangle, and with limits disabled so the
            // raw value's position is kept. OnRenderTrack draws it as a red bar from the upper
            // limit, or from the top of the track, to this center.
            set
            {
                int nExtIdx = (int)ExtraItem.UpWarning;
                int nNormIdx = (int)ExtraItem.CurrentLine;

                m_bIsDraw[nExtIdx] = true;
                m_nUpWarning = value;
                m_bEnableLmt = false;

                int nOldValue = this.Value;

                this.Value = value;
                m_PtCenter[nExtIdx] = m_PtCenter[nNormIdx];
                m_bEnableLmt = true;

                this.Value = nOldValue;
            }
        }


        /*====== LoWarning ======*/
        [System.ComponentModel.Browsable(false)]
        public int LoWarning
        {
            get { return m_nLoWarning; }

            // Mirror of UpWarning for the lower side. The bar is drawn from the lower limit, or
            // from the bottom of the track.
            set
            {
                int nExtIdx = (int)ExtraItem.LoWarning;
                int nNormIdx = (int)ExtraItem.CurrentLine;

                m_bIsDraw[nExtIdx] = true;
                m_nLoWarning = value;
                m_bEnableLmt = false;

                int nOldValue = this.Value;

                this.Value = value;
                m_PtCenter[nExtIdx] = m_PtCenter[nNormIdx];

                m_bEnableLmt = true;
                this.Value = nOldValue;
            }
        }

        /// <summary>
        /// Hides TrackBar.Value. It clamps to Minimum..Maximum, and when the value equals the
        /// current one, it steps the base value by one and back, so a change is reported and
        /// OnValueChanged and a repaint follow. Calls made through a TrackBar-typed reference reach
        /// the base property and skip all of this.
        /// </summary>
        public new int Value
        {
            set
            {
                // With Minimum 0 and Maximum 100, assigning 120 becomes 100 and assigning -5
                // becomes 0.
                if (value < this.Minimum)
                    value = this.Minimum;
                else if (value > this.Maximum)
                    value = this.Maximum;

                if (base.Value == value)
                {
                    // The temporary step must not cross the upper limit, because OnValueChanged
                    // would clamp it. For example, with UpLimit 50 and Value 50, the value goes to
                    // 49 and back to 50, whereas 30 would go to 31 and back.
                    if (m_bIsDraw[(int)ExtraItem.UpLimitLine])   //상한선이 그려져 있는 경우는
                    {
                        if (this.Value < UpLimit || this.Value == this.Minimum)
                        {
                            base.Value = base.Value + 1;   //1씩 증가시키고
                            base.Value = value;                //원하는 값으로 설정

                        }
                        else    //최소값(우리 UI에서는 Maximum)인 경우
                        {
                            base.Value = base.Value - 1; //1씩 감소
                            base.Value = value;
                        }
                    }
                    else
                    {
                        // With no upper limit, the value steps up unless it is already at Maximum.
                        // For example, with Maximum 100 and Value 100, it goes to 99 and back to
                        // 100.
                        if (this.Value < this.Maximum) //Maximum이 아니면
                        {
                            base.Value = base.Value + 1;   //1씩 증가시키고
                            base.Value = value;                //원하는 값으로 설정

                        }
                        else    //최소값(우리 UI에서는 Maximum)인 경우
                        {
                            base.Value = base.Value - 1; //1씩 감소
                            base.Value = value;
                        }
                    }
                }
                else    //Event가 발생(OnValueChanged 발생)
                {
                    base.Value = value;
                }
            }

            get
            {
                return base.Value;
            }
        }
        /// <summary>
        /// Paints the standard control background into the offscreen buffer. It is virtual so
        /// subclasses can replace it.
        /// </summary>
        protected virtual void OnRenderBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        /// <summary>
        /// Tick positions are computed in DrawTrackBar, but nothing is drawn unless a subclass
        /// overrides this.
        /// </summary>
        protected virtual void OnRenderTick(PaintTickEventArgs e)
        {
            //nothing
        }

        /// <summary>
        /// Draws the rounded track, then the background and warning bars. The centers read here
        /// come from earlier thumb renders, because DrawTrackBar renders the track before the
        /// thumb. The bar logic compares Y values and offsets X, so the bars run from top to
        /// bottom.
        /// </summary>
        protected virtual void OnRenderTrack(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle clipRect = e.ClipRectangle;
            bool isHorizontal = this.Orientation == System.Windows.Forms.Orientation.Horizontal;
            // The gradient's two colours are identical, so the fill is solid whatever the angle.
            var rotation = (isHorizontal ? 0f : 270f);

            //Draw outer rectangle as background
            if (isHorizontal)
                clipRect.Inflate(0, 1);
            else
                clipRect.Inflate(1, 0);
            // The outer fill is grown by one pixel across the track before the rounded path is
            // built.
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(clipRect, 4, RoundStyle.All, true))
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(clipRect, Color.DarkGray, Color.DarkGray, rotation))
                {
                    g.FillPath(brush, path);
                }
            }
            //Draw inner rectangle (The track border)
            clipRect.Inflate(-1, -1);

            // After shrinking by one pixel on each side, the white border is drawn inside the dark
            // fill.
            using (var p = GraphicsPathHelper.CreatePath(clipRect, 4, RoundStyle.All, true))
            {
                using (var pen = new Pen(Color.White))
                {
                    g.DrawPath(pen, p);
                }
            }

            // pt1 and pt2 span the inner track height at the current center's X, one pixel to the
            // left. They serve as the fallback ends for every bar below.
            Point pt1 = m_PtCenter[0], pt2 = pt1;
            pt1.X -= 1; pt1.Y = clipRect.Top + 2;   //위
            pt2.X -= 1; pt2.Y = clipRect.Bottom - 2; //아래
            Point ptBuf1 = pt1, ptBuf2 = pt2;

            if (m_bShowBackGd)  //검사용이면
            {
                if (m_bIndiLimit)   //조건설정인 경우
                {
                    ptBuf1 = m_PtCenter[(int)ExtraItem.UpLimitLine];
                    ptBuf2 = m_PtCenter[(int)ExtraItem.DownLimitLine];
                    ptBuf1.X -= 1;
                    ptBuf2.X -= 1;

                    if (UpLimit == this.Maximum) //UpLimit가 Maximum인 경우에는 Minimum과 같다.
                    {
                        ptBuf1 = pt1;
                    }
                    if (LoLimit == this.Minimum) //DownLimit가 Minimum인 경우에는 Maximum과 같다.
                    {
                        ptBuf2 = pt2;
                    }

                    // If the upper limit's center lies below the lower one, the bar falls back to
                    // the full span instead.
                    if (ptBuf1.Y > ptBuf2.Y)
                    {
                        ptBuf1 = pt1;
                        ptBuf2 = pt2;
                    }
                }

                // A new pen is created on each paint for this bar.
                g.DrawLine(new Pen(Color.DarkBlue, 3), ptBuf1, ptBuf2);
            }

            //상한, 하한 Warning 라인
            if (m_bIsDraw[(int)ExtraItem.UpWarning])   //상한선이 그려져 있는 경우는
            {
                // The bar starts at the upper limit center, or at the top of the track when limits
                // are not individual. It is drawn only if the warning center lies below that
                // start, meaning a larger Y.
                ptBuf1 = m_PtCenter[(int)ExtraItem.UpLimitLine];
                ptBuf2 = m_PtCenter[(int)ExtraItem.UpWarning];
                ptBuf1.X -= 1;
                ptBuf2.X -= 1;

                if (m_bIndiLimit == false)
                    ptBuf1 = pt1;

                if (ptBuf2.Y > ptBuf1.Y)
                {
                    g.DrawLine(new Pen(Color.Red, 3), ptBuf1, ptBuf2);
                }
            }

            if (m_bIsDraw[(int)ExtraItem.LoWarning])   //하한선
            {
                // Mirror of the upper case. The bar is drawn only if the warning center lies above
                // its start, meaning a smaller Y.
                ptBuf1 = m_PtCenter[(int)ExtraItem.DownLimitLine];
                ptBuf2 = m_PtCenter[(int)ExtraItem.LoWarning];
                ptBuf1.X -= 1;
                ptBuf2.X -= 1;

                if (m_bIndiLimit == false)
                    ptBuf1 = pt2;

                if (ptBuf2.Y < ptBuf1.Y)
                {
                    g.DrawLine(new Pen(Color.Red, 3), ptBuf1, ptBuf2);
                }
            }
        }

        /// <summary>
        /// Records the native thumb's center for the current line and for the active sub line. It
        /// then fills the requested rectangle slots, clamps to the limits, draws the markers in the
        /// order listed below, and finally draws the thumb circles.
        /// </summary>
        protected virtual void OnRenderThumb(PaintThumbEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle clipRect = e.ClipRectangle;
            ControlState state = e.ControlState;
            Color clr = Color.Green;
            Color clr2 = Color.Red;
            Color clr3 = Color.Red;
            int i = (int)ExtraItem.CurrentLine;
            var orientation = this.Orientation;

            // Calculate the center of track.
            Point PtCenter = new Point(clipRect.Left + (clipRect.Width - 1) / 2, clipRect.Top + (clipRect.Height - 1) / 2);    //가운데 점

            m_PtCenter[i] = PtCenter;  //라인기준점을 저장(검사용, Master 제원 설정용)

            if (m_bMultiLine)
            {
                m_subLine[m_nActiveLine].m_ptCenter = PtCenter;
            }

            //현재 Sheet의 조건값에 대한 기준 라인
            //buf1, buf2로 일단 위치 저장
            int nBuf1 = PtCenter.Y - m_szThumbRect.Height / 2;
            // For example, a native thumb with Left 10, Width 11, Top 30 and Height 21 gives a
            // center of (15, 40), and the 24x12 area then starts at (3, 34).
            int nBuf2 = PtCenter.X - m_szThumbRect.Width / 2;
            clipRect = new Rectangle(nBuf2, nBuf1, m_szThumbRect.Width, m_szThumbRect.Height);

            // Slots 1 to 4 receive this rectangle only while a setter holds their m_bGetRect flag,
            // so each keeps the thumb rectangle at its marker's value. The clamp below reads slots
            // 2 and 3 as the upper and lower limit rectangles.
            if (m_bGetRect[1])
                m_rectBuf[1] = clipRect;
            if (m_bGetRect[2])
                m_rectBuf[2] = clipRect;
            if (m_bGetRect[3])
                m_rectBuf[3] = clipRect;
            if (m_bGetRect[4])
                m_rectBuf[4] = clipRect;

            // A thumb area whose top lies above the stored upper limit rectangle is replaced by
            // that rectangle, and the current center moves to its middle. The drawn thumb and the
            // current line therefore stop at the limit, while the native thumb itself is not
            // moved.
            if (m_bEnableLmt && m_bIsDraw[(int)ExtraItem.UpLimitLine])   //상한선이 그려져 있는 경우는 볼필요없지만
            {
                if (clipRect.Top < m_rectBuf[2].Top)  //Normal 라인과, 상한선을 비교하여
                {
                    clipRect = m_rectBuf[2];
                    m_PtCenter[i] = new Point((clipRect.Left + clipRect.Right) / 2, (clipRect.Top + clipRect.Bottom) / 2);    //상한선 가운데 점
                }
            }

            // Same clamp against the lower limit rectangle, comparing bottoms. If both apply, the
            // lower limit is applied last.
            if (m_bEnableLmt && m_bIsDraw[(int)ExtraItem.DownLimitLine])  //하한선 비교
            {
                if (clipRect.Bottom > m_rectBuf[3].Bottom)  //Normal 라인과, 하한선을 비교하여
                {
                    clipRect = m_rectBuf[3];
                    m_PtCenter[i] = new Point((clipRect.Left + clipRect.Right) / 2, (clipRect.Top + clipRect.Bottom) / 2);    //하한선 가운데 점
                }
            }

            //----------------------------
            //그릴 라인 순서 (겹쳐진 라인을 확인하기 위해)
            //- SubLine
            //- BaseDataLine
            //- CurrentLine
            //- UpLimitLine
            //- DownLimitLine
            //- ZeroLine
            //----------------------------

            Rectangle ptBaseRect = clipRect;

            if (m_bMultiLine)
            {
                DrawSubLine(g);
            }

            // Alpha 0x64 is 100 of 255, so the base line is drawn 5 pixels wide in a translucent
            // red.
            Pen pen = new Pen(Color.FromArgb(0x64, clr2));
            pen.Width = 5;
            this.DrawLine(g, pen, ExtraItem.BaseDataLine);  //해당 라인 그림

            // The current line is marked active on every paint, so its segments appear as soon as
            // CurrentLineFrom or CurrentLineTo is set.
            m_bIsDraw[i] = true;

            pen = new Pen(clr);
            pen.Width = 3;
            this.DrawLine(g, pen, ExtraItem.CurrentLine);   //해당 라인 그림


            // The same pen is reused, now dashed. The zero line inherits this dash pattern and the
            // 2 pixel width, and only its colour changes.
            pen.Color = clr2;
            pen.Width = 2;
            pen.DashPattern = new float[] { 2, 2, 2, 2 };
            pen.DashStyle = DashStyle.Custom;
            this.DrawLine(g, pen, ExtraItem.UpLimitLine);  //해당 라인 그림
            this.DrawLine(g, pen, ExtraItem.DownLimitLine);  //해당 라인 그림

            pen.Color = m_clrZeroLine;
            this.DrawLine(g, pen, ExtraItem.ZeroLine);  //해당 라인 그림

            //Draw thumb
            if (m_bDrawThumb)   //영역 표시여부
            {
                if (m_bIsDraw[(int)ExtraItem.UpLimitLine])  //상한선에 Thumb을 그림
                {
                    // Limit circles are drawn only when limits are not individual. The
                    // four-argument overload gives them a white ring.
                    if (!m_bIndiLimit)
                        DrawThumbPattern2(g, m_rectBuf[2], clr2, 10);
                }
                if (m_bIsDraw[(int)ExtraItem.DownLimitLine])  //하한선에 Thumb을 그림
                {
                    if (!m_bIndiLimit)
                        DrawThumbPattern2(g, m_rectBuf[3], clr2, 10);
                }
                if (m_bSelected)    //선택된 Sheet의 Track에만 그림
                {
                    // While focused, m_bTenmetu alternates, so the ring appears on every other 500
                    // ms tick. A selected thumb without focus is drawn as a solid 12 pixel circle.
                    if (Focused && !m_bTenmetu)
                        DrawThumbPattern2(g, ptBaseRect, m_clrCurrntPt, 12, true);  //BaseRect가 아닌 Thumb을 그린다
                    else
                        DrawThumbPattern2(g, ptBaseRect, m_clrCurrntPt, 12, false);
                }
                else
                {
                    DrawThumbPattern2(g, ptBaseRect, m_clrCurrntPt, 10);  //BaseRect가 아닌 Thumb을 그린다
                }
            }
        }

        /// <summary>
        /// Replaces all painting with DrawTrackBar. BeginPaint, ValidateRect and EndPaint clear the
        /// update region so the message is not resent, while the drawing itself goes to a DC
        /// obtained in DrawTrackBar rather than the paint DC.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            IntPtr hwnd = m.HWnd;

            switch (m.Msg)
            {
                case WM.WM_PAINT:
                    {
                        // Guards against re-entry. A nested WM_PAINT falls through to the base
                        // procedure.
                        if (!m_bPainting)
                        {
                            m_bPainting = true;

                            PAINTSTRUCT ps = new PAINTSTRUCT();

                            NativeMethods.BeginPaint(hwnd, ref ps);
                            DrawTrackBar(hwnd);
                            NativeMethods.ValidateRect(hwnd, ref ps.rcPaint);
                            NativeMethods.EndPaint(hwnd, ref ps);

                            m_bPainting = false;
                            m.Result = Result.TRUE;
                        }
                        else
                        {
                            base.WndProc(ref m);
                        }
                        break;
                    }
                default:
                    {
                        base.WndProc(ref m);
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs after the base raises its event. Assigning this.Value here re-enters once with a
        /// value already in range. For example, with UpLimit 60, dragging to 75 sets Value back to
        /// 60. If the lower limit exceeds the upper one, the lower check runs last and wins.
        /// </summary>
        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            if (m_bEnableLmt)
            {
                if (m_bIsDraw[(int)ExtraItem.UpLimitLine])
                {
                    if (this.Value > m_nUpLimit)
                    {
                        this.Value = m_nUpLimit;
                    }
                }
                if (m_bIsDraw[(int)ExtraItem.DownLimitLine])
                {
                    if (this.Value < m_nDownLimit)
                    {
                        this.Value = m_nDownLimit;
                    }
                }
            }
        }

        /// <summary>
        /// Returning true marks the key as handled, so arrows across the control's axis do nothing.
        /// Up and Down are ignored when horizontal, and Left and Right when vertical.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // By their flag values, these two combinations equal Control+Left and Control+Right,
            // which bypass the filtering below.
            if (keyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Control) ||
                keyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control))
                return base.ProcessCmdKey(ref msg, keyData);
            Keys keyCode = keyData & Keys.KeyCode;
            if (Orientation == Orientation.Horizontal)
            {
                if (keyCode == Keys.Up || keyCode == Keys.Down)
                {
                    return true;
                }
            }
            if (Orientation == Orientation.Vertical)
            {
                if (keyCode == Keys.Left || keyCode == Keys.Right)
                {
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Starts blinking with the phase set, so the first paint after gaining focus shows a solid
        /// thumb.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            m_bTenmetu = true;
            m_tm500ms.Start();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Stops the blink. Once Focused is false, the selected thumb is drawn solid regardless of
        /// m_bTenmetu.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            m_tm500ms.Stop();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// The native thumb rectangle is in client coordinates. It is shifted by the window's
        /// top-left corner to screen coordinates and then tested against the screen cursor
        /// position.
        /// </summary>
        private bool ThumbHovering(RECT thumbRect)
        {
            RECT rect = new RECT();
            Point point = new Point();
            NativeMethods.GetWindowRect(this.Handle, ref rect);
            NativeMethods.OffsetRect(ref thumbRect, rect.Left, rect.Top);
            NativeMethods.GetCursorPos(ref point);
            if (NativeMethods.PtInRect(ref thumbRect, point))
                return true;
            return false;
        }

        /// <summary>
        /// Renders everything into an offscreen ImageDc the size of the control, then copies it to
        /// the window in one BitBlt. The Graphics is disposed before the copy, and the ImageDc
        /// after it.
        /// </summary>
        private void DrawTrackBar(System.IntPtr hWnd)
        {
            ControlState thumbState = ControlState.Normal;
            bool isHorizontal = this.Orientation == System.Windows.Forms.Orientation.Horizontal;
            ImageDc imageDC = new ImageDc(this.Width, this.Height);
            RECT trackRect = new RECT();
            RECT thumbRect = new RECT();
            Graphics g = Graphics.FromHdc(imageDC.Hdc);

            NativeMethods.SendMessage(hWnd, (int)TBM.GETCHANNELRECT, 0, ref trackRect);
            NativeMethods.SendMessage(hWnd, (int)TBM.GETTHUMBRECT, 0, ref thumbRect);

            // For a vertical control, the channel rectangle's X and Y are swapped before being
            // handed to the renderers.
            Rectangle drawTrackRect = isHorizontal ? trackRect.Rect :
                Rectangle.FromLTRB(trackRect.Top, trackRect.Left, trackRect.Bottom, trackRect.Right);

            // The hover or pressed state is computed from the live cursor and button state and
            // passed in the thumb event arguments.
            if (ThumbHovering(thumbRect))
            {
                if (LeftKeyPressed())
                    thumbState = ControlState.Pressed;
                else
                    thumbState = ControlState.Hover;
            }
            using (PaintEventArgs e = new PaintEventArgs(g, this.ClientRectangle))
            {
                OnRenderBackground(e);
            }

            // Render the ticks.
            var tickQuantity = NativeMethods.SendMessage(hWnd, (int)TBM.GETNUMTICS, 0, 0);
            // For example, a track from 8 to 208, a thumb size of 10 and 11 ticks give a spacing
            // of (200-10)/10 = 19, starting at 13. The ticks are therefore at 13, 32 and so on up
            // to 203.
            if (tickQuantity > 0)
            {
                List<float> tickPosList = new List<float>(tickQuantity);

                var thumbSize = isHorizontal ? thumbRect.Rect.Width : thumbRect.Rect.Height;
                var deltaX = (float)(trackRect.Right - trackRect.Left - thumbSize) / (tickQuantity - 1);
                var startX = trackRect.Left + thumbSize / 2f;
                for (int i = 0; i < tickQuantity; i++)
                {
                    tickPosList.Add(startX + deltaX * i);
                }
                using (PaintTickEventArgs e = new PaintTickEventArgs(g,
                    drawTrackRect,
                    tickPosList
                    ))
                {
                    OnRenderTick(e);
                }
            }

            // Render the track.
            using (PaintEventArgs e = new PaintEventArgs(g, drawTrackRect))
            {
                OnRenderTrack(e);
            }

            // Render the thumb.
            using (PaintThumbEventArgs e = new PaintThumbEventArgs(g,
                thumbRect.Rect,
                thumbState))
            {
                OnRenderThumb(e);
            }
            g.Dispose();
            // Copies the full buffer to the window DC at its origin, and the DC is released
            // immediately afterwards.
            IntPtr hdc = NativeMethods.GetDC(hWnd);
            NativeMethods.BitBlt(hdc, 0, 0, this.Width, this.Height, imageDC.Hdc, 0, 0, ROP.SRCCOPY);
            NativeMethods.ReleaseDC(hWnd, hdc);

            imageDC.Dispose();
        }

        /// <summary>
        /// Draws the segment from center to From and the one from center to To, each only if the
        /// marker is active and that end was set.
        /// </summary>
        private void DrawLine(Graphics g, Pen pen, ExtraItem item)
        {
            int nIdx = (int)item;

            if (m_bIsDraw[nIdx])
            {
                if (m_bDrawFrom[nIdx])
                    g.DrawLine(pen, this.m_PtCenter[nIdx], this.m_PtFrom[nIdx]);
                if (m_bDrawTo[nIdx])
                    g.DrawLine(pen, this.m_PtCenter[nIdx], this.m_PtTo[nIdx]);
            }
        }

        /// <summary>
        /// Draws a 1 pixel segment in each sub line's own colour for every line except the active
        /// one. The draw and From/To flags of slot 0 gate all sub lines together.
        /// </summary>
        private void DrawSubLine(Graphics g)
        {
            int nIdx = 0;
            if (m_bIsDraw[(int)nIdx])
            {
                for (int i = 0; i < m_subLine.Length; i++)
                {
                    if (i != m_nActiveLine)
                    {
                        Pen pen = new Pen(m_subLine[i].m_clrLine);
                        pen.Width = 1;

                        if (m_bDrawFrom[nIdx])
                            g.DrawLine(pen, m_subLine[i].m_ptCenter, m_subLine[i].m_ptFrom);
                        if (m_bDrawTo[nIdx])
                            g.DrawLine(pen, m_subLine[i].m_ptCenter, m_subLine[i].m_ptTo);
                    }
                }
            }
        }

        /// <summary>
        /// Shrinks the rectangle to nSize around its middle, fills a circle, and in ring mode fills
        /// a white circle 2 pixels smaller inside it. For example, 24x12 with nSize 10 is inflated
        /// by (-7, -1) to 10x10, and the white inner circle is 6x6, leaving a 2 pixel coloured
        /// ring.
        /// </summary>
        private void DrawThumbPattern2(Graphics g, Rectangle rect, Color color, int nSize, bool bRing)
        {
            int width = (rect.Width - nSize) / 2 * -1;
            int height = (rect.Height - nSize) / 2 * -1;

            rect.Inflate(width, height);

            GraphicsPath thumbRect = new GraphicsPath();
            thumbRect.AddEllipse(rect);
            g.FillPath(new Pen(color).Brush, thumbRect);

            thumbRect.Reset();

            if (bRing)  //포커스인 경우는 라인을 그림
            {
                rect.Inflate(-2, -2);
                thumbRect.AddEllipse(rect);
                g.FillPath(Brushes.White, thumbRect);
            }
        }

        /// <summary>
        /// This overload always draws the ring.
        /// </summary>
        private void DrawThumbPattern2(Graphics g, Rectangle rect, Color color, int nSize)
        {
            DrawThumbPattern2(g, rect, color, nSize, true);
        }

        /// <summary>
        /// A negative GetKeyState result means the button is down. When the buttons are swapped,
        /// the right button's state is checked instead.
        /// </summary>
        private bool LeftKeyPressed()
        {
            if (SystemInformation.MouseButtonsSwapped)
                return NativeMethods.GetKeyState(Convert.ToInt32(VK.VK_RBUTTON)) < 0;
            else
                return NativeMethods.GetKeyState(Convert.ToInt32(VK.VK_LBUTTON)) < 0;
        }

        /// <summary>
        /// Flips the blink phase, and Refresh repaints at once.
        /// </summary>
        private void TimerTask_500ms(object obj, EventArgs e)
        {
            m_bTenmetu = !m_bTenmetu;
            this.Refresh();
        }

        /// <summary>
        /// With Control held, the wheel no longer moves the thumb. Its delta is forwarded as a
        /// custom message to the nearest parent tab control, and nothing happens if none is found.
        /// </summary>
        private void TrackBarCustom_MouseWheel(object sender, MouseEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                
                if (e is HandledMouseEventArgs h)
                {
                    // 기본 마우스 휠 이벤트 무시
                    h.Handled = true;

                    // TabControl 찾고 Wheel 이벤트 보내기
                    var tabCtrl = TorsaRo.CommonFunc.FindParentCtrl(this, TorsaRo.CommonFunc.ParentCtrlType.isTabCtrol);
                    if (tabCtrl == null)
                        return;
                    NativeMethods.SendMessage(tabCtrl.Handle, TBM.TBM_TABPAGECHANGE, 0, e.Delta);
                }
            }
        }

        #region PublicFunction
        /// <summary>
        /// Fewer than two lines turns multi-line mode off and leaves the old array in place.
        /// Otherwise the array is replaced with fresh lines, and the active index is reset to 0 if
        /// it is out of range. For example, calling with 3 while the active index is 4 makes it 0.
        /// </summary>
        public bool EnableMultiLine(int nLines)
        {
            if (nLines < 2)
            {
                m_bMultiLine = false;
                return false;
            }

            m_bMultiLine = true;
            m_subLine = new SubLine[nLines];
            if (m_nActiveLine >= nLines)
                m_nActiveLine = 0;
            for (int i = 0; i < nLines; i++)
            {
                m_subLine[i] = new SubLine();
            }

            return true;
        }

        /// <summary>
        /// Uses the same move-and-copy capture as the marker setters. Without bReset, the thumb
        /// stays at nValue. Returns false when multi-line mode is off or the index is past the end.
        /// </summary>
        public bool SetLineCenter(int nIdx, int nValue, bool bReset)
        {
            if (!m_bMultiLine || nIdx >= m_subLine.Length) return false;

            int nBuf = Value;
            Value = nValue;
            m_subLine[nIdx].m_ptCenter = m_PtCenter[(int)ExtraItem.CurrentLine];
            if (bReset)
            {
                Value = nBuf;   //원래값으로 되돌리고
            }

            return true;
        }
        /// <summary>
        /// Stores the point relative to this control, like the other From/To setters.
        /// </summary>
        public bool SetLineFrom(int nIdx, Point ptFrom)
        {
            if (!m_bMultiLine || nIdx >= m_subLine.Length) return false;

            m_subLine[nIdx].m_ptFrom.X = ptFrom.X - this.Location.X;
            m_subLine[nIdx].m_ptFrom.Y = ptFrom.Y - this.Location.Y;

            return true;
        }
        public bool SetLineTo(int nIdx, Point ptTo)
        {
            if (!m_bMultiLine || nIdx >= m_subLine.Length) return false;

            m_subLine[nIdx].m_ptTo.X = ptTo.X - this.Location.X;
            m_subLine[nIdx].m_ptTo.Y = ptTo.Y - this.Location.Y;

            return true;
        }
        /// <summary>
        /// The colour is used only by DrawSubLine, and only for inactive lines.
        /// </summary>
        public bool SetLineColor(int nIdx, Color clr)
        {
            if (!m_bMultiLine || nIdx >= m_subLine.Length) return false;

            m_subLine[nIdx].m_clrLine = clr;

            return true;
        }
        /// <summary>
        /// Once a line is active, its center follows the thumb on each paint, and DrawSubLine skips
        /// it.
        /// </summary>
        public bool SetActiveLine(int nIdx)
        {
            if (!m_bMultiLine || nIdx >= m_subLine.Length) return false;

            m_nActiveLine = nIdx;

            return true;
        }
        /// <summary>
        /// Returns the line's center in the parent's coordinates, or (0, 0) when multi-line mode is
        /// off or the index is past the end.
        /// </summary>
        public Point GetLineCenter(int nIdx)
        {
            if (!m_bMultiLine || nIdx >= m_subLine.Length) return new Point(0, 0);

            return new Point(m_subLine[nIdx].m_ptCenter.X + this.Location.X, m_subLine[nIdx].m_ptCenter.Y + this.Location.Y);
        }
        #endregion
    }

    /// <summary>
    /// Carries the Graphics, the track rectangle and the tick positions to OnRenderTick. Dispose
    /// only drops the references, and the Graphics is disposed by DrawTrackBar.
    /// </summary>
    public class PaintTickEventArgs : IDisposable
    {
        private Graphics _graphics;
        private Rectangle _trackRect;
        private IList<float> _tickPosList;
        public PaintTickEventArgs(Graphics g, Rectangle trackRect, IList<float> tickPosList)
        {
            this._graphics = g;
            this._trackRect = trackRect;
            this._tickPosList = tickPosList;
        }

        public Graphics Graphics
        {
            get { return this._graphics; }
        }

        public Rectangle TrackRect
        {
            get { return this._trackRect; }
        }

        public IList<float> TickPosList
        {
            get { return this._tickPosList; }
        }

        public virtual void Dispose()
        {
            this._graphics = null;
            this._tickPosList = null;
        }
    }

    /// <summary>
    /// Adds the hover or pressed state that DrawTrackBar computes to the standard paint arguments.
    /// </summary>
    public class PaintThumbEventArgs : PaintEventArgs
    {
        private ControlState _controlState;
        public ControlState ControlState
        {
            get { return this._controlState; }
        }

        public PaintThumbEventArgs(Graphics g, Rectangle clipRect, ControlState state)
            : base(g, clipRect)
        {
            this._controlState = state;
        }
    }
}
