using System;
using System.Threading;
using System.Windows.Forms;

using CoreTypes.Internet;

namespace MainModule
{
    /// <summary> The application's name, which also names its folder of user data. </summary>
    public static class AppInfo
    {
        public const string Name = "Messenger";
    }

    static class Program
    {
        /// <summary>
        /// Creates the communicator, which loads the transports and accounts and creates the main
        /// window, and runs the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An error in a window's handler is shown to the user, and the program goes on.
            Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e)
            {
                InternetCommunicator.Self.ShowError(e.Exception.GetType().Name, e.Exception);
            };
            new InternetCommunicator().Run();
        }
    }
}
