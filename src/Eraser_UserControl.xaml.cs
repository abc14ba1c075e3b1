using System;
using System.Windows;

namespace CShare
{
    /// <summary>
    /// Description for Eraser_UserControl.
    /// </summary>
    public partial class Eraser_UserControl : System.Windows.Controls.UserControl
    {
        #region Variable Declaration

        /// <summary>
        /// Raised after the clicked button has switched to its Enter template. The sender is this
        /// control, not the button.
        /// </summary>
        public event EventHandler Erasersmall;
        public event EventHandler Erasermedium;
        public event EventHandler Eraserlarge;
        #endregion

        /// <summary>
        /// Eraser_UserControl
        /// </summary>
        public Eraser_UserControl()
        {            
            InitializeComponent();
        }

        /// <summary>
        /// CMD_Small_Click
        /// </summary>
        private void CMD_Small_Click(object sender, RoutedEventArgs e)
        {
            // A click applies the "Enter" look. The new template is set before the event is
            // raised, so handlers see the button already marked.
            CMD_Small.Template = (System.Windows.Controls.ControlTemplate)this.Resources["CMD_Small_Enter"];
            // The Tag always holds the key of the template last applied, which lets code read the
            // button's current look.
            CMD_Small.Tag = "CMD_Small_Enter";
            Erasersmall?.Invoke(this, e);
        }

        /// <summary>
        /// Cmd medium click handler
        /// </summary>
        private void CMD_Medium_Click(object sender, RoutedEventArgs e)
        {
            CMD_Medium.Template = (System.Windows.Controls.ControlTemplate)this.Resources["CMD_Medium_Enter"];
            CMD_Medium.Tag = "CMD_Medium_Enter";
            Erasermedium?.Invoke(this, e);
        }

        /// <summary>
        /// Cmd large click handler
        /// </summary>
        private void CMD_Large_Click(object sender, RoutedEventArgs e)
        {
            CMD_Large.Template = (System.Windows.Controls.ControlTemplate)this.Resources["CMD_Large_Enter"];
            CMD_Large.Tag = "CMD_Large_Enter";
            Eraserlarge?.Invoke(this, e);
        }

        /// <summary>
        /// CMD_Small_MouseLeave
        /// </summary>
        private void CMD_Small_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Leaving the button restores the "Leave" look, including after a click.
            CMD_Small.Template = (System.Windows.Controls.ControlTemplate)this.Resources["CMD_Small_Leave"];
            CMD_Small.Tag = "CMD_Small_Leave";
        }

        /// <summary>
        /// Cmd medium mouse leave handler
        /// </summary>
        private void CMD_Medium_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CMD_Medium.Template = (System.Windows.Controls.ControlTemplate)this.Resources["CMD_Medium_Leave"];
            CMD_Medium.Tag = "CMD_Medium_Leave";
        }

        /// <summary>
        /// Cmd large mouse leave handler
        /// </summary>
        private void CMD_Large_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CMD_Large.Template = (System.Windows.Controls.ControlTemplate)this.Resources["CMD_Large_Leave"];
            CMD_Large.Tag = "CMD_Large_Leave";
        }

        /// <summary>
        /// GRD_Eraser_MouseLeave
        /// </summary>
        private void GRD_Eraser_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }
    }
}
