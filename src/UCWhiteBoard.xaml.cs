/*
 * Hosts an ink-canvas whiteboard with a grey three-pixel border. Right-click menu choices and left
 * clicks are passed to listeners through events, and every finished stroke is kept in a public
 * list. The share-stream grid stays dimmed to 30% opacity until the pointer hovers over it. The
 * share button's template can be swapped for the play-stream template stored in the control's
 * resources.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Ink;

namespace CShare
{
    /// <summary>
    /// Interaction logic for UCWhiteBoard.xaml
    /// </summary>
    public partial class UCWhiteBoard : UserControl
    {
        public UCWhiteBoard()
        {
                InitializeComponent();
                // Marks white as the selected choice in the context menu when the control first
                // appears.
                White_Menuitem.IsChecked=true;   
                this.BorderThickness = new Thickness(3);
                var converter = new System.Windows.Media.BrushConverter();
                this.BorderBrush = (System.Windows.Media.Brush)converter.ConvertFrom("#7b7b7b");
                GRD_ShareStream.Opacity = 0.3;
        }

        #region InkCanvas Right Click and Left Click 
        public event EventHandler MenuItem_White_click;
        public event EventHandler MenuItem_Black_click;
        public event EventHandler CollapseGrid;

        private void Ink_Canvas_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Context_Menu.Visibility = System.Windows.Visibility.Visible;
        }

        private void MenuItem_White_clicked(object sender, RoutedEventArgs e)
        {
            // Raised again with the whiteboard as sender, so listeners see this control rather
            // than the menu item.
            MenuItem_White_click(this, e);
        }

        private void MenuItem_Black_clicked(object sender, RoutedEventArgs e)
        {
            MenuItem_Black_click(this, e);
        }
        #endregion

        #region Change Icon for Share Button
         private void GenericButtonImageToggler(object sender, RoutedEventArgs e)
         {
         }

         private void PlayStream()
         {
             // The template is looked up by its resource key, and the same key is stored in Tag so
             // the button's current look can be read back from it.
             CMD_Share.Template=(ControlTemplate)this.Resources["CMD_Play_Stream"];
             CMD_Share.Tag = "CMD_Play_Stream";
          }
        #endregion

        private void GRD_ShareStream_MouseLeave(object sender, MouseEventArgs e)
        {
            GRD_ShareStream.Opacity = 0.3;
        }

        private void GRD_ShareStream_MouseEnter(object sender, MouseEventArgs e)
        {
            // Full opacity while hovered; the mouse-leave handler restores the dimmed 0.3.
            GRD_ShareStream.Opacity = 1;
        }

        private void Ink_Canvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Raised only when something is subscribed, because of the null-conditional call.
            CollapseGrid?.Invoke(this, e);
        }
        /// <summary>
        /// Strokes are appended in the order they are finished, and nothing in this class removes
        /// them.
        /// </summary>
        public List<Stroke> LstStrokeContainer = new List<Stroke>();
        private void Ink_Canvas_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            LstStrokeContainer.Add(e.Stroke);
        }

    }
}
