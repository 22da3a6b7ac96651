// Stand-in for the installer (Setup.exe) that 004_AuraProductName starts: prints its own path
// and the arguments it was given, and exits 0.
using System;
using System.Reflection;

namespace Setup
{
    class Program
    {
        static int Main(string[] args)
        {
            Console.WriteLine(Assembly.GetExecutingAssembly().Location + " " + string.Join(" ", args));
            return 0;
        }
    }
}
