/*
 * Starts the application: it brings settings over from an earlier version when needed, then runs
 * the main window until it closes.
 */
namespace Schnalzen
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;
    using Schnalzen.Properties;

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // Settings of an earlier version are taken over once, when a new version first starts.
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            if (Settings.Default.ApplicationVersion != version)
            {
                // Upgrade copies the previous version's stored settings; recording and saving the
                // version makes later starts skip this step.
                Settings.Default.Upgrade();
                Settings.Default.ApplicationVersion = version;
                Settings.Default.Save();
            }
            Application.EnableVisualStyles();
            // Must run before the first window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
