/*
 * Reads the motherboard product name through WMI's Win32_BaseBoard class, prints it, and picks the
 * new or old Setup.exe under the application's base directory depending on whether the name
 * matches one of three models. The installer runs hidden with quiet-install switches while the
 * program waits; any exception is printed and sets exit code 1.
 */
using System;
using System.Diagnostics;
using System.Management;

namespace AuraProductName
{
    class Program
    {
        static void Main(string[] args)
        {
            String SProductName = "";
            String sPath = "";
            ManagementClass managementClass = new ManagementClass("Win32_BaseBoard");
            ManagementObjectCollection managementCollection = managementClass.GetInstances();


            // With several baseboard instances the last one wins; a null Product becomes "N/A",
            // and no instances leaves the name empty, so both cases choose the old installer.
            foreach (ManagementObject managementObject in managementCollection)
            {
                SProductName = managementObject["Product"] == null ? "N/A" : managementObject["Product"].ToString();

            }
            managementCollection.Dispose();
            managementClass.Dispose();
            sPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            Console.WriteLine(SProductName);
            if ((SProductName.CompareTo("GL12CM") == 0) || (SProductName.CompareTo("G21CN") == 0) || (SProductName.CompareTo("GL12CP") == 0))
            {
                sPath = sPath + "\\new\\Setup.exe";
            }
            else
            {
                sPath = sPath + "\\old\\Setup.exe";
            }

            try
            {
                Process proc = new Process()
                {
                    StartInfo = {
                        FileName = sPath,
                        Arguments = "/s /v /qn /min",
                        WindowStyle = ProcessWindowStyle.Hidden
                    }
                };

                proc.Start();
                // The installer's own exit code is not passed on.
                proc.WaitForExit();


            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception caught: {0}", ex);
                Environment.ExitCode = 1;
            }

        }
    }
}
