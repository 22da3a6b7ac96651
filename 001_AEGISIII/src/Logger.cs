using System;
using System.IO;

/// <summary>
/// What a caller lets through Logger.enable; enable(int) takes the same bits, -1 being all.
/// </summary>
[Flags]
public enum LoggingLevel
{
    None = 0,
    Error = 1,
    Warning = 2,
    Info = 4,
    All = -1
}

/// <summary>
/// One log file per program or plug-in: <folder>\<name>.log. Nothing is written before init, nor
/// for a level that enable has not let through. Safe to call from any thread.
/// </summary>
public static class Logger
{
    private static readonly object m_Lock = new object();
    private static string m_FilePath;
    private static long m_MaxFileBytes;
    private static int m_MaxFileCount;
    private static LoggingLevel m_Enabled = LoggingLevel.None;

    public static void init(string name, string folder)
    {
        init(name, folder, 0, 0);
    }

    /// <summary>
    /// Once the file reaches maxFileSizeKB it is set aside as <name>.1.log (the older ones move up
    /// by one), and at most maxFileCount files are kept; a size of 0: one file without limit.
    /// </summary>
    public static void init(string name, string folder, int maxFileSizeKB, int maxFileCount)
    {
        lock (m_Lock)
        {
            m_FilePath = Path.Combine(folder, name + ".log");
            m_MaxFileBytes = maxFileSizeKB * 1024L;
            m_MaxFileCount = maxFileCount;
        }
    }

    public static void enable(LoggingLevel level)
    {
        enable((int)level);
    }

    public static void enable(int level)
    {
        lock (m_Lock)
        {
            m_Enabled = (LoggingLevel)level;
        }
    }

    public static void log_error(string message, int code, string source, string function)
    {
        write(LoggingLevel.Error, "ERROR " + code + " [" + source + "] " + function + ": " + message);
    }

    public static void log_info(string message, string category, string function)
    {
        write(LoggingLevel.Info, "INFO [" + category + "] " + function + ": " + message);
    }

    private static void write(LoggingLevel level, string text)
    {
        lock (m_Lock)
        {
            if (m_FilePath == null || (m_Enabled & level) == 0)
                return;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(m_FilePath));
                if (m_MaxFileBytes > 0 && File.Exists(m_FilePath) && new FileInfo(m_FilePath).Length >= m_MaxFileBytes)
                    setAside();
                File.AppendAllText(m_FilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + Environment.NewLine);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }

    private static void setAside()
    {
        string oldest = numbered(m_MaxFileCount - 1);
        if (m_MaxFileCount <= 1 || File.Exists(oldest))
            File.Delete(m_MaxFileCount <= 1 ? m_FilePath : oldest);
        for (int i = m_MaxFileCount - 2; i >= 0; i--)
        {
            string from = i == 0 ? m_FilePath : numbered(i);
            if (File.Exists(from))
                File.Move(from, numbered(i + 1));
        }
    }

    private static string numbered(int i)
    {
        return Path.ChangeExtension(m_FilePath, i + ".log");
    }
}
