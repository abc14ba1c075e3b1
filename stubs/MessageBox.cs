// Stand-in for the toolkit Xceed.Wpf.Toolkit (not served by any registry here): the message
// box with only the members the code uses. Show hands on to System.Windows.MessageBox and
// returns its result. That box cannot take a Style or custom button captions: the Style given
// to Show is not applied, so YesButtonContent / NoButtonContent (e.g. "Accept" / "Reject") are
// not shown and the buttons read Yes / No; the results are the same. A default result that is
// none of the buttons (Cancel with YesNo) would make Yes the default of a box that cannot be
// closed, so the box then shows Yes / No / Cancel with Cancel as the default: Enter, Escape or
// closing it gives Cancel.
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A message box; a Control only so that a Style can hold setters of its button captions.
    /// </summary>
    public class MessageBox : Control
    {
        #region Variables

        public static readonly DependencyProperty YesButtonContentProperty =
            DependencyProperty.Register("YesButtonContent", typeof(object), typeof(MessageBox), new PropertyMetadata("Yes"));

        public static readonly DependencyProperty NoButtonContentProperty =
            DependencyProperty.Register("NoButtonContent", typeof(object), typeof(MessageBox), new PropertyMetadata("No"));

        #endregion

        #region Methods

        public static MessageBoxResult Show(string messageText)
        {
            return System.Windows.MessageBox.Show(messageText);
        }

        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button)
        {
            return System.Windows.MessageBox.Show(messageText, caption, button);
        }

        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(messageText, caption, button, icon);
        }

        public static MessageBoxResult Show(Window owner, string messageText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, Style messageBoxStyle)
        {
            // messageBoxStyle cannot be applied to System.Windows.MessageBox (see the file header).
            if (button == MessageBoxButton.YesNo && defaultResult == MessageBoxResult.Cancel)
            {
                button = MessageBoxButton.YesNoCancel;
            }
            return System.Windows.MessageBox.Show(owner, messageText, caption, button, icon, defaultResult);
        }

        #endregion
    }
}
