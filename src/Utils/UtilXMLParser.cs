/*
 * Reads settings from two XML files in the application's base directory. The build information
 * file gives the display strings for build date and version, and the debug config file gives the
 * statistics and logging switches. Each method loads its file with external resolution off, reads
 * children of the root Collaborate element, and logs any exception instead of throwing. A missing
 * file or node therefore yields the method's default result.
 */
using System;
using System.Xml;
using CShare.LanguageSupport;
using CShare.Model;

namespace CShare.Utils
{
    public class UtilXMLParser
    {
        /// <summary>
        /// Pads the minor number to two digits and the build number to three: 3, 7, 42 becomes
        /// "3.07 (042)".
        /// </summary>
        private string GetFormattedString_SWVersion(int _nMajorVersion, int _nMinorVersion, int _nBuildNumber)
        {
            
            var strXX = _nMajorVersion.ToString();
            var strYY = _nMinorVersion.ToString("D2");
            var strZZZ = _nBuildNumber.ToString("D3");
            return strXX + "." + strYY + " (" + strZZZ + ")";
        }

        public string[] GetBuildInformationFromXML()
        {
            // Index 0 holds the date text and index 1 the version text; both start as the invalid
            // placeholders returned on failure.
            var resultString = new string[2];
            resultString[0] = CollaborateShare.InvalidBuildDateSender;
            resultString[1] = CollaborateShare.InvalidVersionNumberSender;

            try
            {
                int nMajorVersion = 0;
                int nMinorVersion = 0;
                int nBuildNumber = 0;
                bool bParseResult = true;
                var strSimpleFilePath = LornedexConstants.BaseDirectory + "Collaborate_Build_Information.xml";

                var xml = new XmlDocument();
                // A null resolver stops the loader from fetching external DTDs or entities.
                xml.XmlResolver = null;
                xml.Load(strSimpleFilePath);

                // A missing node makes SelectSingleNode return null and InnerText throw, so
                // control goes to the catch. Any date string set before the throw is still
                // returned.
                var buildDateNode = xml.SelectSingleNode("Collaborate/BuildDate");

                if (!string.IsNullOrEmpty(buildDateNode.InnerText))
                {
                    resultString[0] = CollaborateShare.UpdatedOn + buildDateNode.InnerText;
                }
                else
                {
                    // An empty date element falls back to the UpdatedDate resource text.
                    resultString[0] = CollaborateShare.UpdatedOn + CollaborateShare.UpdatedDate;
                }
                var majorVersionNode = xml.SelectSingleNode("Collaborate/MajorVersion");
                var minorVersionNode = xml.SelectSingleNode("Collaborate/MinorVersion");
                var buildNumberNode = xml.SelectSingleNode("Collaborate/BuildNumber");

                // The bounds match the format widths: major and minor 0–99, build 0–999. Any one
                // failure keeps the invalid version string.
                if (string.IsNullOrEmpty(majorVersionNode.InnerText) || !int.TryParse(majorVersionNode.InnerText, out nMajorVersion) ||
                    nMajorVersion < 0 || nMajorVersion > 99)
                {
                    bParseResult = false;
                }

                if (string.IsNullOrEmpty(minorVersionNode.InnerText) || !int.TryParse(minorVersionNode.InnerText, out nMinorVersion) ||
                  nMinorVersion < 0 || nMinorVersion > 99)
                {
                    bParseResult = false;
                }

                if (string.IsNullOrEmpty(buildNumberNode.InnerText) || !int.TryParse(buildNumberNode.InnerText, out nBuildNumber) ||
                    nBuildNumber < 0 || nBuildNumber > 999)
                {
                    bParseResult = false;
                }

                if (bParseResult)
                {
                    resultString[1] = CollaborateShare.Version + GetFormattedString_SWVersion(nMajorVersion, nMinorVersion, nBuildNumber);
                }

            }
            catch (Exception ex)
            {
                // Logged and swallowed, so callers always get a two-element array.
                MainMenu.Log.Fatal(ex.ToString());
            }

            return resultString;
        }

        public bool ShowStatistics()
        {
            var showStats = false;
            try
            {
                var strSimpleFilePath = LornedexConstants.BaseDirectory + "Collaborate_Debug_Config.xml";

                var xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(strSimpleFilePath);

                var statsNode = xml.SelectSingleNode("Collaborate/ShowStatistics");
                // Only "1" after trimming turns statistics on: " 1 " gives true, "true" gives
                // false.
                if (!string.IsNullOrEmpty(statsNode.InnerText) && statsNode.InnerText.ToLower().Trim().Equals("1"))
                {
                    showStats = true;
                }

            }
            catch (Exception ex)
            {
                MainMenu.Log.Fatal(ex.ToString());
            }

            return showStats;
        }

        public bool DebugConfigFromXML()
        {
            var debugEnabled = false;
            try
            {
                var strSimpleFilePath = LornedexConstants.BaseDirectory + "Collaborate_Debug_Config.xml";
                var xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(strSimpleFilePath);

                var debugEnabledNode = xml.SelectSingleNode("Collaborate/Log");
                // Logging is on only for "on" in any case with surrounding spaces ignored, so "ON
                // " gives true and "yes" gives false.
                if (!string.IsNullOrEmpty(debugEnabledNode.InnerText) && debugEnabledNode.InnerText.ToLower().Trim().Equals("on"))
                {
                    debugEnabled = true;
                }
            }
            catch (Exception ex)
            {
                MainMenu.Log.Fatal(ex.ToString());
            }
            return debugEnabled;
        }
    }
}
