/*
 * Shows a modal dialog that asks for the name and comment under which a vehicle's data set is
 * saved, and writes the accepted values into the FST_Data the caller passed in. The caller sets
 * MachineData and, if wanted, InputTargetMessage before showing the form, because Load reads both.
 * Clicking OK runs the input checks, then asks DbControl whether the name already exists, either
 * confirming an overwrite or taking the next free set number, and only then copies the values and
 * returns DialogResult.OK. Cancel closes through its DialogResult property with no checks and no
 * change to the data.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Management;

namespace TorsaRo
{
	/// <summary>
	/// Form_InputDataName の概要の説明です。
	/// </summary>
	public class Form_InputDataName : System.Windows.Forms.Form
	{
		/// <summary>
		/// Replaced through MachineData; on OK its m_User.m_Com fields receive the chosen set id,
		/// machine id, data id, name and comment, so the caller reads the result from the same
		/// object it passed in.
		/// </summary>
		private FST_Data m_fstData = new FST_Data();
		/// <summary>
		/// Default prompt text; it only reaches lblMessage in Init_Control_String during Load, so
		/// InputTargetMessage must be set before the form is shown.
		/// </summary>
		private string m_strMessage = Language.GetString(StringID.STR_FORM_INPUTNAME_MESSAGE);

		public FST_Data MachineData
		{
			set{this.m_fstData = value;}
		}

		public String InputTargetMessage
		{
			set{this.m_strMessage = value;}
		}

		private System.Windows.Forms.GroupBox grpMacInfo;
		private System.Windows.Forms.Label lblMacInfo;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox grpDataInfo;
		private System.Windows.Forms.Label lblComment;
		private System.Windows.Forms.Label lblDataName;
		private System.Windows.Forms.TextBox txtDataName;
		private System.Windows.Forms.TextBox txtComment;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form_InputDataName()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_InputDataName));
			this.grpMacInfo = new System.Windows.Forms.GroupBox();
			this.lblMacInfo = new System.Windows.Forms.Label();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpDataInfo = new System.Windows.Forms.GroupBox();
			this.txtComment = new System.Windows.Forms.TextBox();
			this.txtDataName = new System.Windows.Forms.TextBox();
			this.lblComment = new System.Windows.Forms.Label();
			this.lblDataName = new System.Windows.Forms.Label();
			this.grpMacInfo.SuspendLayout();
			this.grpDataInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpMacInfo
			// 
			this.grpMacInfo.Controls.Add(this.lblMacInfo);
			this.grpMacInfo.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.grpMacInfo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpMacInfo.Location = new System.Drawing.Point(22, 19);
			this.grpMacInfo.Name = "grpMacInfo";
			this.grpMacInfo.Size = new System.Drawing.Size(551, 60);
			this.grpMacInfo.TabIndex = 0;
			this.grpMacInfo.TabStop = false;
			this.grpMacInfo.Text = "車両情報";
			// 
			// lblMacInfo
			// 
			this.lblMacInfo.AutoEllipsis = true;
			this.lblMacInfo.BackColor = System.Drawing.SystemColors.ControlLight;
			this.lblMacInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblMacInfo.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblMacInfo.Location = new System.Drawing.Point(21, 23);
            this.lblMacInfo.Name = "lblMacInfo";
            this.lblMacInfo.Size = new System.Drawing.Size(510, 20);
            this.lblMacInfo.TabIndex = 0;
			this.lblMacInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblMessage
			// 
			this.lblMessage.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblMessage.ForeColor = System.Drawing.Color.Red;
			this.lblMessage.Location = new System.Drawing.Point(22, 89);
			this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(572, 42);
            this.lblMessage.TabIndex = 1;
			this.lblMessage.Text = "受信するデータの管理情報を入力して下さい。";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(146, 327);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 31);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(363, 327);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 31);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "戻る";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// grpDataInfo
			// 
			this.grpDataInfo.Controls.Add(this.txtComment);
			this.grpDataInfo.Controls.Add(this.txtDataName);
			this.grpDataInfo.Controls.Add(this.lblComment);
			this.grpDataInfo.Controls.Add(this.lblDataName);
			this.grpDataInfo.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.grpDataInfo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpDataInfo.Location = new System.Drawing.Point(22, 134);
			this.grpDataInfo.Name = "grpDataInfo";
			this.grpDataInfo.Size = new System.Drawing.Size(551, 183);
			this.grpDataInfo.TabIndex = 3;
			this.grpDataInfo.TabStop = false;
			this.grpDataInfo.Text = "データ管理情報";
			// 
			// txtComment
			// 
			this.txtComment.ContextMenu = new System.Windows.Forms.ContextMenu();
			this.txtComment.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtComment.Location = new System.Drawing.Point(69, 106);
			this.txtComment.Multiline = true;
			this.txtComment.Name = "txtComment";
			this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtComment.Size = new System.Drawing.Size(443, 61);
			this.txtComment.TabIndex = 2;
			// 
			// txtDataName
			// 
			this.txtDataName.ContextMenu = new System.Windows.Forms.ContextMenu();
			this.txtDataName.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtDataName.Location = new System.Drawing.Point(69, 54);
			this.txtDataName.Name = "txtDataName";
			this.txtDataName.Size = new System.Drawing.Size(443, 19);
			this.txtDataName.TabIndex = 1;
			// 
			// lblComment
			// 
			this.lblComment.AutoSize = true;
			this.lblComment.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblComment.Location = new System.Drawing.Point(38, 86);
			this.lblComment.Name = "lblComment";
			this.lblComment.Size = new System.Drawing.Size(134, 12);
			this.lblComment.TabIndex = 0;
			this.lblComment.Text = "データ・コメント ： 1000文字";
			// 
			// lblDataName
			// 
			this.lblDataName.AutoSize = true;
			this.lblDataName.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblDataName.Location = new System.Drawing.Point(38, 34);
			this.lblDataName.Name = "lblDataName";
			this.lblDataName.Size = new System.Drawing.Size(107, 12);
			this.lblDataName.TabIndex = 0;
			this.lblDataName.Text = "データ名称 ： 25文字";
			// 
			// Form_InputDataName
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(594, 368);
			this.Controls.Add(this.grpDataInfo);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.grpMacInfo);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Form_InputDataName";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Form_InputDataName";
			this.Load += new System.EventHandler(this.Form_InputDataName_Load);
			this.grpMacInfo.ResumeLayout(false);
			this.grpMacInfo.PerformLayout();
			this.grpDataInfo.ResumeLayout(false);
			this.grpDataInfo.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void Form_InputDataName_Load(object sender, System.EventArgs e)
		{
			// A null MachineData is replaced with an empty FST_Data so the header line below can
			// still be built.
			if(this.m_fstData == null) this.m_fstData = new FST_Data();
			this.Init_Control_String();
			// The header joins model year, machine name and unit name with " --- ", giving a line
			// like "2005 --- name --- unit".
			this.lblMacInfo.Text = this.m_fstData.m_Info.m_Mac.m_dtModelYear.Year.ToString() + " --- " + this.m_fstData.m_Info.m_Mac.m_strMacName + " --- " + this.m_fstData.m_Info.m_Mac.m_strUnitName;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			//入力値NGチェック
			int nMacId = this.m_fstData.m_Info.m_Mac.m_nMacId;
			// Checks run in this order and stop at the first failure: the name may not equal the
			// machine's base data name (exact, case-sensitive match), may not be empty, and may
			// hold at most 25 characters, with the comment at most 1000.
			if(this.txtDataName.Text == DbControl.GetBaseDataName(nMacId))
			{
				MessageBox.Show(Language.GetString(StringID.STR_MSG_SAVE_BASEDATA_WARN), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.txtDataName.Focus();
				return;
			}
			else if(this.txtDataName.TextLength == 0)
			{
				MessageBox.Show(Language.GetString(StringID.STR_MSG_SAVE_NONAME_WARN), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.txtDataName.Focus();
				return;
			}
			else if(this.txtDataName.TextLength > 25 || this.txtComment.TextLength > 1000)
			{
				// Unlike the two checks above, this one leaves focus where it is.
				MessageBox.Show(Language.GetString(StringID.STR_MSG_SAVE_LENGTH_WARN), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			//DataID
			int nDataId = -1;
			//上書きフラグ
			byte bytOverWrite = 0xFF;
			//データ名チェック
			if(DbControl.CheckDataName(nMacId, this.txtDataName.Text, ref nDataId, ref bytOverWrite)){
				// CheckDataName returning true means the name is already used; it fills nDataId
				// and bytOverWrite through ref, and the overwrite prompt defaults to No, so only
				// an explicit Yes continues.
				if(MessageBox.Show(Language.GetString(StringID.STR_MSG_SAVE_OVERWRITE_WARN).Replace("%s", this.txtDataName.Text), Application.ProductName,
									MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) 
										!= DialogResult.Yes)
				{
					this.txtDataName.Focus();
					return;
				}
			}
			else{//新規
				// For a new name nDataId stays -1 and the next free set number is requested; 0xFF
				// or anything above 30 is refused, so 30 is the highest set number accepted and 31
				// is rejected.
				bytOverWrite = DbControl.GetNextSetId(nMacId);
				if(bytOverWrite == 0xFF || bytOverWrite > 30){
					MessageBox.Show("ユーザー・データが既に３０個登録しました。それ以上の追加はできません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			// Results are written only after every check has passed, so a cancelled or failed
			// attempt leaves the passed-in data unchanged.
			this.m_fstData.m_User.m_Com.m_nSetId = bytOverWrite;
			this.m_fstData.m_User.m_Com.m_nMacId = nMacId;
			this.m_fstData.m_User.m_Com.m_nDataId = nDataId;
			this.m_fstData.m_User.m_Com.DataName = this.txtDataName.Text;
			this.m_fstData.m_User.m_Com.Comment = this.txtComment.Text;
			this.DialogResult =DialogResult.OK;
			Close();
		}

	
		#region Form_InputDataName の初期化ファンクション
		/// <summary>
		/// フォームの初期化をする
		/// </summary>
		private void Init_Control_String(){
			//タイトル
			this.Text = Application.ProductName + CommonFunc.GetVerInfo();
			this.grpMacInfo.Text = Language.GetString(StringID.STR_FORM_COMMON_MAC_INFO);
			this.btnOK.Text = Language.GetString(StringID.STR_FORM_COMMON_BUTTON_OK);
			this.btnCancel.Text = Language.GetString(StringID.STR_FORM_COMMON_BUTTON_CANCEL);

			//コマンド部
			this.grpDataInfo.Text = Language.GetString(StringID.STR_FORM_COMMON_DATAMG_INFO);
			this.lblDataName.Text = Language.GetString(StringID.STR_FORM_INPUTNAME_DATA_NAME);
			this.lblComment.Text = Language.GetString(StringID.STR_FORM_INPUTNAME_DATA_MEMO);
			this.lblMessage.Text = this.m_strMessage;
		}
		#endregion


		#region Form_InputDataName クラス独自関数

		#region Form_InputDataName キー入力禁止処理
		/// <summary>
		/// Form_InputDataName キー入力禁止処理
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg,Keys keyData)
		{
			//ALT + F4 禁止
			if (keyData==(Keys.LButton|Keys.Back|Keys.Shift))return true;
			Keys key = keyData & Keys.KeyCode;
			//カーソルキー禁止
			switch (key){
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					// Arrow keys are swallowed while either button has focus, so they cannot move
					// focus between OK and Cancel; inside the text boxes they work normally.
					if(this.btnOK.Focused || this.btnCancel.Focused) return true;
					break;
			}
			return base.ProcessCmdKey(ref msg,keyData);
		}
		#endregion



		#endregion
	}
}
