using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using Xunit;

public class StartupTests
{
    static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory;

    // WPF resolves App.xaml's StartupUri against the application's root; the page must be stored
    // under that name in the exe's g.resources, or the program ends before its first window.
    [Theory]
    [InlineData("001_AEGISIII", "AEGISIII")]
    [InlineData("006_Resetdefault", "Resetdefault")]
    public void StartupUriNamesACompiledPage(string project, string name)
    {
        string root = Path.GetFullPath(Path.Combine(TestDir, "..", "..", "..", ".."));
        string startupUri = XDocument.Load(Path.Combine(root, project, "src", "App.xaml")).Root.Attribute("StartupUri").Value;
        string page = new Uri(new Uri("http://application/"), startupUri).AbsolutePath.TrimStart('/').ToLowerInvariant();
        page = Path.ChangeExtension(page, ".baml");

        string exe = Path.Combine(root, project, "bin", new DirectoryInfo(TestDir).Parent.Name, "net48", name + ".exe");
        Assembly assembly = Assembly.Load(File.ReadAllBytes(exe));
        using (ResourceReader reader = new ResourceReader(assembly.GetManifestResourceStream(name + ".g.resources")))
        {
            Assert.Contains(page, reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key));
        }
    }
}
