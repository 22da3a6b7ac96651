/*
 * Exercises the static Logger of the FanControl assembly, reached through an extern alias. The
 * tests cover which levels reach the file, how files roll over by size and count, and that
 * concurrent writes lose no lines. Each test calls init with its own fresh temporary folder before
 * enabling levels and logging.
 */
extern alias FanControlDll;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using FanLogger = FanControlDll::Logger;
using FanLoggingLevel = FanControlDll::LoggingLevel;

// Logger is static: these run one after another in this class, each with a folder of its own.
public class LoggerTests
{
    static string NewFolder()
    {
        return Path.Combine(Path.GetTempPath(), "log-" + Guid.NewGuid().ToString("N"));
    }

    [Fact]
    public void WritesOnlyTheEnabledLevelsToTheNamedFile()
    {
        string folder = NewFolder();
        FanLogger.init("Fan_Control", folder);
        // With level 1 the test expects log_error to be written and log_info to be dropped, so
        // only the error line precedes the later info line.
        FanLogger.enable(1);

        FanLogger.log_info("not wanted", "GPU OVERCLOCK", "CloseBtn_Click()");
        FanLogger.log_error("no helper", 0, null, "Init_Gadget_UI()");
        FanLogger.enable(FanLoggingLevel.All);
        FanLogger.log_info("Finish loading setting", "GPU OVERCLOCK", "CloseBtn_Click()");

        string[] lines = File.ReadAllLines(Path.Combine(folder, "Fan_Control.log"));
        Assert.Equal(2, lines.Length);
        Assert.Contains("Init_Gadget_UI(): no helper", lines[0]);
        Assert.Contains("Finish loading setting", lines[1]);
    }

    [Fact]
    public void KeepsAtMostTheGivenNumberOfFilesOfTheGivenSize()
    {
        string folder = NewFolder();
        // A hundred lines of about 90 characters come to roughly 9 KB. With 1 and 3, the test
        // expects the older files to be dropped, leaving LogFile.log (the newest) plus .1 and .2.
        FanLogger.init("LogFile", folder, 1, 3);
        FanLogger.enable(7);

        for (int i = 0; i < 100; i++)
            FanLogger.log_info("line " + i + new string('x', 80), "Zone", "1");

        string[] files = Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f).ToArray();
        Assert.Equal(new[] { "LogFile.1.log", "LogFile.2.log", "LogFile.log" }, files);
        // The 200 bytes of slack allow for one line written past the 1 KB limit.
        Assert.All(files, f => Assert.True(new FileInfo(Path.Combine(folder, f)).Length < 1024 + 200));
        Assert.Contains("line 99", File.ReadAllText(Path.Combine(folder, "LogFile.log")));
    }

    [Fact]
    public void KeepsEveryLineWrittenFromSeveralThreads()
    {
        string folder = NewFolder();
        FanLogger.init("App", folder);
        FanLogger.enable(-1);

        // Two hundred concurrent calls must yield exactly 200 lines, none lost or merged.
        Parallel.For(0, 200, i => FanLogger.log_error("message " + i, -1, "AppControl", "InitApp"));

        Assert.Equal(200, File.ReadAllLines(Path.Combine(folder, "App.log")).Length);
    }
}
