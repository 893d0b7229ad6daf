/*
 * Keeps a local copy of a set of files in step with JSON file lists (name, MD5, length) published
 * under a base URL chosen from the whitespace-separated table in ISP0.DAT, using the index saved
 * in ISP1.dat. Two parallel pipelines share the same code and are picked by a kind byte: kind 0
 * uses the updateFTP3/updateFtp2/updateFtp4 files and the s_List_UpdateFtp lists, kind 1 the
 * update3/update2/update4 files and the s_List_Update lists. For each pipeline a server list is
 * fetched, compared with the local record list to build the to-fetch list, and each file is
 * downloaded whole into memory, length-checked, written in chunks with a continue record, and
 * recorded. InitISP (through Init) must set the base URL before any request, and Init or
 * InitFtpDownload must build a to-fetch list before DoUpdateAll or DoUpdateFtpAll runs. Progress
 * goes to a BackgroundWorker with a short sleep after each report, and kind-1 .gz files are
 * unpacked into many files after download.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using System.Threading;
using System.Net;
using System.Data;
using System.Windows.Forms;
using System.IO.Compression;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

class DataMgr
{
    /// <summary>
    /// These names are appended straight to ProgramMgr.AppPath with no separator added, so they
    /// resolve inside the folder only when AppPath ends with a separator.
    /// </summary>
    private const string FtpConfig_FilePath = "FtpConfig.ini";
    private const string ISP_FilePath = "ISP0.DAT";
    private const string SelectISP_FilePath = "ISP1.dat";
    /// <summary>
    /// The files ending in 3 are fetched from the server, those ending in 2 are the local record of
    /// what was last written, and those ending in 4 hold the continue record of a write in
    /// progress.
    /// </summary>
    private const string UpdateFtp3_FilePath = "updateFTP3.dat";
    private const string UpdateFtp2_FilePath = "updateFtp2.dat";
    private const string UpdateFtp4_FilePath = "updateFtp4.dat";
    private const string Update2_FilePath = "update2.dat";
    private const string Update3_FilePath = "update3.dat";
    private const string Update4_FilePath = "update4.dat";
    /// <summary>
    /// Set either by ReadFtpConfigList from the config table or by SetGame_FilePath; both give it a
    /// leading backslash, and it is static, so every instance sees the last value set.
    /// </summary>
    private static String Game_FilePath = null;
    /// <summary>
    /// Set only by ReadFtpConfigList, so LoadContract needs that call first; until then the path is
    /// built from null.
    /// </summary>
    private String Contract_FilePath = null;
    private const string Bulletin_FilePath = "bulletin.htm";
    /// <summary>
    /// Continue records loaded from updateFtp4.dat and update4.dat; null means the next download
    /// starts each file from byte zero.
    /// </summary>
    private static ContinueFileInfo s_UpdateFtp4;
    private static ContinueFileInfo s_Update4;

    /// <summary>
    /// Milliseconds slept after progress reports: 100 for stage reports, 1 after each 8192-byte
    /// chunk, while TRYREADFILELINETIME caps the rejected lines a table read tolerates.
    /// </summary>
    private const int THREADSLEEPTIME = 100;
    private const int THREADSLEEPTIME_DOWNLOAD = 1;
    private const byte TRYREADFILELINETIME = 3;

    public static string GetGameFilePath()
    {
        return DataMgr.Game_FilePath;
    }

    /// <summary>
    /// For each pipeline, the list ending in 3 is the server list, the one ending in 2 the local
    /// record, and the unsuffixed one the files still to fetch; all are static, so every DataMgr
    /// shares them and a new instance's constructor empties them.
    /// </summary>
    private static List<UpdateFileInfo> s_List_UpdateFtp3 = new List<UpdateFileInfo>();
    private static List<UpdateFileInfo> s_List_UpdateFtp2 = new List<UpdateFileInfo>();
    private static List<UpdateFileInfo> s_List_UpdateFtp = new List<UpdateFileInfo>();

    private static List<UpdateFileInfo> s_List_Update3 = new List<UpdateFileInfo>();
    private static List<UpdateFileInfo> s_List_Update2 = new List<UpdateFileInfo>();
    private static List<UpdateFileInfo> s_List_Update = new List<UpdateFileInfo>();

    /// <summary>
    /// True only after CompareUpdateFile has found at least one kind-1 file to fetch.
    /// </summary>
    public bool IsUpdate()
    {
        return DataMgr.s_List_Update.Count > 0;
    }

    /// <summary>
    /// Tables filled from plain-text files, one row per line, with columns matched to
    /// whitespace-separated tokens by position.
    /// </summary>
    DataTable FtpConfigList = new DataTable("Table_FtpConfigList");
    DataTable ISPList = new DataTable("Table_ISPList");
    DataTable SelectISPList = new DataTable("Table_SelectISP");

    /// <summary>
    /// Base URL of every request; file names and list names are appended to it as they stand,
    /// followed by a timestamp query.
    /// </summary>
    private String ISP_URL = null;

    /// <summary>
    /// Column order matters: ReadDataToDataTable fills columns by position, so ISP0.DAT lines need
    /// exactly five tokens in the order Name, URL, Port, Number, State, and FtpConfig.ini lines
    /// exactly two.
    /// </summary>
    public DataMgr()
    {
        this.SelectISPList.Clear();
        this.FtpConfigList.Clear();
        this.ISPList.Clear();

        this.FtpConfigList.Columns.Add("Name", Type.GetType("System.String"));
        this.FtpConfigList.Columns.Add("Path", Type.GetType("System.String"));

        this.ISPList.Columns.Add("Name", Type.GetType("System.String"));
        this.ISPList.Columns.Add("URL", Type.GetType("System.String"));
        this.ISPList.Columns.Add("Port", Type.GetType("System.String"));
        this.ISPList.Columns.Add("Number", Type.GetType("System.String"));
        this.ISPList.Columns.Add("State", Type.GetType("System.String"));

        // Because these lists are static, building a new DataMgr drops any lists and continue
        // records another instance had prepared.
        s_List_UpdateFtp3.Clear();
        s_List_UpdateFtp2.Clear();
        s_List_UpdateFtp.Clear();
        s_UpdateFtp4 = null;

        s_List_Update3.Clear();
        s_List_Update2.Clear();
        s_List_Update.Clear();
        s_Update4 = null;

        this.SelectISPList.Columns.Add("Idx", Type.GetType("System.String"));
    }

    /// <summary>
    /// Order matters: InitISP sets ISP_URL, which ReadUpdate3List needs for its request, and both
    /// lists must be read before CompareUpdateFile compares them; the result is always true.
    /// </summary>
    public Boolean Init(Boolean iForceUpdate = false)
    {
        if (iForceUpdate)
        {
            // With the kind-1 record gone, ReadUpdate2List recreates it empty, and
            // CompareUpdateFile would queue every server entry even without the force flag.
            FileInfo m_Update2 = new FileInfo(ProgramMgr.AppPath + DataMgr.Update2_FilePath);
            if (File.Exists(m_Update2.FullName))
                File.Delete(m_Update2.FullName);
        }

        //isp 데이터 복구
        this.InitISP();
        //패치 데이터 획득
        this.ReadUpdate3List();
        this.ReadUpdate2List();
        this.CompareUpdateFile(iForceUpdate);
        return true;
    }

    /// <summary>
    /// The saved index is 0 when ISP1.dat is missing or holds no valid line, so the first ISP0.DAT
    /// row is the default server.
    /// </summary>
    public void InitISP()
    {
        //isp 데이터 획득
        this.ReadISPList();
        //선택했던 isp 획득
        int Idx = this.ReadSelectISPFromISP1DAT();
        //isp 변경
        this.ChangeISP(Idx);
    }

    public void ChangeISP(int aSelectISPIdx)
    {
        // The index must be within ISPList's rows; an index saved for a longer list makes the row
        // lookup throw.
        this.ISP_URL = Convert.ToString(this.ISPList.Rows[aSelectISPIdx]["URL"]);
    }

    /// <summary>
    /// Sends one request for the kind-0 server list with a 5-second timeout and returns true only
    /// when the server answers 200; any failure returns false.
    /// </summary>
    public Boolean TryConnectISP()
    {
        Boolean m_Check = false;
        // This sets the protocol for the whole process, not just this request, and every request
        // method here sets it again.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        // The OLE Automation date of the current time is appended as a query string, so each
        // request URL differs from the last.
        HttpWebRequest m_Resquest = (HttpWebRequest)WebRequest.Create(this.ISP_URL + DataMgr.UpdateFtp3_FilePath + "?" + DateTime.Now.ToOADate().ToString());
        try
        {
            m_Resquest.Credentials = CredentialCache.DefaultCredentials;
            m_Resquest.Timeout = 5000;
            // Non-success statuses raise a WebException from GetResponse, so they reach the catch
            // below rather than the status comparison.
            HttpWebResponse WebRes = (HttpWebResponse)m_Resquest.GetResponse();
            m_Check = WebRes.StatusCode == HttpStatusCode.OK;
            Console.WriteLine(WebRes.Server);
            WebRes.Close();
        }
        catch (WebException we)
        {
            // This exception will be raised if the server didn't return 200 - OK
            // Try to retrieve more information about the network error
            Console.WriteLine("A WebException has been caught.");
            Console.WriteLine(we.ToString());
            MessageBox.Show(we.ToString());

            // Only a protocol error carries a server response, so the status details are read just
            // in that case.
            if (we.Status == WebExceptionStatus.ProtocolError)
            {
                Console.Write("The server returned protocol error ");
                HttpWebResponse response = (HttpWebResponse)we.Response;
                Console.WriteLine((int)response.StatusCode + " - " + response.StatusCode);
                Console.WriteLine("Status Description : {0}", response.StatusDescription);
                response.Close();
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            m_Check = false;
        }

        return m_Check;
    }

    /// <summary>
    /// Fetches the kind-0 server list, loads the local kind-0 record, then builds s_List_UpdateFtp
    /// from them; InitISP must have set ISP_URL first.
    /// </summary>
    public void InitFtpDownload()
    {
        this.ReadUpdate3FtpList();
        this.ReadUpdateFtp2List();
        this.CompareUpdateFtpFile();
    }
    
    /// <summary>
    /// Downloads each file of s_List_UpdateFtp as kind 0, saving the kind-0 record after each
    /// success, and returns whether the list held any files at all, not whether every download
    /// succeeded.
    /// </summary>
    public Boolean DoUpdateFtpAll(BackgroundWorker iWorker)
    {
        CurrentState m_State = new CurrentState();

        // Loads updateFtp4.dat and keeps it only if it still matches a queued file and that file's
        // current length, so FileDownload can resume that one file.
        this.CheckUpdateFtp4DAT();
       
        for (int i = 0; i < s_List_UpdateFtp.Count; ++i)
        {
            //파일 다운로드
            LoadFileErrorCode errorCode = this.FileDownload(0, s_List_UpdateFtp[i], s_UpdateFtp4, ref m_State, iWorker, false);
            switch (errorCode)
            {
                case LoadFileErrorCode.OK:
                    {
                        // The record is saved after each file, so a run stopped midway keeps the
                        // files already finished out of the next to-fetch list.
                        this.WriteDownloadFileInfoToUpdate2DAT(0);
                        break;
                    }
                case LoadFileErrorCode.NO_FILE:
                case LoadFileErrorCode.NO_CONTENT:
                case LoadFileErrorCode.NO_VAILD_CONTENT:
                    {
                        // LoadFileErrorCode values are cast straight to ErrorCode for the message,
                        // so the two enums must keep matching values.
                        MessageMgr.ShowMessage((ErrorCode)errorCode, s_List_UpdateFtp[i].m_Name);
                        ProgramMgr.Close();
                        break;
                    }
            }
        }

        Boolean m_Check = s_List_UpdateFtp.Count > 0;

        //일단 신규 다운로드가 끝나면 ContinueData를 삭제한다.
        FileInfo m_FileCheck = new FileInfo(ProgramMgr.AppPath + DataMgr.UpdateFtp4_FilePath);
        if (File.Exists(m_FileCheck.FullName))
            File.Delete(m_FileCheck.FullName);


        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();

        //우선 업데이트 결과를 조정해준다.
        return m_Check;
    }
 
    /// <summary>
    /// Fetches the file named ProgramMgr.GameUpdater_FileName with the plain overload, deleting any
    /// local copy first; the request uses only the file-name part while the save path keeps the
    /// full relative path under AppPath.
    /// </summary>
    public bool TryDownLoadGameUpdater()
    {
        bool m_IsOk = false;

        string m_Path = ProgramMgr.GameUpdater_FileName;

        LoadFileErrorCode errorCode = this.FileDownload(
            m_Path, 
            Path.GetFileName(m_Path), 
            true);
        
        switch (errorCode)
        {
            case LoadFileErrorCode.OK:
                {
                    m_IsOk = true;
                    break;
                }
            case LoadFileErrorCode.NO_FILE:
            case LoadFileErrorCode.NO_CONTENT:
            case LoadFileErrorCode.NO_VAILD_CONTENT:
                {
                    MessageMgr.ShowMessage((ErrorCode)errorCode, m_Path);
                    ProgramMgr.Close();
                    break;
                }
        }

        return m_IsOk;
    }

    public DataTable GetISPList()
    {
        return this.ISPList;
    }

    /// <summary>
    /// Reads the whole contract file, parses it as a table of UTF-16 text records and returns the
    /// first record's text, or "" when the table is empty; a missing file shows a message and calls
    /// ProgramMgr.Close.
    /// </summary>
    public string LoadContract()
    {
        FileInfo m_FileCheck = new FileInfo(ProgramMgr.AppPath + this.Contract_FilePath);
        string m_Contract = "";

        if (File.Exists(m_FileCheck.FullName))
        {
            using (FileStream fs = new FileStream(ProgramMgr.AppPath + this.Contract_FilePath, FileMode.Open))
            {
                byte[] m_Data = new byte[fs.Length];
                fs.Read(m_Data, 0, (int)fs.Length);
                // ReadTextDataArray throws when bytes remain after the last record, and that
                // exception is not caught here.
                RTextData[] m_TextData = DataMgr.ReadTextDataArray(m_Data);
                if (m_TextData.Length != 0)
                {
                    m_Contract = m_TextData[0].str;
                }
            }
        }
        else
        {
            MessageMgr.ShowMessage(ErrorCode.NO_FILE, m_FileCheck.FullName);
            ProgramMgr.Close();
        }

        return m_Contract;
    }

    public string GetBulletinPath()
    {
        return ProgramMgr.AppPath + DataMgr.Bulletin_FilePath;
    }

    /// <summary>
    /// Downloads each kind-1 file of s_List_Update, unpacking .gz files, and saves the kind-1
    /// record after each success; progress starts at 0 and ends at 100 around the loop.
    /// </summary>
    public void DoUpdateAll(BackgroundWorker iWorker, ref PictureBox iProgressBarImg, Boolean iIsContinue = false)
    {
        CurrentState m_State = new CurrentState();

        DataMgr.BgWorkerReportProgress(iWorker, 0, m_State, THREADSLEEPTIME);

        // Only with iIsContinue is update4.dat read; otherwise s_Update4 stays as it is, null
        // after the constructor or a finished run.
        if (iIsContinue)
            this.CheckUpdate4DAT();

        for (int i = 0; i < s_List_Update.Count; ++i)
        {
            m_State.m_FileName = s_List_Update[i].m_Name;
            // The overall percent is the share of files already finished, taken before this file
            // starts: the third of four files, i = 2, reports 50.
            m_State.m_CurPercent = (Int32)(((float)i / s_List_Update.Count) * 100.0f);

            // The unpack counters are reset for every file so the progress display does not show
            // the previous pack's figures.
            m_State.m_Decompress_TotalCount = 0;
            m_State.m_Decompress_CurCount = 0;
            m_State.m_Decompress_FileName = "";

            DataMgr.BgWorkerReportProgress(iWorker, m_State.m_CurPercent, m_State, THREADSLEEPTIME);

            //파일 다운로드
            LoadFileErrorCode errorCode = this.FileDownload(1, s_List_Update[i], s_Update4, ref m_State, iWorker, false);
            switch (errorCode)
            {
                case LoadFileErrorCode.OK:
                    {
                        // A pack is recorded only once it is unpacked, so a pack that failed is fetched again.
                        if (System.IO.Path.GetExtension(s_List_Update[i].m_Name) == ".gz")
                        {
                            // The list name loses its leading backslash and is appended to
                            // AppPath, the same save path FileDownload used for it.
                            DataMgr.DecompressFile(new FileInfo(ProgramMgr.AppPath + s_List_Update[i].m_Name.TrimStart(new char[] { '\\' })), ref m_State, iWorker, ref iProgressBarImg);
                        }
                        // FileDownload has already updated the in-memory kind-1 record list; this
                        // writes that whole list to update2.dat.
                        this.WriteDownloadFileInfoToUpdate2DAT(1);
                        break;
                    }
                case LoadFileErrorCode.NO_FILE:
                case LoadFileErrorCode.NO_CONTENT:
                case LoadFileErrorCode.NO_VAILD_CONTENT:
                    {
                        MessageMgr.ShowMessage((ErrorCode)errorCode, s_List_Update[i].m_Name);
                        ProgramMgr.Close();
                        break;
                    }
            }
        }

        DataMgr.BgWorkerReportProgress(iWorker, 100, m_State, THREADSLEEPTIME);

        //일단 신규 다운로드가 끝나면 ContinueData를 삭제한다.
        FileInfo m_FileCheck = new FileInfo(ProgramMgr.AppPath + DataMgr.Update4_FilePath);
        if (File.Exists(m_FileCheck.FullName))
            File.Delete(m_FileCheck.FullName);
        s_Update4 = null;


        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
    }

    /// <summary>
    /// True only when the file at AppPath plus Game_FilePath exists; Game_FilePath must already be
    /// set.
    /// </summary>
    public Boolean CheckIsCanRunGame()
    {
        FileInfo m_FileCheck = new FileInfo(ProgramMgr.AppPath + DataMgr.Game_FilePath);

        if (!File.Exists(m_FileCheck.FullName))
            return false;

        return true;
    }

    public void RunGame()
    {
        // Game_FilePath keeps its leading backslash, so AppPath must not end with one for the path
        // to have a single separator.
        ProgramMgr.RunProcess(ProgramMgr.AppPath + DataMgr.Game_FilePath, true);
    }

    /// <summary>
    /// Overwrites ISP1.dat with the index as one line, which ReadSelectISPFromISP1DAT later reads
    /// back as the single Idx column.
    /// </summary>
    public void WriteSelectISP2ISP1DAT(Int32 iSelectIdx)
    {
        using (StreamWriter writer = new StreamWriter(new FileInfo(ProgramMgr.AppPath + DataMgr.SelectISP_FilePath).FullName, false))
        {
            writer.WriteLine(iSelectIdx.ToString());
            writer.Close();
        }
    }

    private Int32 ReadSelectISPFromISP1DAT()
    {
        Int32 m_Idx = 0;

        // A null end string makes the table read stop at end of file, and the file is not created
        // when missing, so a first run falls back to index 0.
        LoadFileErrorCode errorCode = this.LocalFileToMakeDataTable(DataMgr.SelectISP_FilePath, ref this.SelectISPList, null, false);
        if (errorCode == LoadFileErrorCode.OK)
        {
            if (this.SelectISPList.Rows.Count > 0)
            {
                // The Idx column accepts any single token, so a non-numeric line makes Int32.Parse
                // throw here.
                m_Idx = Int32.Parse(SelectISPList.Rows[0]["Idx"].ToString());
            }
        }

        return m_Idx;
    }

    /// <summary>
    /// Replaces whatever path ReadFtpConfigList set with this fixed one.
    /// </summary>
    public void SetGame_FilePath()
    {
        DataMgr.Game_FilePath = "\\HEM_TH.exe";
    }

    /// <summary>
    /// Reads FtpConfig.ini up to a line reading exactly "end" and takes rows by position: row 0 the
    /// official URL, row 1 the account URL, row 2 the game path and row 3 the contract path, each
    /// from the second token.
    /// </summary>
    public void ReadFtpConfigList()
    {
        LoadFileErrorCode errorCode = this.LocalFileToMakeDataTable(DataMgr.FtpConfig_FilePath, ref this.FtpConfigList, "end", false);
        switch (errorCode)
        {
            case LoadFileErrorCode.OK:
                {
                    break;
                }
            case LoadFileErrorCode.NO_FILE:
            case LoadFileErrorCode.NO_CONTENT:
            case LoadFileErrorCode.NO_VAILD_CONTENT:
                {
                    MessageMgr.ShowMessage((ErrorCode)errorCode, DataMgr.FtpConfig_FilePath);
                    ProgramMgr.Close();
                    break;
                }
        }

        // At least four valid rows are needed; with fewer, a row lookup throws; a config line
        // "Game game.exe" in the third row gives Game_FilePath "\game.exe".
        ProgramMgr.OfficialURL = this.FtpConfigList.Rows[0].ItemArray[1].ToString();
        ProgramMgr.AccountURL = this.FtpConfigList.Rows[1].ItemArray[1].ToString();
        DataMgr.Game_FilePath = "\\" + this.FtpConfigList.Rows[2].ItemArray[1].ToString();
        this.Contract_FilePath = "\\" + this.FtpConfigList.Rows[3].ItemArray[1].ToString();
    }

    /// <summary>
    /// ISP0.DAT lines need five tokens each; an unreadable or rowless file shows a message and
    /// calls ProgramMgr.Close.
    /// </summary>
    private void ReadISPList()
    {
        LoadFileErrorCode errorCode = this.LocalFileToMakeDataTable(DataMgr.ISP_FilePath, ref this.ISPList, "end", false);
        switch (errorCode)
        {
            case LoadFileErrorCode.OK:
                {
                    break;
                }
            case LoadFileErrorCode.NO_FILE:
            case LoadFileErrorCode.NO_CONTENT:
            case LoadFileErrorCode.NO_VAILD_CONTENT:
                {
                    MessageMgr.ShowMessage((ErrorCode)errorCode, DataMgr.ISP_FilePath);
                    ProgramMgr.Close();
                    break;
                }
        }
    }

    /// <summary>
    /// An empty or null server list still counts as OK here, and unlike ReadUpdate3List a failure
    /// only shows a message, without closing.
    /// </summary>
    private void ReadUpdate3FtpList()
    {
        LoadFileErrorCode errorCode = this.DownloadFileToMakeDataList(DataMgr.UpdateFtp3_FilePath, ref s_List_UpdateFtp3);
        switch (errorCode)
        {
            case LoadFileErrorCode.OK:
                {
                    break;
                }
            case LoadFileErrorCode.NO_FILE:
            case LoadFileErrorCode.NO_CONTENT:
            case LoadFileErrorCode.NO_VAILD_CONTENT:
                {
                    MessageMgr.ShowMessage((ErrorCode)errorCode, DataMgr.UpdateFtp3_FilePath);
                    break;
                }
        }
    }


    /// <summary>
    /// A missing record file is created empty first, so NO_FILE means the create failed; an empty
    /// record gives NO_VAILD_CONTENT, which is ignored and leads to every server file being queued.
    /// </summary>
    private void ReadUpdateFtp2List()
    {
        LoadFileErrorCode errorCode = this.LocalFileToMakeUpdateDataList(DataMgr.UpdateFtp2_FilePath, ref s_List_UpdateFtp2, null, true);
        if (errorCode == LoadFileErrorCode.NO_FILE)
        {
            MessageMgr.ShowMessage(ErrorCode.NO_FILE, DataMgr.UpdateFtp2_FilePath);
        }
    }

    /// <summary>
    /// Queues each server entry whose name has no record, or whose record's MD5 or length differs,
    /// and always queues the three names listed below; a server entry "\a.dat" of length 10 with a
    /// record of length 9 is queued, with a record of length 10 and the same MD5 it is not.
    /// </summary>
    private void CompareUpdateFtpFile()
    {
        s_List_UpdateFtp.Clear();
        // The server list can be null when its JSON is the literal null, and then nothing is
        // queued.
        if (s_List_UpdateFtp3 == null)
        {
            return;
        }

        for (int i = 0; i < s_List_UpdateFtp3.Count; ++i)
        {
            UpdateFileInfo m_DataOnServer = s_List_UpdateFtp3[i];
            // With no records at all, every server entry is queued without comparing.
            if (s_List_UpdateFtp2.Count == 0)
            {
                s_List_UpdateFtp.Add(m_DataOnServer);
            }
            else
            {
                bool m_bCheck = false;
                for (int j = 0; j < s_List_UpdateFtp2.Count; ++j)
                {
                    if (m_DataOnServer.m_Name == s_List_UpdateFtp2[j].m_Name)
                    {
                        // These three names are queued even when their record matches, so they are
                        // fetched on every run.
                        if (m_DataOnServer.m_Name == "\\ISP0.DAT" || m_DataOnServer.m_Name == "\\HyData\\server.ini" || m_DataOnServer.m_Name == "\\HyData\\myfiles.txt")
                        {
                            m_bCheck = false;
                            break;
                        }
                        
                        if (m_DataOnServer.m_MD5 == s_List_UpdateFtp2[j].m_MD5 &&
                            m_DataOnServer.m_Length == s_List_UpdateFtp2[j].m_Length)
                        {
                            m_bCheck = true;
                        }
                        // Only the first record with a matching name is compared.
                        break;
                    }
                }
                if (!m_bCheck)
                {
                    s_List_UpdateFtp.Add(m_DataOnServer);
                }
            }
        }

        // These names are added even when absent from the server list, so they are requested on
        // every kind-0 run.
        this.AddExceptionFile("\\ISP0.DAT");
        this.AddExceptionFile("\\HyData\\server.ini");
        this.AddExceptionFile("\\HyData\\myfiles.txt");
    }

    /// <summary>
    /// Appends an entry with empty MD5 and length 0 only when no queued entry already has that
    /// name, so no duplicate is added; FileDownload skips its length check for these same three
    /// names, which is what lets a length-0 entry succeed.
    /// </summary>
    private void AddExceptionFile(String iFileName)
    {
        Int32 m_FindIdx = s_List_UpdateFtp.FindIndex((m_DataInfo) =>
        {
            return m_DataInfo.m_Name == iFileName;
        });

        if (m_FindIdx == -1)
        {
            UpdateFileInfo m_ExceptionData = new UpdateFileInfo(iFileName, "", 0);
            s_List_UpdateFtp.Add(m_ExceptionData);
        }
    }

    /// <summary>
    /// Unlike the kind-0 list, a kind-1 server list that cannot be fetched or parsed closes the
    /// program through ProgramMgr.Close.
    /// </summary>
    private void ReadUpdate3List()
    {
        LoadFileErrorCode errorCode = this.DownloadFileToMakeDataList(DataMgr.Update3_FilePath, ref s_List_Update3);
        switch (errorCode)
        {
            case LoadFileErrorCode.OK:
                {
                    break;
                }
            case LoadFileErrorCode.NO_FILE:
            case LoadFileErrorCode.NO_CONTENT:
            case LoadFileErrorCode.NO_VAILD_CONTENT:
                {
                    MessageMgr.ShowMessage((ErrorCode)errorCode, DataMgr.Update3_FilePath);
                    ProgramMgr.Close();
                    break;
                }
        }
    }


    private void ReadUpdate2List()
    {
        LoadFileErrorCode errorCode = this.LocalFileToMakeUpdateDataList(DataMgr.Update2_FilePath, ref s_List_Update2, null, true);
        if (errorCode == LoadFileErrorCode.NO_FILE)
        {
            MessageMgr.ShowMessage(ErrorCode.NO_FILE, DataMgr.Update2_FilePath);
        }
    }

    /// <summary>
    /// Same comparison as CompareUpdateFtpFile without the always-fetched names; with iForceUpdate
    /// every server entry is queued whatever the records say.
    /// </summary>
    private void CompareUpdateFile(Boolean iForceUpdate)
    {
        s_List_Update.Clear();
        if (s_List_Update3 == null)
        {
            return;
        }

        for (int i = 0; i < s_List_Update3.Count; ++i)
        {
            UpdateFileInfo m_DataOnServer = s_List_Update3[i];

            if ((s_List_Update2.Count == 0) || iForceUpdate)
            {
                s_List_Update.Add(m_DataOnServer);
            }
            else
            {
                bool m_bCheck = false;
                for (int j = 0; j < s_List_Update2.Count; ++j)
                {
                    if (m_DataOnServer.m_Name == s_List_Update2[j].m_Name)
                    {
                        if (m_DataOnServer.m_MD5 == s_List_Update2[j].m_MD5 &&
                            m_DataOnServer.m_Length == s_List_Update2[j].m_Length)
                        {
                            m_bCheck = true;
                        }
                        break;
                    }
                }
                if (!m_bCheck)
                {
                    s_List_Update.Add(m_DataOnServer);
                }
            }
        }
    }

    /// <summary>
    /// One 8192-byte buffer serves every download and copy of this instance, so two downloads must
    /// not run on the same DataMgr at once.
    /// </summary>
    private byte[] buffer = new byte[8192];

    /// <summary>
    /// Path: check the name stays inside AppPath, create its folder, keep a copy of the current
    /// file if the continue record names it, fetch the whole body into memory, check its length,
    /// then truncate and write the body in 8192-byte chunks, saving a continue record after each,
    /// and finally update the in-memory record list; returns NO_FILE for request failures,
    /// NO_CONTENT for empty bodies or exceptions, NO_VAILD_CONTENT for a path outside AppPath or a
    /// length mismatch.
    /// </summary>
    private LoadFileErrorCode FileDownload(
        byte iKind,
        UpdateFileInfo iDataInfo,
        ContinueFileInfo iContinueDataInfo,
        ref CurrentState iState,
        BackgroundWorker iWorker,
        bool iDeleteBeforeCreate = false)
    {
        string Path = iDataInfo.m_Name;
        // The listed length is kept as text and later compared with the response length's text, so
        // both must be plain decimal numbers.
        string m_Size = iDataInfo.m_Length.ToString();

        // A list name that resolves outside AppPath, for example one climbing out with "..", is
        // refused before anything is created or requested.
        if (!DataMgr.IsInsideAppPath(ProgramMgr.AppPath + Path.TrimStart(new char[] { '\\' })))
        {
            return LoadFileErrorCode.NO_VAILD_CONTENT;
        }

        // The list names use backslashes; as a local path the name takes this system's separator.
        string m_LocalPath = Path.TrimStart(new char[] { '\\' }).Replace('\\', System.IO.Path.DirectorySeparatorChar);
        if (Path != "")
        {
            string m_PathName = System.IO.Path.GetDirectoryName(m_LocalPath);
            m_PathName = m_PathName.TrimStart(new char[] { '\\' });
            if (m_PathName != "")
            {
                m_PathName = System.IO.Path.Combine(ProgramMgr.AppPath, m_PathName);
                if (!Directory.Exists(m_PathName))
                {
                    Directory.CreateDirectory(m_PathName);
                }
            }
        }

        string m_SavePath = ProgramMgr.AppPath + Path.TrimStart(new char[] { '\\' });
        // The temporary copy sits beside the target with "Temp" before its name: "\data\a.pak"
        // gives "data\Tempa.pak" under AppPath.
        string m_Temp_Path = System.IO.Path.GetDirectoryName(m_LocalPath) + "\\Temp" + System.IO.Path.GetFileName(m_LocalPath);
        m_Temp_Path = System.IO.Path.Combine(ProgramMgr.AppPath, m_Temp_Path.TrimStart(new char[] { '\\' }));

        try
        {
            // Delete previously existing file first, if exists.
            if (iDeleteBeforeCreate && File.Exists(m_SavePath))
            {
                File.Delete(m_SavePath);
            }

            if (iContinueDataInfo != null)
            {
                // Only the file that the continue data names is continued.
                if (File.Exists(m_SavePath) && iContinueDataInfo.m_Name == Path)
                {
                    using (FileStream source = System.IO.File.Open(m_SavePath, System.IO.FileMode.Open))
                    {
                        using (FileStream destination = new FileStream(m_Temp_Path, FileMode.Create, FileAccess.Write))
                        {
                            source.CopyTo(destination);
                            destination.Close();
                        }

                        source.Close();
                    }
                }
                else
                {
                    iContinueDataInfo = null;
                }
            }

            // The file is emptied only once the new content has arrived, so a failed request keeps it.
            using (FileStream fs = new FileStream(m_SavePath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                // The list name, with its leading backslash, is appended to ISP_URL as it stands.
                HttpWebRequest m_Resquest = (HttpWebRequest)WebRequest.Create(ISP_URL + Path + "?" + DateTime.Now.ToOADate().ToString());
                m_Resquest.Credentials = CredentialCache.DefaultCredentials;
                HttpWebResponse m_Response = null;

                try
                {
                    m_Response = (HttpWebResponse)m_Resquest.GetResponse();
                    if (m_Response.StatusCode == HttpStatusCode.NotFound)
                    {
                        fs.Close();
                        m_Response.Close();
                        return LoadFileErrorCode.NO_FILE;
                    }
                }
                catch
                {
                    fs.Close();
                    if (m_Response != null)
                        m_Response.Close();
                    return LoadFileErrorCode.NO_FILE;
                }

                // 사이즈 받기
                using (Stream stream = m_Response.GetResponseStream())
                {
                    // 사이즈 확인
                    ulong m_ContentLength = Convert.ToUInt64(m_Response.ContentLength);

                    // The memory buffer is sized to the announced length, so a body over
                    // Int32.MaxValue bytes throws here and ends as NO_CONTENT.
                    using (MemoryStream m_StreamTemp = new MemoryStream(Convert.ToInt32(m_ContentLength)))
                    {
                        int read = 0;

                        iState.m_CurSize = (ulong)read;
                        iState.m_Totalsize = m_ContentLength;

                        do
                        {
                            read = stream.Read(buffer, 0, buffer.Length);

                            if (read > 0)
                            {
                                m_StreamTemp.Write(buffer, 0, read);
                            }

                            //패치 모듈만 준비 단계가 들어간다.
                            if (iState.m_State != ShowMessage.DOWNLOADING_FILE)
                                iState.m_State = ShowMessage.DOWNLOADING_FILE;

                            iState.m_CurSize += (ulong)read;

                            float m_Cur = (float)iState.m_CurSize;
                            float m_Total = (float)iState.m_Totalsize;
                            // The download percent is bytes read over the announced length: 4096
                            // of 16384 bytes gives 25.
                            iState.m_CurPercent = (int)((m_Cur / m_Total) * 100.0f);

                            if (iWorker != null)
                            {
                                DataMgr.BgWorkerReportProgress(iWorker, iState.m_CurPercent, iState, THREADSLEEPTIME_DOWNLOAD);
                            }

                        } while (read > 0);

                        m_StreamTemp.Seek(0, System.IO.SeekOrigin.Begin);

                        // An empty body is refused before the local file is touched.
                        if (m_ContentLength == 0)
                        {
                            fs.Close();
                            m_Response.Close();
                            return LoadFileErrorCode.NO_CONTENT;
                        }
                        // The announced length must equal the listed length except for the three
                        // always-fetched names; a listed 1000 against a received 999 returns
                        // NO_VAILD_CONTENT with the local file unchanged.
                        if (m_ContentLength.ToString() != m_Size &&
                            iDataInfo.m_Name != "\\ISP0.DAT" &&
                            iDataInfo.m_Name != "\\HyData\\server.ini" &&
                            iDataInfo.m_Name != "\\HyData\\myfiles.txt")
                        {
                            fs.Close();
                            m_Response.Close();
                            return LoadFileErrorCode.NO_VAILD_CONTENT;
                        }

                        // Truncation happens only after every check has passed.
                        fs.SetLength(0);
                        int nReceiverd = 0;
                        int nReceiverdTotal = 0;
                        int nContinueSize = 0;

                        // When resuming, the saved copy is written back and deleted, then both the
                        // file and the memory buffer move to the recorded size so only the rest is
                        // written: a record of 16384 for a 40000-byte body writes the last 23616
                        // bytes, with the running total starting at 16384.
                        if (iContinueDataInfo != null)
                        {
                            using (FileStream source = System.IO.File.Open(m_Temp_Path, System.IO.FileMode.Open))
                            {
                                source.CopyTo(fs);
                                source.Close();
                                File.Delete(m_Temp_Path);
                            }

                            if (iContinueDataInfo.m_Name == Path)
                            {
                                nContinueSize = (int)iContinueDataInfo.m_CurrentSize;
                                if (nContinueSize < (int)m_ContentLength)
                                {
                                    fs.Seek(nContinueSize, System.IO.SeekOrigin.Begin);
                                    nReceiverdTotal = nContinueSize;
                                    m_StreamTemp.Seek(nContinueSize, System.IO.SeekOrigin.Begin);
                                }
                            }
                        }

                        // When the recorded size reaches or passes the body length nothing more is
                        // written, and the progress is set to complete.
                        if (nContinueSize < (int)m_ContentLength)
                        {
                            do
                            {
                                nReceiverd = m_StreamTemp.Read(buffer, 0, buffer.Length);
                                nReceiverdTotal += nReceiverd;
                                fs.Write(buffer, 0, nReceiverd);

                                // The continue record is rewritten after every chunk, including
                                // the final zero-byte read, with the total bytes now in the file;
                                // a 1,048,576-byte file writes it 129 times.
                                WriteDownloadFileToUpdateFtp4DAT(iKind, iDataInfo, nReceiverdTotal);

                                //패치 모듈만 준비 단계가 들어간다.
                                if (iState.m_State != ShowMessage.WRITING_FILE)
                                    iState.m_State = ShowMessage.WRITING_FILE;

                                iState.m_CurSize = (ulong)nReceiverdTotal;
                                iState.m_Totalsize = m_ContentLength;

                                float m_Cur = (float)iState.m_CurSize;
                                float m_Total = (float)iState.m_Totalsize;
                                iState.m_CurPercent = (int)((m_Cur / m_Total) * 100.0f);

                                if (iWorker != null)
                                {
                                    DataMgr.BgWorkerReportProgress(iWorker, iState.m_CurPercent, iState, THREADSLEEPTIME_DOWNLOAD);
                                }
                            } while (nReceiverd > 0);
                        }
                        else
                        {
                            iState.m_CurSize = m_ContentLength;
                            iState.m_Totalsize = m_ContentLength;
                        }
                        m_StreamTemp.Close();
                    }
                    stream.Close();
                }

                m_Response.Close();
                fs.Close();
            }

            // Only the in-memory record list changes here; the caller writes it to disk.
            this.UpdateDownloadFileInfoToUpdate2DAT(iDataInfo, iKind);

            return LoadFileErrorCode.OK;
        }
        catch (Exception e)
        {
            MessageBox.Show(e.Message);
            return LoadFileErrorCode.NO_CONTENT;
        }
    }

    /// <summary>
    /// A plain fetch of iName saved to AppPath plus iPath, with no path check, continue record,
    /// length check, progress report or record update; returns NO_FILE for a failed request,
    /// NO_CONTENT for an empty body or any exception.
    /// </summary>
    private LoadFileErrorCode FileDownload(
        string iPath,
        string iName,
        bool iDeleteBeforeCreate = false)
    {
        // A folder is created only when the local path differs from the requested name.
        if (String.Compare(iPath, iName) != 0)
        {
            string m_PathName = System.IO.Path.GetDirectoryName(iPath);
            if (m_PathName != "")
            {
                if (!Directory.Exists(m_PathName))
                {
                    Directory.CreateDirectory(m_PathName);
                }
            }
        }

        // Path.Combine returns iPath alone when it is rooted, so a rooted iPath is saved outside
        // AppPath.
        string m_SavePath = System.IO.Path.Combine(ProgramMgr.AppPath, iPath);

        try
        {
            // Delete previously existing file first, if exists.
            if (iDeleteBeforeCreate && File.Exists(m_SavePath))
            {
                File.Delete(m_SavePath);
            }

            // The file is emptied only once the new content has arrived, so a failed request keeps it.
            using (FileStream fs = new FileStream(m_SavePath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                HttpWebRequest m_Resquest = (HttpWebRequest)WebRequest.Create(ISP_URL + iName + "?" + DateTime.Now.ToOADate().ToString());
                m_Resquest.Credentials = CredentialCache.DefaultCredentials;
                HttpWebResponse m_Response = null;

                try {
                    m_Response = (HttpWebResponse)m_Resquest.GetResponse();
                    if(m_Response.StatusCode == HttpStatusCode.NotFound)
                    {
                        fs.Close();
                        m_Response.Close();
                        return LoadFileErrorCode.NO_FILE;
                    }
                }
                catch {
                    fs.Close();
                    if (m_Response != null)
                        m_Response.Close();
                    return LoadFileErrorCode.NO_FILE;
                }

                // 사이즈 받기
                using (Stream stream = m_Response.GetResponseStream())
                {
                    // 사이즈 확인
                    ulong m_ContentLength = Convert.ToUInt64(m_Response.ContentLength);
                  
                    using (MemoryStream m_StreamTemp = new MemoryStream(Convert.ToInt32(m_ContentLength)))
                    {
                        int read = 0;
                        do
                        {
                            read = stream.Read(buffer, 0, buffer.Length);
                            if (read > 0)
                            {
                                m_StreamTemp.Write(buffer, 0, read);
                            }
                        } while (read > 0);
                        m_StreamTemp.Seek(0, System.IO.SeekOrigin.Begin);
                        // An empty body is refused before truncation, so the existing local file
                        // keeps its content.
                        if (m_ContentLength == 0)
                        {
                            fs.Close();
                            m_Response.Close();
                            return LoadFileErrorCode.NO_CONTENT;
                        }

                        fs.SetLength(0);
                        int nReceiverd = 0;
                        int nReceiverdTotal = 0;
                        if(0 < (int)m_ContentLength)
                        {
                            do
                            {
                                nReceiverd = m_StreamTemp.Read(buffer, 0, buffer.Length);
                                nReceiverdTotal += nReceiverd;
                                fs.Write(buffer, 0, nReceiverd);
                            } while (nReceiverd > 0);
                        }
                        m_StreamTemp.Close();
                    }
                    stream.Close();
                }

                m_Response.Close();
                fs.Close();
            }

            return LoadFileErrorCode.OK;
        }
        catch
        {
            return LoadFileErrorCode.NO_CONTENT;
        }
    }
        
    /// <summary>
    /// Fetches a JSON array of file entries and replaces the referenced list with the parsed
    /// result; an empty or null result is accepted only for the two server lists update3.dat and
    /// updateFTP3.dat and gives NO_VAILD_CONTENT for any other name.
    /// </summary>
    private LoadFileErrorCode DownloadFileToMakeDataList(
        string iFilePath,
        ref List<UpdateFileInfo> iDataList,
        string iEndStr = null)
    {
        // The list is emptied first, so a failed fetch or parse leaves it empty rather than
        // holding the previous contents.
        iDataList.Clear();

        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

        HttpWebRequest m_Resquest = (HttpWebRequest)WebRequest.Create(ISP_URL + iFilePath + "?" + DateTime.Now.ToOADate().ToString());
        m_Resquest.Credentials = CredentialCache.DefaultCredentials;
        HttpWebResponse m_Response = null;

        try
        {
            m_Response = (HttpWebResponse)m_Resquest.GetResponse();
            if (m_Response.StatusCode == HttpStatusCode.NotFound)
            {
                m_Response.Close();
                return LoadFileErrorCode.NO_FILE;
            }
        }
        catch
        {
            // Request failures return without a message; the callers decide whether to show one.
            return LoadFileErrorCode.NO_FILE;
        }

        // 사이즈 받기
        using (Stream stream = m_Response.GetResponseStream())
        {
            //파일 읽기
            using (MemoryStream m_StreamTemp = new MemoryStream(Convert.ToInt32(m_Response.ContentLength)))
            {
                int read = 0;
                do
                {
                    read = stream.Read(buffer, 0, buffer.Length);
                    if (read > 0)
                    {
                        m_StreamTemp.Write(buffer, 0, read);
                    }
                } while (read > 0);
                m_StreamTemp.Seek(0, System.IO.SeekOrigin.Begin);

                using (StreamReader reader = new StreamReader(m_StreamTemp, Encoding.GetEncoding("UTF-8")))
                {
                    string m_ReadStr = reader.ReadToEnd();
                    if (m_ReadStr == null)
                    {
                        m_Response.Close();
                        return LoadFileErrorCode.NO_CONTENT;
                    }

                    try
                    {
                        // Assigning through ref points the caller's static list field at the newly
                        // parsed list, which is null when the JSON is the literal null.
                        iDataList = JsonConvert.DeserializeObject<List<UpdateFileInfo>>(m_ReadStr);
                    }
                    catch (Exception ex)
                    {
                        Console.Write(ex.ToString());
                        // A parse error returns before the response is closed, leaving the list
                        // emptied.
                        return LoadFileErrorCode.NO_VAILD_CONTENT;
                    }

                    reader.Close();
                }

                m_StreamTemp.Close();
            }
            stream.Close();
        }
        m_Response.Close();

        //파일의 오브젝트가 없는데 패치 미들에서 사용할 때
        //오브젝트가 null이 아니고 오브젝트 카운트가 0이면 실패임
        if (iDataList == null || (iDataList != null && iDataList.Count == 0))
        {
            if (iFilePath != DataMgr.Update3_FilePath && 
                iFilePath != DataMgr.UpdateFtp3_FilePath)
            {
                return LoadFileErrorCode.NO_VAILD_CONTENT;
            }
        }

        return LoadFileErrorCode.OK;
    }

    /// <summary>
    /// Reads one JSON continue record from a local file; the output is set to null first, so any
    /// failure leaves no record, and a parse that yields null gives NO_CONTENT.
    /// </summary>
    private LoadFileErrorCode LocalFileToMakeContinueDataList(
        string iFilePath,
        ref ContinueFileInfo iDataInfo,
        string iEndStr = null,
        bool iCreateWhenNotFind = false)
    {
        iDataInfo = null;

        FileInfo m_FileCheck = new FileInfo(ProgramMgr.AppPath + iFilePath);

        if (!File.Exists(m_FileCheck.FullName))
        {
            // With iCreateWhenNotFind a missing file is created empty and then read; both callers
            // here pass false, so a missing file gives NO_FILE.
            if (iCreateWhenNotFind)
            {
                using (FileStream fs = File.Create(m_FileCheck.FullName))
                {
                    fs.Close();

                    if (!File.Exists(m_FileCheck.FullName))
                    {
                        return LoadFileErrorCode.NO_FILE;
                    }
                }
            }
            else
            {
                return LoadFileErrorCode.NO_FILE;
            }
        }

        using (FileStream fs = m_FileCheck.OpenRead())
        {
            using (StreamReader reader = new StreamReader(fs, Encoding.GetEncoding("UTF-8")))
            {
                string m_ReadStr;
                m_ReadStr = reader.ReadToEnd();
                if (m_ReadStr == null)
                {
                    return LoadFileErrorCode.NO_CONTENT;
                }

                try
                {
                    iDataInfo = JsonConvert.DeserializeObject<ContinueFileInfo>(m_ReadStr);
                }
                catch (Exception ex)
                {
                    Console.Write(ex.ToString());
                    return LoadFileErrorCode.NO_VAILD_CONTENT;
                }

                reader.Close();
            }

            fs.Close();
        }

        if (iDataInfo == null)
        {
            return LoadFileErrorCode.NO_CONTENT;
        }

        return LoadFileErrorCode.OK;
    }

    /// <summary>
    /// Reads a local JSON array of file entries; an empty file skips parsing, and a parse error is
    /// only logged, so both leave the list empty and return NO_VAILD_CONTENT.
    /// </summary>
    private LoadFileErrorCode LocalFileToMakeUpdateDataList(
        string iFilePath,
        ref List<UpdateFileInfo> iDataList,
        string iEndStr = null,
        bool iCreateWhenNotFind = false)
    {
        // Clearing first means every failure path leaves the list empty rather than holding older
        // entries.
        iDataList.Clear();

        FileInfo m_FileCheck = new FileInfo(ProgramMgr.AppPath + iFilePath);

        if (!File.Exists(m_FileCheck.FullName))
        {
            if (iCreateWhenNotFind)
            {
                using (FileStream fs = File.Create(m_FileCheck.FullName))
                {
                    fs.Close();

                    if (!File.Exists(m_FileCheck.FullName))
                    {
                        return LoadFileErrorCode.NO_FILE;
                    }
                }
            }
            else
            {
                return LoadFileErrorCode.NO_FILE;
            }
        }

        using (FileStream fs = m_FileCheck.OpenRead())
        {
            using (StreamReader reader = new StreamReader(fs, Encoding.GetEncoding("UTF-8")))
            {
                string m_ReadStr;
                m_ReadStr = reader.ReadToEnd();
                if (m_ReadStr == null)
                {
                    return LoadFileErrorCode.NO_CONTENT;
                }
                else
                {
                    if(m_ReadStr != "")
                    {
                        try
                        {
                            // A successful parse replaces the referenced list, so the caller's
                            // static field now holds the parsed object.
                            iDataList = JsonConvert.DeserializeObject<List<UpdateFileInfo>>(m_ReadStr);
                        }
                        catch (Exception ex)
                        {
                            //아에 값이 없는거다.
                            Console.WriteLine(ex.ToString());
                        }
                    }
                }

                reader.Close();
            }

            fs.Close();
        }

        //파일의 오브젝트가 없는데 패치 미들에서 사용할 때
        //오브젝트가 null이 아니고 오브젝트 카운트가 0이면 실패임
        if (iDataList.Count == 0)
        {
            return LoadFileErrorCode.NO_VAILD_CONTENT;
        }

        return LoadFileErrorCode.OK;
    }

    /// <summary>
    /// Reads text lines into a table until a line equal to iEndStr, adding each line whose token
    /// count matches the column count; the read stops early once three lines in total have been
    /// rejected, and no rows at all gives NO_VAILD_CONTENT.
    /// </summary>
    private LoadFileErrorCode LocalFileToMakeDataTable(
        string iFilePath,
        ref DataTable iDataList,
        string iEndStr = null,
        bool iCreateWhenNotFind = false)
    {
        // Only rows are cleared; the columns set in the constructor stay.
        iDataList.Rows.Clear();

        FileInfo m_FileCheck = new FileInfo(ProgramMgr.AppPath + iFilePath);

        if (!File.Exists(m_FileCheck.FullName))
        {
            if (iCreateWhenNotFind)
            {
                using (FileStream fs = File.Create(m_FileCheck.FullName))
                {
                    fs.Close();

                    if (!File.Exists(m_FileCheck.FullName))
                    {
                        return LoadFileErrorCode.NO_FILE;
                    }
                }
            }
            else
            {
                return LoadFileErrorCode.NO_FILE;
            }
        }

        using (FileStream fs = m_FileCheck.OpenRead())
        {
            using (StreamReader reader = new StreamReader(fs, Encoding.GetEncoding("UTF-8")))
            {
                string m_ReadStr;
                m_ReadStr = reader.ReadLine();
                // An empty file yields no first line and returns NO_CONTENT.
                if (m_ReadStr == null)
                {
                    return LoadFileErrorCode.NO_CONTENT;
                }

                Int32 m_ReadTryCnt = 0;
                // With a null iEndStr the loop ends at end of file, where ReadLine gives null;
                // with "end" and no such line, each further null line counts as a rejection, so
                // the third one stops the loop.
                while (m_ReadStr != iEndStr)
                {
                    // The limit counts rejected lines overall, not in a row: a third blank or
                    // malformed line stops reading even if valid lines follow.
                    if (m_ReadTryCnt >= TRYREADFILELINETIME)
                        break;

                    //데이터 타입이 다르면
                    if (false == this.ReadDataToDataTable(m_ReadStr, ref iDataList))
                    {
                        m_ReadStr = reader.ReadLine();
                        m_ReadTryCnt++;
                    }
                    else
                    {
                        m_ReadStr = reader.ReadLine();
                    }
                }

                reader.Close();
            }

            fs.Close();
        }

        if (iDataList.Rows.Count == 0)
        {
            return LoadFileErrorCode.NO_VAILD_CONTENT;
        }

        return LoadFileErrorCode.OK;
    }



    /// <summary>
    /// Keeps the loaded kind-0 continue record only if a queued file has the same name, MD5 and
    /// length and the local file exists with exactly the recorded length; otherwise the record is
    /// cleared, and if loading failed it is already null.
    /// </summary>
    private void CheckUpdateFtp4DAT()
    {
        LoadFileErrorCode errorCode = this.LocalFileToMakeContinueDataList(DataMgr.UpdateFtp4_FilePath, ref s_UpdateFtp4, null);
        if (errorCode == LoadFileErrorCode.OK)
        {
            if (s_UpdateFtp4 == null)
            {
                return;
            }

            for (int i = 0; i < s_List_UpdateFtp.Count; ++i)
            {
                if (String.Equals(s_List_UpdateFtp[i].m_Name, s_UpdateFtp4.m_Name) &&
                    String.Equals(s_List_UpdateFtp[i].m_MD5, s_UpdateFtp4.m_MD5) &&
                    s_List_UpdateFtp[i].m_Length == s_UpdateFtp4.m_Length)
                {
                    // The record name keeps its leading backslash and is appended to AppPath as it
                    // stands.
                    FileInfo info = new FileInfo(ProgramMgr.AppPath + s_UpdateFtp4.m_Name);
                    if (File.Exists(info.FullName) && info.Length == s_UpdateFtp4.m_CurrentSize)
                    {
                        return;
                    }
                }
            }
            // A record that matches no file of the list, or whose file is not that long, is stale.
            s_UpdateFtp4 = null;
        }
    }

    /// <summary>
    /// Same check for the kind-1 continue record against s_List_Update.
    /// </summary>
    private void CheckUpdate4DAT()
    {
        LoadFileErrorCode errorCode = this.LocalFileToMakeContinueDataList(DataMgr.Update4_FilePath, ref s_Update4, null);
        if (errorCode == LoadFileErrorCode.OK)
        {
            if (s_Update4 == null)
            {
                return;
            }

            for (int i = 0; i < s_List_Update.Count; ++i)
            {
                if (String.Equals(s_List_Update[i].m_Name, s_Update4.m_Name) &&
                    String.Equals(s_List_Update[i].m_MD5, s_Update4.m_MD5) &&
                    s_List_Update[i].m_Length == s_Update4.m_Length)
                {
                    FileInfo info = new FileInfo(ProgramMgr.AppPath + s_Update4.m_Name);
                    if (File.Exists(info.FullName) && info.Length == s_Update4.m_CurrentSize)
                    {
                        return;
                    }
                }
            }
            // A record that matches no file of the list, or whose file is not that long, is stale.
            s_Update4 = null;
        }
    }

    /// <summary>
    /// Updates the in-memory record list for the kind: the first entry with the same name takes the
    /// new MD5 and length, later entries with that name are removed, and the entry is appended when
    /// none matched; records a(md5 1), b, a(md5 2) after downloading a with md5 3 become a(md5 3),
    /// b.
    /// </summary>
    private void UpdateDownloadFileInfoToUpdate2DAT(UpdateFileInfo iDataInfo, byte iKind)
    {
        List<UpdateFileInfo> m_CurList = new List<UpdateFileInfo>();
        if (iKind == 0)
        {
            // The local variable aliases the static list, so the changes below land in it
            // directly; a kind other than 0 or 1 changes only a throwaway list.
            m_CurList = DataMgr.s_List_UpdateFtp2;
        }
        else if (iKind == 1)
        {
            m_CurList = DataMgr.s_List_Update2;
        }

        bool m_bCheck = false;
        for (int i = 0; i < m_CurList.Count; ++i)
        {
            if(String.Equals(m_CurList[i].m_Name, iDataInfo.m_Name))
            {
                if(m_bCheck == false)
                {
                    m_bCheck = true;
                }
                else
                {
                    //같은 파일명 삭제 처리
                    m_CurList.RemoveAt(i);
                    // Stepping back after RemoveAt makes the loop look at the entry that moved
                    // into this slot.
                    i--;
                    continue;
                }

                if (!String.Equals(m_CurList[i].m_MD5, iDataInfo.m_MD5))
                {
                    m_CurList[i].m_MD5 = iDataInfo.m_MD5;
                }

                if (m_CurList[i].m_Length != iDataInfo.m_Length)
                {
                    m_CurList[i].m_Length = iDataInfo.m_Length;
                }
            }
        }

        if (m_bCheck == false)
        {
            // The entry object itself is appended, so the record list and the to-fetch list share
            // it.
            m_CurList.Add(iDataInfo);
        }
    }

    /// <summary>
    /// Writes the whole in-memory record list of the kind as indented JSON to updateFtp2.dat or
    /// update2.dat, replacing its previous content; the result is always true.
    /// </summary>
    private bool WriteDownloadFileInfoToUpdate2DAT(byte iKind)
    {
        List<UpdateFileInfo> m_CurList = new List<UpdateFileInfo>();
        string m_Path = "";
        if (iKind == 0)
        {
            m_CurList = DataMgr.s_List_UpdateFtp2;
            m_Path = ProgramMgr.AppPath + DataMgr.UpdateFtp2_FilePath;
        }
        else if (iKind == 1)
        {
            m_CurList = DataMgr.s_List_Update2;
            m_Path = ProgramMgr.AppPath + DataMgr.Update2_FilePath;
        }

        FileMgr.SaveJsonFile<List<UpdateFileInfo>>(
            m_Path,
            m_CurList,
            Newtonsoft.Json.Formatting.Indented);
        return true;
    }

    /// <summary>
    /// Writes the continue record for the kind, to updateFtp4.dat for kind 0 and update4.dat for
    /// kind 1, holding the entry's name, MD5, length and the bytes written so far; the result is
    /// always true.
    /// </summary>
    private bool WriteDownloadFileToUpdateFtp4DAT(byte iKind, UpdateFileInfo iDataInfo, long iCurSize)
    {
        string m_Path = "";
        if (iKind == 0)
        {
            m_Path = ProgramMgr.AppPath + DataMgr.UpdateFtp4_FilePath;
        }
        else if (iKind == 1)
        {
            m_Path = ProgramMgr.AppPath + DataMgr.Update4_FilePath;
        }

        ContinueFileInfo info = new ContinueFileInfo(iDataInfo.m_Name, iDataInfo.m_MD5, iDataInfo.m_Length, iCurSize);

        FileMgr.SaveJsonFile<ContinueFileInfo>(
            m_Path,
            info,
            Newtonsoft.Json.Formatting.Indented);
        return true;
    }

    /// <summary>
    /// Unpacks a .gz file into a pack file beside it, then splits the pack into files under AppPath
    /// using an index struct stored at the pack's end, and finally deletes both the pack and the
    /// .gz file.
    /// </summary>
    private static void DecompressFile(FileInfo iFileToDecompress, ref CurrentState iState, BackgroundWorker iWorker, ref PictureBox iProgressBarImg)
    {
        //DecompressFile : 압축파일 풀기
        using (FileStream source = iFileToDecompress.OpenRead())
        {
            string oriName = iFileToDecompress.FullName;
            // The last extension is stripped, so "data.pak.gz" becomes "data.pak".
            string currentName = oriName.Remove(oriName.Length - iFileToDecompress.Extension.Length);

            using (FileStream destination = File.Create(currentName))
            {
                using (GZipStream decompress = new GZipStream(source, CompressionMode.Decompress))
                {
                    decompress.CopyTo(destination);
                    //압축 해제하여 만들어진 파일을 필요한 파일로 복구한다.
                    RSeekIndexAy tFileSeek = new RSeekIndexAy();
                    int sSeekSize = Marshal.SizeOf(typeof(RSeekIndexAy));
                    // The index struct is the pack's last bytes: a pack of L bytes and a struct of
                    // S bytes is read from offset L minus S.
                    int nSeekOffset = (int)destination.Length - sSeekSize;
                    byte[] tSeekBuffer = new byte[sSeekSize];
                    destination.Seek(nSeekOffset, System.IO.SeekOrigin.Begin);
                    destination.Read(tSeekBuffer, 0, sSeekSize);
                    // The buffer is pinned so PtrToStructure can read it through a fixed address,
                    // and freed right after the copy.
                    GCHandle tSeekPin = GCHandle.Alloc(tSeekBuffer, GCHandleType.Pinned);
                    tFileSeek = (RSeekIndexAy)Marshal.PtrToStructure(tSeekPin.AddrOfPinnedObject(), typeof(RSeekIndexAy));
                    tSeekPin.Free();
                    // The whole pack, index included, is held in memory so each entry can be
                    // written straight from it.
                    byte[] tFileBuffer = new byte[(int)destination.Length];
                    destination.Position = 0;
                    destination.Read(tFileBuffer, 0, (int)destination.Length);

                    // Entry 0 holds the number of files in its first field, so the entries to
                    // write run from 1 through that count.
                    iState.m_Decompress_TotalCount = tFileSeek.m[0].first;

                    for (int i = 1; i <= tFileSeek.m[0].first; ++i)
                    {
                        // Each entry's size is its end offset minus its start: start 100 and end
                        // 350 write 250 bytes taken from offset 100.
                        int nFileSize = tFileSeek.m[i].endOver - tFileSeek.m[i].first;
                        string sFileName = tFileSeek.m[i].fileName;
                        string outFile = Path.Combine(ProgramMgr.AppPath, sFileName);
                        // An entry whose name resolves outside AppPath is skipped without writing
                        // and without updating the counters.
                        if (!DataMgr.IsInsideAppPath(outFile))
                        {
                            continue;
                        }
                        string fileDir = Path.GetDirectoryName(outFile);
                        if (!Directory.Exists(fileDir))
                        {
                            Directory.CreateDirectory(fileDir);
                        }

                        using (FileStream stream = File.Create(outFile))
                        {
                            stream.Write(tFileBuffer, tFileSeek.m[i].first, nFileSize);
                            stream.Close();
                        }

                        iState.m_Decompress_CurCount = i;
                        iState.m_Decompress_FileName = sFileName;
                        // The unpack percent is entries done over the entry count: 3 of 12 gives
                        // 25.
                        iState.m_CurPercent = (int)(((float)iState.m_Decompress_CurCount / tFileSeek.m[0].first) * 100.0f);

                        DataMgr.BgWorkerReportProgress(iWorker, iState.m_CurPercent, iState, 1);
                    }

                    decompress.Close();
                }

                destination.Close();
                File.Delete(currentName);
            }

            File.Delete(iFileToDecompress.FullName);
        }
    }

    /// <summary>
    /// Returns true when the path, after resolving "." and "..", lies in or is the AppPath folder,
    /// compared without regard to case; an empty AppPath means the current folder, and paths that
    /// cannot be resolved give false.
    /// </summary>
    private static bool IsInsideAppPath(string iPath)
    {
        try
        {
            string m_Base = Path.GetFullPath(String.IsNullOrEmpty(ProgramMgr.AppPath) ? "." : ProgramMgr.AppPath);
            // The trailing separator keeps a sibling such as "C:\Game2" from matching a base
            // "C:\Game".
            if (!m_Base.EndsWith(Path.DirectorySeparatorChar.ToString()))
                m_Base += Path.DirectorySeparatorChar;
            // Resolving first turns "C:\Game\..\x.dll" into "C:\x.dll", which then fails the
            // prefix test.
            string m_Full = Path.GetFullPath(iPath);
            return m_Full.StartsWith(m_Base, StringComparison.OrdinalIgnoreCase) ||
                String.Equals(m_Full + Path.DirectorySeparatorChar, m_Base, StringComparison.OrdinalIgnoreCase);
        }
        catch
        {
            return false;
        }
    }

    private bool ReadDataToDataTable(string iTmpStr, ref DataTable iDataList)
    {
        if (iTmpStr == null)
        {
            return false;
        }

        String[] m_Datas = iTmpStr.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

        if (iDataList.Columns.Count != m_Datas.Length)
        {
            return false;
        }

        DataRow m_Row = iDataList.NewRow();
        for (int i = 0; i < iDataList.Columns.Count; ++i)
        {
            // Columns are matched to tokens by position, so a value containing a space shifts the
            // count and rejects the whole line.
            m_Row[iDataList.Columns[i].Caption] = m_Datas[i];
        }
        iDataList.Rows.Add(m_Row);

        return true;
    }

    /// <summary>
    /// Parses a little-endian table: an Int32 count, then per record a UInt32 index, a UInt16 byte
    /// length and that many UTF-16LE bytes; bytes left after the last record make it throw.
    /// </summary>
    public static RTextData[] ReadTextDataArray(byte[] iData)
    {
        RTextData[] m_TextData = null;

        using (MemoryStream stream = new MemoryStream(iData))
        {
            using (BinaryReader br = new BinaryReader(stream))
            {
                //Fill sd.
                int m_Count = br.ReadInt32();
                m_TextData = new RTextData[m_Count];
                for (int i = 0; i < m_Count; ++i)
                {
                    // The element is passed by ref so the reader fills the array slot itself.
                    ReadTextData(br, ref m_TextData[i]);
                }

                if (br.BaseStream.Position != br.BaseStream.Length)
                {
                    throw new Exception("read TextData error");
                }
            }
        }

        return m_TextData;
    }

    public static void ReadTextData(System.IO.BinaryReader iBr, ref RTextData iSd)
    {
        iSd.idx = iBr.ReadUInt32();

        // The length counts bytes, not characters: 10 bytes decode to 5 UTF-16 characters.
        int Count = iBr.ReadUInt16();
        byte[] sBuffer = iBr.ReadBytes(Count);
        iSd.str = System.Text.Encoding.Unicode.GetString(sBuffer);
        // Turns each line feed not already after a carriage return into CRLF, so "a\nb\r\nc"
        // becomes "a\r\nb\r\nc".
        iSd.str = Regex.Replace(iSd.str, "(?<!\r)\n", "\r\n");
    }

    /// <summary>
    /// Reports progress and then sleeps the calling thread; the worker must not be null and must
    /// have WorkerReportsProgress enabled, or ReportProgress throws.
    /// </summary>
    public static void BgWorkerReportProgress(BackgroundWorker iWorker, int iPercentProgress, object iUserState, int iThreadSleepTime)
    {
        iWorker.ReportProgress(iPercentProgress, iUserState);
        Thread.Sleep(iThreadSleepTime);
    }
}
