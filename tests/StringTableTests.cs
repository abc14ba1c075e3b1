/*
 * Checks CollaborateShare's public static string properties by reflection. One test requires each
 * of them to return non-empty text. The other requires each Permission_Style_ value to be an x:Key
 * in the participants view's XAML.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CShare.LanguageSupport;
using Xunit;

namespace CShare.Tests
{
    public class StringTableTests
    {
        [Fact]
        public void EveryStringTheCodeReadsHasText()
        {
            // A null or empty value fails the test, and its property name is listed in the failure
            // message.
            var empty = typeof(CollaborateShare).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(string))
                .Where(p => string.IsNullOrEmpty((string)p.GetValue(null)))
                .Select(p => p.Name)
                .ToList();

            Assert.Empty(empty);
        }

        /// <summary>
        /// Participants_List_UserControl looks its permission check-box templates up in its
        /// resources under these strings, so each must be a key its view defines.
        /// </summary>
        [Fact]
        public void PermissionTemplateKeysAreDefinedByTheParticipantsView()
        {
            // Climbs four folders up from the test output directory to reach the src folder that
            // holds the view.
            string view = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src", "Participants_List_UserControl.xaml");
            XNamespace xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
            // Elements without an x:Key attribute give null and are dropped, so only keys the view
            // defines are kept.
            var keys = XDocument.Load(view).Descendants().Select(e => (string)e.Attribute(xaml + "Key")).Where(k => k != null).ToList();

            foreach (var property in typeof(CollaborateShare).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.Name.StartsWith("Permission_Style_")))
            {
                // Each property value is a template key, so it must match one of the collected
                // x:Key values exactly.
                Assert.Contains((string)property.GetValue(null), keys);
            }
        }
    }
}
