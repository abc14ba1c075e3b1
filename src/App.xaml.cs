using System;
using System.Windows;

namespace CShare
{
    /// <summary>
    /// The program's start: opens the main window, MainMenu.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The main window's handle, set when MainMenu is loaded.
        /// </summary>
        public static IntPtr MainMenuWindowHandle;
    }
}
