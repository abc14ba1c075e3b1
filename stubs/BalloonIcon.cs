// Stand-in for the tray-icon package Hardcodet.Wpf.TaskbarNotification (not served by any
// registry here): only the member the code uses.
using System.Windows.Forms;

namespace Hardcodet.Wpf.TaskbarNotification
{
    /// <summary>
    /// The icon a balloon tip shows. Values follow System.Windows.Forms.ToolTipIcon.
    /// </summary>
    public enum BalloonIcon
    {
        None = (int)ToolTipIcon.None
    }
}
