/*
 * Holds the window's static shared state: a logger, four wait handles that threads can use to
 * signal one another, and one shared reference to a MainMenu.
 */
using System.Windows;
using System.ComponentModel;

namespace CShare
{
    public partial class MainMenu : Window, INotifyPropertyChanged
    {
        #region Global Variables

        /// <summary>
        /// Being static, this one logger, named after the MainMenu type, serves every instance.
        /// </summary>
        public static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(MainMenu));
        /// <summary>
        /// Each of these four events starts unsignaled, so WaitOne blocks until Set is called; a
        /// Set releases a single waiting thread and then resets by itself.
        /// </summary>
        private static System.Threading.AutoResetEvent ResetEvent_NetworkConnectionRemoved = new System.Threading.AutoResetEvent(false);
        private static System.Threading.AutoResetEvent ResetEvent_NetworkConnected = new System.Threading.AutoResetEvent(false);
        private static System.Threading.AutoResetEvent ResetEvent_Configured_NwConf_Disconnected = new System.Threading.AutoResetEvent(false);
        private static System.Threading.AutoResetEvent ResetEvent_AutomatedRx = new System.Threading.AutoResetEvent(false);

        /// <summary>
        /// Null until assigned, and shared by every MainMenu object because it is static.
        /// </summary>
        private static MainMenu Instance = null;

		#endregion
	}
}
