/*
 * Drives the account properties window through reflection. The test fills its private text boxes,
 * check boxes and combo box, then invokes the private save handler the way a button click would.
 * It checks what the test driver recorded as sent and what the account's settings XML now holds.
 */
using System;
using System.Custom.Window;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CoreTypes;
using CoreTypes.Internet;
using MainModule;
using Xunit;

namespace Tests
{
    // AccountProperties (MainModule): Save writes the edited profile into the account, sends it to the service
    // (SaveAccountData Info) and keeps the privacy rule and the NA timeout in the account's settings; needs DISPLAY.
    public class AccountPropertiesTests
    {
        /// <summary>
        /// Reads a private instance field by name; a wrong name gives a null FieldInfo, so the call
        /// throws and the test fails at this point.
        /// </summary>
        static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }

        [Fact]
        public void SaveSendsTheProfileAndKeepsTheRules()
        {
            // Each run gets its own folder holding an accounts file with an empty <Accounts/>
            // element, so runs share no files.
            var dir = Path.Combine(Path.GetTempPath(), "accprops-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Accounts.xml"), "<Accounts/>");
            var drv = new TestDriver(new InternetCommunicator(dir));
            var account = new Account("xmpp:alice@localhost", "alice", drv.GetConfig("Home"));
            var window = new AccountProperties(account);
            Get<TextBox>(window, "textBoxNickname").Text = "Ally";
            Get<TextBox>(window, "textBoxFullName").Text = "Alice Liddell";
            Get<TextBox>(window, "textBoxCity").Text = "Oxford";
            Get<TextBox>(window, "textBoxOrganization").Text = "Wonderland";
            Get<CheckBox>(window, "checkBoxOverrideCommonPrivacy").Checked = true;
            Get<CheckBox>(window, "checkBoxInvitationRuleBlock").Checked = true;
            Get<CheckBox>(window, "checkBoxNaTimeout").Checked = true;
            Get<ComboBox>(window, "comboBoxNaTimeout").Text = "30";
            typeof(AccountProperties).GetMethod("buttonSave_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { null, EventArgs.Empty });
            // Equality with Info alone means the save sent exactly that one action.
            Assert.Equal(SaveAccountActions.Info, drv.Actions);
            Assert.Equal("Ally|Alice Liddell|Oxford|Wonderland", drv.SavedAccount.Nickname + "|" + drv.SavedAccount.Info.FullName + "|" + drv.SavedAccount.Info.City + "|" + drv.SavedAccount.Info.Work.Organization);
            // Only the rules set through the checked boxes appear: the Block invitation rule and
            // the 30 typed into the timeout combo box.
            Assert.Equal("<Settings UnknownUserInvitationRule=\"Block\" NATimeout=\"30\" />", account.XSettings.ToString());
            window.Dispose();
        }
    }
}
