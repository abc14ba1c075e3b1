using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using CShare.Model;
using Xunit;

namespace CShare.Tests
{
    public class ViewPageTests
    {
        internal static string Source(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src", name);
        }

        /// <summary>
        /// The streaming checks compare ToolbarPage with Default and STREAMING; ToolbarPage starts
        /// at its default value and the View tab sets View, so both names must be that page.
        /// </summary>
        [Fact]
        public void StreamingPageNamesAreTheViewPageToolbarPageStartsOn()
        {
            Assert.Equal(LornedexConstants.Page.View, default(LornedexConstants.Page));
            Assert.Equal(LornedexConstants.Page.View, LornedexConstants.Page.Default);
            Assert.Equal(LornedexConstants.Page.View, LornedexConstants.Page.STREAMING);
            Assert.NotEqual(LornedexConstants.Page.View, LornedexConstants.Page.Share);
        }

        /// <summary>
        /// GenericMouseEnterProcesser calls Tag.ToString() on every toolbar button it is handed,
        /// so each such button must start with a Tag that one of its case labels handles.
        /// </summary>
        [Fact]
        public void EveryHoveredToolbarButtonStartsWithATagTheHoverHandlerKnows()
        {
            string code = File.ReadAllText(Source("ShareAView.xaml.cs"));
            int start = code.IndexOf("void GenericMouseEnterProcesser");
            string enter = code.Substring(start, code.IndexOf("void GenericMouseLeaveProcesser") - start);
            var labels = Regex.Matches(enter, "case \"(\\w+)\":").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            XNamespace xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
            var buttons = XDocument.Load(Source("UCFullscreenToolbar.xaml")).Descendants()
                .Where(e => e.Name.LocalName == "Button" && (string)e.Attribute("MouseEnter") == "GenericMouseEnterImageProcesser")
                .ToList();

            Assert.NotEmpty(buttons);
            foreach (var button in buttons)
            {
                Assert.True(labels.Contains((string)button.Attribute("Tag")), (string)button.Attribute(xaml + "Name"));
            }
        }
    }
}
