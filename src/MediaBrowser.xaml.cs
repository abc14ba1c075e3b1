/*
 * A collapsible media panel whose grid animates between 40 and 190 units high over 0.2 seconds on
 * each media-button click. The grid's vertical alignment doubles as the open/closed flag: Bottom
 * means collapsed and Top means expanded. Each animation method sets the alignment after starting,
 * so the next toggle picks the other direction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;



namespace CShare
{
    /// <summary>
    /// Interaction logic for MediaBrowser.xaml
    /// </summary>
    public partial class MediaBrowser : UserControl
    {


        public MediaBrowser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the flag left by the last animation; before any toggle, the alignment the layout
        /// gives the grid decides the first direction.
        /// </summary>
        private void ToggleOpenCloseMedia()
        {
            if (GRD_MediaBrowser.VerticalAlignment == VerticalAlignment.Bottom)
            {
                AnimateMediaToTop();
            }
            else
            {
                AnimateMediaToBottom();
            }
        }

        private void AnimateMediaToBottom()
        {
            // From is fixed rather than read from the current height, so toggling mid-animation
            // restarts from 190. The finished value then stays over any local Height, and the
            // contents collapse at once rather than after the shrink.
            var animation = new DoubleAnimation();
            animation.From = 190;
            animation.To = 40;
            animation.Duration = new Duration(TimeSpan.FromSeconds(0.2));

            GRD_MediaBrowser.BeginAnimation(Grid.HeightProperty, animation);

            Stack_Media.Visibility = Visibility.Collapsed;
            BD_RedLine.Visibility = Visibility.Collapsed;

            GRD_MediaBrowser.VerticalAlignment = VerticalAlignment.Bottom;
        }



        private void AnimateMediaToTop()
        {
            var animation = new DoubleAnimation();
            animation.From = 40;
            animation.To = 190;
            animation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            GRD_MediaBrowser.BeginAnimation(Grid.HeightProperty, animation);
            Stack_Media.Visibility = Visibility.Visible;
            BD_RedLine.Visibility = Visibility.Visible;

            GRD_MediaBrowser.VerticalAlignment = VerticalAlignment.Top;
        }

        private void CMD_MediaBrowser_Click(object sender, RoutedEventArgs e)
        {
            ToggleOpenCloseMedia();
        }

        private void GenericMediaBrowserButtonToggler(object sender, RoutedEventArgs e)
        {


        }

        private void Lst_Media_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void CMD_MediaClose_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
