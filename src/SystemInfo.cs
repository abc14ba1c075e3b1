/*
 * Reads the processor's name, family and architecture and the operating system caption through WMI
 * queries, and the native name of the current thread's culture, all inside the constructor.
 */
using System;
using System.Management;

namespace CShare
{
    public class SystemInfo
    {
        public string ProcessorName;
        public UInt16 ProcessorFamily;
        public UInt16 ProcessorArch;
        public string OS_Version;
        public string CurrentCulture;

        public SystemInfo()
        {
            ManagementObjectSearcher search = new ManagementObjectSearcher("Select Name, Family, Architecture from Win32_Processor");
            ManagementObjectCollection processors = search.Get();
            // When WMI returns several processors, each pass overwrites the fields, so the last
            // one wins; with none, the fields keep their defaults.
            foreach (ManagementObject result in processors)
            {
                ProcessorName = result.GetPropertyValue("Name").ToString();
                ProcessorFamily = Convert.ToUInt16(result.GetPropertyValue("Family"));
                ProcessorArch = Convert.ToUInt16(result.GetPropertyValue("Architecture"));
                result.Dispose();
            }
            processors.Dispose();
            // The searcher is disposed before the same variable is reused for the next query.
            search.Dispose(); search = null;

            search = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem");
            ManagementObjectCollection systems = search.Get();
            // As with processors, the last operating system returned sets OS_Version.
            foreach (ManagementObject os in systems)
            {
                OS_Version = os["Caption"].ToString();
                os.Dispose();
            }
            systems.Dispose();
            search.Dispose(); search = null;

            CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture.NativeName;
        }
    }
}
