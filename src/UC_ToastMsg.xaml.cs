/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace CShare
{
    public partial class UC_ToastMsg : UserControl
    {
        public UC_ToastMsg()
        {
            this.InitializeComponent();
        }
    }
}
