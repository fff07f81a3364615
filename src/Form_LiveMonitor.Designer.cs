namespace TorsaRo
{
    partial class Form_LiveMonitor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_LiveMonitor));
            this.tabPage_fstPage = new System.Windows.Forms.TabPage();
            this.tabCtrl_pages = new System.Windows.Forms.TabControl();
            this.tabCtrl_pages.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage_fstPage
            // 
            this.tabPage_fstPage.AutoScroll = true;
            this.tabPage_fstPage.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage_fstPage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tabPage_fstPage.Location = new System.Drawing.Point(4, 30);
            this.tabPage_fstPage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabPage_fstPage.Name = "tabPage_fstPage";
            this.tabPage_fstPage.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabPage_fstPage.Size = new System.Drawing.Size(739, 512);
            this.tabPage_fstPage.TabIndex = 0;
            this.tabPage_fstPage.Text = "tabPage1";
            // 
            // tabCtrl_pages
            // 
            this.tabCtrl_pages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCtrl_pages.Controls.Add(this.tabPage_fstPage);
            this.tabCtrl_pages.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tabCtrl_pages.Location = new System.Drawing.Point(16, 15);
            this.tabCtrl_pages.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabCtrl_pages.Name = "tabCtrl_pages";
            this.tabCtrl_pages.Padding = new System.Drawing.Point(3, 3);
            this.tabCtrl_pages.SelectedIndex = 0;
            this.tabCtrl_pages.Size = new System.Drawing.Size(747, 546);
            this.tabCtrl_pages.TabIndex = 0;
            this.tabCtrl_pages.SelectedIndexChanged += new System.EventHandler(this.tabCtrl_pages_SelectedIndexChanged);
            // 
            // Form_LiveMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(779, 576);
            this.Controls.Add(this.tabCtrl_pages);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinimumSize = new System.Drawing.Size(794, 613);
            this.Name = "Form_LiveMonitor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Live Monitor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_LiveMonitor_FormClosed);
            this.Load += new System.EventHandler(this.Form_LiveMonitor_Load);
            this.Resize += new System.EventHandler(this.Form_LiveMonitor_Resize);
            this.tabCtrl_pages.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabPage tabPage_fstPage;
        private System.Windows.Forms.TabControl tabCtrl_pages;
    }
}
