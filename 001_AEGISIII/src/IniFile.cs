using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace AEGISIII
{
    /// <summary>
    /// An INI file read through the Win32 profile API.
    /// </summary>
    public class IniFile
    {
        private const int BUFFER_SIZE = 32767;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern uint GetPrivateProfileString(string section, string key, string defaultValue, [Out] char[] returnValue, uint size, string filePath);

        private readonly string m_path;

        public IniFile(string path)
        {
            m_path = path;
        }

        /// <summary>
        /// The key names of a section, in file order; none when the file or section is missing.
        /// </summary>
        public List<string> GetKeysOnly(string section)
        {
            // With a null key the API returns every key name of the section, each ended by a null.
            char[] buffer = new char[BUFFER_SIZE];
            uint length = GetPrivateProfileString(section, null, "", buffer, BUFFER_SIZE, m_path);
            return new string(buffer, 0, (int)length).Split('\0').Where(key => key != "").ToList();
        }
    }
}
