/*
 * A wizard control for creating an account: each step is a panel named "panel" plus the step name,
 * and FCurrentStep indexes FSteps to pick which one ShowPage shows. Next validates the visible
 * step; on Data or HumanCheck it calls DoRegistration, which fills a RegistrationInfo, shows the
 * progress panel and calls CreateAccount on the communicator. From then on,
 * communicator_CreateAccountState decides the page: an "Id" error returns to Data, other errors
 * show a red message, Started shows the human check or resubmits, and Finished shows the finish
 * page. That handler is attached in the constructor and detached when the control is disposed.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections.Specialized;
using CoreTypes;

namespace XmppServiceTransport
{
    internal partial class RegisterWidget : UserControl, IRegisterWidget
    {
        /// <summary>
        /// Index into FSteps; "Progress" is not a step, so while the progress panel is shown this
        /// still points at Data or HumanCheck.
        /// </summary>
        int FCurrentStep = 0;
        StringCollection FSteps;
        RegistrationInfo FRegInfo;
        IBaseCommunicator FCommunicator;
        XmppServiceConfig FServiceConfig;
        CommunicationServiceObjectBase FServiceDriver;
        Point zeroPoint = new Point(0, 0);

        #region IRegisterWidget Member

        public bool IsFinished
        {
            get
            {
                // is finished?
                if (FCurrentStep < 0)
                    return false;
                // True only when the current entry is "Finish", which ShowFinish sets; the
                // negative guard covers the -1 that IndexOf returns for a missing name.
                return (FSteps[FCurrentStep] == "Finish");
            }
        }

        public event EventHandler Started;
        public event EventHandler Faulted;
        public event EventHandler Finished;
        public event EventHandler Progress;
        public event EventHandler Removing;
        public event EventHandler NextAllowed;
        public event EventHandler NextBlocked;

        /// <summary>
        /// Returns false both when validation fails and when a registration request was sent,
        /// because in the second case the next page is chosen later by
        /// communicator_CreateAccountState.
        /// </summary>
        public bool Next()
        {
            // validate
            if (!ValidateStep())
                return false;

            // which step?
            if (FSteps[FCurrentStep] == "Data" ||
                FSteps[FCurrentStep] == "HumanCheck")
            {
                DoRegistration();
                // shouldn't do other steps, the registration state messages decide what comes next.
                return false;
            }
            else
            {
                // go to next
                if (FCurrentStep < FSteps.Count - 1)
                    FCurrentStep++;
                // On the last step the index stays put, so Finish is shown again and Finished is
                // raised again.
                ShowPage(FSteps[FCurrentStep]);
            }
            return true;
        }

        public void Back()
        {
            // go to previous
            if (FCurrentStep > 0)
                FCurrentStep--;
            // At step 0 the index stays put, so Intro is shown again and Started is raised again.
            ShowPage(FSteps[FCurrentStep]);
        }

        public void Start()
        {
            // set initial step
            FRegInfo = null;
            FCurrentStep = 0;
            ShowPage(FSteps[FCurrentStep]);
            if (NextAllowed != null)
                NextAllowed(this, null);
        }
        #endregion

        public RegisterWidget(XmppServiceConfig config)
        {
            // Must run first: the combo box, Controls and textBoxServer used below are created
            // here.
            InitializeComponent();
            FServiceConfig = config;
            FServiceDriver = config.Service.Driver;
            FCommunicator = FServiceDriver.Communicator;
            FCurrentStep = 0;
            // Selects the first of the two language items loaded from resources.
            comboBoxLanguage.SelectedIndex = 0;

            FSteps = new StringCollection();
            FSteps.AddRange(new string[] { "Intro", "Data", "HumanCheck", "Finish" });
            // All panels are stacked over the same area and hidden; ShowPage later makes exactly
            // one of them visible.
            foreach (Control ctrl in this.Controls)
            {
                ctrl.Visible = false;
                ctrl.Dock = DockStyle.Fill;
            }
            textBoxServer.Text = config.Host;
            FCommunicator.CreateAccountState += communicator_CreateAccountState;
            // Detaching on dispose stops the communicator from raising CreateAccountState into a
            // disposed control.
            Disposed += (s, e) => FCommunicator.CreateAccountState -= communicator_CreateAccountState;
        }

        /// <summary>
        /// Intro and Finish always pass; each failure shows a warning box titled with the form
        /// caption and returns false.
        /// </summary>
        private bool ValidateStep()
        {
            // current step
            if (FCurrentStep < 0)
                return true;
            // validate data
            if (FSteps[FCurrentStep] == "Data")
            {
                if (string.IsNullOrEmpty(textBoxJid.Text))
                {
                    MessageBox.Show(ResourceWrapper.GetString("S_You_can_not_have_an_empty_nick"), this.FindForm().Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // The password needs at least 4 characters: "abc" is rejected, "abcd" passes.
                if (string.IsNullOrEmpty(textBoxPassword.Text) || textBoxPassword.Text.Length < 4)
                {
                    MessageBox.Show(ResourceWrapper.GetString("S_Password_cannot_be_empty"), this.FindForm().Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (textBoxPassword.Text != textBoxConfirmPassword.Text)
                {
                    MessageBox.Show(ResourceWrapper.GetString("S_Password_confirmation_is_incorrect"), this.FindForm().Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            else if (FSteps[FCurrentStep] == "HumanCheck")
            {
                if (string.IsNullOrEmpty(textBoxHumanCheckCode.Text))
                {
                    MessageBox.Show(ResourceWrapper.GetString("S_Enter_simbols_on_the_picture"), this.FindForm().Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        #region handling input
        /// <summary>
        /// Shared by panelData and the control itself; each paints the communicator's theme over
        /// its own client rectangle.
        /// </summary>
        private void panel_Paint(object sender, PaintEventArgs e)
        {
            if (FCommunicator != null)
                FCommunicator.DrawTheme(FCommunicator.ColorTheme, e.Graphics, (sender as Control).ClientRectangle, ColorThemeObject.CL_OWN);
        }

        /// <summary>
        /// Handles clicks on both linkLabelServer and linkSettings.
        /// </summary>
        private void linkSettings_Click(object sender, EventArgs e)
        {
            // show settings
            FServiceDriver.ShowDriverSettings(null, FServiceConfig.Name);
        }
        
        private void textBoxIdentifier_Leave(object sender, EventArgs e)
        {
            // Removes the balloon that the "Id" error branch attaches to textBoxJid.
            toolTipInvalidInput.Hide(textBoxJid);
        }
        #endregion

        private void DoRegistration()
        {
            // The same object is kept between the first submit and the human-check resubmit, and
            // the Started branch reads HumanCheckImage from it.
            if (FRegInfo == null)
                FRegInfo = new RegistrationInfo();

            // fill data
            FRegInfo.Nickname = textBoxJid.Text;
            FRegInfo.ServiceConfig = FServiceConfig;
            FRegInfo.Language = comboBoxLanguage.Text;
            FRegInfo.DesiredLogin = textBoxJid.Text;
            FRegInfo.DesiredPassword = textBoxPassword.Text;
            // Empty on the first submit; filled once the user has answered the human check.
            FRegInfo.HumanCheckCode = textBoxHumanCheckCode.Text;

            ShowProgress("Creating account. Please wait...");
            FCommunicator.CreateAccount(FRegInfo);
        }

        #region UI 
        private void ShowPage(string name)
        {
            foreach (Control ctrl in this.Controls)
            {
                // Matches by control name, so "Progress" selects panelProgress even though it is
                // not in FSteps.
                if (ctrl.Name == "panel" + name)
                {
					ctrl.Visible = true;
                    ctrl.BringToFront();
                    // Only panelData and panelHumanCheck carry a Tag; for them it becomes the form
                    // caption.
                    if (ctrl.Tag != null)
                        ctrl.FindForm().Text = ctrl.Tag.ToString();
                }
                else
                {
                    ctrl.Visible = false;
                }
            }

			if (name == "Intro")
			{
				// started
				if (Started != null)
					Started(this, null);
			}
			else if (name == "Finish")
			{
				if (Finished != null)
					Finished(this, null);
			}
        }

        /// <summary>
        /// Reuses the progress panel to show plain text with the bar hidden.
        /// </summary>
        private void ShowInfo(string info)
        {
            ShowPage("Progress");
            labelInfoText.Text = info;
            progressBar.Visible = false;
            labelInfoText.Visible = true;
            labelProgress.Visible = false;
            labelInfoText.ForeColor = SystemColors.WindowText;
        }
        private void ShowProgress(string text)
        {
            ShowPage("Progress");
            labelProgress.Text = text;
            progressBar.Visible = true;
            labelProgress.Visible = true;
            labelInfoText.Visible = false;
            if (Progress != null)
                Progress(this, null);
        }

        private void ShowFinish(string comment)
        {
            // Setting the index to the Finish entry is what makes IsFinished return true.
            FCurrentStep = FSteps.IndexOf("Finish");
            ShowPage(FSteps[FCurrentStep]);
            labelFinish.Text = comment;
        }
        /// <summary>
        /// The message replaces the progress text in red, and Faulted tells the host the attempt
        /// failed.
        /// </summary>
        private void ShowError(ServiceOperationException error)
        {
            ShowPage("Progress");
            progressBar.Visible = false;
            labelProgress.Visible = false;
            labelInfoText.Visible = true;
            labelInfoText.Text = error.Message;
            labelInfoText.ForeColor = Color.Red;
            if (Faulted != null)
                Faulted(this, null);
        }
        #endregion

        #region events
        private void communicator_CreateAccountState(object sender, NetworkOperationEventArgs e)
        {
            if (e.Error != null)
            {
                // id error
                if (e.Error.ErrorCode == "Id")
                {
                    // A rejected ID sends the user back to the Data page with the other fields
                    // kept, so the next Next resubmits.
                    FCurrentStep = FSteps.IndexOf("Data");
                    ShowPage(FSteps[FCurrentStep]);
                    textBoxJid.Select();
                    toolTipInvalidInput.ToolTipTitle = "Invalid ID";
                    toolTipInvalidInput.ToolTipIcon = ToolTipIcon.Warning;
                    // The balloon appears 5 pixels right and 70 pixels above textBoxJid's origin
                    // and stays for 7000 ms.
                    toolTipInvalidInput.Show(textBoxJid.Text + " already registered or incompatible.", textBoxJid, 5, -70, 7000);
                    if (Faulted != null)
                        Faulted(this, null);
                    // Raised after Faulted so the host enables Next again for a corrected ID.
                    if (NextAllowed != null)
                        NextAllowed(this, null);
                }
                else
                {
                    // Resetting to Intro means the next Next passes validation and moves to Data
                    // rather than resubmitting.
                    FCurrentStep = 0;
                    this.ShowError(e.Error);
                }
                return;
            }
            if (e.State == OperationState.Finished)
            {
                this.ShowFinish("You are successfully registered as " + e.Account + ".");
            }
            else if (e.State == OperationState.Started)
            {
                // With an image, the user must type its symbols before the next submit; without
                // one the request is sent again at once.
                if (FRegInfo.HumanCheckImage != null)
                {
                    pictureBoxHumanCheck.Image = FRegInfo.HumanCheckImage;
                    FCurrentStep = FSteps.IndexOf("HumanCheck");
                    ShowPage(FSteps[FCurrentStep]);
                }
                else
                {
                    DoRegistration();
                }
            }
        }
        #endregion
    }
}
