using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh copy of the built app folder and of stubs/server, the server served by Python's
/// http.server on 127.0.0.1, and ISP0.DAT in both pointed at it. Programs run from the copy under
/// Mono with MONO_IOMAP=all; windows are found and used with xdotool (xvfb-run gives DISPLAY).
/// </summary>
class AppFolder : IDisposable
{
    public static readonly string Repo = FindRepo();
    /// <summary>xdotool searches: the error boxes by their caption FTP發生錯誤 (xdotool here finds
    /// no title by its non-ASCII part), a form by its title ProgramMgr.FTP_Name, a box's OK button.</summary>
    public const string ErrorBox = "--maxdepth 1 --name ^FTP", MainForm = "--maxdepth 1 --name ^[^!-~]", OkButton = "--name ^OK$";
    public readonly string Root, App, Server;
    public readonly int Port;
    private readonly List<Process> m_Processes = new List<Process>();

    public AppFolder(bool iServe = true)
    {
        Root = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid().ToString("N"));
        App = Path.Combine(Root, "app");
        Server = Path.Combine(Root, "server");
        CopyFolder(Path.Combine(Repo, "bin", "app"), App);
        CopyFolder(Path.Combine(Repo, "stubs", "server"), Server);
        TcpListener l_Free = new TcpListener(IPAddress.Loopback, 0);
        l_Free.Start();
        Port = ((IPEndPoint)l_Free.LocalEndpoint).Port;
        l_Free.Stop();
        WriteIsp("http://127.0.0.1:" + Port + "/", "http://localhost:" + Port + "/");
        if (iServe)
        {
            Start("timeout", "600 python3 -m http.server " + Port + " --bind 127.0.0.1 --directory " + Server);
            WaitFor(() => { try { using (new TcpClient("127.0.0.1", Port)) return true; } catch (SocketException) { return false; } });
        }
    }

    public void WriteIsp(string iFirstUrl, string iSecondUrl)
    {
        string l_Isp = "LocalServer " + iFirstUrl + " " + Port + " 1 0\nLocalHost " + iSecondUrl + " " + Port + " 2 0\nend\n";
        File.WriteAllText(Path.Combine(App, "ISP0.DAT"), l_Isp);
        File.WriteAllText(Path.Combine(Server, "ISP0.DAT"), l_Isp);
    }

    /// <summary>Runs a program of the app folder under Mono, with the app folder as working folder.</summary>
    public Process Run(string iExe)
    {
        return Start("mono", Path.Combine(App, iExe));
    }

    private Process Start(string iFile, string iArgs)
    {
        ProcessStartInfo l_Info = new ProcessStartInfo(iFile, iArgs) { WorkingDirectory = App, UseShellExecute = false };
        l_Info.EnvironmentVariables["MONO_IOMAP"] = "all";
        Process l_Process = Process.Start(l_Info);
        m_Processes.Add(l_Process);
        return l_Process;
    }

    /// <summary>A file of the app folder or of the server, by its name in the update lists.</summary>
    public static string FileOf(string iFolder, string iName)
    {
        return Path.Combine(iFolder, iName.TrimStart('\\').Replace('\\', Path.DirectorySeparatorChar));
    }

    public static List<UpdateFileInfo> ReadList(string iPath)
    {
        return File.Exists(iPath) ? (JsonConvert.DeserializeObject<List<UpdateFileInfo>>(File.ReadAllText(iPath)) ?? new List<UpdateFileInfo>()) : new List<UpdateFileInfo>();
    }

    public static void WaitFor(Func<bool> iCondition, int iSeconds = 60)
    {
        DateTime l_End = DateTime.Now.AddSeconds(iSeconds);
        while (!iCondition())
        {
            Assert.True(DateTime.Now < l_End, "timed out");
            Thread.Sleep(200);
        }
    }

    public static string Xdotool(string iArgs)
    {
        ProcessStartInfo l_Info = new ProcessStartInfo("xdotool", iArgs) { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process l_Process = Process.Start(l_Info))
        {
            string l_Out = l_Process.StandardOutput.ReadToEnd();
            l_Process.WaitForExit();
            return l_Out.Trim();
        }
    }

    /// <summary>Waits for a visible window that this xdotool search finds and gives its id.</summary>
    public static string WaitWindow(string iSearch, int iSeconds = 60)
    {
        string l_Id = "";
        WaitFor(() => (l_Id = Xdotool("search --onlyvisible " + iSearch)) != "", iSeconds);
        return l_Id.Split('\n')[0];
    }

    /// <summary>Presses Return on the OK button of a message box and waits until it is gone.</summary>
    public static void CloseBox()
    {
        string l_Ok = WaitWindow(OkButton);
        Xdotool("windowfocus --sync " + l_Ok + " key Return");
        WaitFor(() => !Xdotool("search --onlyvisible " + OkButton).Contains(l_Ok));
    }

    /// <summary>A point of a window, given in its designer's size, on the screen where Mono draws it scaled.</summary>
    public static Point OnScreen(string iWindow, int iDesignWidth, Point iAt)
    {
        string[] l_Geometry = Xdotool("getwindowgeometry --shell " + iWindow).Split('\n');
        int l_Width = int.Parse(l_Geometry[3].Substring(6));
        return new Point(int.Parse(l_Geometry[1].Substring(2)) + iAt.X * l_Width / iDesignWidth, int.Parse(l_Geometry[2].Substring(2)) + iAt.Y * l_Width / iDesignWidth);
    }

    public static void MoveTo(string iWindow, int iDesignWidth, Point iAt)
    {
        Point l_Screen = OnScreen(iWindow, iDesignWidth, iAt);
        Xdotool("mousemove --sync " + l_Screen.X + " " + l_Screen.Y);
    }

    public static void Click(string iWindow, int iDesignWidth, Point iAt)
    {
        MoveTo(iWindow, iDesignWidth, iAt);
        Xdotool("click 1");
    }

    /// <summary>Waits until the screen shows this placeholder image (one flat colour) at that point.</summary>
    public void WaitImage(string iWindow, int iDesignWidth, Point iAt, string iImage)
    {
        int l_Colour;
        using (Bitmap l_Image = new Bitmap(Path.Combine(App, "FTP", iImage)))
            l_Colour = l_Image.GetPixel(0, 0).ToArgb();
        WaitFor(() =>
        {
            Point l_Screen = OnScreen(iWindow, iDesignWidth, iAt);
            using (Bitmap l_Pixel = new Bitmap(1, 1))
            {
                using (Graphics l_Graphics = Graphics.FromImage(l_Pixel))
                    l_Graphics.CopyFromScreen(l_Screen, Point.Empty, new Size(1, 1));
                return l_Pixel.GetPixel(0, 0).ToArgb() == l_Colour;
            }
        });
    }

    public void Dispose()
    {
        // Every process that runs from this copy, those that the programs started too.
        Process.Start("pkill", "-TERM -f " + Root).WaitForExit();
        foreach (Process l_Process in m_Processes)
        {
            l_Process.WaitForExit(10000);
        }
        Directory.Delete(Root, true);
    }

    private static void CopyFolder(string iFrom, string iTo)
    {
        foreach (string l_Dir in Directory.GetDirectories(iFrom, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(l_Dir.Replace(iFrom, iTo));
        Directory.CreateDirectory(iTo);
        foreach (string l_File in Directory.GetFiles(iFrom, "*", SearchOption.AllDirectories))
            File.Copy(l_File, l_File.Replace(iFrom, iTo));
    }

    private static string FindRepo()
    {
        string l_Dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(l_Dir, "stubs")))
            l_Dir = Path.GetDirectoryName(l_Dir.TrimEnd(Path.DirectorySeparatorChar));
        return l_Dir;
    }
}
