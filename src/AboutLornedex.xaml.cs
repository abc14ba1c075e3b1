/*
 * An About dialog that, once loaded, reads its own native window handle and passes it to
 * LornedexWrapperAPI.PPCast_ShowForeGround; the Escape key, the OK button and the close button
 * each close it.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;
using System;

namespace CShare
{
    /// <summary>
    /// Interaction logic for AboutLornedex.xaml
    /// </summary>
    public partial class AboutLornedex : Window
    {
        /// <summary>
        /// Stays IntPtr.Zero until Window_Loaded runs.
        /// </summary>
        public IntPtr AboutWindowHandle = IntPtr.Zero;

        public AboutLornedex()
        {
            InitializeComponent();
        }

        //PPCast_ShowForeGround_
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Window temp_Windows = Window.GetWindow(this);
            WindowInteropHelper interopHelper = new WindowInteropHelper(temp_Windows);
            // The native window exists by the time Loaded fires, so Handle is already non-zero
            // here.
            AboutWindowHandle = interopHelper.Handle;
            LornedexWrapperAPI.PPCast_ShowForeGround((uint)AboutWindowHandle);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.Close();
        }

        private void CMD_OK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void CmdClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

    }
}
