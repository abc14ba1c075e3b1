using System;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace CShare.Model.WhiteBoard
{
    /// <summary>
    /// Ellipse inside the rectangle spanned by the first and last stylus point.
    /// </summary>
    public class CustomStrokeEllipse : Stroke
    {
        public CustomStrokeEllipse(StylusPointCollection stylusPoints)
            : base(stylusPoints)
        {
        }

        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            Point start = (Point)StylusPoints[0];
            Point end = (Point)StylusPoints[StylusPoints.Count - 1];
            Pen pen = new Pen(new SolidColorBrush(drawingAttributes.Color), drawingAttributes.Width);
            Point center = new Point((start.X + end.X) / 2, (start.Y + end.Y) / 2);
            drawingContext.DrawEllipse(null, pen, center, Math.Abs(end.X - start.X) / 2, Math.Abs(end.Y - start.Y) / 2);
        }
    }
}
