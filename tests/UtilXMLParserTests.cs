/*
 * Tests UtilXMLParser's build-information text and its two debug switches. The parser reads from
 * the static LornedexConstants.BaseDirectory, so each test first points that at a folder. It uses
 * either the shipped data files in the test output folder or a temporary folder that
 * WriteCollaborateFile fills. The constructor makes a fresh temporary folder for each test
 * instance. Dispose resets the shared directory and deletes the folder.
 */
using System;
using System.IO;
using CShare.LanguageSupport;
using CShare.Model;
using CShare.Utils;
using Xunit;

namespace CShare.Tests
{
    /// <summary>
    /// The parser reads the data files from LornedexConstants.BaseDirectory, which the program
    /// sets to its own folder; each test points it at the folder it needs.
    /// </summary>
    public class UtilXMLParserTests : IDisposable
    {
        private readonly string folder;

        public UtilXMLParserTests()
        {
            // Ends with a separator because WriteCollaborateFile joins it to a file name by plain
            // concatenation. The GUID keeps the folders of separate instances apart.
            folder = Path.Combine(Path.GetTempPath(), "CShareTests_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Reset so that no later reader of the static setting is left pointing at the folder
            // deleted next.
            LornedexConstants.BaseDirectory = string.Empty;
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The folder the shipped data files are copied to. The program's own base directory ends
        /// with a separator; the test runner's domain gives it without one.
        /// </summary>
        private static string OutputFolder
        {
            // Trimming either kind of slash before adding one gives exactly one separator, whether
            // the runner's path ends with one or not.
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar; }
        }

        private void WriteCollaborateFile(string name, string nodes)
        {
            File.WriteAllText(folder + name, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Collaborate>" + nodes + "</Collaborate>");
            // Set only after the file exists, so the parser reads the file just written.
            LornedexConstants.BaseDirectory = folder;
        }

        [Fact]
        public void ShippedBuildInformationIsReadAndFormatted()
        {
            LornedexConstants.BaseDirectory = OutputFolder;

            string[] info = new UtilXMLParser().GetBuildInformationFromXML();

            Assert.StartsWith(CollaborateShare.UpdatedOn, info[0]);
            // 4.00.100, the version of the code's simulated receiver that needs no update.
            Assert.Equal(CollaborateShare.Version + "4.00 (100)", info[1]);
        }

        [Fact]
        public void BuildInformationPadsMinorAndBuildNumbers()
        {
            WriteCollaborateFile("Collaborate_Build_Information.xml",
                "<BuildDate>01-Dec-2026</BuildDate><MajorVersion>5</MajorVersion><MinorVersion>2</MinorVersion><BuildNumber>7</BuildNumber>");

            string[] info = new UtilXMLParser().GetBuildInformationFromXML();

            Assert.Equal(CollaborateShare.UpdatedOn + "01-Dec-2026", info[0]);
            // Minor 2 is padded to two digits and build 7 to three, giving "5.02 (007)".
            Assert.Equal(CollaborateShare.Version + "5.02 (007)", info[1]);
        }

        /// <summary>
        /// Each row puts one number out of range or makes it non-numeric. The date is still read,
        /// and only the version text turns invalid.
        /// </summary>
        [Theory]
        [InlineData("100", "0", "1")]
        [InlineData("1", "-1", "1")]
        [InlineData("1", "0", "1000")]
        [InlineData("1", "x", "1")]
        public void VersionOutOfRangeGivesInvalidVersionText(string major, string minor, string build)
        {
            WriteCollaborateFile("Collaborate_Build_Information.xml",
                "<BuildDate>01-Dec-2026</BuildDate><MajorVersion>" + major + "</MajorVersion><MinorVersion>" + minor +
                "</MinorVersion><BuildNumber>" + build + "</BuildNumber>");

            string[] info = new UtilXMLParser().GetBuildInformationFromXML();

            Assert.Equal(CollaborateShare.UpdatedOn + "01-Dec-2026", info[0]);
            Assert.Equal(CollaborateShare.InvalidVersionNumberSender, info[1]);
        }

        [Fact]
        public void MissingBuildFileGivesBothInvalidTexts()
        {
            // The folder exists but is empty, so the build file is missing and both texts fall
            // back to the invalid ones.
            LornedexConstants.BaseDirectory = folder;

            string[] info = new UtilXMLParser().GetBuildInformationFromXML();

            Assert.Equal(CollaborateShare.InvalidBuildDateSender, info[0]);
            Assert.Equal(CollaborateShare.InvalidVersionNumberSender, info[1]);
        }

        /// <summary>
        /// " 1 " counts as on, so surrounding whitespace is ignored; "on" does not, so only the
        /// digit 1 switches statistics on.
        /// </summary>
        [Theory]
        [InlineData(" 1 ", true)]
        [InlineData("0", false)]
        [InlineData("on", false)]
        public void StatisticsSwitchIsOnOnlyForOne(string value, bool expected)
        {
            WriteCollaborateFile("Collaborate_Debug_Config.xml", "<ShowStatistics>" + value + "</ShowStatistics><Log>off</Log>");

            Assert.Equal(expected, new UtilXMLParser().ShowStatistics());
        }

        /// <summary>
        /// " ON " counts as on, so the value is trimmed and compared without case; "1" does not
        /// switch logging on.
        /// </summary>
        [Theory]
        [InlineData(" ON ", true)]
        [InlineData("1", false)]
        [InlineData("off", false)]
        public void DebugSwitchIsOnOnlyForOn(string value, bool expected)
        {
            WriteCollaborateFile("Collaborate_Debug_Config.xml", "<ShowStatistics>0</ShowStatistics><Log>" + value + "</Log>");

            Assert.Equal(expected, new UtilXMLParser().DebugConfigFromXML());
        }

        [Fact]
        public void ShippedDebugConfigStartsWithStatisticsAndLoggingOff()
        {
            // Reads the shipped config from the output folder, which must start with both switches
            // off.
            LornedexConstants.BaseDirectory = OutputFolder;

            Assert.False(new UtilXMLParser().ShowStatistics());
            Assert.False(new UtilXMLParser().DebugConfigFromXML());
        }
    }
}
