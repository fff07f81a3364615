namespace TorsaRo
{
    partial class Form_CompareForm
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_CompareForm));
            this.labCompareName = new System.Windows.Forms.Label();
            this.cbDataList = new System.Windows.Forms.ComboBox();
            this.btnExecution = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labCompareName
            // 
            this.labCompareName.AutoSize = true;
            this.labCompareName.Location = new System.Drawing.Point(10, 22);
            this.labCompareName.Name = "labCompareName";
            this.labCompareName.Size = new System.Drawing.Size(81, 12);
            this.labCompareName.TabIndex = 0;
            this.labCompareName.Text = "コンペアデータ名";
            // 
            // cbDataList
            // 
            this.cbDataList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataList.FormattingEnabled = true;
            this.cbDataList.Location = new System.Drawing.Point(131, 18);
            this.cbDataList.Name = "cbDataList";
            this.cbDataList.Size = new System.Drawing.Size(260, 20);
            this.cbDataList.TabIndex = 1;
            // 
            // btnExecution
            // 
            this.btnExecution.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExecution.Location = new System.Drawing.Point(202, 53);
            this.btnExecution.Name = "btnExecution";
            this.btnExecution.Size = new System.Drawing.Size(84, 30);
            this.btnExecution.TabIndex = 2;
            this.btnExecution.Text = "実行";
            this.btnExecution.UseVisualStyleBackColor = true;
            this.btnExecution.Click += new System.EventHandler(this.btnExecution_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExit.Location = new System.Drawing.Point(303, 53);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(84, 30);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "終了";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // Form_CompareForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 98);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnExecution);
            this.Controls.Add(this.cbDataList);
            this.Controls.Add(this.labCompareName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_CompareForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "データコンペア";
            this.Load += new System.EventHandler(this.Form_CompareForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labCompareName;
        private System.Windows.Forms.ComboBox cbDataList;
        private System.Windows.Forms.Button btnExecution;
        private System.Windows.Forms.Button btnExit;
    }
}
