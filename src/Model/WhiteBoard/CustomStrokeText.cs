using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace CShare.Model.WhiteBoard
{
    /// <summary>
    /// Preview of the text box area while the text tool is dragged: the rectangle spanned by the
    /// first and last stylus point, filled. The caller marks it as a highlighter, so it shows
    /// translucent. The typed text itself is drawn by DrawCustomText.
    /// </summary>
    public class CustomStrokeText : Stroke
    {
        public CustomStrokeText(StylusPointCollection stylusPoints)
            : base(stylusPoints)
        {
        }

        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            Point start = (Point)StylusPoints[0];
            Point end = (Point)StylusPoints[StylusPoints.Count - 1];
            SolidColorBrush brush = new SolidColorBrush(drawingAttributes.Color);
            drawingContext.DrawRectangle(brush, new Pen(brush, drawingAttributes.Width), new Rect(start, end));
        }
    }
}
