/*
 * Declares the window's handlers for key presses, the close button, update-now, skip-update and
 * the show-detail check box. None of these handlers contains any statements, so raising those
 * events has no effect beyond what the XAML itself defines.
 */
using System.Windows;
using System.Windows.Input;

namespace CShare
{
    /// <summary>
    /// Interaction logic for UpdateSoftware.xaml
    /// </summary>
    public partial class UpdateSoftware : Window
    {
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void CmdClose_Click(object sender, RoutedEventArgs e)
        {

        }

        private void CMD_UpdateNow_Click(object sender, RoutedEventArgs e)
        {

        }

        private void CMD_SkipUpdate_Click(object sender, RoutedEventArgs e)
        {

        }

        private void CK_ShowDetail_Checked(object sender, RoutedEventArgs e)
        {

        }

      
    }
}
