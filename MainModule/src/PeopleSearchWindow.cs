using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Custom.Window;

using CoreTypes;
using CoreTypes.Internet;

namespace MainModule
{
    /// <summary>
    /// The users a people search finds: it asks the current account's driver (SeekUsers) and lists
    /// the users the driver reports in Results["Users"]; the chosen one is added as a contact
    /// through the path the caller gives.
    /// </summary>
    public class PeopleSearchWindow : Window
    {
        ListView FList;
        Button FAddButton;
        Label FStatus;
        Action<User> FAddContact;
        InternetCommunicator FCommunicator = InternetCommunicator.Self;

        public PeopleSearchWindow(Action<User> addContact)
        {
            FAddContact = addContact;
            ClientSize = new Size(420, 300);
            StartPosition = FormStartPosition.CenterScreen;
            DisposeOnClose = true;
            FList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
            FList.Columns.Add("Login", 160);
            FList.Columns.Add("Nickname", 110);
            FList.Columns.Add("Full name", 130);
            FList.SelectedIndexChanged += (s, e) => FAddButton.Enabled = FList.SelectedItems.Count > 0;
            FAddButton = new Button { Text = "Add contact", Dock = DockStyle.Right, Width = 100, Enabled = false };
            FAddButton.Click += (s, e) => FAddContact(FList.SelectedItems[0].Tag as User);
            FStatus = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            var panel = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
            panel.Controls.Add(FStatus);
            panel.Controls.Add(FAddButton);
            Controls.Add(FList);
            Controls.Add(panel);
            FCommunicator.SeekUsersState += communicator_SeekUsersState;
        }

        protected override void Dispose(bool disposing)
        {
            FCommunicator.SeekUsersState -= communicator_SeekUsersState;
            base.Dispose(disposing);
        }

        /// <summary> Shows the window and starts the search. </summary>
        public void Search(string query)
        {
            Text = "People search: " + query;
            FStatus.Text = "Searching...";
            Show();
            FCommunicator.SeekUsers(query, this);
        }

        /// <summary> Lists the users of the search this window started (Params["Sender"], when the driver gives it). </summary>
        private void communicator_SeekUsersState(object sender, NetworkOperationEventArgs e)
        {
            object window, users;
            if (e.Operation != null && e.Operation.Params.TryGetValue("Sender", out window) && window != this)
                return;
            if (e.Error != null)
                FStatus.Text = e.Error.Message;
            if (e.Operation == null || !e.Operation.Results.TryGetValue("Users", out users))
                return;
            FList.Items.Clear();
            foreach (var user in (IEnumerable<User>)users)
                FList.Items.Add(new ListViewItem(new[] { user.Login, user.Nickname, user.Info == null ? "" : user.Info.FullName }) { Tag = user });
            FStatus.Text = "Users found: " + FList.Items.Count;
        }
    }
}
