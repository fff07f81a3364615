namespace TorsaRo
{
    partial class Form10_CommonMap
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblBaseData = new System.Windows.Forms.Label();
            this.lblWarnData = new System.Windows.Forms.Label();
            this.lblValdData = new System.Windows.Forms.Label();
            this.btn3DGrh = new System.Windows.Forms.Button();
            this.rdMap1 = new System.Windows.Forms.RadioButton();
            this.rdMap2 = new System.Windows.Forms.RadioButton();
            this.rdMap3 = new System.Windows.Forms.RadioButton();
            this.rdMap4 = new System.Windows.Forms.RadioButton();
            this.rdMap5 = new System.Windows.Forms.RadioButton();
            this.rdMap6 = new System.Windows.Forms.RadioButton();
            this.pnlInner = new System.Windows.Forms.Panel();
            this.pnlMapArea = new System.Windows.Forms.Panel();
            this.lblMapunit = new System.Windows.Forms.Label();
            this.lblYunit = new System.Windows.Forms.Label();
            this.lblXunit = new System.Windows.Forms.Label();
            this.lblY = new System.Windows.Forms.Label();
            this.lblX = new System.Windows.Forms.Label();
            this.DgvMapData = new CustomControl.DataGridMapComTmp();
            this.lblClrWarn = new System.Windows.Forms.Label();
            this.lblClrVald = new System.Windows.Forms.Label();
            this.lblClrBase2 = new System.Windows.Forms.Label();
            this.lblClrBase1 = new System.Windows.Forms.Label();
            this.pnlOuter = new System.Windows.Forms.Panel();
            this.menuPopup_AreaSet = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_AreaSet = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_OffsetSet = new System.Windows.Forms.ToolStripMenuItem();
            this.copy2 = new System.Windows.Forms.ToolStripMenuItem();
            this.paste2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_InitialValueMultiple = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_InterpolationX = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_InterpolationY = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPopup_SingleSet = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_SclInput = new System.Windows.Forms.ToolStripMenuItem();
            this.copy1 = new System.Windows.Forms.ToolStripMenuItem();
            this.paste1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_InitialValueSingle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.pnlInner.SuspendLayout();
            this.pnlMapArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvMapData)).BeginInit();
            this.pnlOuter.SuspendLayout();
            this.menuPopup_AreaSet.SuspendLayout();
            this.menuPopup_SingleSet.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBaseData
            // 
            this.lblBaseData.AutoSize = true;
            this.lblBaseData.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblBaseData.Location = new System.Drawing.Point(310, 337);
            this.lblBaseData.Name = "lblBaseData";
            this.lblBaseData.Size = new System.Drawing.Size(68, 12);
            this.lblBaseData.TabIndex = 36;
            this.lblBaseData.Text = "ベース・データ";
            // 
            // lblWarnData
            // 
            this.lblWarnData.AutoSize = true;
            this.lblWarnData.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWarnData.Location = new System.Drawing.Point(622, 337);
            this.lblWarnData.Name = "lblWarnData";
            this.lblWarnData.Size = new System.Drawing.Size(69, 12);
            this.lblWarnData.TabIndex = 34;
            this.lblWarnData.Text = "警告域データ";
            // 
            // lblValdData
            // 
            this.lblValdData.AutoSize = true;
            this.lblValdData.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblValdData.Location = new System.Drawing.Point(466, 337);
            this.lblValdData.Name = "lblValdData";
            this.lblValdData.Size = new System.Drawing.Size(57, 12);
            this.lblValdData.TabIndex = 33;
            this.lblValdData.Text = "変更データ";
            // 
            // btn3DGrh
            // 
            this.btn3DGrh.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn3DGrh.Location = new System.Drawing.Point(821, 335);
            this.btn3DGrh.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn3DGrh.Name = "btn3DGrh";
            this.btn3DGrh.Size = new System.Drawing.Size(93, 24);
            this.btn3DGrh.TabIndex = 8;
            this.btn3DGrh.Text = "3D 表示";
            this.btn3DGrh.UseVisualStyleBackColor = true;
            this.btn3DGrh.Click += new System.EventHandler(this.btn3DGrh_Click);
            // 
            // rdMap1
            // 
            this.rdMap1.AutoEllipsis = true;
            this.rdMap1.Checked = true;
            this.rdMap1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdMap1.ForeColor = System.Drawing.Color.Blue;
            this.rdMap1.Location = new System.Drawing.Point(79, 11);
            this.rdMap1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdMap1.Name = "rdMap1";
            this.rdMap1.Size = new System.Drawing.Size(165, 20);
            this.rdMap1.TabIndex = 1;
            this.rdMap1.TabStop = true;
            this.rdMap1.Text = "MAP A";
            this.rdMap1.UseVisualStyleBackColor = true;
            this.rdMap1.CheckedChanged += new System.EventHandler(this.rdMap_CheckedChanged);
            // 
            // rdMap2
            // 
            this.rdMap2.AutoEllipsis = true;
            this.rdMap2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdMap2.ForeColor = System.Drawing.Color.Magenta;
            this.rdMap2.Location = new System.Drawing.Point(237, 11);
            this.rdMap2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdMap2.Name = "rdMap2";
            this.rdMap2.Size = new System.Drawing.Size(165, 20);
            this.rdMap2.TabIndex = 2;
            this.rdMap2.Text = "MAP B";
            this.rdMap2.UseVisualStyleBackColor = true;
            this.rdMap2.CheckedChanged += new System.EventHandler(this.rdMap_CheckedChanged);
            // 
            // rdMap3
            // 
            this.rdMap3.AutoEllipsis = true;
            this.rdMap3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdMap3.ForeColor = System.Drawing.Color.Orange;
            this.rdMap3.Location = new System.Drawing.Point(395, 11);
            this.rdMap3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdMap3.Name = "rdMap3";
            this.rdMap3.Size = new System.Drawing.Size(165, 20);
            this.rdMap3.TabIndex = 3;
            this.rdMap3.Text = "MAP C";
            this.rdMap3.UseVisualStyleBackColor = true;
            this.rdMap3.CheckedChanged += new System.EventHandler(this.rdMap_CheckedChanged);
            // 
            // rdMap4
            // 
            this.rdMap4.AutoEllipsis = true;
            this.rdMap4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdMap4.ForeColor = System.Drawing.Color.Green;
            this.rdMap4.Location = new System.Drawing.Point(553, 11);
            this.rdMap4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdMap4.Name = "rdMap4";
            this.rdMap4.Size = new System.Drawing.Size(165, 20);
            this.rdMap4.TabIndex = 4;
            this.rdMap4.Text = "MAP D";
            this.rdMap4.UseVisualStyleBackColor = true;
            this.rdMap4.CheckedChanged += new System.EventHandler(this.rdMap_CheckedChanged);
            // 
            // rdMap5
            // 
            this.rdMap5.AutoEllipsis = true;
            this.rdMap5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdMap5.ForeColor = System.Drawing.Color.Purple;
            this.rdMap5.Location = new System.Drawing.Point(650, 11);
            this.rdMap5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdMap5.Name = "rdMap5";
            this.rdMap5.Size = new System.Drawing.Size(160, 20);
            this.rdMap5.TabIndex = 5;
            this.rdMap5.Text = "MAP D";
            this.rdMap5.UseVisualStyleBackColor = true;
            this.rdMap5.CheckedChanged += new System.EventHandler(this.rdMap_CheckedChanged);
            // 
            // rdMap6
            // 
            this.rdMap6.AutoEllipsis = true;
            this.rdMap6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdMap6.ForeColor = System.Drawing.Color.Tomato;
            this.rdMap6.Location = new System.Drawing.Point(810, 11);
            this.rdMap6.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdMap6.Name = "rdMap6";
            this.rdMap6.Size = new System.Drawing.Size(160, 20);
            this.rdMap6.TabIndex = 6;
            this.rdMap6.Text = "MAP D";
            this.rdMap6.UseVisualStyleBackColor = true;
            this.rdMap6.CheckedChanged += new System.EventHandler(this.rdMap_CheckedChanged);
            // 
            // pnlInner
            // 
            this.pnlInner.BackColor = System.Drawing.SystemColors.Control;
            this.pnlInner.Controls.Add(this.rdMap6);
            this.pnlInner.Controls.Add(this.rdMap5);
            this.pnlInner.Controls.Add(this.pnlMapArea);
            this.pnlInner.Controls.Add(this.lblClrWarn);
            this.pnlInner.Controls.Add(this.lblClrVald);
            this.pnlInner.Controls.Add(this.lblClrBase2);
            this.pnlInner.Controls.Add(this.lblClrBase1);
            this.pnlInner.Controls.Add(this.rdMap4);
            this.pnlInner.Controls.Add(this.rdMap3);
            this.pnlInner.Controls.Add(this.lblBaseData);
            this.pnlInner.Controls.Add(this.lblWarnData);
            this.pnlInner.Controls.Add(this.lblValdData);
            this.pnlInner.Controls.Add(this.btn3DGrh);
            this.pnlInner.Controls.Add(this.rdMap2);
            this.pnlInner.Controls.Add(this.rdMap1);
            this.pnlInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInner.Location = new System.Drawing.Point(4, 5);
            this.pnlInner.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlInner.Name = "pnlInner";
            this.pnlInner.Size = new System.Drawing.Size(966, 345);
            this.pnlInner.TabIndex = 40;
            // 
            // pnlMapArea
            // 
            this.pnlMapArea.Controls.Add(this.lblMapunit);
            this.pnlMapArea.Controls.Add(this.lblYunit);
            this.pnlMapArea.Controls.Add(this.lblXunit);
            this.pnlMapArea.Controls.Add(this.lblY);
            this.pnlMapArea.Controls.Add(this.lblX);
            this.pnlMapArea.Controls.Add(this.DgvMapData);
            this.pnlMapArea.Location = new System.Drawing.Point(13, 35);
            this.pnlMapArea.Name = "pnlMapArea";
            this.pnlMapArea.Size = new System.Drawing.Size(896, 295);
            this.pnlMapArea.TabIndex = 44;
            // 
            // lblMapunit
            // 
            this.lblMapunit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMapunit.Location = new System.Drawing.Point(0, 0);
            this.lblMapunit.Name = "lblMapunit";
            this.lblMapunit.Size = new System.Drawing.Size(61, 36);
            this.lblMapunit.TabIndex = 44;
            this.lblMapunit.Text = "MapUnit";
            this.lblMapunit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblYunit
            // 
            this.lblYunit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblYunit.Location = new System.Drawing.Point(0, 37);
            this.lblYunit.Name = "lblYunit";
            this.lblYunit.Size = new System.Drawing.Size(106, 18);
            this.lblYunit.TabIndex = 43;
            this.lblYunit.Text = "Yunit";
            this.lblYunit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblXunit
            // 
            this.lblXunit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblXunit.Location = new System.Drawing.Point(62, 0);
            this.lblXunit.Name = "lblXunit";
            this.lblXunit.Size = new System.Drawing.Size(45, 36);
            this.lblXunit.TabIndex = 42;
            this.lblXunit.Text = "Xunit";
            this.lblXunit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblY
            // 
            this.lblY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblY.Location = new System.Drawing.Point(0, 54);
            this.lblY.Name = "lblY";
            this.lblY.Size = new System.Drawing.Size(20, 241);
            this.lblY.TabIndex = 41;
            this.lblY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblY.Paint += new System.Windows.Forms.PaintEventHandler(this.lblY_Paint);
            // 
            // lblX
            // 
            this.lblX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblX.Location = new System.Drawing.Point(109, 0);
            this.lblX.Name = "lblX";
            this.lblX.Size = new System.Drawing.Size(788, 18);
            this.lblX.TabIndex = 40;
            this.lblX.Text = "X-parameter";
            this.lblX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DgvMapData
            // 
            this.DgvMapData.AllowUserToAddRows = false;
            this.DgvMapData.AllowUserToDeleteRows = false;
            this.DgvMapData.AllowUserToResizeColumns = false;
            this.DgvMapData.AllowUserToResizeRows = false;
            this.DgvMapData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DgvMapData.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DgvMapData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DgvMapData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DgvMapData.DefaultCellStyle = dataGridViewCellStyle2;
            this.DgvMapData.Location = new System.Drawing.Point(30, 18);
            this.DgvMapData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.DgvMapData.Name = "DgvMapData";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DgvMapData.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.DgvMapData.RowHeadersVisible = false;
            this.DgvMapData.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.DgvMapData.RowTemplate.Height = 20;
            this.DgvMapData.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.DgvMapData.Size = new System.Drawing.Size(868, 279);
            this.DgvMapData.TabIndex = 7;
            this.DgvMapData.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.DgvMapData_CellBeginEdit);
            this.DgvMapData.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvMapData_CellEndEdit);
            this.DgvMapData.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DgvMapData_CellMouseDown);
            this.DgvMapData.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DgvMapData_CellMouseUp);
            this.DgvMapData.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvMapData_CellValueChanged);
            this.DgvMapData.SelectionChanged += new System.EventHandler(this.DgvMapData_SelectionChanged);
            this.DgvMapData.MouseEnter += new System.EventHandler(this.DgvMapData_MouseEnter);
            this.DgvMapData.MouseLeave += new System.EventHandler(this.DgvMapData_MouseLeave);
            // 
            // lblClrWarn
            // 
            this.lblClrWarn.BackColor = System.Drawing.Color.Red;
            this.lblClrWarn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblClrWarn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblClrWarn.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblClrWarn.Location = new System.Drawing.Point(576, 335);
            this.lblClrWarn.Name = "lblClrWarn";
            this.lblClrWarn.Size = new System.Drawing.Size(40, 18);
            this.lblClrWarn.TabIndex = 43;
            // 
            // lblClrVald
            // 
            this.lblClrVald.BackColor = System.Drawing.Color.LightGreen;
            this.lblClrVald.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblClrVald.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblClrVald.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblClrVald.Location = new System.Drawing.Point(420, 335);
            this.lblClrVald.Name = "lblClrVald";
            this.lblClrVald.Size = new System.Drawing.Size(40, 18);
            this.lblClrVald.TabIndex = 42;
            // 
            // lblClrBase2
            // 
            this.lblClrBase2.BackColor = System.Drawing.Color.LemonChiffon;
            this.lblClrBase2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblClrBase2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblClrBase2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblClrBase2.Location = new System.Drawing.Point(264, 335);
            this.lblClrBase2.Name = "lblClrBase2";
            this.lblClrBase2.Size = new System.Drawing.Size(40, 18);
            this.lblClrBase2.TabIndex = 41;
            // 
            // lblClrBase1
            // 
            this.lblClrBase1.BackColor = System.Drawing.Color.PaleTurquoise;
            this.lblClrBase1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblClrBase1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblClrBase1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblClrBase1.Location = new System.Drawing.Point(218, 335);
            this.lblClrBase1.Name = "lblClrBase1";
            this.lblClrBase1.Size = new System.Drawing.Size(40, 18);
            this.lblClrBase1.TabIndex = 40;
            // 
            // pnlOuter
            // 
            this.pnlOuter.BackColor = System.Drawing.SystemColors.Control;
            this.pnlOuter.Controls.Add(this.pnlInner);
            this.pnlOuter.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pnlOuter.Location = new System.Drawing.Point(10, 19);
            this.pnlOuter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlOuter.Name = "pnlOuter";
            this.pnlOuter.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlOuter.Size = new System.Drawing.Size(974, 355);
            this.pnlOuter.TabIndex = 41;
            // 
            // menuPopup_AreaSet
            // 
            this.menuPopup_AreaSet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_AreaSet,
            this.menuItem_OffsetSet,
            this.copy2,
            this.paste2,
            this.menuItem_InterpolationX,
            this.menuItem_InterpolationY,
            this.toolStripSeparator2,
            this.menuItem_InitialValueMultiple});
            this.menuPopup_AreaSet.Name = "menuPopup_AreaSet";
            this.menuPopup_AreaSet.ShowImageMargin = false;
            this.menuPopup_AreaSet.Size = new System.Drawing.Size(156, 186);
            this.menuPopup_AreaSet.Text = "menuPopup_AreaSet";
            // 
            // menuItem_AreaSet
            // 
            this.menuItem_AreaSet.Name = "menuItem_AreaSet";
            this.menuItem_AreaSet.Size = new System.Drawing.Size(155, 22);
            this.menuItem_AreaSet.Text = "itemAreaSet";
            this.menuItem_AreaSet.Click += new System.EventHandler(this.menuItem_AreaSet_Click);
            // 
            // menuItem_OffsetSet
            // 
            this.menuItem_OffsetSet.Name = "menuItem_OffsetSet";
            this.menuItem_OffsetSet.Size = new System.Drawing.Size(155, 22);
            this.menuItem_OffsetSet.Text = "オフセット編集";
            this.menuItem_OffsetSet.Click += new System.EventHandler(this.menuItem_OffsetSet_Click);
            // 
            // copy2
            // 
            this.copy2.Name = "copy2";
            this.copy2.Size = new System.Drawing.Size(155, 22);
            this.copy2.Text = "copy";
            this.copy2.Click += new System.EventHandler(this.menuItem_Copy_Click);
            // 
            // paste2
            // 
            this.paste2.Name = "paste2";
            this.paste2.Size = new System.Drawing.Size(155, 22);
            this.paste2.Text = "paste";
            this.paste2.Click += new System.EventHandler(this.menuItem_Paste_Click);
            // 
            // menuItem_InitialValueMultiple
            // 
            this.menuItem_InitialValueMultiple.Name = "menuItem_InitialValueMultiple";
            this.menuItem_InitialValueMultiple.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InitialValueMultiple.Text = "編集前の値に戻す";
            this.menuItem_InitialValueMultiple.Click += new System.EventHandler(this.menuItem_InitialValue_Click);
            // 
            // menuItem_InterpolationX
            // 
            this.menuItem_InterpolationX.Name = "menuItem_InterpolationX";
            this.menuItem_InterpolationX.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InterpolationX.Text = "interpolationX";
            this.menuItem_InterpolationX.Click += new System.EventHandler(this.menuItem_AreaSet_InterpolationX_Click);
            // 
            // menuItem_InterpolationY
            // 
            this.menuItem_InterpolationY.Name = "menuItem_InterpolationY";
            this.menuItem_InterpolationY.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InterpolationY.Text = "interpolationY";
            this.menuItem_InterpolationY.Click += new System.EventHandler(this.menuItem_AreaSet_InterpolationY_Click);
            // 
            // menuPopup_SingleSet
            // 
            this.menuPopup_SingleSet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_SclInput,
            this.copy1,
            this.paste1,
            this.toolStripSeparator1,
            this.menuItem_InitialValueSingle});
            this.menuPopup_SingleSet.Name = "contextMenuStrip1";
            this.menuPopup_SingleSet.ShowImageMargin = false;
            this.menuPopup_SingleSet.Size = new System.Drawing.Size(156, 98);
            this.menuPopup_SingleSet.Text = "menuPopup_AreaSet";
            // 
            // menuItem_SclInput
            // 
            this.menuItem_SclInput.Name = "menuItem_SclInput";
            this.menuItem_SclInput.Size = new System.Drawing.Size(155, 22);
            this.menuItem_SclInput.Text = "itemScollInput";
            this.menuItem_SclInput.Click += new System.EventHandler(this.menuItem_SclInput_Click);
            // 
            // copy1
            // 
            this.copy1.Name = "copy1";
            this.copy1.Size = new System.Drawing.Size(155, 22);
            this.copy1.Text = "copy";
            this.copy1.Click += new System.EventHandler(this.menuItem_Copy_Click);
            // 
            // paste1
            // 
            this.paste1.Name = "paste1";
            this.paste1.Size = new System.Drawing.Size(155, 22);
            this.paste1.Text = "paste";
            this.paste1.Click += new System.EventHandler(this.menuItem_Paste_Click);
            // 
            // menuItem_InitialValueSingle
            // 
            this.menuItem_InitialValueSingle.Name = "menuItem_InitialValueSingle";
            this.menuItem_InitialValueSingle.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InitialValueSingle.Text = "編集前の値に戻す";
            this.menuItem_InitialValueSingle.Click += new System.EventHandler(this.menuItem_InitialValue_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(155, 6);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(155, 6);
            // 
            // Form10_CommonMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(990, 392);
            this.Controls.Add(this.pnlOuter);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(200, 100);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "Form10_CommonMap";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form10_CommonMap";
            this.Load += new System.EventHandler(this.Form10_CommonMap_Load);
            this.VisibleChanged += new System.EventHandler(this.Form10_CommonMap_VisibleChanged);
            this.pnlInner.ResumeLayout(false);
            this.pnlInner.PerformLayout();
            this.pnlMapArea.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvMapData)).EndInit();
            this.pnlOuter.ResumeLayout(false);
            this.menuPopup_AreaSet.ResumeLayout(false);
            this.menuPopup_SingleSet.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblBaseData;
        private System.Windows.Forms.Label lblWarnData;
        private System.Windows.Forms.Label lblValdData;
        private System.Windows.Forms.Button btn3DGrh;
        private System.Windows.Forms.RadioButton rdMap2;
        private System.Windows.Forms.RadioButton rdMap1;
        private System.Windows.Forms.RadioButton rdMap4;
        private System.Windows.Forms.RadioButton rdMap3;
        private System.Windows.Forms.Panel pnlInner;
        private CustomControl.DataGridMapComTmp DgvMapData;
        private System.Windows.Forms.Panel pnlOuter;
        private System.Windows.Forms.Label lblClrWarn;
        private System.Windows.Forms.Label lblClrVald;
        private System.Windows.Forms.Label lblClrBase2;
        private System.Windows.Forms.Label lblClrBase1;
        private System.Windows.Forms.Panel pnlMapArea;
        private System.Windows.Forms.Label lblX;
        private System.Windows.Forms.Label lblY;
        private System.Windows.Forms.Label lblXunit;
        private System.Windows.Forms.Label lblYunit;
        private System.Windows.Forms.Label lblMapunit;
        private System.Windows.Forms.ContextMenuStrip menuPopup_AreaSet;
        private System.Windows.Forms.ToolStripMenuItem menuItem_AreaSet;
        private System.Windows.Forms.ToolStripMenuItem copy2;
        private System.Windows.Forms.ToolStripMenuItem paste2;
        private System.Windows.Forms.ToolStripMenuItem menuItem_InterpolationX;
        private System.Windows.Forms.ToolStripMenuItem menuItem_InterpolationY;
        private System.Windows.Forms.ContextMenuStrip menuPopup_SingleSet;
        private System.Windows.Forms.ToolStripMenuItem menuItem_SclInput;
        private System.Windows.Forms.ToolStripMenuItem copy1;
        private System.Windows.Forms.ToolStripMenuItem paste1;
        private System.Windows.Forms.RadioButton rdMap5;
        private System.Windows.Forms.RadioButton rdMap6;
        private System.Windows.Forms.ToolStripMenuItem menuItem_InitialValueSingle;
        private System.Windows.Forms.ToolStripMenuItem menuItem_InitialValueMultiple;
        private System.Windows.Forms.ToolStripMenuItem menuItem_OffsetSet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
