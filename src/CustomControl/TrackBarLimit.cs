/*
 * A TrackBar that takes over WM_PAINT and draws itself into an off-screen buffer in a fixed order:
 * background, ticks, track, then thumb. The buffer is then copied to the window in one step. The
 * track shows a dark-blue band for the permitted LowerLimit..UpperLimit range, and when
 * IsValueLimited is on, Value is clamped into that band after a drag ends, after keyboard
 * scrolling and after each wheel step. An optional tooltip can follow the thumb while it is
 * dragged, showing the raw Value or the text from CallBack_ValueConvert. Each paint stores the
 * thumb rectangle in m_rectThumb, and mouse hit testing and tooltip placement read that stored
 * rectangle, so they depend on a paint having already run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Win32;
using Win32.Api;
using Win32.Struct;

namespace CustomControl
{
    #region TrackBarRenderer with limit

    /// <summary>
    /// Makes the designer toolbox show the standard TrackBar icon for this control.
    /// </summary>
    [ToolboxBitmap(typeof(TrackBar))]
    class TrackBarLimit : TrackBar
    {
        #region Field

        // limited range for value support
        private bool m_bValueLmt = true;
        /// <summary>
        /// The defaults cover the full signed 16-bit range and are only checked against Minimum and
        /// Maximum when a limit setter runs.
        /// </summary>
        private int m_nUpperLimit = 32767;
        private int m_nLowerLimit = -32768;

        // Flags
        private bool m_bPainting;
        /// <summary>
        /// True only between a mouse-down on the thumb and the following mouse-up; while it is
        /// true, OnValueChanged moves the tooltip.
        /// </summary>
        private bool m_bTipShown;
        private bool m_bDrawTip;
        private bool m_bDrawWarn;
        /// <summary>
        /// OnScroll reads this so a drag is not clamped while it is in progress; OnMouseUp clamps
        /// once the button is released.
        /// </summary>
        private bool m_bMouseDwn;
        /// <summary>
        /// Client-coordinate thumb rectangle from the latest DrawTrackBar call.
        /// </summary>
        private Rectangle m_rectThumb;

        private ToolTip toolTip = new ToolTip();

        // delegate
        private Hex2Phy m_funcConv;

        #endregion

        #region Properties

        public int UpperLimit
        {
            get
            {
                return m_nUpperLimit;
            }
            // Caps the value at Maximum and never lets it go below the current lower limit, so
            // setting order matters. For example, to move the limits from 0..10 to 20..30, set
            // UpperLimit first; setting LowerLimit to 20 first would be capped at 10. Changing a
            // limit does not move Value.
            set
            {
                if (value > this.Maximum)
                {
                    m_nUpperLimit = this.Maximum;
                }
                else if (value < m_nLowerLimit)
                {
                    m_nUpperLimit = m_nLowerLimit;
                }
                else
                {
                    m_nUpperLimit = value;
                }
            }
        }

        public int LowerLimit
        {
            get
            {
                return m_nLowerLimit;
            }
            // Mirrors UpperLimit: the value is floored at Minimum and never goes above the current
            // upper limit. Changing Minimum or Maximum later does not re-check either limit.
            set
            {
                if (value < this.Minimum)
                {
                    m_nLowerLimit = this.Minimum;
                }
                else if (value > m_nUpperLimit)
                {
                    m_nLowerLimit = m_nUpperLimit;
                }
                else
                {
                    m_nLowerLimit = value;
                }
            }
        }

        /// <summary>
        /// Read only at mouse-down, so changing it during a drag does not affect the tooltip
        /// already in use.
        /// </summary>
        public bool IsShowTip
        {
            get { return m_bDrawTip; }
            set { m_bDrawTip = value; }
        }

        /// <summary>
        /// The red out-of-range blocks are drawn only on vertical bars.
        /// </summary>
        public bool IsShowWarning
        {
            get { return m_bDrawWarn; }
            set { m_bDrawWarn = value; }
        }

        /// <summary>
        /// When false, the limits still shape the drawn band but no clamping takes place.
        /// </summary>
        public bool IsValueLimited
        {
            get { return m_bValueLmt; }
            set { m_bValueLmt = value; }
        }

        /// <summary>
        /// Write-only. While it is null, the tooltip shows the raw Value.
        /// </summary>
        public Hex2Phy CallBack_ValueConvert
        {
            set { m_funcConv = value; }
        }


        #endregion

        #region Events to override
        /// <summary>
        /// Overridable paint layer; by default it falls back to the base background painting.
        /// </summary>
        protected virtual void OnRenderBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        /// <summary>
        /// Ticks are drawn 15 px before the track's leading edge, 13 px past its trailing edge, or
        /// at both places for TickStyle.Both. For example, a horizontal track with Top 20 gives
        /// TopLeft ticks running from y 5 to y 7.
        /// </summary>
        protected virtual void OnRenderTick(PaintTickEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rectTrack = e.TrackRect;
            bool bHorzTrackBar = (this.Orientation == Orientation.Horizontal);

            int nTickUp = 0;
            int nTickDown = 0;
            bool bTbl = (this.TickStyle == TickStyle.Both);

            if (bHorzTrackBar)
            {
                switch (this.TickStyle)
                {
                    case TickStyle.TopLeft:
                        nTickUp = rectTrack.Top - 15;
                        break;
                    case TickStyle.BottomRight:
                        nTickUp = rectTrack.Bottom + 13;
                        break;
                    case TickStyle.Both:
                        nTickUp = rectTrack.Top - 15;
                        nTickDown = rectTrack.Bottom + 13;
                        break;
                }
            }
            else
            {
                switch (this.TickStyle)
                {
                    case TickStyle.TopLeft:
                        nTickUp = rectTrack.Left - 15;
                        break;
                    case TickStyle.BottomRight:
                        nTickUp = rectTrack.Right + 13;
                        break;
                    case TickStyle.Both:
                        nTickUp = rectTrack.Left - 15;
                        nTickDown = rectTrack.Right + 13;
                        break;
                }
            }
            
            // Both pens use the same colour, so each tick appears as a 2-pixel-wide mark made of
            // two adjacent 1-pixel lines.
            Pen penBk = new Pen(SystemColors.ControlDark);
            Pen penWh = new Pen(SystemColors.ControlDark);
            
            if (bHorzTrackBar == true)
            {
                foreach (float fPos in e.TickPosList)
                {
                    int nPos = (int)fPos;
                    g.DrawLine(penBk, new Point(nPos, nTickUp), new Point(nPos, nTickUp + 2));
                    g.DrawLine(penWh, new Point(nPos + 1, nTickUp), new Point(nPos + 1, nTickUp + 2));

                    if (bTbl)
                    {
                        g.DrawLine(penBk, new Point(nPos, nTickDown), new Point(nPos, nTickDown + 2));
                        g.DrawLine(penWh, new Point(nPos + 1, nTickDown), new Point(nPos + 1, nTickDown + 2));

                    }
                }

            }
            else
            {
                // On vertical bars each tick position is used as a y coordinate and the marks run
                // horizontally.
                foreach (float fPos in e.TickPosList)
                {
                    int nPos = (int)fPos;
                    g.DrawLine(penBk, new Point(nTickUp + 2, nPos), new Point(nTickUp, nPos));
                    g.DrawLine(penWh, new Point(nTickUp, nPos + 1), new Point(nTickUp + 2, nPos + 1));

                    if (bTbl)
                    {
                        g.DrawLine(penBk, new Point(nTickDown + 2, nPos), new Point(nTickDown, nPos));
                        g.DrawLine(penWh, new Point(nTickDown, nPos + 1), new Point(nTickDown + 2, nPos + 1));

                    }
                }
            }

            penBk.Dispose();
            penWh.Dispose();
        }

        /// <summary>
        /// ClipRectangle here is the channel rectangle passed in by DrawTrackBar. It is widened 4
        /// px on each side across the axis; the valid band is set 3 px in from that and scaled
        /// along the axis by the limit range. For example, with Minimum 0, Maximum 100, limits
        /// 20..60 and a width of 200, the band starts at X+40 and is 80 px wide. Multiplying before
        /// dividing keeps integer precision, and Math.Max avoids dividing by zero when Minimum
        /// equals Maximum.
        /// </summary>
        protected virtual void OnRenderTrack(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rectContent = e.ClipRectangle;
            bool bHorzTrackBar = (this.Orientation == Orientation.Horizontal);
            Rectangle rectValid;
            GraphicsPath path;

            if (bHorzTrackBar == true)
            {
                rectContent.Inflate(0, 4);  // for drawing ticks
                rectValid = rectContent;
                rectValid.Inflate(0, -3);   // for decoration
                int nFullLength = Math.Max(Maximum - Minimum, 1);
                int nOffset = m_nLowerLimit - Minimum;
                int nLength = m_nUpperLimit - m_nLowerLimit;
                rectValid.X = rectContent.X + (rectContent.Width * nOffset / nFullLength);
                rectValid.Width = rectContent.Width * nLength / nFullLength;
            }
            else
            {
                rectContent.Inflate(4, 0);  // for drawing ticks
                rectValid = rectContent;
                rectValid.Inflate(-3, 0);   // for decoration
                int nFullLength = Math.Max(Maximum - Minimum, 1);
                // Vertical bars measure from the top, where Maximum sits, so the offset is taken
                // from UpperLimit.
                int nOffset = Maximum - m_nUpperLimit;
                int nLength = m_nUpperLimit - m_nLowerLimit;
                rectValid.Y = rectContent.Y + (rectContent.Height * nOffset / nFullLength);
                rectValid.Height = rectContent.Height * nLength / nFullLength;
            }

            // A single path is reset and reused for every fill and frame below.
            path = new GraphicsPath();
            path.AddRectangle(rectContent);

            // fill background
            using (Pen p = new Pen(Color.White))
            {
                g.FillPath(p.Brush, path);
            }

            // frame content
            using (Pen p = new Pen(Color.DarkGray))
            {
                g.DrawPath(p, path);
            }

            // draw valid area
            path.Reset();
            // The limit band is filled dark blue over the white background.
            path.AddRectangle(rectValid);
            using (Pen p = new Pen(Color.DarkBlue))
            {
                g.FillPath(p.Brush, path);
            }

            
            // draw over or under limit region
            if (bHorzTrackBar == false && m_bDrawWarn == true)
            {
                // The red blocks fill the strip from 3 px inside the top edge down to the band,
                // and from the band's bottom to 3 px above the bottom edge. When a limit sits at
                // the end of the range, that block has zero height.
                using (Pen p = new Pen(Color.Red))
                {
                    // draw upper
                    Rectangle rectBlockUp = new Rectangle(rectValid.Left, rectContent.Top + 3, rectValid.Width, rectValid.Top - rectContent.Top - 3);
                    path.Reset();
                    path.AddRectangle(rectBlockUp);
                    g.FillPath(p.Brush, path);

                    // draw lower
                    Rectangle rectBlockDn = new Rectangle(rectValid.Left, rectValid.Bottom, rectValid.Width, rectContent.Bottom - rectValid.Bottom - 3);
                    path.Reset();
                    path.AddRectangle(rectBlockDn);
                    g.FillPath(p.Brush, path);
                    
                }
            }
            

            // frame effect
            rectContent.Inflate(-1, -1);
            // Draws a white frame one pixel inside the grey outline.
            path.Reset();
            path.AddRectangle(rectContent);
            using (Pen p = new Pen(Color.White))
            {
                g.DrawPath(p, path);
            }

        }

        // Originally, in Windows Forms, the thumb is drawn by the system.
        // Here we override this event for drawing thumb by ourself.
        protected virtual void OnRenderThumb(PaintThumbEventArgs e)
        {
            // Draws the thumb as a plain button at the reported rectangle; the thumb state passed
            // in is not used.
            ControlPaint.DrawButton(e.Graphics, e.ClipRectangle, ButtonState.Normal);
        }
        #endregion

        #region Events to handle

        /// <summary>
        /// WM_PAINT is handled with its own BeginPaint/EndPaint pair, and ValidateRect keeps
        /// Windows from resending the message. If a paint arrives while one is already running,
        /// m_bPainting sends it to the base handler instead.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case (int)WM.WM_PAINT:
                    // process paint message to avoid unnecessary flicker
                    if (!m_bPainting)
                    {
                        m_bPainting = true;
                        PAINTSTRUCT ps = new PAINTSTRUCT();
                        NativeMethods.BeginPaint(m.HWnd, ref ps);
                        DrawTrackBar(m.HWnd);
                        NativeMethods.ValidateRect(m.HWnd, ref ps.rcPaint);
                        NativeMethods.EndPaint(m.HWnd, ref ps);
                        m_bPainting = false;

                        m.Result = Result.TRUE;
                    }
                    else
                    {
                        base.WndProc(ref m);
                    }
                    break;

                // The wheel delta is the signed high word of wParam. The message is consumed so
                // the base control does not also scroll.
                case (int)WM.WM_MOUSEWHEEL:
                    // mouse wheel support
                    int delta = (short)((uint)(m.WParam.ToInt64() >> 16) & 0xffff);
                    ChangeValueByWheel(delta);
                    m.Result = Result.TRUE;
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// The mouse-down flag is set even when tooltips are off, because OnScroll depends on it.
        /// The hit test uses inclusive edges and requires the primary button.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_bMouseDwn = true;

            if (!m_bDrawTip)
                return;

            // when the thumb is down, tip should be shown
            if (e.X >= m_rectThumb.Left && e.X <= m_rectThumb.Right && // Hit thumb
                e.Y >= m_rectThumb.Top && e.Y <= m_rectThumb.Bottom &&
                LeftKeyPressed())
            {
                ShowToolTipBesideThumb();
                m_bTipShown = true;
            }
        }

        /// <summary>
        /// Clamps the value a drag ended on, then moves the tooltip to the final position before
        /// hiding it.
        /// </summary>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_bMouseDwn = false;
            if (m_bValueLmt)
                ValueAdjust(this.Value);

            if (m_bTipShown)
            {
                ShowToolTipBesideThumb();
                toolTip.Hide(this);
                m_bTipShown = false;
            }
        }

        /// <summary>
        /// Keyboard and similar scrolls are clamped at once; drags are left to OnMouseUp.
        /// </summary>
        protected override void OnScroll(System.EventArgs e)
        {
            base.OnScroll(e);
            if (!m_bMouseDwn && m_bValueLmt)
            {	//no value change after mouse down,
                // just value decrease/increase,
                // maybe caused by mouse wheel or 
                // direction key's action 
                ValueAdjust(this.Value);
            }
        }

        /// <summary>
        /// The tooltip is placed from the last painted thumb rectangle, so it can trail the thumb
        /// until the next paint.
        /// </summary>
        protected override void OnValueChanged(System.EventArgs e)
        {
            base.OnValueChanged(e);

            if (m_bTipShown)
                ShowToolTipBesideThumb();
        }
        /// <summary>
        /// Returning true swallows arrow keys across the bar's axis. Arrow keys along the axis go
        /// to the base control and are then clamped through OnScroll.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            Keys key = (keyData & Keys.KeyCode);

            if (this.Orientation == Orientation.Horizontal)
            {
                if (key == Keys.Up || key == Keys.Down)  // disable up/down keys
                    return true;
            }

            if (this.Orientation == Orientation.Vertical)
            {
                if (key == Keys.Left || key == Keys.Right)   // disable left/right keys
                    return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Integer division makes each 120-unit notch move the value 3 steps, and any delta under
        /// 120 moves nothing. For example, Value 50 with delta -240 gives 50 + (-2 × 3) = 44. The
        /// result is clamped to Minimum..Maximum first and then to the limits.
        /// </summary>
        private void ChangeValueByWheel(int nDelta)
        {
            const int WHEEL_DELTA = 120;
            const int nStep = 3;
            int nVal = this.Value + (nDelta / WHEEL_DELTA * nStep);

            if (nVal > this.Maximum)
                nVal = Maximum;
            else if (nVal < this.Minimum)
                nVal = Minimum;

            if (m_bValueLmt)
            {
                ValueAdjust(nVal);
            }
            else
            {
                this.Value = nVal;
            }
        }


        // adjust value by limited range
        private void ValueAdjust(int nNewValue)
        {
            if (nNewValue > m_nUpperLimit)
                nNewValue = m_nUpperLimit;
            if (nNewValue < m_nLowerLimit)
                nNewValue = m_nLowerLimit;

            this.Value = nNewValue;
        }

        // draw control with limited range
        private void DrawTrackBar(IntPtr hWnd)
        {
            ControlState enuThumbState = ControlState.Normal;
            bool bHorzTrackBar = (this.Orientation == Orientation.Horizontal);

            ImageDc dc = new ImageDc(this.Width, this.Height);
            // Filled by TBM_GETCHANNELRECT and TBM_GETTHUMBRECT respectively.
            RECT rectTemp = new RECT();
            RECT rectThumb = new RECT();
            Graphics g = Graphics.FromHdc(dc.Hdc);

            // Get latest data
            NativeMethods.SendMessage(hWnd, (int)TBM.TBM_GETCHANNELRECT, 0, ref rectTemp);
            NativeMethods.SendMessage(hWnd, (int)TBM.TBM_GETTHUMBRECT, 0, ref rectThumb);

            Rectangle rectTBar;
            if (bHorzTrackBar)
            {
                rectTBar = rectTemp.Rect;
            }
            else
            {
                // For vertical bars the channel rectangle is transposed, swapping x and y, before
                // it is passed to the tick and track layers.
                rectTBar = Rectangle.FromLTRB(rectTemp.Top, rectTemp.Left, rectTemp.Bottom, rectTemp.Right);
            }

            int nTickCount;
            IntPtr hWndBuddy;

            using (PaintEventArgs pea = new PaintEventArgs(g, this.ClientRectangle))
            {   // Background
                OnRenderBackground(pea);
            }

            // Ticks are spaced evenly between points half a thumb length in from each end of the
            // channel. For example, left 8, right 208, a thumb of 10 and 11 ticks give an interval
            // of (200 − 10) / 10 = 19, with the first tick at 13.
            nTickCount = NativeMethods.SendMessage(hWnd, (int)TBM.TBM_GETNUMTICKS, 0, 0);
            if (nTickCount > 0)
            {
                List<float> lstTickPos = new List<float>(nTickCount);
                int nThumbLen = (bHorzTrackBar) ? (rectThumb.Rect.Width) : (rectThumb.Rect.Height);
                float nIntervalY = (float)(rectTemp.Right - rectTemp.Left - nThumbLen) / (float)(nTickCount - 1);
                float nOffset = (float)rectTemp.Left + (float)nThumbLen / 2f;
                for (int i = 0; i < nTickCount; i++)
                {
                    lstTickPos.Add(nOffset + nIntervalY * i);
                }

                using (PaintTickEventArgs e = new PaintTickEventArgs(g, rectTBar, lstTickPos))
                {
                    OnRenderTick(e);
                }

            }

            using (PaintEventArgs e = new PaintEventArgs(g, rectTBar))
            {   // Track
                OnRenderTrack(e);
            }

            using (PaintThumbEventArgs e = new PaintThumbEventArgs(g, rectThumb.Rect, enuThumbState))
            {   // Thumb
                OnRenderThumb(e);
            }
            // Stored for the next mouse-down hit test and tooltip placement.
            m_rectThumb = rectThumb.Rect;

            g.Dispose();
            // Buddy Control
            hWndBuddy = NativeMethods.GetDC(hWnd);
            // GetDC returns the window's device context; the buffer is copied onto it with
            // SRCCOPY, and the context is released right after.
            NativeMethods.BitBlt(hWndBuddy, 0, 0, this.Width, this.Height, dc.Hdc, 0, 0, (int)TernaryRasterOperations.SRCCOPY);
            NativeMethods.ReleaseDC(hWnd, hWndBuddy);
            dc.Dispose();

        }

        // Whether left key pressed 
        private bool LeftKeyPressed()
        {
            // GetKeyState reports a pressed key with its high bit set, which makes the result
            // negative. When the buttons are swapped, the primary button is VK_RBUTTON.
            if (SystemInformation.MouseButtonsSwapped)
            {
                return (NativeMethods.GetKeyState(System.Convert.ToInt32(VK.VK_RBUTTON)) < 0);
            }
            else
            {
                return (NativeMethods.GetKeyState(System.Convert.ToInt32(VK.VK_LBUTTON)) < 0);
            }
        }

        // Show tool tip beside thumb control 
        private void ShowToolTipBesideThumb()
        {
            // The tooltip sits 10 px below a horizontal thumb or 10 px to the right of a vertical
            // one.
            int x, y;
            if (this.Orientation == Orientation.Horizontal)
            {
                // tip below the thumb
                x = (int)m_rectThumb.Left;
                y = (int)m_rectThumb.Bottom + 10;
            }
            else
            {
                // tip right of the thumb
                x = (int)m_rectThumb.Right + 10;
                y = (int)m_rectThumb.Top;
            }

            // With a converter set, Value is cast to byte before being passed to it, and the
            // converter's result is shown as text.
            if (m_funcConv == null)
                toolTip.Show(this.Value.ToString(), this, x, y);
            else
                toolTip.Show(m_funcConv((byte)this.Value).ToString(),
                                this, x, y);
        }

        #endregion
    }

    #endregion


}
