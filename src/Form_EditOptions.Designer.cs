namespace TorsaRo
{
    partial class Form_EditOptions
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_EditOptions));
            this.dgvTab = new System.Windows.Forms.DataGridView();
            this.grpTabSet = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grpTabOrder = new System.Windows.Forms.GroupBox();
            this.btnTabOrder = new System.Windows.Forms.Button();
            this.tabName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabDisplay = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tabLocation = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tabExport = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTab)).BeginInit();
            this.grpTabSet.SuspendLayout();
            this.grpTabOrder.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvTab
            // 
            this.dgvTab.AllowUserToAddRows = false;
            this.dgvTab.AllowUserToDeleteRows = false;
            this.dgvTab.AllowUserToResizeRows = false;
            this.dgvTab.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTab.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tabName,
            this.tabDisplay,
            this.tabLocation,
            this.tabExport});
            this.dgvTab.Location = new System.Drawing.Point(16, 26);
            this.dgvTab.Name = "dgvTab";
            this.dgvTab.RowHeadersVisible = false;
            this.dgvTab.RowTemplate.Height = 21;
            this.dgvTab.Size = new System.Drawing.Size(611, 290);
            this.dgvTab.TabIndex = 2;
            // 
            // grpTabSet
            // 
            this.grpTabSet.Controls.Add(this.dgvTab);
            this.grpTabSet.Location = new System.Drawing.Point(28, 25);
            this.grpTabSet.Name = "grpTabSet";
            this.grpTabSet.Size = new System.Drawing.Size(648, 334);
            this.grpTabSet.TabIndex = 1;
            this.grpTabSet.TabStop = false;
            this.grpTabSet.Text = "タブ設定";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(559, 458);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(117, 35);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(421, 458);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(117, 35);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // grpTabOrder
            // 
            this.grpTabOrder.Controls.Add(this.btnTabOrder);
            this.grpTabOrder.Location = new System.Drawing.Point(28, 376);
            this.grpTabOrder.Name = "grpTabOrder";
            this.grpTabOrder.Size = new System.Drawing.Size(650, 67);
            this.grpTabOrder.TabIndex = 4;
            this.grpTabOrder.TabStop = false;
            this.grpTabOrder.Text = "タブ順設定";
            // 
            // btnTabOrder
            // 
            this.btnTabOrder.Location = new System.Drawing.Point(16, 20);
            this.btnTabOrder.Name = "btnTabOrder";
            this.btnTabOrder.Size = new System.Drawing.Size(152, 35);
            this.btnTabOrder.TabIndex = 5;
            this.btnTabOrder.Text = "タブ表示順設定";
            this.btnTabOrder.UseVisualStyleBackColor = true;
            this.btnTabOrder.Click += new System.EventHandler(this.btnTabOrder_Click);
            // 
            // tabName
            // 
            this.tabName.HeaderText = "タブ名";
            this.tabName.Name = "tabName";
            this.tabName.ReadOnly = true;
            this.tabName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.tabName.Width = 280;
            // 
            // tabDisplay
            // 
            this.tabDisplay.HeaderText = "タブ表示";
            this.tabDisplay.Name = "tabDisplay";
            this.tabDisplay.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // tabLocation
            // 
            this.tabLocation.HeaderText = "タブ位置";
            this.tabLocation.Name = "tabLocation";
            this.tabLocation.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // tabExport
            // 
            this.tabExport.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.tabExport.HeaderText = "CSV出力";
            this.tabExport.Name = "tabExport";
            this.tabExport.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Form_EditOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(706, 514);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.grpTabOrder);
            this.Controls.Add(this.grpTabSet);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form_EditOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ZALLALOR DATA SETTING TOOL";
            this.Load += new System.EventHandler(this.EditOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTab)).EndInit();
            this.grpTabSet.ResumeLayout(false);
            this.grpTabOrder.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.DataGridView dgvTab;
        private System.Windows.Forms.GroupBox grpTabSet;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox grpTabOrder;
        private System.Windows.Forms.Button btnTabOrder;
        private System.Windows.Forms.DataGridViewTextBoxColumn tabName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tabDisplay;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tabLocation;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tabExport;
    }
}
