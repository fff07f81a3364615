/*
 * Shows a borderless dialog where a TrackBar picks a byte value, with a read-only box showing that
 * value after conversion by LsbControl.Hex2Phy_Ne plus an optional suffix. The caller sets the
 * range, tick spacing and suffix through the write-only properties before showing the form. Tick
 * spacing and the first text are applied at Load, and each later value change refreshes the text.
 * Enter or the Enter button closes with OK, and on an OK close the chosen value is sent to the
 * owner window with SendMessage.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorsaRo
{
	/// <summary>
	/// Form_ScrollInputNe の概要の説明です。
	/// </summary>
	public class Form_ScrollInputNe : System.Windows.Forms.Form
	{
        #region "フィールド変数"
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlBack;
        private System.Windows.Forms.TrackBar tbValue;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnEnter;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 現在のスクロール値
        /// </summary>
        public byte Current_Value
        {
            set
            {
                if (value > this.tbValue.Maximum)
                {
                    this.tbValue.Value = this.tbValue.Maximum;
                }
                else if (value < this.tbValue.Minimum)
                {
                    this.tbValue.Value = this.tbValue.Minimum;
                }
                else
                {
                    this.tbValue.Value = value;
                }
            }

            get
            {
                return (byte)this.tbValue.Value;
            }
        }

        /// <summary>
        /// 最大スクロール値
        /// </summary>
        public byte Max_Value
        {
            set
            {
                this.tbValue.Maximum = value;
            }
        }

        /// <summary>
        /// 最小スクロール値
        /// </summary>
        public byte Min_Value
        {
            set
            {
                this.tbValue.Minimum = value;
            }
        }

        /// <summary>
        /// trackbar控除間隔
        /// </summary>
        public int Tick_Frequency
        {
            set
            {
                this.m_bAutoTick = false;
                this.m_nTickFreq = value;
            }
        }

        /// <summary>
        /// LSB控除文字列
        /// </summary>
        public string Lsb_String
        {
            set
            {
                this.m_strLsb = value;
            }
        }
        #endregion

        #region "メンバ変数"
        /// <summary>
        /// Stays true unless Tick_Frequency is set, in which case Load uses m_nTickFreq instead of
        /// CommonFunc.AutoTickFrequency.
        /// </summary>
        private bool m_bAutoTick = true;
        private int m_nTickFreq = 10;
        private string m_strLsb = "";
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// Form_ScrollInputNe コンストラクタ
        /// </summary>
		public Form_ScrollInputNe()
		{
			// デザイナーのサポートに必要です
			InitializeComponent();
 		}
        #endregion

        #region "イベント定義"
        #region "共通"
        /// <summary>
        /// フォームロード時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_ScrollInputNe_Load(object sender, System.EventArgs e)
        {
            // Either the caller's spacing or CommonFunc.AutoTickFrequency sets the ticks once,
            // before the first display.
            if (this.m_bAutoTick)
            {
                CommonFunc.AutoTickFrequency(this.tbValue);
            }
            else
            {
                this.tbValue.TickFrequency = this.m_nTickFreq;
            }
            // Same formatting as the ValueChanged handler; both must stay alike so the first text
            // matches later updates.
            this.txtValue.Text = LsbControl.Hex2Phy_Ne((byte)this.tbValue.Value).ToString() + this.m_strLsb;
        }
        #endregion

        #region "コントロールイベント"
        /// <summary>
        /// TrackBarの値が変更された時のイベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void tbValue_ValueChanged(object sender, System.EventArgs e)
        {
            this.txtValue.Text = LsbControl.Hex2Phy_Ne((byte)this.tbValue.Value).ToString() + this.m_strLsb;
        }
        #endregion

        #region "自窓制御"
        /// <summary>
        /// ショートキー
        /// </summary>
        /// <param name="msg">Message</param>
        /// <param name="keyData">Key</param>
        /// <returns>bool</returns>
        protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
        {
            // This exact key combination is swallowed so it never reaches the controls.
            if (keyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                return true;
            }

            // Compared before masking, so only a plain Enter without modifiers closes with OK.
            if (keyData == Keys.Return)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
                return true;
            }

            // Masking drops modifier bits, so Shift+Up or Ctrl+Left are handled the same as the
            // bare keys.
            Keys keydata = keyData & Keys.KeyCode;
            // Up and Down are always consumed, so they never change the TrackBar value.
            if (keydata == Keys.Up || keydata == Keys.Down)
            {
                return true;
            }

            if (keydata == Keys.Left || keydata == Keys.Right)
            {
                // Left and Right reach the TrackBar only while it has focus; anywhere else they
                // are dropped.
                if (!this.tbValue.Focused)
                {
                    return true;
                }
            }
            return base.ProcessCmdKey( ref msg, keyData );
        }
        #endregion

        #region "ボタンイベント"
        /// <summary>
        /// Enterボタン押下時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEnter_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Setting DialogResult already ends a modal form, and the explicit Close also
                // covers a modeless display.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Cancelボタン押下時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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
        #endregion
        #endregion

        #region "その他メソッド"
        /// <summary>
        /// 親フォームに受け渡すイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_ScrollInputNe_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            //OK選択時
            try
            {
                // Only an OK close sends the value; Cancel or closing any other way sends nothing.
                if (this.DialogResult == DialogResult.OK)
                {
                    // The owner receives message 1287 with wParam 0 and lParam holding the
                    // selected byte. With no Owner the access throws and the empty catch drops it,
                    // so nothing is sent.
                    Win32.Api.NativeMethods.SendMessage(this.Owner.Handle, 1287, 0, this.Current_Value);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// フォーム移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScrollInputNe_MouseDown( object sender, MouseEventArgs e )
        {
            try
            {
                // pnlBack fills the borderless form, so presses anywhere outside the child
                // controls arrive here; mouse capture is released before the message goes to the
                // form's own handle.
                Win32.Api.NativeMethods.ReleaseCapture();
                Win32.Api.NativeMethods.SendMessage(this.Handle, 274, 61458, this.Current_Value);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region "Form破棄"
        /// <summary>
        /// リソースを使用しているすべてのリソースをクリーンアップします。
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components stays null in this form because InitializeComponent never creates it.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

        #region "コンポーネントデザイナで生成されたコード"
        #region "フォーム初期化"
        /// <summary>
        /// Form_ScrollInputNe 初期化
        /// </summary>
		private void InitializeComponent()
		{
            this.pnlBack = new System.Windows.Forms.Panel();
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
            this.pnlBack.Controls.Add(this.btnCancel);
            this.pnlBack.Controls.Add(this.btnEnter);
            this.pnlBack.Controls.Add(this.txtValue);
            this.pnlBack.Controls.Add(this.tbValue);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new System.Drawing.Size(380, 90);
            this.pnlBack.TabIndex = 0;
            this.pnlBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScrollInputNe_MouseDown);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(291, 47);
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
            this.btnEnter.Location = new System.Drawing.Point(291, 16);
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
            this.txtValue.BackColor = System.Drawing.Color.LemonChiffon;
            this.txtValue.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtValue.Location = new System.Drawing.Point(211, 29);
            this.txtValue.Name = "txtValue";
            this.txtValue.ReadOnly = true;
            this.txtValue.Size = new System.Drawing.Size(75, 23);
            this.txtValue.TabIndex = 5;
            this.txtValue.TabStop = false;
            this.txtValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbValue
            // 
            this.tbValue.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tbValue.Location = new System.Drawing.Point(8, 22);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(202, 45);
            this.tbValue.TabIndex = 1;
            this.tbValue.TickFrequency = 10;
            this.tbValue.ValueChanged += new System.EventHandler(this.tbValue_ValueChanged);
            // 
            // Form_ScrollInputNe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 90);
            this.Controls.Add(this.pnlBack);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form_ScrollInputNe";
            this.Text = "Form_ScrollInputNe";
            this.TopMost = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_ScrollInputNe_FormClosed);
            this.Load += new System.EventHandler(this.Form_ScrollInputNe_Load);
            this.pnlBack.ResumeLayout(false);
            this.pnlBack.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbValue)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion
        #endregion
	}
}
