using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class AuraProductNameTests
{
    // <root>/tests/bin/<Configuration>/net48/
    static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory;
    /// <summary>
    /// BaseDirectory ends in net48, so its parent's name is the build configuration, for example
    /// Debug from tests/bin/Debug/net48/.
    /// </summary>
    static readonly string Configuration = new DirectoryInfo(TestDir).Parent.Name;

    static string BuiltDir(string project)
    {
        // Four steps up from net48 (Debug, bin, tests) reach the root, and then the project's own
        // bin/<Configuration>/net48 folder.
        return Path.GetFullPath(Path.Combine(TestDir, "..", "..", "..", "..", project, "bin", Configuration, "net48"));
    }

    // Lays out AuraProductName.exe beside a new\ and an old\ folder, each with the installer
    // stand-in, runs it with WMI_DMI_DIR at dmiDir and returns what it printed.
    static string RunChooser(string dmiDir)
    {
        // Each run gets a fresh folder named by a GUID, so runs never share copied files.
        string root = Path.Combine(Path.GetTempPath(), "chooser-" + Guid.NewGuid().ToString("N"));
        foreach (string installer in new[] { "new", "old" })
        {
            Directory.CreateDirectory(Path.Combine(root, installer));
            File.Copy(Path.Combine(BuiltDir("stubs/Setup"), "Setup.exe"), Path.Combine(root, installer, "Setup.exe"));
        }
        foreach (string file in Directory.GetFiles(BuiltDir("004_AuraProductName")))
        {
            File.Copy(file, Path.Combine(root, Path.GetFileName(file)));
        }
        string exe = Path.Combine(root, "AuraProductName.exe");
        bool onWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;
        // Under mono the path is quoted, so a temporary path with spaces stays one argument.
        ProcessStartInfo start = new ProcessStartInfo(onWindows ? exe : "mono", onWindows ? "" : "\"" + exe + "\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        };
        start.EnvironmentVariables["WMI_DMI_DIR"] = dmiDir;
        using (Process process = Process.Start(start))
        {
            // Output is read to the end before WaitForExit, so a full pipe cannot stall the child.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            return output;
        }
    }

    static string DmiDir(string boardName)
    {
        string dir = Path.Combine(Path.GetTempPath(), "dmi-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // A null name leaves no board_name file, so the stub returns no Win32_BaseBoard instance.
        if (boardName != null)
        {
            // The trailing newline is trimmed by the stub, so the chooser still sees G21CN.
            File.WriteAllText(Path.Combine(dir, "board_name"), boardName + "\n");
        }
        return dir;
    }

    [Fact]
    public void ListedBoardRunsTheNewInstallerSilently()
    {
        string[] lines = RunChooser(DmiDir("G21CN")).Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

        Assert.Equal("G21CN", lines[0]);
        // The $ anchor requires these switches to be the whole argument list.
        Assert.Matches(@"[\\/]new[\\/]Setup\.exe /s /v /qn /min$", lines[1]);
    }

    [Theory]
    [InlineData("G20CB")]
    [InlineData(null)]
    public void UnlistedOrMissingBoardRunsTheOldInstaller(string boardName)
    {
        string output = RunChooser(DmiDir(boardName));

        Assert.Matches(@"[\\/]old[\\/]Setup\.exe /s /v /qn /min", output);
        // The GUID folder name is hexadecimal, so it cannot contain "new", and neither can G20CB.
        Assert.DoesNotContain("new", output);
    }
}
