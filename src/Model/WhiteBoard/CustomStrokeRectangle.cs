using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace CShare.Model.WhiteBoard
{
    /// <summary>
    /// Rectangle outline spanned by the first and last stylus point.
    /// </summary>
    public class CustomStrokeRectangle : Stroke
    {
        public CustomStrokeRectangle(StylusPointCollection stylusPoints)
            : base(stylusPoints)
        {
        }

        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            Point start = (Point)StylusPoints[0];
            Point end = (Point)StylusPoints[StylusPoints.Count - 1];
            Pen pen = new Pen(new SolidColorBrush(drawingAttributes.Color), drawingAttributes.Width);
            drawingContext.DrawRectangle(null, pen, new Rect(start, end));
        }
    }
}
