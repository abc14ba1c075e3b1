using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CShare
{
    /// <summary>
    /// Interaction logic for ColorPicker_UserControl.xaml
    /// </summary>
    public partial class ColorPicker_UserControl : UserControl
    {
        #region Variables


        #endregion
        #region Delegates

        /// <summary>
        /// Listeners receive this control as sender and the picker's event arguments as passed in.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Color> ChangeColorEvent;

        #endregion

        #region Tool Constructor

        /// <summary>
        /// Used to create colour picker dialog
        /// </summary>
        public ColorPicker_UserControl()
        {
            // Builds the XAML tree and wires the MouseLeave and SelectedColorChanged handlers, so
            // named elements are usable only after this call.
            InitializeComponent();
        }

        #endregion

        #region CMD_colourpicker_SelectionChanged_Click
        /// <summary>
        /// Handle changing the color
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CMD_ColourPicker_SelectionChanged_Click(object sender, RoutedPropertyChangedEventArgs<Color> e)
        {
            // Call event handler
            ChangeColorEvent?.Invoke(this, e);
        }
        #endregion
        #region ColorPicker_MouseLeave
        /// <summary>
        /// Handle mouse leaving the dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColorPicker_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hidden rather than Collapsed keeps the panel's layout space reserved. The grid has
            // no background, so only the triangle and picker receive the pointer, and the panel
            // hides as soon as the pointer leaves them, even over gaps inside the grid.
            this.Visibility = Visibility.Hidden;
        }
        #endregion

        private void Color_Picker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
        }
    }
}
