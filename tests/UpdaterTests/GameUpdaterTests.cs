/*
 * Runs the game updater against the test server's update3.dat and checks its effect on the app
 * folder. It covers a normal update, a refusal while Game.exe runs, and refusals of a list entry
 * the server cannot supply as listed, after which no list is recorded and the local file stays as
 * it was.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

public class GameUpdaterTests
{
    [Fact]
    public void Update_WritesTheServerFilesIntoNewFoldersAndRecordsUpdate2()
    {
        using (AppFolder l_App = new AppFolder())
        {
            var l_ServerList = AppFolder.ReadList(Path.Combine(l_App.Server, "update3.dat"));
            l_App.Run("NEW-HEOGame.exe");
            // The local update2.dat records the finished update, so the test waits until it lists
            // as many entries as the server's update3.dat.
            AppFolder.WaitFor(() => AppFolder.ReadList(Path.Combine(l_App.App, "update2.dat")).Count == l_ServerList.Count);
            // Entries ending in .gz are left out of the byte comparison; every other listed file
            // must match the server's copy.
            foreach (UpdateFileInfo l_File in l_ServerList.Where(f => !f.m_Name.EndsWith(".gz")))
            {
                Assert.Equal(File.ReadAllBytes(AppFolder.FileOf(l_App.Server, l_File.m_Name)), File.ReadAllBytes(AppFolder.FileOf(l_App.App, l_File.m_Name)));
            }
        }
    }

    [Fact]
    public void Update_WhileTheGameRuns_ShowsGameAlreadyRunningAndEnds()
    {
        using (AppFolder l_App = new AppFolder())
        {
            l_App.Run("Game.exe");
            // GameArgs.txt appears once Game.exe is running, so the updater starts only after the
            // game is up.
            AppFolder.WaitFor(() => File.Exists(Path.Combine(l_App.App, "GameArgs.txt")));
            Process l_Updater = l_App.Run("NEW-HEOGame.exe");
            AppFolder.WaitWindow(AppFolder.ErrorBox);
            AppFolder.CloseBox();
            Assert.True(l_Updater.WaitForExit(30000));
            // No version.txt in the app folder means the updater fetched nothing before it ended.
            Assert.False(File.Exists(AppFolder.FileOf(l_App.App, "\\version.txt")));
        }
    }

    [Fact]
    public void Update_RefusesAFileWhoseLengthIsNotTheServersOrThatTheServerLacks_AndKeepsTheLocalCopy()
    {
        using (AppFolder l_App = new AppFolder())
        {
            string l_ListPath = Path.Combine(l_App.Server, "update3.dat");
            List<UpdateFileInfo> l_List = AppFolder.ReadList(l_ListPath);
            string l_Local = AppFolder.FileOf(l_App.App, l_List[0].m_Name);
            File.WriteAllText(l_Local, "local");
            // Raising the listed length by one makes the list disagree with the real server file.
            l_List[0].m_Length += 1;
            File.WriteAllText(l_ListPath, JsonConvert.SerializeObject(l_List));
            for (int i = 0; i < 2; ++i)
            {
                Process l_Updater = l_App.Run("NEW-HEOGame.exe");
                AppFolder.WaitWindow(AppFolder.ErrorBox);
                AppFolder.CloseBox();
                Assert.True(l_Updater.WaitForExit(30000));
                // Both times the refusal leaves update2.dat with no entries.
                Assert.Empty(AppFolder.ReadList(Path.Combine(l_App.App, "update2.dat")));
                Assert.Equal("local", File.ReadAllText(l_Local));
                // The second run: the server lacks the file.
                File.Delete(AppFolder.FileOf(l_App.Server, l_List[0].m_Name));
            }
        }
    }
}
