using System.Globalization;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace CShare.Model.WhiteBoard
{
    /// <summary>
    /// The text of a whiteboard text box as a stroke: the text is drawn with its top-left corner at
    /// the first stylus point, in the drawing colour, at the text box's default font and size.
    /// </summary>
    public class DrawCustomText : Stroke
    {
        private string Text;

        public DrawCustomText(StylusPointCollection stylusPoints, string text)
            : base(stylusPoints)
        {
            Text = text;
        }

        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            FormattedText formattedText = new FormattedText(Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(SystemFonts.MessageFontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                SystemFonts.MessageFontSize, new SolidColorBrush(drawingAttributes.Color), 1.0);
            drawingContext.DrawText(formattedText, (Point)StylusPoints[0]);
        }
    }
}
