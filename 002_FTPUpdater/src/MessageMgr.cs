/*
 * Holds the user-facing texts and shows them in message boxes. Each table is indexed by casting an
 * enum value to an integer, so the string order must follow the numeric values of ErrorCode,
 * ShowMessage and WebNavigateErrCode.
 */
using System.Windows.Forms;

class MessageMgr
{
    // ***************************************************************************************************
    // Static Functions And Private .Att 
    // ***************************************************************************************************
    private static string m_Caption = "FTP發生錯誤";
    /// <summary>
    /// Caption for web navigation error boxes; error boxes from ShowMessage use m_Caption.
    /// </summary>
    private static string m_WebCaption = "Website Error";

    /// <summary>
    /// Indexed by ErrorCode; a code past the end throws IndexOutOfRangeException.
    /// </summary>
    private static string[] m_errorMessage = new string[]
    {
        "找不到檔案:",
        "下載檔案內容失敗:",
        "下載檔案內容格式不符:",
        "缺少遊戲執行檔，請重新下載主程式",
        "請先關閉遊戲，再進行更新",
        "請勿重複執行FTP程式",
        "伺服器忙線中，請稍後再試",
        "FTP更新啟動失敗",
        "遊戲無法直接啟動，請開啟更新程式",
    };
    private static string[] m_showMessage = new string[]
    {
        "更新完成",
        "正在下載檔案:",
        "檔案寫入中:",
        "檔案解壓縮中:",
    };
    /// <summary>
    /// Public, so callers read these prompts directly rather than through a method.
    /// </summary>
    public static string[] m_PopUpMessage = new string[]
    {
        "按下強制更新之後，將會花些許時間下載所有檔案。\r\n \r\n 您確定要這樣做嗎？",
        "您確定要離開？"
    };
    /// <summary>
    /// Entry 0 is the contact line appended to every web error, so code 1 shows "TimeOut." followed
    /// by that line.
    /// </summary>
    public static string[] m_WebNavigateErrMessage = new string[]
    {
        "\nPlease Contact BeldaVio Customer Service.",
        "TimeOut.",
        "Error!!",
        "Navigation Canceled.",
        "Website Navigate Error."
    };

    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    // Public Functions
    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    public static void ShowMessage(ErrorCode iErrorCode, string iAddStr = null)
    {
        // A null iAddStr concatenates as empty. DefaultDesktopOnly shows the box on the default
        // desktop even when there is no owner window.
        MessageBox.Show(
            (m_errorMessage[(int)iErrorCode] + iAddStr),
            m_Caption,
            MessageBoxButtons.OK,
            MessageBoxIcon.None,
            MessageBoxDefaultButton.Button1,
            MessageBoxOptions.DefaultDesktopOnly);
    }

    /// <summary>
    /// Returns status text without showing it; the caller displays it.
    /// </summary>
    public static string GetMessage(ShowMessage iShowMessage)
    {
        return m_showMessage[(int)iShowMessage];
    }

    public static string GetErrorMessage(ErrorCode iErrorCode)
    {
        return m_errorMessage[(byte)iErrorCode];
    }

    public static void ShowWebNavigateErrMsg(WebNavigateErrCode iErrorCode)
    {
        MessageBox.Show(
            (m_WebNavigateErrMessage[(int)iErrorCode] + m_WebNavigateErrMessage[0]),
            m_WebCaption,
            MessageBoxButtons.OK,
            MessageBoxIcon.None,
            MessageBoxDefaultButton.Button1,
            MessageBoxOptions.DefaultDesktopOnly);
    }
}
