/*
 * Translates text through INI files chosen from the system's default locale ID. IniInitial maps
 * that ID to a language folder through the Languages section of AsMultiLang.ini and stores the
 * chosen file in shared static fields. Translate then reads keys from that file's Translations
 * section, so IniInitial must run first. The two-argument Translate switches to another folder for
 * one lookup and then reloads the first folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace AURA.AURA_Model {
    // ============================================
    // Sub Class for Build INI Based LANGUAGE SYSTEM
    // ============================================
    class MultiLanguage {
        #region << ================= Variable definition ================= >>
        #region << ----- Constant definition ----- >>
        private const string _MainSection_ = "Languages";          //base section in INI file
        private const string _Translations_ = "Translations";      //subsection in INI-file, this section holds translate text-pairs.
        private const string _DefaultLanguage_ = "English";        //default Language
        #endregion
        #region << ----- Main Class definition Begin ----- >>
        #region << ----- Private-def ----- >>
        /// <summary>
        /// The INI file that Translate reads, set by IniInitial to either the mapped language file
        /// or the English default.
        /// </summary>
        private static string m_LanguageFile;
        private static string m_DefaultlanguageFile;
        public static int g_iLCID;
        public static string g_szLCID;
        public static string g_szCountryName;
        /// <summary>
        /// The folder from the first IniInitial call. Later calls never overwrite it, so it is what
        /// the two-argument Translate restores.
        /// </summary>
        private static string m_InitialFolder;
        #endregion
        #region << ----- Call API/DLL to Get/Writer INI-File def ----- >>
        //Read/Write INI File From API (reference win32)
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
        static extern uint GetPrivateProfileString(String AppName, String KeyName, String KeyDefault, StringBuilder ReturnString, uint Size, String FileName);
        //Get System from API
        [DllImport("kernel32.dll")]
        public static extern int GetSystemDefaultLCID();
        #endregion
        #region << ----- Initial def: Language setting initial ----- >>
        // The program's own language files, in <entry assembly folder>\LangFiles.
        public static void IniInitial() {
            IniInitial(".");
        }
        public static void IniInitial(string szGadgetFolder) {
            if (m_InitialFolder == null) {
                m_InitialFolder = szGadgetFolder;
            }
            string szLangDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\" + szGadgetFolder + "\\LangFiles";
            string szLangIni = szLangDir + "\\AsMultiLang.ini";
            //Default Language
            m_DefaultlanguageFile = szLangDir + "\\English\\English.ini";
            //Try to translate..
            try {
                // Any exception in this block is swallowed, for example from Substring when the
                // hex text has fewer than four characters, and the fields keep their earlier
                // values.
                g_iLCID = GetSystemDefaultLCID();
                // Hex text of the ID, padded with one zero, so 0x411 gives "411" and then "0411".
                g_szLCID = Convert.ToString(g_iLCID, 16);
                if (g_szLCID.Length < 4) {
                    g_szLCID = "0" + g_szLCID;
                }

                // The last two hex digits, for example "11" from "0411", are used as a fallback
                // key when the full key has no entry.
                string szSubLCID = g_szLCID.Substring(2, 2);

                StringBuilder szLanguage = new StringBuilder(255);
                // The API returns the number of characters copied, so zero means the key is absent
                // or empty. The value found names both the folder and the file, so Name gives
                // LangFiles\Name\Name.ini.
                if (GetPrivateProfileString(_MainSection_, g_szLCID, "", szLanguage, 255, szLangIni) != 0) {
                    m_LanguageFile = szLangDir + @"\" + szLanguage + @"\" + szLanguage + ".ini";
                    g_szCountryName = szLanguage.ToString();
                } else if (GetPrivateProfileString(_MainSection_, szSubLCID, "", szLanguage, 255, szLangIni) != 0) {
                    m_LanguageFile = szLangDir + @"\" + szLanguage + @"\" + szLanguage + ".ini";
                    g_szCountryName = szLanguage.ToString();
                } else {
                    m_LanguageFile = m_DefaultlanguageFile;
                    g_szCountryName = _DefaultLanguage_;
                }

                //special situation No Language
                if (!File.Exists(m_LanguageFile)) {
                    m_LanguageFile = m_DefaultlanguageFile;
                    g_szCountryName = _DefaultLanguage_;
                }
            } catch (Exception) {
            }
        }
        #endregion
        #region << ----- Method Function def: Translate <<<<< ----- >>
        //Translate String from the Language File.
        //case key not found, use the key itself as default string.
        public static string Translate(string szString) {
            StringBuilder szLanguage = new StringBuilder(255);
            // The key itself is passed as the default, so untranslated text comes back unchanged.
            // The 255-character buffer caps the length of the result.
            GetPrivateProfileString(_Translations_, szString, szString, szLanguage, 255, m_LanguageFile);
            return szLanguage.ToString();
        }

        //=============================================================================
        //Function: Just for settings multiLanguage by Gadget Folder(lang file) when need to switch language of other gadget outside.
        //=============================================================================
        #region << ----- Method Function def: Translate with Gadget Folder <<<<< ----- >>
        public static string Translate(string szString, string szGadgetFolder) {
            string szLang = szString;
            try {
                // If no IniInitial ran before this, this call makes szGadgetFolder the initial
                // folder, so the finally block reloads that same folder.
                IniInitial(szGadgetFolder);
                szLang = Translate(szString);
            } catch (Exception) {
                szLang = szString;
            } finally {
                // Runs after both success and failure, restoring the locale lookup for the first
                // folder.
                IniInitial(m_InitialFolder);
            }
            return szLang;
        }
        #endregion
        //=============================================================================
        //Function: Just for get Country Name.
        //=============================================================================
        #region << ----- Get Country Name <<<<< ----- >>
        public static string GetCountryName() {
            // Null until an IniInitial call assigns a language name.
            return g_szCountryName;
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }



}
