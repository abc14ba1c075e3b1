/*
 * Declares the event handlers of a WPF window for a key press, two buttons and closing; each body
 * is empty, so the window keeps WPF's default behaviour for these events.
 */
using System.ComponentModel;
using System.Windows;

namespace CShare
{
    /// <summary>
    /// Interaction logic for DownloadUpdate.xaml
    /// </summary>
    public partial class DownloadUpdate : Window
    {
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void CmdClose_Click(object sender, RoutedEventArgs e)
        {
        }

        private void CMD_Cancel_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
        }
    }
}
