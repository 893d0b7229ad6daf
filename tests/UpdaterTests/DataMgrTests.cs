/*
 * Each test builds its own AppFolder and drives the update through Update, which points ProgramMgr
 * at that copy and collects every progress report. SetServerFile changes one server file and its
 * update3.dat entry, so the local copy goes stale by MD5 or by length. One test reads only
 * FtpConfig.ini and needs no server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;

/// <summary>
/// The game update as Form1's worker runs it (DataMgr.Init, then DoUpdateAll), in this process.
/// </summary>
public class DataMgrTests
{
    private static List<CurrentState> Update(AppFolder iApp, bool iForceUpdate = false)
    {
        // Both AppPath and the working folder point at the copy, because DataMgr builds its paths
        // from AppPath.
        ProgramMgr.AppPath = iApp.App + Path.DirectorySeparatorChar;
        Environment.CurrentDirectory = iApp.App;
        List<CurrentState> l_States = new List<CurrentState>();
        BackgroundWorker l_Worker = new BackgroundWorker { WorkerReportsProgress = true };
        // Each report is round-tripped through JSON, so each stored state is a snapshot that stays
        // as it was even if the reporter reuses its object.
        l_Worker.ProgressChanged += (sender, e) => l_States.Add(JsonConvert.DeserializeObject<CurrentState>(JsonConvert.SerializeObject(e.UserState)));
        // A box that the update shows would wait for ever here: the test fails after a minute.
        Task l_Update = Task.Run(() =>
        {
            PictureBox l_Bar = new PictureBox();
            Assert.True(ProgramMgr.m_DataMgr.Init(iForceUpdate));
            ProgramMgr.m_DataMgr.DoUpdateAll(l_Worker, ref l_Bar, !iForceUpdate);
        });
        Assert.True(l_Update.Wait(60000), "the update did not end");
        return l_States;
    }

    private static void SetServerFile(AppFolder iApp, string iName, string iText, string iMD5)
    {
        File.WriteAllText(AppFolder.FileOf(iApp.Server, iName), iText);
        string l_ListPath = Path.Combine(iApp.Server, "update3.dat");
        List<UpdateFileInfo> l_List = AppFolder.ReadList(l_ListPath);
        // First throws unless update3.dat has an entry with exactly this name, including the
        // leading backslash.
        UpdateFileInfo l_Entry = l_List.First(f => f.m_Name == iName);
        l_Entry.m_MD5 = iMD5;
        // The length is a character count, which equals the byte count only for ASCII text like
        // the text these tests write.
        l_Entry.m_Length = iText.Length;
        File.WriteAllText(l_ListPath, JsonConvert.SerializeObject(l_List));
    }

    [Fact]
    public void Update_FetchesOnlyWhatChangedByMD5OrLength()
    {
        using (AppFolder l_App = new AppFolder())
        {
            string l_Version = AppFolder.FileOf(l_App.App, "\\version.txt");
            Update(l_App);
            File.WriteAllText(l_Version, "local");
            // No server entry changed, and the test expects the local edit to survive this update.
            Update(l_App);
            Assert.Equal("local", File.ReadAllText(l_Version));

            SetServerFile(l_App, "\\version.txt", "game version 2\n", "new md5");
            Update(l_App);
            Assert.Equal("game version 2\n", File.ReadAllText(l_Version));

            // The MD5 is the same "new md5" as before, but the length goes from 15 to 16, so the
            // length alone has to trigger the fetch.
            SetServerFile(l_App, "\\version.txt", "game version 10\n", "new md5");
            Update(l_App);
            Assert.Equal("game version 10\n", File.ReadAllText(l_Version));
        }
    }

    [Fact]
    public void Update_ContinuesOnlyTheFileThatUpdate4Names_WhileTheRecordHolds()
    {
        using (AppFolder l_App = new AppFolder())
        {
            UpdateFileInfo l_Version = AppFolder.ReadList(Path.Combine(l_App.Server, "update3.dat"))[0];
            string l_VersionText = File.ReadAllText(AppFolder.FileOf(l_App.Server, l_Version.m_Name));
            // The local file holds the first 5 characters, and update4.dat records size 5 with the
            // server's MD5 and length, as if a download had stopped there.
            File.WriteAllText(AppFolder.FileOf(l_App.App, l_Version.m_Name), l_VersionText.Substring(0, 5));
            File.WriteAllText(Path.Combine(l_App.App, "update4.dat"), JsonConvert.SerializeObject(new ContinueFileInfo(l_Version.m_Name, l_Version.m_MD5, l_Version.m_Length, 5)));
            string l_Notes = AppFolder.FileOf(l_App.App, "\\data\\new\\notes.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(l_Notes));
            // This file differs from the server copy, and the test expects it to be replaced as
            // well.
            File.WriteAllText(l_Notes, "old notes");

            Update(l_App);

            Assert.Equal(l_VersionText, File.ReadAllText(AppFolder.FileOf(l_App.App, l_Version.m_Name)));
            Assert.Equal(File.ReadAllText(AppFolder.FileOf(l_App.Server, "\\data\\new\\notes.txt")), File.ReadAllText(l_Notes));
            Assert.False(File.Exists(Path.Combine(l_App.App, "update4.dat")));

            // A force update later in the same run fetches the whole file.
            string l_Local = AppFolder.FileOf(l_App.App, l_Version.m_Name);
            // Only the first five characters are wrong and the length matches, so only a full
            // fetch restores the text.
            File.WriteAllText(l_Local, "XXXXX" + l_VersionText.Substring(5));
            Update(l_App, true);
            Assert.Equal(l_VersionText, File.ReadAllText(l_Local));

            // A record of another version of the file is stale.
            File.WriteAllText(l_Local, "XXXXX");
            // The record's MD5 differs from the server's, so the test expects the whole file
            // rather than a resume from byte 5.
            File.WriteAllText(Path.Combine(l_App.App, "update4.dat"), JsonConvert.SerializeObject(new ContinueFileInfo(l_Version.m_Name, "old md5", l_Version.m_Length, 5)));
            File.Delete(Path.Combine(l_App.App, "update2.dat"));
            Update(l_App);
            Assert.Equal(l_VersionText, File.ReadAllText(l_Local));
        }
    }

    [Fact]
    public void Update_UnpacksAGzPackAndReportsItsCounts()
    {
        using (AppFolder l_App = new AppFolder())
        {
            List<CurrentState> l_States = Update(l_App);

            Assert.Equal("first file of the pack\n", File.ReadAllText(Path.Combine(l_App.App, "pack_a.txt")));
            Assert.Equal("second file of the pack\n", File.ReadAllText(Path.Combine(l_App.App, "pack_b.txt")));
            Assert.False(File.Exists(Path.Combine(l_App.App, "pack.gz")));
            // Among the reports for pack.gz there must be one for its second member, counted as 2
            // of 2.
            Assert.Contains(l_States, s => s.m_FileName == "\\pack.gz" && s.m_Decompress_FileName == "pack_b.txt" && s.m_Decompress_CurCount == 2 && s.m_Decompress_TotalCount == 2);
        }
    }

    [Fact]
    public void ReadFtpConfigList_GivesTheWebPagesOfTheButtonsAndTheGameExe()
    {
        using (AppFolder l_App = new AppFolder(false))
        {
            // Each line pairs a key with a value and the list ends with end; the value of Game
            // comes back from GetGameFilePath with a leading backslash.
            File.WriteAllText(Path.Combine(l_App.App, "FtpConfig.ini"), "Official https://official.example.org/\nAccount https://account.example.org/\nGame Other.exe\nContract c.dat\nend\n");
            ProgramMgr.AppPath = l_App.App + Path.DirectorySeparatorChar;
            ProgramMgr.m_DataMgr.ReadFtpConfigList();
            Assert.Equal("https://official.example.org/", ProgramMgr.OfficialURL);
            Assert.Equal("https://account.example.org/", ProgramMgr.AccountURL);
            Assert.Equal("\\Other.exe", DataMgr.GetGameFilePath());
        }
    }
}
