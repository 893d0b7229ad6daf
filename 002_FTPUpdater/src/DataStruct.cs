using System;
using System.Runtime.InteropServices;

/// <summary>
/// One entry of the update lists (update3.dat, update2.dat and the Ftp ones), kept as JSON.
/// </summary>
class UpdateFileInfo
{
    public string m_Name;
    public string m_MD5;
    public long m_Length;

    public UpdateFileInfo()
    {
    }

    public UpdateFileInfo(string iName, string iMD5, long iLength)
    {
        m_Name = iName;
        m_MD5 = iMD5;
        m_Length = iLength;
    }
}

/// <summary>
/// The file that was being written when an update stopped (update4.dat, updateFtp4.dat).
/// </summary>
class ContinueFileInfo : UpdateFileInfo
{
    public long m_CurrentSize;

    public ContinueFileInfo()
    {
    }

    public ContinueFileInfo(string iName, string iMD5, long iLength, long iCurrentSize) : base(iName, iMD5, iLength)
    {
        m_CurrentSize = iCurrentSize;
    }
}

/// <summary>
/// The progress that DataMgr reports to the forms through BackgroundWorker.ReportProgress.
/// </summary>
class CurrentState
{
    public ShowMessage m_State;
    public string m_FileName = "";
    public Int32 m_CurPercent;
    public ulong m_CurSize;
    public ulong m_Totalsize;
    public string m_Decompress_FileName = "";
    public int m_Decompress_CurCount;
    public int m_Decompress_TotalCount;
}

struct RTextData
{
    public uint idx;
    public string str;
}

/// <summary>
/// The index at the end of an unpacked .gz pack: 256 entries of 264 bytes. Entry 0 holds the file
/// count in first; entry i holds file i's bytes [first, endOver) and its 256-byte ANSI name.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
struct RSeekIndex
{
    public int first;
    public int endOver;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string fileName;
}

[StructLayout(LayoutKind.Sequential)]
struct RSeekIndexAy
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public RSeekIndex[] m;
}
