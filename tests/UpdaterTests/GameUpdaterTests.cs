using System.IO;
using Xunit;

public class GameUpdaterTests
{
    [Fact]
    public void Update_WritesTheServerFilesAndRecordsUpdate2()
    {
        using (AppFolder l_App = new AppFolder())
        {
            var l_ServerList = AppFolder.ReadList(Path.Combine(l_App.Server, "update3.dat"));
            l_App.Run("NEW-HEOGame.exe");
            AppFolder.WaitFor(() => AppFolder.ReadList(Path.Combine(l_App.App, "update2.dat")).Count == l_ServerList.Count);
            foreach (UpdateFileInfo l_File in l_ServerList)
            {
                Assert.Equal(File.ReadAllBytes(AppFolder.FileOf(l_App.Server, l_File.m_Name)), File.ReadAllBytes(AppFolder.FileOf(l_App.App, l_File.m_Name)));
            }
        }
    }
}
