/*
 * Lets the user choose how the program talks to the ECU: K-line, CAN, or an automatic mode. The
 * form starts from the shared CommonFunc.ecuCommLine and checks the matching radio button. Every
 * 500 ms while it is open, it polls the K-line and CAN objects handed to the constructor and
 * relabels the Auto button. On OK the selection is written back to CommonFunc.ecuCommLine, and for
 * Auto the label text itself decides which automatic type is stored.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorsaRo
{
    public class Form_SelComLine : Form
    {
        #region "フィールド・プロパティ変数"
        /// <summary>
        /// Copy of CommonFunc.ecuCommLine taken at construction; used only to preselect the radio
        /// buttons.
        /// </summary>
        CommonFunc.EcuCommType m_SelectedType;
        /// <summary>
        /// Read on each timer tick for its KLineConnect flag.
        /// </summary>
        CommunicationFunc m_Kline;
        /// <summary>
        /// Read on each timer tick for its CanDeviceConnect flag.
        /// </summary>
        UDSonCan m_UDSonCan;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton rdCAN_Comm;
        private System.Windows.Forms.RadioButton rdKLine_Comm;
        private System.Windows.Forms.Button btnComLine;
        private System.Windows.Forms.RadioButton rdAuto_Comm;
        private System.Windows.Forms.Timer communicationCheckTimer;
        #endregion

        #region "メソッド"
        #region "初期化"
        //------------------------------------------------------------
        // 制御Text初期化
        //------------------------------------------------------------
        private void Init_Control_String()
        {
            // Runs before InitSelectedTypeRadioButton, which may overwrite the Auto label set
            // here.
            this.Text = Language.GetString(StringID.STR_MSG_COMM_LINE);
            rdKLine_Comm.Text = Language.GetString(StringID.STR_MSG_KLINE);
            rdCAN_Comm.Text = Language.GetString(StringID.STR_MSG_CAN);
            btnComLine.Text = Language.GetString(StringID.STR_MSG_OK);
            rdAuto_Comm.Text = Language.GetString(StringID.STR_MSG_AUTO);
        }
        #endregion
        #endregion

        #region "イベント定義"
        #region "ラジオボタン"
        /// <summary>
        /// RadioButtonの状態を変化させるメソッド
        /// </summary>
        /// <returns>選択中のECU通信ラインが範囲外の場合false、範囲内の場合true</returns>
        private Boolean InitSelectedTypeRadioButton()
        {
            Boolean returnValue = true;

            // The Auto label chosen here is what Check_CurrentAuto later maps back to a type. For
            // example, AUTO_CAN shows the auto-CAN text and, unless the timer changes it, is
            // stored again as AUTO_CAN on OK.
            switch (m_SelectedType)
            {
                case CommonFunc.EcuCommType.NONE:
                    rdAuto_Comm.Checked = true;
                    rdAuto_Comm.Text = Language.GetString(StringID.STR_MSG_AUTO);
                    break;
                case CommonFunc.EcuCommType.K_LINE:
                    rdKLine_Comm.Checked = true;
                    break;
                case CommonFunc.EcuCommType.CAN:
                    rdCAN_Comm.Checked = true;
                    break;
                case CommonFunc.EcuCommType.AUTO_K_LINE:
                    rdAuto_Comm.Checked = true;
                    rdAuto_Comm.Text = Language.GetString(StringID.STR_MSG_AUTO_KLINE);
                    break;
                case CommonFunc.EcuCommType.AUTO_CAN:
                    rdAuto_Comm.Checked = true;
                    rdAuto_Comm.Text = Language.GetString(StringID.STR_MSG_AUTO_CAN);
                    break;
                // Any value outside the five listed ones falls back to plain Auto and yields
                // false.
                default:
                    rdAuto_Comm.Checked = true;
                    rdAuto_Comm.Text = Language.GetString(StringID.STR_MSG_AUTO);
                    returnValue = false;
                    break;
            }
            return returnValue;
        }
        #endregion
        #endregion
        #region "メソッド"
        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="selectedType">Form_CommunicationType内で現在選択中のECU通信ライン</param>
        public Form_SelComLine(int selectedType, CommunicationFunc kLine, UDSonCan uDSonCan)
        {
            // Controls must exist before their texts and checked state are set.
            InitializeComponent();
            Init_Control_String();
            m_SelectedType = CommonFunc.ecuCommLine;
            InitSelectedTypeRadioButton();
            // The connection objects are stored before the timer starts because every tick reads
            // both.
            m_Kline = kLine;
            m_UDSonCan = uDSonCan;
            communicationCheckTimer.Start();
        }
        #endregion
        #endregion

        #region "フォームデザイナで生成されたコード"
        #region "閉じた時のイベント"
        //------------------------------------------------------------
        // 閉じた時のイベント
        //------------------------------------------------------------
        private void Form_SelComLine_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops polling so no tick runs against the closed form.
            communicationCheckTimer.Stop();
        }
        #endregion

        #region "リソース使用終了"
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region "フォーム初期化"
        /// <summary>
        /// フォームの初期化
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_SelComLine));
            this.rdCAN_Comm = new System.Windows.Forms.RadioButton();
            this.rdKLine_Comm = new System.Windows.Forms.RadioButton();
            this.btnComLine = new System.Windows.Forms.Button();
            this.rdAuto_Comm = new System.Windows.Forms.RadioButton();
            this.communicationCheckTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // rdCAN_Comm
            // 
            this.rdCAN_Comm.AutoEllipsis = true;
            this.rdCAN_Comm.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdCAN_Comm.Location = new System.Drawing.Point(33, 66);
            this.rdCAN_Comm.Name = "rdCAN_Comm";
            this.rdCAN_Comm.Size = new System.Drawing.Size(200, 20);
            this.rdCAN_Comm.TabIndex = 2;
            this.rdCAN_Comm.Text = "CAN通信";
            this.rdCAN_Comm.UseVisualStyleBackColor = true;
            // 
            // rdKLine_Comm
            // 
            this.rdKLine_Comm.AutoEllipsis = true;
            this.rdKLine_Comm.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdKLine_Comm.Location = new System.Drawing.Point(33, 33);
            this.rdKLine_Comm.Name = "rdKLine_Comm";
            this.rdKLine_Comm.Size = new System.Drawing.Size(200, 20);
            this.rdKLine_Comm.TabIndex = 1;
            this.rdKLine_Comm.Text = "K-LINE通信";
            this.rdKLine_Comm.UseVisualStyleBackColor = true;
            // 
            // btnComLine
            // 
            this.btnComLine.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnComLine.Location = new System.Drawing.Point(202, 120);
            this.btnComLine.Name = "btnComLine";
            this.btnComLine.Size = new System.Drawing.Size(75, 28);
            this.btnComLine.TabIndex = 4;
            this.btnComLine.Text = "OK";
            this.btnComLine.UseVisualStyleBackColor = true;
            this.btnComLine.Click += new System.EventHandler(this.btnComLine_Click);
            // 
            // rdAuto_Comm
            // 
            this.rdAuto_Comm.AutoEllipsis = true;
            this.rdAuto_Comm.Checked = true;
            this.rdAuto_Comm.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdAuto_Comm.Location = new System.Drawing.Point(33, 99);
            this.rdAuto_Comm.Name = "rdAuto_Comm";
            this.rdAuto_Comm.Size = new System.Drawing.Size(200, 20);
            this.rdAuto_Comm.TabIndex = 3;
            this.rdAuto_Comm.TabStop = true;
            this.rdAuto_Comm.Text = "自動";
            this.rdAuto_Comm.UseVisualStyleBackColor = true;
            // 
            // communicationCheckTimer
            // 
            this.communicationCheckTimer.Interval = 500;
            this.communicationCheckTimer.Tick += new System.EventHandler(this.CommunicationCheckTimer_Tick);
            // 
            // Form_SelComLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(305, 166);
            this.Controls.Add(this.rdAuto_Comm);
            this.Controls.Add(this.btnComLine);
            this.Controls.Add(this.rdCAN_Comm);
            this.Controls.Add(this.rdKLine_Comm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_SelComLine";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Communication Line";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_SelComLine_FormClosed);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        private void btnComLine_Click(object sender, EventArgs e)
        {
            // If no button is checked, the shared line type is left as it was.
            if (rdKLine_Comm.Checked)
            {
                CommonFunc.ecuCommLine = CommonFunc.EcuCommType.K_LINE;
            }
            else if (rdCAN_Comm.Checked)
            {
                CommonFunc.ecuCommLine = CommonFunc.EcuCommType.CAN;
            }
            else if (rdAuto_Comm.Checked)
            {
                // For Auto, the stored type depends on the label the timer last set, not on the
                // connection state at this moment.
                CommonFunc.ecuCommLine = Check_CurrentAuto();
            }
            this.Close();
        }

        private CommonFunc.EcuCommType Check_CurrentAuto()
        {
            string autoKLine = Language.GetString(StringID.STR_MSG_AUTO_KLINE);
            string autoCAN = Language.GetString(StringID.STR_MSG_AUTO_CAN);

            // Matching is by exact localized text, so the labels set elsewhere must come from the
            // same string IDs; plain Auto or any other text gives NONE.
            if (this.rdAuto_Comm.Text == autoKLine)
            {
                return CommonFunc.EcuCommType.AUTO_K_LINE;
            }
            else if (this.rdAuto_Comm.Text == autoCAN)
            {
                return CommonFunc.EcuCommType.AUTO_CAN;
            }
            else
            {
                return CommonFunc.EcuCommType.NONE;
            }
        }

        private void CommunicationCheckTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first and restarting after the update makes the next poll start a full 500
            // ms after this one ends. The empty catch keeps polling alive if the connection
            // objects throw.
            this.communicationCheckTimer.Stop();

            try
            {
                this.UpDateAutoCom();
            }
            catch
            {
            }

            this.communicationCheckTimer.Start();
        }

        private bool UpDateAutoCom()
        {
            bool kLineConnect = this.m_Kline.KLineConnect;
            bool canConnect = this.m_UDSonCan.CanDeviceConnect;
            string preText = this.rdAuto_Comm.Text;

            // When only one device is connected, that line's auto label is shown; when none is
            // connected, the label resets to plain Auto.
            if ((kLineConnect == true) && (canConnect == false))
            {
                this.rdAuto_Comm.Text = Language.GetString(StringID.STR_MSG_AUTO_KLINE);
            }
            else if ((kLineConnect == false) && (canConnect == true))
            {
                this.rdAuto_Comm.Text = Language.GetString(StringID.STR_MSG_AUTO_CAN);
            }
            else if ((kLineConnect == false) && (canConnect == false))
            {
                this.rdAuto_Comm.Text = Language.GetString(StringID.STR_MSG_AUTO);
            }
            else
            {
                // With both connected, a plain Auto label becomes auto-CAN, while an existing
                // auto-K-line or auto-CAN label is kept; for example, K-line alone followed by
                // both keeps auto-K-line.
                if (preText == Language.GetString(StringID.STR_MSG_AUTO))
                {
                    this.rdAuto_Comm.Text = Language.GetString(StringID.STR_MSG_AUTO_CAN);
                }
            }

            this.Invalidate();
            // Every path returns true, and the timer ignores the result.
            return true;
        }
    }
}
