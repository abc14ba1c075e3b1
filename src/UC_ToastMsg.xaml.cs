using Hardcodet.Wpf.TaskbarNotification;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CShare
{
    public partial class UC_ToastMsg : UserControl
    {
        /// <summary>
        /// Hosts the toast text; the Connecting message is the XAML default.
        /// </summary>
        public UC_ToastMsg()
        {
            this.InitializeComponent();
        }
    }
}
