/*
 * Edits one map cell through a borderless vertical slider dialog. The caller sets Min_Value and
 * Max_Value, then Current_Value, the warning bounds and colors, and optionally a text converter,
 * unit suffix and tick spacing, before showing it. Load applies the tick spacing and fills the
 * read-only text box. Every later slider change goes through UpdateTxtValue, which rewrites the
 * text and picks the background color. An OK close, from the Enter button or the Return key, makes
 * FormClosed send the raw slider value to the Owner window, while a Cancel close sends nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRo
{
	/// <summary>
	/// Scroll input of one map cell. The slider runs over the raw range Min_Value..Max_Value and
	/// an OK close sends the raw value to the owner with message 1286 (TCM_SINGLESET).
	/// </summary>
	public class Form_ScrollInputMap : System.Windows.Forms.Form
	{
        #region "フィールド変数"
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlBack;
        private System.Windows.Forms.Label lblGrid;
        private System.Windows.Forms.TrackBar tbValue;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnEnter;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 現在のスクロール値
        /// </summary>
        public double Current_Value
        {
            // Clamped to the slider range, so Max_Value and Min_Value must be set first.
            set
            {
                // The cast truncates toward zero before clamping, so 12.9 gives 12 and -3.7 gives
                // -3; with a range of 0..100, 150 becomes 100. The clamping keeps the TrackBar
                // from throwing for an out-of-range Value.
                int nValue = (int)value;
                if (nValue > this.tbValue.Maximum)
                {
                    this.tbValue.Value = this.tbValue.Maximum;
                }
                else if (nValue < this.tbValue.Minimum)
                {
                    this.tbValue.Value = this.tbValue.Minimum;
                }
                else
                {
                    this.tbValue.Value = nValue;
                }
            }
            // Returns the integer slider position widened to double, so it never has a fractional
            // part.
            get { return this.tbValue.Value; }
        }

        /// <summary>
        /// 最大スクロール値
        /// </summary>
        public double Max_Value
        {
            set { this.tbValue.Maximum = (int)value; }
        }

        /// <summary>
        /// 最小スクロール値
        /// </summary>
        public double Min_Value
        {
            set { this.tbValue.Minimum = (int)value; }
        }

        /// <summary>
        /// 警告上限値・下限値(スクロール値と同じ単位)
        /// </summary>
        public int Upper_Warning_Value { get; set; }
        /// <summary>
        /// Both bounds are inclusive and are compared with the raw slider value, not the converted
        /// text. Left at their default of 0, every value other than 0 shows the warning color.
        /// </summary>
        public int Lower_Warning_Value { get; set; }

        /// <summary>
        /// trackbar控除間隔
        /// </summary>
        public int Tick_Frequency
        {
            set
            {
                // Switches off automatic tick spacing; applied at Load.
                this.m_bAutoTick = false;
                this.m_nTickFreq = value;
            }
        }

        /// <summary>
        /// 表示色(警告範囲内・外)
        /// </summary>
        public Color Map_Base_Color { get; set; }
        public Color Warning_Color { get; set; }

        /// <summary>
        /// LSB控除文字列
        /// </summary>
        public string Lsb_String
        {
            set { this.m_strLsb = value; }
        }

        public string Grid_Label
        {
            set { this.lblGrid.Text = value; }
        }

        /// <summary>
        /// 表示変換。未設定の場合はLsbControl.Hex2Phy_Mapで変換する
        /// </summary>
        public Hex2PhyStr CB_StringConvert
        {
            set { this.m_funcConv2Str = value; }
        }
        #endregion

        #region "メンバ変数"
        /// <summary>
        /// Stays true until Tick_Frequency is set, and while it is true Load lets
        /// CommonFunc.AutoTickFrequency choose the spacing.
        /// </summary>
        private bool m_bAutoTick = true;
        private int m_nTickFreq = 10;
        private string m_strLsb = "";
        /// <summary>
        /// When this is null, UpdateTxtValue falls back to LsbControl.Hex2Phy_Map.
        /// </summary>
        private Hex2PhyStr m_funcConv2Str = null;
        #endregion

        #region "コンストラクタ"
		public Form_ScrollInputMap()
		{
			InitializeComponent();
		}
        #endregion

        #region "イベント定義"
        private void Form_ScrollInputMap_Load(object sender, System.EventArgs e)
        {
            if (this.m_bAutoTick)
            {
                CommonFunc.AutoTickFrequency(this.tbValue);
            }
            else
            {
                this.tbValue.TickFrequency = this.m_nTickFreq;
            }
            // ValueChanged does not fire when Current_Value equals the initial value.
            this.UpdateTxtValue();
        }

        /// <summary>
        /// Fires for mouse drags, arrow keys and Current_Value changes alike, so the text box and
        /// its color follow every change.
        /// </summary>
        private void tbValue_ValueChanged(object sender, System.EventArgs e)
        {
            this.UpdateTxtValue();
        }

        /// <summary>
        /// 表示値と表示色の更新。警告範囲外は警告色
        /// </summary>
        private void UpdateTxtValue()
        {
            int nValue = this.tbValue.Value;
            // The byte casts keep the low bits, as the map grids hand the stored byte to the same
            // converters.
            if (this.m_funcConv2Str != null)
            {
                this.txtValue.Text = this.m_funcConv2Str((byte)nValue) + this.m_strLsb;
            }
            else
            {
                // The sbyte cast maps 128..255 to -128..-1, so a slider value of 200 reaches
                // Hex2Phy_Map as -56. On the converter path, the byte cast would turn -1 into 255.
                this.txtValue.Text = LsbControl.Hex2Phy_Map((sbyte)nValue).ToString() + this.m_strLsb;
            }

            // With Lower 10 and Upper 200, a value of 9 or 201 gets the warning color, while 10
            // and 200 do not.
            if (nValue < this.Lower_Warning_Value || nValue > this.Upper_Warning_Value)
            {
                this.txtValue.BackColor = this.Warning_Color;
            }
            else
            {
                this.txtValue.BackColor = this.Map_Base_Color;
            }
        }

        /// <summary>
        /// ショートキー
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // ALT + F4 禁止
            if (keyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                return true;
            }

            // Return confirms from any focused control.
            if (keyData == Keys.Return)
            {
                // This also fires when the Cancel button has focus, so Return always confirms.
                this.DialogResult = DialogResult.OK;
                this.Close();
                return true;
            }

            // Arrow keys reach only the focused slider.
            Keys key = keyData & Keys.KeyCode;
            // Masking with KeyCode drops Shift, Control and Alt, so Shift+Up is treated like Up.
            // Returning true marks the key as handled, so arrows pressed while a button has focus
            // do nothing.
            switch (key)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    if (!this.tbValue.Focused)
                    {
                        return true;
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Close is needed when the form is shown modelessly, because setting DialogResult alone
        /// does not close it then.
        /// </summary>
        private void btnEnter_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The Cancel result makes the FormClosed handler skip sending the value.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 親フォームに受け渡すイベント
        /// </summary>
        private void Form_ScrollInputMap_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            try
            {
                // Only an OK close notifies the owner; without an Owner nothing is sent.
                if (this.DialogResult == DialogResult.OK)
                {
                    // wParam is 0 and lParam is the raw slider position, not the converted text.
                    // SendMessage waits until the owner has processed the message.
                    Win32.Api.NativeMethods.SendMessage(this.Owner.Handle, 1286, 0, this.tbValue.Value);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// フォーム移動
        /// </summary>
        private void ScrollInputMap_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // The borderless form is dragged by its panel and label (WM_SYSCOMMAND, SC_MOVE + HTCAPTION).
                Win32.Api.NativeMethods.ReleaseCapture();
                // ReleaseCapture first drops the mouse capture taken by the pressed panel or
                // label, so the system move loop receives the drag.
                Win32.Api.NativeMethods.SendMessage(this.Handle, 274, 61458, this.tbValue.Value);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region "Form破棄"
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

        #region "フォーム初期化"
		/// <summary>
		/// Minimum and maximum size are both 90x335 and the form has no border, so the dialog
		/// cannot be resized. Only the panel and the grid label get the drag handler, so the slider
		/// and buttons keep their own mouse handling.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlBack = new System.Windows.Forms.Panel();
            this.lblGrid = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnEnter = new System.Windows.Forms.Button();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.tbValue = new System.Windows.Forms.TrackBar();
            this.pnlBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbValue)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBack
            // 
            this.pnlBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBack.Controls.Add(this.lblGrid);
            this.pnlBack.Controls.Add(this.btnCancel);
            this.pnlBack.Controls.Add(this.btnEnter);
            this.pnlBack.Controls.Add(this.txtValue);
            this.pnlBack.Controls.Add(this.tbValue);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new System.Drawing.Size(90, 335);
            this.pnlBack.TabIndex = 0;
            this.pnlBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScrollInputMap_MouseDown);
            // 
            // lblGrid
            // 
            this.lblGrid.BackColor = System.Drawing.Color.MistyRose;
            this.lblGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblGrid.Location = new System.Drawing.Point(6, 3);
            this.lblGrid.Name = "lblGrid";
            this.lblGrid.Size = new System.Drawing.Size(76, 51);
            this.lblGrid.TabIndex = 6;
            this.lblGrid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScrollInputMap_MouseDown);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(3, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel Key";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnEnter
            // 
            this.btnEnter.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnEnter.Location = new System.Drawing.Point(3, 270);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(83, 25);
            this.btnEnter.TabIndex = 2;
            this.btnEnter.Text = "Enter Key";
            this.btnEnter.UseVisualStyleBackColor = true;
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // txtValue
            // 
            this.txtValue.ContextMenu = new System.Windows.Forms.ContextMenu();
            this.txtValue.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtValue.Location = new System.Drawing.Point(6, 245);
            this.txtValue.Name = "txtValue";
            this.txtValue.ReadOnly = true;
            this.txtValue.Size = new System.Drawing.Size(76, 19);
            this.txtValue.TabIndex = 5;
            this.txtValue.TabStop = false;
            this.txtValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbValue
            // 
            this.tbValue.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tbValue.Location = new System.Drawing.Point(22, 55);
            this.tbValue.Name = "tbValue";
            this.tbValue.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbValue.Size = new System.Drawing.Size(45, 187);
            this.tbValue.TabIndex = 1;
            this.tbValue.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.tbValue.ValueChanged += new System.EventHandler(this.tbValue_ValueChanged);
            // 
            // Form_ScrollInputMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(90, 335);
            this.Controls.Add(this.pnlBack);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(90, 335);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(90, 335);
            this.Name = "Form_ScrollInputMap";
            this.Text = "Form_ScrollInputMap";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_ScrollInputMap_FormClosed);
            this.Load += new System.EventHandler(this.Form_ScrollInputMap_Load);
            this.pnlBack.ResumeLayout(false);
            this.pnlBack.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbValue)).EndInit();
            this.ResumeLayout(false);
		}
        #endregion
	}
}
