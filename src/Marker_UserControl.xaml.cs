/*
 * A strip of three marker-size buttons that swaps each button's look between two templates kept in
 * this control's own resources and tells listeners which size was picked. A click applies the
 * button's "_Enter" template, writes that resource key into the button's Tag, then raises the
 * matching size event. Moving the mouse off a button applies its "_Leave" template and updates Tag
 * the same way, so Tag names the template these handlers last applied.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CShare
{
    /// <summary>
    /// Interaction logic for Marker_UserControl.xaml
    /// </summary>
    public partial class Marker_UserControl : UserControl
    {
        public event EventHandler Markersmall;

        public event EventHandler Markermedium;

        public event EventHandler Markerlarge;
        public Marker_UserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The template and Tag change before the event fires, so a subscriber reading Tag already
        /// sees the Enter key. The click arguments are passed on as the event's EventArgs, and with
        /// no subscribers nothing is raised. A resource of another type throws InvalidCastException
        /// here.
        /// </summary>
        private void CMD_Small_Click(object sender, RoutedEventArgs e)
        {
            this.CMD_Small.Template = (ControlTemplate)this.Resources["CMD_Small_Enter"];
            this.CMD_Small.Tag = "CMD_Small_Enter";
            Markersmall?.Invoke(this, e);
        }

        private void CMD_Medium_Click(object sender, RoutedEventArgs e)
        {
            this.CMD_Medium.Template = (ControlTemplate)this.Resources["CMD_Medium_Enter"];
            this.CMD_Medium.Tag = "CMD_Medium_Enter";
            Markermedium?.Invoke(this, e);
        }

        private void CMD_Large_Click(object sender, RoutedEventArgs e)
        {
            this.CMD_Large.Template = (ControlTemplate)this.Resources["CMD_Large_Enter"];
            this.CMD_Large.Tag = "CMD_Large_Enter";
            Markerlarge?.Invoke(this, e);
        }

        private void CMD_Small_MouseLeave(object sender, MouseEventArgs e)
        {
            this.CMD_Small.Template = (ControlTemplate)this.Resources["CMD_Small_Leave"];
            this.CMD_Small.Tag = "CMD_Small_Leave";
        }

        private void CMD_Medium_MouseLeave(object sender, MouseEventArgs e)
        {
            this.CMD_Medium.Template = (ControlTemplate)this.Resources["CMD_Medium_Leave"];
            this.CMD_Medium.Tag = "CMD_Medium_Leave";
        }

        private void CMD_Large_MouseLeave(object sender, MouseEventArgs e)
        {
            this.CMD_Large.Template = (ControlTemplate)this.Resources["CMD_Large_Leave"];
            this.CMD_Large.Tag = "CMD_Large_Leave";
        }

        private void GRD_Marker_MouseLeave(object sender, MouseEventArgs e)
        {
          
        }
    }
}
