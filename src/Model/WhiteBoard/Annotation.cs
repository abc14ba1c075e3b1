using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace CShare.Model.WhiteBoard
{
    /// <summary>
    /// State of the whiteboard shape tools between the mouse handlers of the main window.
    /// </summary>
    public class Annotation
    {
        public enum ToolSelected
        {
            Ellipse,
            Rectangle,
            Line,
            TextBox
        }

        public ToolSelected _ToolSelectionMode;
        /// <summary>
        /// The preview stroke of the shape being dragged, or the text stroke of the last text box.
        /// </summary>
        public Stroke _stroke;
        public TextBox _TextBox;
        public bool TextBoxToBeDeleted;
        /// <summary>
        /// True only between mouse-down and mouse-up.
        /// </summary>
        public bool IsDrawing;
        public Point currentPoint;
        public Point mouseLeftDownPoint;
        /// <summary>
        /// 1 makes mouse-up commit the dragged shape, 0 (text tool) makes it open a text box.
        /// </summary>
        public int mouseup_event;
    }
}
