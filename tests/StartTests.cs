/*
 * Starts the communicator on a fresh data folder and checks that it loads a single transport
 * driver and creates a main window. An account added through a service configuration must survive
 * a save and a restart with its password, its logon flag and its configuration. A contact list
 * that the driver's sync operation reports must end up in the main window's contact view.
 */
using System;
using System.IO;
using System.Linq;
using CoreTypes;
using CoreTypes.Internet;
using Xunit;

namespace Tests
{
    // The program's start (MainModule): the communicator, its data folder, the transport it loads and the
    // main window it hands the drivers' events to; needs DISPLAY.
    public class StartTests
    {
        static string NewDataDir()
        {
            // Each call gives a new, unique path under the temp folder.
            return Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid());
        }

        [Fact]
        public void StartLoadsTheTransportAndKeepsAccountsInTheDataFolder()
        {
            var dir = NewDataDir();
            var communicator = new InternetCommunicator(dir);
            Assert.NotNull(communicator.MainWindow);
            var driver = communicator.Drivers.Single();
            Assert.Equal("XmppServiceTransport", driver.AssemblyName);
            var config = driver.Configurations.First(c => c.Service.ServiceName == "Jabber.ru");
            var account = communicator.AddAccount(config, "alice@jabber.ru", "secret");
            account.AutoLogon = false;
            communicator.SaveAccounts();

            // A second communicator over the same folder must load the one saved account and make
            // it current.
            var restarted = new InternetCommunicator(dir);
            var loaded = restarted.Accounts.Single();
            Assert.Equal(account.Identifier, loaded.Identifier);
            Assert.Equal("secret", loaded.Password);
            Assert.False(loaded.AutoLogon);
            Assert.Same(loaded, restarted.CurrentAccount);
            Assert.Equal(config.TransportString, loaded.ServiceConfig.TransportString);
        }

        [Fact]
        public void TheRosterADriverSendsReachesTheMainWindowsContactList()
        {
            var communicator = new InternetCommunicator(NewDataDir());
            var driver = communicator.Drivers.Single();
            var account = communicator.AddAccount(driver.Configurations.First(), "alice@localhost", "secret");
            // The operation is named after the login with ".CONTACTLIST", and its "XContacts"
            // result holds the roster as XML.
            var operation = new NetworkOperation(account.Login + ".CONTACTLIST", 0, null) { Account = account };
            operation.Results["XContacts"] = "<Contacts><Group Name='Friends'/><Contact Login='bob@localhost' CustomName='Bob' Groups='Friends'/></Contacts>";
            driver.OnSyncContactsState(driver, new NetworkOperationEventArgs(operation, OperationState.Succeeded));
            // The view keys each contact by the account's LoginPrefix, a colon and the login.
            var item = communicator.MainWindow.GetContactsView(account)[account.LoginPrefix + ":bob@localhost"];
            Assert.Equal("Bob", item.Text);
            Assert.Equal("Friends", item.Parent.Name);
        }
    }
}
