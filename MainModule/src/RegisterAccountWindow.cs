using System;
using System.Drawing;
using System.Windows.Forms;
using System.Custom.Window;

using CoreTypes;
using CoreTypes.Internet;

namespace MainModule
{
    /// <summary>
    /// The sign-up wizard: hosts the registration widget of the configuration's driver, with Back,
    /// Next and Finish buttons that the widget's events enable.
    /// </summary>
    public class RegisterAccountWindow : Window
    {
        IRegisterWidget FWidget;
        Button FBack, FNext, FFinish;
        InternetCommunicator FCommunicator = InternetCommunicator.Self;

        public RegisterAccountWindow(ServiceConfig config)
        {
            Text = "Sign up";
            ClientSize = new Size(460, 360);
            StartPosition = FormStartPosition.CenterScreen;
            FWidget = config.Service.Driver.CreateRegisterWidget(config);
            FBack = new Button { Text = "< Back", Location = new Point(208, 8), Size = new Size(75, 23) };
            FNext = new Button { Text = "Next >", Location = new Point(289, 8), Size = new Size(75, 23) };
            FFinish = new Button { Text = "Finish", Location = new Point(375, 8), Size = new Size(75, 23), DialogResult = DialogResult.OK };
            var panel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            panel.Controls.AddRange(new Control[] { FBack, FNext, FFinish });
            Controls.Add((Control)FWidget);
            Controls.Add(panel);
            FWidget.Started += (s, e) => EnableButtons(false, true, false);
            FWidget.Progress += (s, e) => EnableButtons(false, false, false);
            FWidget.Faulted += (s, e) => EnableButtons(true, true, false);
            FWidget.Finished += (s, e) => EnableButtons(false, false, true);
            FWidget.NextAllowed += (s, e) => FNext.Enabled = true;
            FWidget.NextBlocked += (s, e) => FNext.Enabled = false;
            FBack.Click += (s, e) => FWidget.Back();
            FNext.Click += buttonNext_Click;
        }

        void EnableButtons(bool back, bool next, bool finish)
        {
            FBack.Enabled = back;
            FNext.Enabled = next;
            FFinish.Enabled = finish;
        }

        /// <summary> Starts the widget on its first page and shows the wizard until it is closed. </summary>
        public void Start()
        {
            EnableButtons(false, false, false);
            FWidget.Start();
            ShowDialog();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (FWidget.Next())
                    FBack.Enabled = true;
            }
            catch (Exception error)
            {
                // The driver's own answer to CreateAccount, e.g. that it creates no accounts: the
                // form page comes back with its fields, to change them or close the wizard.
                FWidget.Start();
                FWidget.Next();
                EnableButtons(true, true, false);
                FCommunicator.ShowError(Text, error);
            }
        }
    }
}
