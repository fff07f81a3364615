/*
 * Shows a borderless popup in which a value is picked on a TrackBarLimit slider and shown,
 * converted, in a label, then reports the picked value to the owner window as a message when the
 * popup closes with OK. The caller sets range, limits, tick spacing, a conversion callback and the
 * Tag before showing it, since Load applies the tick spacing and the first label text. Every value
 * change refreshes the label through UpdateTextData. The Enter key, the Enter button and the
 * Cancel button close the popup; only an OK result sends anything, and the Tag picks the message
 * id and wParam.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CustomControl;
using Win32.Api;

namespace TorsaRo
{
	/// <summary>
	/// Form_LimitInput の概要の説明です。
	/// </summary>
	public class Form_LimitInput : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays true unless Tick_Frequency is set; while true, Load picks the tick spacing through
		/// CommonFunc.AutoTickFrequency instead of using m_nTickFreq.
		/// </summary>
		private bool m_bAutoTick = true; //ティック周波数を自動的に計算する
		private int m_nTickFreq = 10;	//ティック周波数

        //変換関数を空っぽ
		private Hex2Phy m_funcConv = null;
        /// <summary>
        /// UpdateTextData uses the first of m_funcConvStr, m_funcConvStrEx and m_funcConv that is
        /// set; with none set, the value label keeps its current text.
        /// </summary>
        private Hex2PhyStr m_funcConvStr = null;
        private Hex2PhyStrEx m_funcConvStrEx = null;

		#region プロパティ、デリゲート
		public int Current_Value{
			get{return this.tbLimitH.Value;}
			set{
				// Clamps to the slider range, so with Maximum 100 a value of 150 becomes 100; set
				// Max_Value and Min_Value first, or the clamp uses the old range (designer
				// defaults -65534 to 65535).
				if(value > tbLimitH.Maximum) tbLimitH.Value = tbLimitH.Maximum;
				else if(value < tbLimitH.Minimum) tbLimitH.Value = tbLimitH.Minimum;
				else this.tbLimitH.Value = value;
			}
		}
        public int Max_Value { set { tbLimitH.Maximum = value; } }
        public int Min_Value { set { tbLimitH.Minimum = value; } }
        public int Upper_Limit { set { tbLimitH.UpperLimit = value; } }
        public int Lower_Limit { set { tbLimitH.LowerLimit = value; } }
        public int Tick_Frequency { set { m_bAutoTick = false; m_nTickFreq = value; } }
        /// <summary>
        /// The numeric converter is also handed to the slider itself, unlike the two string
        /// converters.
        /// </summary>
        public Hex2Phy CallBack_ValueConver { set { m_funcConv = value; tbLimitH.CallBack_ValueConvert = value; } }
        public Hex2PhyStr CallBack_StringConver { set { m_funcConvStr = value; } }
        public Hex2PhyStrEx CallBack_StringConverEx { set { m_funcConvStrEx = value; } }
        public string Grid_Label { set { this.lblGrid.Text = value; } }

		#endregion

        private CustomControl.TrackBarLimit tbLimitH;
        private System.Windows.Forms.Panel pnlBack;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnEnter;
        private System.Windows.Forms.Label lblGridData;
        private System.Windows.Forms.Label lblGrid;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form_LimitInput()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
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

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlBack = new System.Windows.Forms.Panel();
            this.lblGridData = new System.Windows.Forms.Label();
            this.lblGrid = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnEnter = new System.Windows.Forms.Button();
            this.tbLimitH = new CustomControl.TrackBarLimit();
            this.pnlBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbLimitH)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBack
            // 
            this.pnlBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBack.Controls.Add(this.lblGridData);
            this.pnlBack.Controls.Add(this.lblGrid);
            this.pnlBack.Controls.Add(this.btnCancel);
            this.pnlBack.Controls.Add(this.btnEnter);
            this.pnlBack.Controls.Add(this.tbLimitH);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new System.Drawing.Size(475, 90);
            this.pnlBack.TabIndex = 0;
            this.pnlBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LimitInput_MouseDown);
            // 
            // lblGridData
            // 
            this.lblGridData.BackColor = System.Drawing.Color.PaleTurquoise;
            this.lblGridData.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblGridData.Location = new System.Drawing.Point(16, 44);
            this.lblGridData.Name = "lblGridData";
            this.lblGridData.Size = new System.Drawing.Size(67, 25);
            this.lblGridData.TabIndex = 11;
            this.lblGridData.Text = "label1";
            this.lblGridData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblGridData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LimitInput_MouseDown);
            // 
            // lblGrid
            // 
            this.lblGrid.Location = new System.Drawing.Point(15, 16);
            this.lblGrid.Name = "lblGrid";
            this.lblGrid.Size = new System.Drawing.Size(67, 25);
            this.lblGrid.TabIndex = 11;
            this.lblGrid.Text = "label1";
            this.lblGrid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LimitInput_MouseDown);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(382, 47);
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
            this.btnEnter.Location = new System.Drawing.Point(382, 16);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(83, 25);
            this.btnEnter.TabIndex = 2;
            this.btnEnter.Text = "Enter Key";
            this.btnEnter.UseVisualStyleBackColor = true;
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // tbLimitH
            // 
            this.tbLimitH.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tbLimitH.IsShowTip = false;
            this.tbLimitH.IsShowWarning = false;
            this.tbLimitH.IsValueLimited = true;
            this.tbLimitH.Location = new System.Drawing.Point(84, 24);
            this.tbLimitH.Maximum = 65535;
            this.tbLimitH.Minimum = -65534;
            this.tbLimitH.Name = "tbLimitH";
            this.tbLimitH.Size = new System.Drawing.Size(292, 45);
            this.tbLimitH.TabIndex = 1;
            this.tbLimitH.TickFrequency = 10;
            this.tbLimitH.LowerLimit = -65534;
            this.tbLimitH.UpperLimit = 65535;
            this.tbLimitH.ValueChanged += new System.EventHandler(this.tbLimitH_ValueChanged);
            // 
            // Form_LimitInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 90);
            this.Controls.Add(this.pnlBack);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(475, 90);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(475, 90);
            this.Name = "Form_LimitInput";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Form_LimitInput";
            this.TopMost = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_LimitInput_FormClosed);
            this.Load += new System.EventHandler(this.Form_LimitInput_Load);
            this.pnlBack.ResumeLayout(false);
            this.pnlBack.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbLimitH)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region Form_LimitInput 初期化
		private void Form_LimitInput_Load(object sender, System.EventArgs e)
		{
			if(m_bAutoTick) CommonFunc.AutoTickFrequency(this.tbLimitH);
			else this.tbLimitH.TickFrequency = this.m_nTickFreq;

			this.UpdateTextData();
		}
		#endregion

		private void tbLimitH_ValueChanged(object sender, System.EventArgs e){
			this.UpdateTextData();
		}
		private void UpdateTextData(){
			// In an unchecked context the Byte casts keep only the low 8 bits, so 300 becomes 44,
			// and the UInt16 cast keeps the low 16 bits; each converter sees values only in that
			// width.
			if(this.m_funcConvStr != null) this.lblGridData.Text = this.m_funcConvStr((Byte)this.tbLimitH.Value);
            else if (this.m_funcConvStrEx != null) this.lblGridData.Text = this.m_funcConvStrEx((UInt16)this.tbLimitH.Value);
			else if(this.m_funcConv != null) this.lblGridData.Text = this.m_funcConv((Byte)this.tbLimitH.Value).ToString();
		}

		#region レイアウト変更
		/// <summary>
		/// Moves the slider left to the value label's column and swaps the two labels' rows,
		/// right-aligning both to the slider's old right edge. The old edge and tops are read first
		/// because the moves below overwrite them. With the designer layout, the slider moves to X
		/// 16 and both labels to X 376 - 67 = 309.
		/// </summary>
		public void ChangeLayout(){
			int nTmpR = this.tbLimitH.Right;
			int nLTop = this.lblGrid.Top;
			int nDTop = this.lblGridData.Top;

			Point tmpPoint = this.tbLimitH.Location;
			tmpPoint.X = this.lblGridData.Left;
			this.tbLimitH.Location = tmpPoint;

			tmpPoint.X = nTmpR - this.lblGridData.Width;
			tmpPoint.Y = nDTop;
			this.lblGrid.Location = tmpPoint;

			tmpPoint.X = nTmpR - this.lblGridData.Width;
			tmpPoint.Y = nLTop;
			this.lblGridData.Location = tmpPoint;
            this.lblGridData.BackColor = Color.LemonChiffon;

		}
		#endregion

		#region Form_LimitInput キー入力禁止処理
		/// <summary>
		/// Form_LimitInput キー入力禁止処理
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg,Keys keyData)
		{
			//ALT + F4 禁止
			if (keyData==(Keys.LButton|Keys.Back|Keys.Shift))return true;
			//Enterキーで終了
			if (keyData == Keys.Return){
				// Enter closes with OK from any control, which then triggers the owner
				// notification in Form_LimitInput_FormClosed.
				this.DialogResult = DialogResult.OK;
				Close();
				return true;
			}

			Keys key = keyData & Keys.KeyCode;
			//カーソルキー禁止
			switch (key){
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					// Arrow keys reach only the slider; with focus anywhere else they are
					// swallowed.
					if(this.tbLimitH.Focused) break;
					else return true;
			}
			return base.ProcessCmdKey(ref msg,keyData);
		}
		#endregion

		#region Enterキー・CANcelキークリック時
		private void btnEnter_Click(object sender, System.EventArgs e) {
			try{
				this.DialogResult = DialogResult.OK;
				Close();
			}
			catch(System.Exception){}

		}

		private void btnCancel_Click(object sender, System.EventArgs e) {
			try{
				this.DialogResult = DialogResult.Cancel;
				Close();
			}
			catch(System.Exception){}

		}
		#endregion

		private void Form_LimitInput_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Exceptions are swallowed, so a missing Tag or Owner means no message is sent and the
			// close still completes.
			try{
				// Only an OK close notifies the owner, and every message carries Current_Value as
				// lParam.
				if(this.DialogResult != DialogResult.OK) return;

				// Tag selects the message: "X" sends 1284 and "Y" sends 1285. "NeLo", "NeUp" and
				// "Time" send 1288 with wParam 0, 1 and 2. A numeric Tag such as "3" sends 1289
				// with that number as wParam, and any other Tag sends nothing.
				switch(this.Tag.ToString()){
					case "X":
						NativeMethods.SendMessage(this.Owner.Handle, 1284, 0, this.Current_Value);
						break;
					case "Y":
                        NativeMethods.SendMessage(this.Owner.Handle, 1285, 0, this.Current_Value);
						break;
					case "NeLo":
                        NativeMethods.SendMessage(this.Owner.Handle, 1288, 0, this.Current_Value);
						break;
					case "NeUp":
                        NativeMethods.SendMessage(this.Owner.Handle, 1288, 1, this.Current_Value);
						break;
					case "Time":
                        NativeMethods.SendMessage(this.Owner.Handle, 1288, 2, this.Current_Value);
						break;
					default:
                        int nBit = -1;
                        if (Int32.TryParse(this.Tag.ToString(), out nBit))
                            NativeMethods.SendMessage(this.Owner.Handle, 1289, nBit, this.Current_Value);
						break;
				}
			}
			catch(Exception){}
		}

		#region Form_LimitInput マウス移動処理(フォーム内の特定コントロールで参照)
		/// <summary>
		/// Form_LimitInput マウス移動処理(フォーム内の特定コントロールで参照)
		/// </summary>
		private void LimitInput_MouseDown(object sender, MouseEventArgs e) {
			try{
				// Releasing the mouse capture and then sending the system move command lets the
				// user drag this window, which has no title bar, by the panel or either label, the
				// controls wired to this handler.
				NativeMethods.ReleaseCapture();
				//WM_SYSCOMMAND / SC_MOVE + HTCAPTION
				NativeMethods.SendMessage(this.Handle, 0x0112, 0xF012, this.Current_Value);
			}
			catch(Exception){}
		}
		#endregion
	}
}
