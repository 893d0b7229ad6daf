/*
 * Drives the running game updater through its window: each test starts NEW-HEOGame.exe in a fresh
 * AppFolder, moves the form to Corner, and then clicks or hovers at fixed points. It checks the
 * result by waiting for the image expected at a point, and by looking at files and process exit.
 * StartUpdated is the usual way in, since most buttons are only tried once the update has
 * finished.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Xunit;

/// <summary>
/// The game updater's buttons and popups, NEW-HEOGame.exe run from a copy of the app folder. The
/// placeholder images are each one flat colour, so the screen tells which one a control shows.
/// </summary>
public class Form1Tests
{
    /// <summary>
    /// Passed with each point to the AppFolder helpers that move, click and read the image at a
    /// point on the form.
    /// </summary>
    private const int FormWidth = 942;
    /// <summary>
    /// Button points are in the row along the bottom of the form, and Confirm and Cancel are on the
    /// popups; Corner is off every button, so moving there ends any hover.
    /// </summary>
    private static readonly Point Corner = new Point(30, 30), Account = new Point(118, 504), Official = new Point(252, 504),
        UpdateAndRun = new Point(383, 504), ForceUpdate = new Point(517, 504), Repair = new Point(645, 505), Exit = new Point(770, 505),
        Confirm = new Point(401, 320), Cancel = new Point(541, 320);

    /// <summary>Starts the game updater and waits until its update is complete (the Run image shows).</summary>
    private static string StartUpdated(AppFolder iApp, out Process oUpdater)
    {
        // The process is handed back so tests can assert that the updater ends.
        oUpdater = iApp.Run("NEW-HEOGame.exe");
        string l_Form = AppFolder.WaitWindow(AppFolder.MainForm);
        AppFolder.MoveTo(l_Form, FormWidth, Corner);
        // Blocks until the UpdateAndRun button shows ftp_but_D_10b.bmp, which is the
        // finished-update state the other tests start from.
        iApp.WaitImage(l_Form, FormWidth, UpdateAndRun, "ftp_but_D_10b.bmp");
        return l_Form;
    }

    [Fact]
    public void Update_ThatThrows_ShowsTheError_AndTheUpdateButtonRunsItAgain()
    {
        using (AppFolder l_App = new AppFolder())
        {
            // A folder where the pack unpacks a file: unpacking throws while it is there.
            string l_PackFile = Path.Combine(l_App.App, "pack_a.txt");
            Directory.CreateDirectory(l_PackFile);
            l_App.Run("NEW-HEOGame.exe");
            string l_Form = AppFolder.WaitWindow(AppFolder.MainForm);
            // The failed unpack raises an error box, which must be closed before the form can be
            // moved or clicked.
            AppFolder.CloseBox();
            AppFolder.MoveTo(l_Form, FormWidth, Corner);
            // After the failure the button shows ftp_but_D_05b.bmp rather than the finished image.
            l_App.WaitImage(l_Form, FormWidth, UpdateAndRun, "ftp_but_D_05b.bmp");

            // With the folder gone the retry can write the file, so clicking the same button must
            // finish the update this time.
            Directory.Delete(l_PackFile);
            AppFolder.Click(l_Form, FormWidth, UpdateAndRun);
            l_App.WaitImage(l_Form, FormWidth, UpdateAndRun, "ftp_but_D_10b.bmp");
            // The unpacked file now holds the pack's content where the folder was.
            Assert.Equal("first file of the pack\n", File.ReadAllText(l_PackFile));
        }
    }

    [Fact]
    public void ForceUpdate_AsksFirst_CancelKeepsAll_ConfirmFetchesEveryFileAgain()
    {
        using (AppFolder l_App = new AppFolder())
        {
            Process l_Updater;
            string l_Form = StartUpdated(l_App, out l_Updater);
            string l_Version = AppFolder.FileOf(l_App.App, "\\version.txt");
            // The marker "local" shows whether version.txt was fetched again: Cancel must leave
            // it, and Confirm must replace it with the server's copy.
            File.WriteAllText(l_Version, "local");

            AppFolder.Click(l_Form, FormWidth, ForceUpdate);
            // ftp_bg_05b.png at Corner is the confirm popup for a forced update; after Cancel,
            // ftp_bg_02b.png means the plain form is back.
            l_App.WaitImage(l_Form, FormWidth, Corner, "ftp_bg_05b.png");
            AppFolder.Click(l_Form, FormWidth, Cancel);
            l_App.WaitImage(l_Form, FormWidth, Corner, "ftp_bg_02b.png");
            Assert.Equal("local", File.ReadAllText(l_Version));

            AppFolder.Click(l_Form, FormWidth, ForceUpdate);
            l_App.WaitImage(l_Form, FormWidth, Corner, "ftp_bg_05b.png");
            AppFolder.Click(l_Form, FormWidth, Confirm);
            // Waits for the refetch instead of asserting once, because the download runs after the
            // click returns.
            AppFolder.WaitFor(() => File.ReadAllText(l_Version) == File.ReadAllText(AppFolder.FileOf(l_App.Server, "\\version.txt")));
            l_App.WaitImage(l_Form, FormWidth, UpdateAndRun, "ftp_but_D_10b.bmp");
            // Form1 takes clicks again.
            AppFolder.Click(l_Form, FormWidth, Exit);
            // ftp_bg_04b.png is the exit popup, which only appears if the form handles clicks
            // after the forced update.
            l_App.WaitImage(l_Form, FormWidth, Corner, "ftp_bg_04b.png");
        }
    }

    [Fact]
    public void Run_AfterTheUpdate_StartsTheGameAndEnds_OrShowsNoGameExe()
    {
        using (AppFolder l_App = new AppFolder())
        {
            string l_Game = Path.Combine(l_App.App, "Game.exe");
            // Moving Game.exe aside, rather than deleting it, lets the second half put it back.
            File.Move(l_Game, l_Game + ".away");
            Process l_Updater;
            AppFolder.Click(StartUpdated(l_App, out l_Updater), FormWidth, UpdateAndRun);
            AppFolder.WaitWindow(AppFolder.ErrorBox);
            AppFolder.CloseBox();
            // Even with no game to start, the updater ends once the error box is closed;
            // WaitForExit returns false after 30 s, which fails the assert.
            Assert.True(l_Updater.WaitForExit(30000));

            File.Move(l_Game + ".away", l_Game);
            AppFolder.Click(StartUpdated(l_App, out l_Updater), FormWidth, UpdateAndRun);
            Assert.True(l_Updater.WaitForExit(30000));
            string l_GameArgs = Path.Combine(l_App.App, "GameArgs.txt");
            // Game.exe writes GameArgs.txt when it runs, so its arguments are checked only after
            // the file appears.
            AppFolder.WaitFor(() => File.Exists(l_GameArgs));
            Assert.Equal("-newwindow", File.ReadAllText(l_GameArgs));
        }
    }

    [Fact]
    public void Repair_AfterTheUpdate_RunsTheBatch_OrShowsNoFile()
    {
        using (AppFolder l_App = new AppFolder())
        {
            string l_Batch = Path.Combine(l_App.App, "System", "RepairWinDrv.bat");
            File.Move(l_Batch, l_Batch + ".away");
            Process l_Updater;
            string l_Form = StartUpdated(l_App, out l_Updater);
            AppFolder.Click(l_Form, FormWidth, Repair);
            // The missing batch file gives an error box, and the form stays open for a second
            // click.
            AppFolder.WaitWindow(AppFolder.ErrorBox);
            AppFolder.CloseBox();

            File.Move(l_Batch + ".away", l_Batch);
            AppFolder.Click(l_Form, FormWidth, Repair);
            // Only the restored batch leads to RepairWinDrv.ran, so the test waits for that file.
            AppFolder.WaitFor(() => File.Exists(Path.Combine(l_App.App, "RepairWinDrv.ran")));
        }
    }

    [Fact]
    public void Exit_AsksFirst_CancelGoesBack_ConfirmEnds()
    {
        using (AppFolder l_App = new AppFolder())
        {
            Process l_Updater;
            string l_Form = StartUpdated(l_App, out l_Updater);
            AppFolder.Click(l_Form, FormWidth, Exit);
            // The exit popup must show first; Cancel returns to ftp_bg_02b.png with the updater
            // still running, and only Confirm ends the process.
            l_App.WaitImage(l_Form, FormWidth, Corner, "ftp_bg_04b.png");
            AppFolder.Click(l_Form, FormWidth, Cancel);
            l_App.WaitImage(l_Form, FormWidth, Corner, "ftp_bg_02b.png");

            AppFolder.Click(l_Form, FormWidth, Exit);
            l_App.WaitImage(l_Form, FormWidth, Corner, "ftp_bg_04b.png");
            AppFolder.Click(l_Form, FormWidth, Confirm);
            Assert.True(l_Updater.WaitForExit(30000));
        }
    }

    [Fact]
    public void Buttons_ShowTheirHoverImageOnEnter_AndTheirOwnOnLeave()
    {
        using (AppFolder l_App = new AppFolder())
        {
            Process l_Updater;
            string l_Form = StartUpdated(l_App, out l_Updater);
            Point[] l_Buttons = { Account, Official, UpdateAndRun, ForceUpdate, Repair, Exit };
            // Matched by index to l_Buttons, e.g. Repair at index 4 must show ftp_but_H_17b.bmp
            // while hovered and ftp_but_D_17b.bmp after the pointer goes back to Corner.
            string[] l_Images = { "03", "04", "10", "06", "17", "08" };
            for (int i = 0; i < l_Buttons.Length; ++i)
            {
                AppFolder.MoveTo(l_Form, FormWidth, l_Buttons[i]);
                l_App.WaitImage(l_Form, FormWidth, l_Buttons[i], "ftp_but_H_" + l_Images[i] + "b.bmp");
                AppFolder.MoveTo(l_Form, FormWidth, Corner);
                l_App.WaitImage(l_Form, FormWidth, l_Buttons[i], "ftp_but_D_" + l_Images[i] + "b.bmp");
            }
        }
    }
}
