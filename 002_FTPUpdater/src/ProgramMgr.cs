/*
 * Holds shared static state and process helpers: the application folder, the two exe names, the
 * display name, and the single DataMgr and ImgMgr instances. It also provides process exit,
 * duplicate-instance checks and process launch. The manager instances are built when the class is
 * first used. At that moment, ImgMgr reads the process name to choose its image set. AppPath must
 * be set before any image or icon is loaded.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

static class ProgramMgr
{
    // ***************************************************************************************************
    // Public Functions And Public .Att 
    // ***************************************************************************************************
    public static string AppPath;
    /// <summary>
    /// These names are matched against process names by ImgMgr and Program.Main, and
    /// GameUpdater_FileName forms the path that FTP_Form launches.
    /// </summary>
    public static string FTPUpdater_FileName = "NEW-HEOnline.exe";
    public static string GameUpdater_FileName = "NEW-HEOGame.exe";
    public static string FTP_Name = "黃易風起雙龍";
    public static string AccountURL = "https://portal.example/index-8-1.asp";
    public static string OfficialURL = "https://portal.example/index-8-1.asp";
    /// <summary>
    /// Passed as the command line to every process that RunProcess starts.
    /// </summary>
    public static string Arguments = "-newwindow";

    public static DataMgr m_DataMgr = new DataMgr();
    public static ImgMgr m_ImgMgr = new ImgMgr();
    
    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    // Public Functions
    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    public static void Close()
    {
        try
        {
            // Environment.Exit ends the process at once, and no code after a Close call runs.
            // ExitCode is 0 unless something sets it.
            Environment.Exit(Environment.ExitCode);
        }
        catch
        {
        }
    }

    /// <summary>
    /// With iCheckAfterRun false, the current process counts as one match, so only more than one
    /// means another copy is running. With true, any match counts, which suits checking a different
    /// exe.
    /// </summary>
    public static bool IsApplicationAlreadyRunning(string iAppName, bool iCheckAfterRun = false)
    {
        // Mono names the process of another managed exe after the runtime (mono-sgen); its command
        // line names the exe.
        Process[] processes = (Type.GetType("Mono.Runtime") != null) ?
            Array.FindAll(Process.GetProcesses(), p => IsMonoRunning(p.Id, iAppName + ".exe")) :
            Process.GetProcessesByName(iAppName);
        if (!iCheckAfterRun)
        {
            if (processes.Length > 1)
            {
                return true;
            }
        }
        else
        {
            if (processes.Length >= 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// /proc/&lt;pid&gt;/cmdline separates arguments with NUL characters. The first argument must
    /// be a mono runtime, and any argument whose file name equals iExeName, ignoring case, is a
    /// match.
    /// </summary>
    private static bool IsMonoRunning(int iProcessId, string iExeName)
    {
        try
        {
            string[] args = File.ReadAllText("/proc/" + iProcessId + "/cmdline").Split('\0');
            return Path.GetFileName(args[0]).StartsWith("mono") &&
                Array.Exists(args, arg => String.Equals(Path.GetFileName(arg), iExeName, StringComparison.OrdinalIgnoreCase));
        }
        catch (Exception)
        {
            // A process that has ended, or that may not be read.
            return false;
        }
    }

    /// <summary>
    /// Process.Start throws when the file cannot be started. With the default iIsCloseSelf, this
    /// process exits right after the launch.
    /// </summary>
    public static void RunProcess(string iPath, bool iIsCloseSelf=true)
    {
        Process process = new Process();
        process.StartInfo.FileName = iPath;
        process.StartInfo.Arguments = Arguments;
        process.Start();
        if (iIsCloseSelf)
        {
            Close();
        }
    }
}
