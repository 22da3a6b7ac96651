/*
 * Keeps the program to one running instance, reads its command-line flags, and starts a companion
 * background executable from its own folder when none is running, all in the static constructor.
 * That constructor runs before OnStartup, so the flags are set by the time OnStartup uses the log
 * flag to set up logging. OnExit ends helper processes before the base exit.
 */
using Microsoft.Win32.TaskScheduler;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows;

namespace AEGISIII
{
    public partial class App : Application
    {
        readonly public static bool IsResolutionMode;
        readonly static bool IsLogMode;
        readonly public static bool IsLaunchBackgroundProcess = false;
        readonly static Semaphore singleInstanceWatcher_ = null;
        readonly static bool createdNew_;

        static App()
        {
            // The semaphore is named after the assembly; createdNew_ false means another instance
            // already holds that name, so this process exits with -1 before reading any flags.
            singleInstanceWatcher_ = new Semaphore(0, 1, Assembly.GetExecutingAssembly().GetName().Name, out createdNew_);
            if (!createdNew_)
            {
                Environment.Exit(-1);
            }
            try
            {
                string[] paramArray = Environment.GetCommandLineArgs();
                // Arguments must match whole and with the same case: "-res" sets IsResolutionMode,
                // but "-RES" or "-res=1" does not.
                for (int i = 0; i < paramArray.Length; i++)
                {
                    if (paramArray[i] == "-res")
                        IsResolutionMode = true;
                    if (paramArray[i] == "-log")
                        IsLogMode = true;
                }
                
            }
            catch (Exception)
            {

            }

            try
            {
                // The lookup uses the process name without ".exe".
                if (Process.GetProcessesByName("AEGIS_III_SysMode").Length == 0)
                {
                    // This flag is set before Start, so it stays true even when the start fails
                    // and the exception is swallowed.
                    IsLaunchBackgroundProcess = true;
                    string bgpPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\AEGIS_III_SysMode.exe";
                    Process process = new Process
                    {
                        StartInfo =
                        {
                            FileName = bgpPath,
                            Arguments = "-boot"
                        }
                    };
                    process.Start();
                }
            }
            catch
            {

            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Logging is only set up when "-log" was given, writing to a Log folder under the base
            // directory.
            if (IsLogMode == true)
            {
                Logger.init("BRIVERIA AEGIS II", AppDomain.CurrentDomain.BaseDirectory + "Log");
                Logger.enable(LoggingLevel.All);
                Logger.log_info("App is starting", typeof(App).Name, "OnStartup");
            }
            base.OnStartup(e);
        }
        protected override void OnExit(ExitEventArgs e)
        {
            Process[] Instances = null;
            // The helper name depends on OS bitness, and every running process with that name is
            // ended; one that has already exited or can't be ended is passed over.
            if (Environment.Is64BitOperatingSystem)
            {
                Instances = Process.GetProcessesByName("AsProcess64");
            }
            else
            {

                Instances = Process.GetProcessesByName("AsProcess32");
            }
            foreach (Process instance in Instances)
            {
                try
                {
                    instance.Kill();
                }
                catch (Exception)
                {
                }
            }
            base.OnExit(e);
        }
    }
}
