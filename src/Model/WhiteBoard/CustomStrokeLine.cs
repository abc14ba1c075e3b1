using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace CShare.Model.WhiteBoard
{
    /// <summary>
    /// Straight line from the first to the last stylus point.
    /// </summary>
    public class CustomStrokeLine : Stroke
    {
        public CustomStrokeLine(StylusPointCollection stylusPoints)
            : base(stylusPoints)
        {
        }

        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            Point start = (Point)StylusPoints[0];
            Point end = (Point)StylusPoints[StylusPoints.Count - 1];
            Pen pen = new Pen(new SolidColorBrush(drawingAttributes.Color), drawingAttributes.Width);
            drawingContext.DrawLine(pen, start, end);
        }
    }
}
