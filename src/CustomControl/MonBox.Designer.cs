using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControl
{
    partial class MonBox
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.txtChName = new System.Windows.Forms.TextBox();
            this.toolTip_Comment = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.txtValue);
            this.panel1.Controls.Add(this.txtChName);
            this.panel1.Location = new System.Drawing.Point(1, 1);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(178, 74);
            this.panel1.TabIndex = 0;
            // 
            // txtValue
            // 
            this.txtValue.BackColor = System.Drawing.Color.White;
            this.txtValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtValue.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtValue.Location = new System.Drawing.Point(10, 41);
            this.txtValue.Margin = new System.Windows.Forms.Padding(2);
            this.txtValue.Name = "txtValue";
            this.txtValue.ReadOnly = true;
            this.txtValue.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.txtValue.Size = new System.Drawing.Size(154, 16);
            this.txtValue.TabIndex = 0;
            this.txtValue.Text = "test";
            this.txtValue.WordWrap = false;
            // 
            // txtChName
            // 
            this.txtChName.BackColor = System.Drawing.Color.White;
            this.txtChName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtChName.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtChName.Location = new System.Drawing.Point(10, 18);
            this.txtChName.Margin = new System.Windows.Forms.Padding(2);
            this.txtChName.Name = "txtChName";
            this.txtChName.ReadOnly = true;
            this.txtChName.Size = new System.Drawing.Size(154, 16);
            this.txtChName.TabIndex = 0;
            this.txtChName.Text = "name";
            this.txtChName.WordWrap = false;
            // 
            // toolTip_Comment
            // 
            this.toolTip_Comment.AutoPopDelay = 5000;
            this.toolTip_Comment.InitialDelay = 50;
            this.toolTip_Comment.ReshowDelay = 30;
            // 
            // MonBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "MonBox";
            this.Size = new System.Drawing.Size(180, 76);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.TextBox txtChName;
        private System.Windows.Forms.ToolTip toolTip_Comment;

        public TorsaRo.MonCh CurMonCh
        {
            get
            {
                return _monCh;
            }
            set
            {
                _monCh = value;
                txtChName.Text = value.ChName;
                txtValue.Text = value.GetPhyData;
                toolTip_Comment.SetToolTip(txtChName, value.Comment);
            }
        }

        #region EventHandler
        protected override void OnEnter(EventArgs e)
        {
            BackColor = Color.Black;
            base.OnEnter(e);
        }
        protected override void OnLeave(EventArgs e)
        {
            BackColor = Color.Black;
            base.OnLeave(e);
        }
        #endregion EventHandler

        public bool UpdateMonBox()
        {
            txtValue.Text = CurMonCh.GetPhyData;

            if (CurMonCh.Offline == true)
            {
                SetPanelColor(Color.White, Color.Black);
            }
            else
            {
                if (CurMonCh.CheckLimit() == true)
                {
                    SetPanelColor(
                    Color.Red,
                    Color.White);
                }
                else
                {
                    SetPanelColor(
                    Color.White,
                    Color.Black);
                }
            }
            return true;
        }

        public bool SetPanelColor(Color backColor, Color foreColor)
        {
            panel1.BackColor = backColor;
            txtChName.ForeColor = foreColor;
            txtChName.BackColor = backColor;
            txtValue.ForeColor = foreColor;
            txtValue.BackColor = backColor;
            return true;
        }
    }
}
