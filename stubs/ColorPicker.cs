// Stand-in for the toolkit Xceed.Wpf.Toolkit (not served by any registry here): a plain
// colour picker with only the members the code and the XAML use. It is a drop-down list of
// the named colours of System.Windows.Media.Colors; choosing one sets SelectedColor, which
// raises SelectedColorChanged with the old and new colour.
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A drop-down choice of colours.
    /// </summary>
    public class ColorPicker : ComboBox
    {
        #region Variables

        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Color?), typeof(ColorPicker), new FrameworkPropertyMetadata(null, OnSelectedColorChanged));

        public static readonly RoutedEvent SelectedColorChangedEvent =
            EventManager.RegisterRoutedEvent("SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color?>), typeof(ColorPicker));

        #endregion

        #region Events

        /// <summary>
        /// Raised with the old and new colour when SelectedColor changes.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        #endregion

        #region Constructor

        public ColorPicker()
        {
            // Each item is a brush of one named colour, shown as a swatch.
            foreach (PropertyInfo colorProperty in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                Items.Add(new SolidColorBrush((Color)colorProperty.GetValue(null, null)));
            }
            FrameworkElementFactory swatch = new FrameworkElementFactory(typeof(Rectangle));
            swatch.SetValue(FrameworkElement.WidthProperty, 40.0);
            swatch.SetValue(FrameworkElement.HeightProperty, 16.0);
            swatch.SetBinding(Shape.FillProperty, new Binding());
            ItemTemplate = new DataTemplate { VisualTree = swatch };
        }

        #endregion

        #region Properties

        /// <summary>
        /// The chosen colour; null while none is chosen.
        /// </summary>
        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        #endregion

        #region Methods

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SolidColorBrush brush = SelectedItem as SolidColorBrush;
            SelectedColor = brush == null ? (Color?)null : brush.Color;
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorPicker colorPicker = (ColorPicker)d;
            colorPicker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color?>((Color?)e.OldValue, (Color?)e.NewValue, SelectedColorChangedEvent));
        }

        #endregion
    }
}
