using System;
using System.Windows.Forms;

namespace MDIEditor
{
    public static class Program
    {
        public static FormMain formMain;

        public static string username;

        /// <summary>
        /// The day of the last successful login, as "yyyy-MM-dd"; btnPlay_Click asks for a login
        /// while it is not today.
        /// </summary>
        public static string dataLogin;

        public static double newVersion;

        // The licence service's client credentials are not known here, so they stay empty.
        public static string apiUsername = string.Empty;
        public static string apiPassword = string.Empty;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            formMain = new FormMain();
            Application.Run(formMain);
        }
    }
}
