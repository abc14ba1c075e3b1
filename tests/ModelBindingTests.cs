using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CShare.Tests
{
    public class ModelBindingTests
    {
        /// <summary>
        /// The tiles bind the item classes' properties by name, so each change event an item
        /// raises must name a property of that class, or the bound control never refreshes.
        /// </summary>
        [Fact]
        public void EveryChangeEventNamesAPropertyOfItsItemClass()
        {
            string model = ViewPageTests.Source("Model");
            foreach (string file in Directory.GetFiles(model, "*.cs"))
            {
                string code = File.ReadAllText(file);
                var properties = Regex.Matches(code, "public\\s+[\\w.<>\\[\\]?]+\\s+(\\w+)\\s*\\{").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                foreach (Match raised in Regex.Matches(code, "OnPropertyChanged\\(\"(\\w+)\"\\)"))
                {
                    Assert.True(properties.Contains(raised.Groups[1].Value), Path.GetFileName(file) + ": " + raised.Groups[1].Value);
                }
            }
        }
    }
}
