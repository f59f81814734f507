namespace XmppServiceTransport
{
	partial class RegisterWidget
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisterWidget));
			this.panelData = new System.Windows.Forms.Panel();
			this.labelNickComment = new System.Windows.Forms.Label();
			this.linkLabelServer = new System.Windows.Forms.LinkLabel();
			this.linkSettings = new System.Windows.Forms.LinkLabel();
			this.labelSettingsComment = new System.Windows.Forms.Label();
			this.labelNick = new System.Windows.Forms.Label();
			this.textBoxServer = new System.Windows.Forms.TextBox();
			this.textBoxJid = new System.Windows.Forms.TextBox();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.labelPassword = new System.Windows.Forms.Label();
			this.labelConfirmPassword = new System.Windows.Forms.Label();
			this.textBoxConfirmPassword = new System.Windows.Forms.TextBox();
			this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
			this.labelLanguage = new System.Windows.Forms.Label();
			this.panelHumanCheck = new System.Windows.Forms.Panel();
			this.labelImageCode = new System.Windows.Forms.Label();
			this.textBoxHumanCheckCode = new System.Windows.Forms.TextBox();
			this.pictureBoxHumanCheck = new System.Windows.Forms.PictureBox();
			this.panelProgress = new System.Windows.Forms.Panel();
			this.labelInfoText = new System.Windows.Forms.Label();
			this.labelProgress = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.toolTipInvalidInput = new System.Windows.Forms.ToolTip(this.components);
			this.panelIntro = new System.Windows.Forms.Panel();
			this.labelIntro = new System.Windows.Forms.Label();
			this.panelFinish = new System.Windows.Forms.Panel();
			this.labelFinish = new System.Windows.Forms.Label();
			this.panelData.SuspendLayout();
			this.panelHumanCheck.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxHumanCheck)).BeginInit();
			this.panelProgress.SuspendLayout();
			this.panelIntro.SuspendLayout();
			this.panelFinish.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelData
			// 
			this.panelData.BackColor = System.Drawing.Color.Transparent;
			this.panelData.Controls.Add(this.labelNickComment);
			this.panelData.Controls.Add(this.linkLabelServer);
			this.panelData.Controls.Add(this.linkSettings);
			this.panelData.Controls.Add(this.labelSettingsComment);
			this.panelData.Controls.Add(this.labelNick);
			this.panelData.Controls.Add(this.textBoxServer);
			this.panelData.Controls.Add(this.textBoxJid);
			this.panelData.Controls.Add(this.textBoxPassword);
			this.panelData.Controls.Add(this.labelPassword);
			this.panelData.Controls.Add(this.labelConfirmPassword);
			this.panelData.Controls.Add(this.textBoxConfirmPassword);
			resources.ApplyResources(this.panelData, "panelData");
			this.panelData.Name = "panelData";
			this.panelData.Tag = "Creating new account";
			this.panelData.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			// 
			// labelNickComment
			// 
			resources.ApplyResources(this.labelNickComment, "labelNickComment");
			this.labelNickComment.BackColor = System.Drawing.Color.Transparent;
			this.labelNickComment.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelNickComment.Name = "labelNickComment";
			// 
			// linkLabelServer
			// 
			resources.ApplyResources(this.linkLabelServer, "linkLabelServer");
			this.linkLabelServer.BackColor = System.Drawing.Color.Transparent;
			this.linkLabelServer.Name = "linkLabelServer";
			this.linkLabelServer.TabStop = true;
			this.linkLabelServer.Click += new System.EventHandler(this.linkSettings_Click);
			// 
			// linkSettings
			// 
			resources.ApplyResources(this.linkSettings, "linkSettings");
			this.linkSettings.BackColor = System.Drawing.Color.Transparent;
			this.linkSettings.Name = "linkSettings";
			this.linkSettings.TabStop = true;
			this.linkSettings.Click += new System.EventHandler(this.linkSettings_Click);
			// 
			// labelSettingsComment
			// 
			resources.ApplyResources(this.labelSettingsComment, "labelSettingsComment");
			this.labelSettingsComment.Name = "labelSettingsComment";
			// 
			// labelNick
			// 
			resources.ApplyResources(this.labelNick, "labelNick");
			this.labelNick.BackColor = System.Drawing.Color.Transparent;
			this.labelNick.Name = "labelNick";
			// 
			// textBoxServer
			// 
			resources.ApplyResources(this.textBoxServer, "textBoxServer");
			this.textBoxServer.Name = "textBoxServer";
			// 
			// textBoxJid
			// 
			resources.ApplyResources(this.textBoxJid, "textBoxJid");
			this.textBoxJid.Name = "textBoxJid";
			// 
			// textBoxPassword
			// 
			resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
			this.textBoxPassword.Name = "textBoxPassword";
			// 
			// labelPassword
			// 
			resources.ApplyResources(this.labelPassword, "labelPassword");
			this.labelPassword.BackColor = System.Drawing.Color.Transparent;
			this.labelPassword.Name = "labelPassword";
			// 
			// labelConfirmPassword
			// 
			resources.ApplyResources(this.labelConfirmPassword, "labelConfirmPassword");
			this.labelConfirmPassword.BackColor = System.Drawing.Color.Transparent;
			this.labelConfirmPassword.Name = "labelConfirmPassword";
			// 
			// textBoxConfirmPassword
			// 
			resources.ApplyResources(this.textBoxConfirmPassword, "textBoxConfirmPassword");
			this.textBoxConfirmPassword.Name = "textBoxConfirmPassword";
			// 
			// comboBoxLanguage
			// 
			resources.ApplyResources(this.comboBoxLanguage, "comboBoxLanguage");
			this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLanguage.FormattingEnabled = true;
			this.comboBoxLanguage.Items.AddRange(new object[] {
            resources.GetString("comboBoxLanguage.Items"),
            resources.GetString("comboBoxLanguage.Items1")});
			this.comboBoxLanguage.Name = "comboBoxLanguage";
			// 
			// labelLanguage
			// 
			resources.ApplyResources(this.labelLanguage, "labelLanguage");
			this.labelLanguage.Name = "labelLanguage";
			// 
			// panelHumanCheck
			// 
			this.panelHumanCheck.BackColor = System.Drawing.Color.Transparent;
			this.panelHumanCheck.Controls.Add(this.labelImageCode);
			this.panelHumanCheck.Controls.Add(this.textBoxHumanCheckCode);
			this.panelHumanCheck.Controls.Add(this.pictureBoxHumanCheck);
			resources.ApplyResources(this.panelHumanCheck, "panelHumanCheck");
			this.panelHumanCheck.Name = "panelHumanCheck";
			this.panelHumanCheck.Tag = "Checking you are a human";
			// 
			// labelImageCode
			// 
			resources.ApplyResources(this.labelImageCode, "labelImageCode");
			this.labelImageCode.BackColor = System.Drawing.Color.Transparent;
			this.labelImageCode.Name = "labelImageCode";
			// 
			// textBoxHumanCheckCode
			// 
			resources.ApplyResources(this.textBoxHumanCheckCode, "textBoxHumanCheckCode");
			this.textBoxHumanCheckCode.Name = "textBoxHumanCheckCode";
			// 
			// pictureBoxHumanCheck
			// 
			resources.ApplyResources(this.pictureBoxHumanCheck, "pictureBoxHumanCheck");
			this.pictureBoxHumanCheck.BackColor = System.Drawing.Color.Transparent;
			this.pictureBoxHumanCheck.Name = "pictureBoxHumanCheck";
			this.pictureBoxHumanCheck.TabStop = false;
			// 
			// panelProgress
			// 
			this.panelProgress.BackColor = System.Drawing.Color.Transparent;
			this.panelProgress.Controls.Add(this.labelInfoText);
			this.panelProgress.Controls.Add(this.labelProgress);
			this.panelProgress.Controls.Add(this.progressBar);
			resources.ApplyResources(this.panelProgress, "panelProgress");
			this.panelProgress.Name = "panelProgress";
			// 
			// labelInfoText
			// 
			resources.ApplyResources(this.labelInfoText, "labelInfoText");
			this.labelInfoText.Name = "labelInfoText";
			// 
			// labelProgress
			// 
			resources.ApplyResources(this.labelProgress, "labelProgress");
			this.labelProgress.Name = "labelProgress";
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.MarqueeAnimationSpeed = 15;
			this.progressBar.Name = "progressBar";
			this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// toolTipInvalidInput
			// 
			this.toolTipInvalidInput.IsBalloon = true;
			this.toolTipInvalidInput.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
			this.toolTipInvalidInput.ToolTipTitle = "Invalid input";
			// 
			// panelIntro
			// 
			this.panelIntro.BackColor = System.Drawing.Color.Transparent;
			this.panelIntro.Controls.Add(this.labelIntro);
			this.panelIntro.Controls.Add(this.comboBoxLanguage);
			this.panelIntro.Controls.Add(this.labelLanguage);
			resources.ApplyResources(this.panelIntro, "panelIntro");
			this.panelIntro.Name = "panelIntro";
			// 
			// labelIntro
			// 
			resources.ApplyResources(this.labelIntro, "labelIntro");
			this.labelIntro.Name = "labelIntro";
			// 
			// panelFinish
			// 
			this.panelFinish.BackColor = System.Drawing.Color.Transparent;
			this.panelFinish.Controls.Add(this.labelFinish);
			resources.ApplyResources(this.panelFinish, "panelFinish");
			this.panelFinish.Name = "panelFinish";
			// 
			// labelFinish
			// 
			resources.ApplyResources(this.labelFinish, "labelFinish");
			this.labelFinish.Name = "labelFinish";
			// 
			// RegisterWidget
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.panelFinish);
			this.Controls.Add(this.panelIntro);
			this.Controls.Add(this.panelProgress);
			this.Controls.Add(this.panelHumanCheck);
			this.Controls.Add(this.panelData);
			this.Name = "RegisterWidget";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			this.panelData.ResumeLayout(false);
			this.panelData.PerformLayout();
			this.panelHumanCheck.ResumeLayout(false);
			this.panelHumanCheck.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxHumanCheck)).EndInit();
			this.panelProgress.ResumeLayout(false);
			this.panelProgress.PerformLayout();
			this.panelIntro.ResumeLayout(false);
			this.panelIntro.PerformLayout();
			this.panelFinish.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label labelNick;
		private System.Windows.Forms.TextBox textBoxJid;
		private System.Windows.Forms.Label labelConfirmPassword;
		private System.Windows.Forms.TextBox textBoxConfirmPassword;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Panel panelHumanCheck;
		private System.Windows.Forms.LinkLabel linkSettings;
		private System.Windows.Forms.Label labelImageCode;
		private System.Windows.Forms.TextBox textBoxHumanCheckCode;
		private System.Windows.Forms.PictureBox pictureBoxHumanCheck;
		private System.Windows.Forms.Panel panelData;
		private System.Windows.Forms.Panel panelProgress;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label labelProgress;
		private System.Windows.Forms.Label labelInfoText;
		private System.Windows.Forms.ToolTip toolTipInvalidInput;
		private System.Windows.Forms.Label labelLanguage;
		private System.Windows.Forms.ComboBox comboBoxLanguage;
		private System.Windows.Forms.Panel panelIntro;
		private System.Windows.Forms.Label labelIntro;
		private System.Windows.Forms.Label labelSettingsComment;
		private System.Windows.Forms.Label labelNickComment;
		private System.Windows.Forms.LinkLabel linkLabelServer;
		private System.Windows.Forms.TextBox textBoxServer;
		private System.Windows.Forms.Panel panelFinish;
		private System.Windows.Forms.Label labelFinish;
	}
}
