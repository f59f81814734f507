using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Custom.Window;

using CoreTypes;
using CoreTypes.Internet;

namespace MainModule
{
    /// <summary>
    /// A plain read-only window with a user's info: it shows what is known, asks the user's driver
    /// for the rest and shows the driver's answer.
    /// </summary>
    public class UserInfoWindow : Window
    {
        User FUser;
        TextBox FTextBox;
        InternetCommunicator FCommunicator = InternetCommunicator.Self;

        public UserInfoWindow(User user)
        {
            FUser = user;
            Text = user.CustomName + " - " + user.Login;
            ClientSize = new Size(360, 280);
            StartPosition = FormStartPosition.CenterScreen;
            DisposeOnClose = true;
            FTextBox = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
            FTextBox.Text = Format(user);
            Controls.Add(FTextBox);
            FCommunicator.RequestUserInfoState += communicator_RequestUserInfoState;
        }

        protected override void Dispose(bool disposing)
        {
            FCommunicator.RequestUserInfoState -= communicator_RequestUserInfoState;
            base.Dispose(disposing);
        }

        /// <summary> Shows the window and asks the driver for the user's info. </summary>
        public void ShowInfo()
        {
            Show();
            FCommunicator.RequestUserInfo(FUser, false);
        }

        /// <summary> The user's names and the filled fields of the info, one a line. </summary>
        public static string Format(User user)
        {
            var info = user.Info ?? new UserInfo();
            var lines = new[] { "Name: " + user.CustomName, "Nickname: " + user.Nickname, "Login: " + user.Login,
                "Full name: " + info.FullName, "E-mail: " + info.Email, "Phone: " + info.Phone, "City: " + info.City,
                "Country: " + info.Country, "Birthday: " + info.Birthday, "Web: " + info.WebAddress, "About: " + info.Description };
            return string.Join("\r\n", lines.Where(line => !line.EndsWith(": ")).ToArray());
        }

        private void communicator_RequestUserInfoState(object sender, NetworkOperationEventArgs e)
        {
            object user;
            if (e.Operation != null && e.Operation.Results.TryGetValue("User", out user) && user is User
                && (user as User).Login == FUser.Login)
                FTextBox.Text = Format(user as User);
        }
    }
}
