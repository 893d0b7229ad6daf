/*
 * Runs the launcher, NEW-HEOnline.exe, from an AppFolder. It checks the single-instance refusal,
 * the server picker, the update of its own files and the start of the game updater. Where the game
 * updater should start, Game.exe is copied over NEW-HEOGame.exe, so the launch can be seen through
 * GameArgs.txt. PickServer is the way into each update test, and AssertRefused checks that a
 * second launcher gives up.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Newtonsoft.Json;
using Xunit;

/// <summary>
/// The launcher, NEW-HEOnline.exe, run from a copy of the app folder. Where it starts the game
/// updater, the copy holds the game stand-in as NEW-HEOGame.exe, which records its arguments.
/// </summary>
public class LauncherTests
{
    /// <summary>
    /// Width of the server picker window, passed to the AppFolder helpers with the point clicked on
    /// it.
    /// </summary>
    private const int PickerWidth = 294;

    private static string UseGameUpdaterStandIn(AppFolder iApp)
    {
        // Overwrites any existing NEW-HEOGame.exe; the returned path is where the copied Game.exe
        // writes its arguments.
        File.Copy(Path.Combine(iApp.App, "Game.exe"), Path.Combine(iApp.App, "NEW-HEOGame.exe"), true);
        return Path.Combine(iApp.App, "GameArgs.txt");
    }

    /// <summary>Starts the launcher and presses OK in its server picker.</summary>
    private static Process PickServer(AppFolder iApp, bool iSecond = false)
    {
        Process l_Launcher = iApp.Run("NEW-HEOnline.exe");
        string l_Picker = AppFolder.WaitWindow(AppFolder.MainForm);
        if (iSecond)
        {
            // For the second server, focuses the window named exactly LocalServer and presses Down
            // before OK is clicked.
            AppFolder.Xdotool("windowfocus --sync " + AppFolder.WaitWindow("--name ^LocalServer$") + " key Down");
        }
        // Clicks the picker's OK button.
        AppFolder.Click(l_Picker, PickerWidth, new Point(146, 294));
        return l_Launcher;
    }

    private static void AssertRefused(AppFolder iApp)
    {
        // A second launcher shows an error box and must end within 30 s once the box is closed.
        Process l_Launcher = iApp.Run("NEW-HEOnline.exe");
        AppFolder.WaitWindow(AppFolder.ErrorBox);
        AppFolder.CloseBox();
        Assert.True(l_Launcher.WaitForExit(30000));
    }

    [Fact]
    public void Start_WhileALauncherOrTheGameUpdaterRuns_ShowsFtpAlreadyRunningAndEnds()
    {
        using (AppFolder l_App = new AppFolder(false))
        {
            Process l_First = l_App.Run("NEW-HEOnline.exe");
            AppFolder.WaitWindow(AppFolder.MainForm);
            AssertRefused(l_App);
            // The first launcher is killed and awaited so that only the game updater is running
            // for the second check.
            l_First.Kill();
            l_First.WaitForExit();

            string l_GameArgs = UseGameUpdaterStandIn(l_App);
            l_App.Run("NEW-HEOGame.exe");
            // Waits until the game updater copy is running before the launcher is started again.
            AppFolder.WaitFor(() => File.Exists(l_GameArgs));
            AssertRefused(l_App);
        }
    }

    [Fact]
    public void Picker_SecondServer_IsSavedAndUsed()
    {
        using (AppFolder l_App = new AppFolder())
        {
            // The first server, on port 1, is not the test server's port, so only picking the
            // second entry can update.
            l_App.WriteIsp("http://127.0.0.1:1/", "http://localhost:" + l_App.Port + "/");
            UseGameUpdaterStandIn(l_App);
            Assert.True(PickServer(l_App, true).WaitForExit(60000));
            // ISP1.dat stores the picked entry's zero-based index, so "1" is the second server.
            Assert.Equal("1", File.ReadAllText(Path.Combine(l_App.App, "ISP1.dat")).Trim());
            // LauncherNote.txt, absent before, could only come from the second server.
            Assert.True(File.Exists(Path.Combine(l_App.App, "LauncherNote.txt")));
        }
    }

    [Fact]
    public void Update_FetchesWhatChangedAndTheFixedFiles_ThenStartsTheGameUpdater()
    {
        using (AppFolder l_App = new AppFolder())
        {
            string l_GameArgs = UseGameUpdaterStandIn(l_App);
            List<UpdateFileInfo> l_ServerList = AppFolder.ReadList(Path.Combine(l_App.Server, "updateFTP3.dat"));
            // A local updateFtp2.dat equal to the server's list means no listed file has changed.
            File.WriteAllText(Path.Combine(l_App.App, "updateFtp2.dat"), JsonConvert.SerializeObject(l_ServerList));
            File.WriteAllText(Path.Combine(l_App.App, "updateFtp4.dat"), JsonConvert.SerializeObject(new ContinueFileInfo("\\Other.txt", "", 10, 5)));
            // With the lists equal, LauncherNote.txt must keep "local", while server.ini and
            // myfiles.txt must be fetched anyway.
            File.WriteAllText(Path.Combine(l_App.App, "LauncherNote.txt"), "local");

            Assert.True(PickServer(l_App).WaitForExit(60000));

            Assert.Equal("local", File.ReadAllText(Path.Combine(l_App.App, "LauncherNote.txt")));
            foreach (string l_Fixed in new[] { "\\HyData\\server.ini", "\\HyData\\myfiles.txt" })
            {
                Assert.Equal(File.ReadAllBytes(AppFolder.FileOf(l_App.Server, l_Fixed)), File.ReadAllBytes(AppFolder.FileOf(l_App.App, l_Fixed)));
            }
            Assert.Equal(l_ServerList.Count, AppFolder.ReadList(Path.Combine(l_App.App, "updateFtp2.dat")).Count);
            // The launcher removes updateFtp4.dat, which held the ContinueFileInfo entry written
            // above.
            Assert.False(File.Exists(Path.Combine(l_App.App, "updateFtp4.dat")));
            AppFolder.WaitFor(() => File.Exists(l_GameArgs));
            Assert.Equal("-newwindow", File.ReadAllText(l_GameArgs));
        }
    }

    [Fact]
    public void Update_WithoutAServer_ShowsCantConnectAndEnds()
    {
        using (AppFolder l_App = new AppFolder(false))
        {
            Process l_Launcher = PickServer(l_App);
            // TryConnectISP's own box with the exception comes first.
            AppFolder.CloseBox();
            AppFolder.WaitWindow(AppFolder.ErrorBox);
            AppFolder.CloseBox();
            Assert.True(l_Launcher.WaitForExit(30000));
            // No list is written when the connection fails.
            Assert.False(File.Exists(Path.Combine(l_App.App, "updateFtp2.dat")));
        }
    }

    [Fact]
    public void Update_WithoutTheGameUpdater_ShowsNoFileAndEnds()
    {
        using (AppFolder l_App = new AppFolder())
        {
            File.Delete(Path.Combine(l_App.App, "NEW-HEOGame.exe"));
            Process l_Launcher = PickServer(l_App);
            AppFolder.WaitWindow(AppFolder.ErrorBox);
            AppFolder.CloseBox();
            Assert.True(l_Launcher.WaitForExit(30000));
            // updateFtp2.dat is written even though the game updater cannot be started, so the
            // update comes before the start.
            Assert.True(File.Exists(Path.Combine(l_App.App, "updateFtp2.dat")));
        }
    }

    [Fact]
    public void Update_WithoutNewtonsoftJsonBesideIt_LoadsItFromTheLaunchersResources()
    {
        using (AppFolder l_App = new AppFolder())
        {
            File.Delete(Path.Combine(l_App.App, "Newtonsoft.Json.dll"));
            string l_GameArgs = UseGameUpdaterStandIn(l_App);
            Assert.True(PickServer(l_App).WaitForExit(60000));
            // A non-empty updateFtp2.dat shows the launcher read and wrote JSON without the DLL
            // beside it.
            Assert.NotEmpty(AppFolder.ReadList(Path.Combine(l_App.App, "updateFtp2.dat")));
            AppFolder.WaitFor(() => File.Exists(l_GameArgs));
        }
    }
}
