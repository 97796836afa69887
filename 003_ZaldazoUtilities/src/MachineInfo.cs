/*
 * Exposes basic identity details of the local machine: its name, the host name DNS resolves for
 * it, and the operating system's display caption from WMI.
 */
using System;
using System.Management;
using System.Net;

namespace Zaldazo.Utilities
{
    /// <summary>
    /// Summary description for MachineInfo.
    /// </summary>
    public class MachineInfo
    {
        public static string StationIdentifier
        {
            get
            {
                // Resolves the machine name through DNS, which may yield a fully qualified name; a
                // lookup failure throws to the caller.
                return Dns.GetHostEntry(Environment.MachineName).HostName;
            }
        }

        public static string ComputerName
        {
            get
            {
                return System.Environment.MachineName;
            }
        }

        public static string GetOSFriendlyName()
        {
            string result = string.Empty;
            try
            {
                // Takes the first Caption returned; any failure, including no WMI access, leaves
                // the result empty.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem");
                foreach (ManagementObject operatingSystem in searcher.Get())
                {
                    result = operatingSystem["Caption"].ToString();
                    break;
                }
            }
            catch
            {
                //Can not do anything :<
            }
            return result;
        }
    }
    }
