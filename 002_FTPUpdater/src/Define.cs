/// <summary>
/// ErrorCode, ShowMessage and WebNavigateErrCode index MessageMgr's text arrays and keep their
/// order. LoadFileErrorCode's errors equal ErrorCode's, because DataMgr casts one to the other.
/// </summary>
enum ErrorCode
{
    NO_FILE,
    NO_CONTENT,
    NO_VAILD_CONTENT,
    NO_GAME_EXE,
    GAME_ALREADY_RUNNING,
    FTP_ALREADY_RUNNING,
    CANT_CONNECT_ISP_URL,
}

enum LoadFileErrorCode
{
    OK = -1,
    NO_FILE = ErrorCode.NO_FILE,
    NO_CONTENT = ErrorCode.NO_CONTENT,
    NO_VAILD_CONTENT = ErrorCode.NO_VAILD_CONTENT,
}

enum ShowMessage
{
    UPDATE_COMPLETED,
    DOWNLOADING_FILE,
    WRITING_FILE,
    DECOMPRESS_FILE,
}

enum WebNavigateErrCode
{
    CONTACT,
    TIMEOUT,
    ERROR,
    NAVIGATION_CANCELED,
    NAVIGATE_ERROR,
}

enum ImgNo
{
    ISP_BG,
    OK_BTN_D,
    OK_BTN_H,
    FTPFORM_BG,
    PROGRESS_BAR_A,

    CONTRACT_BG,
    MAINFORM_BG,
    FORCEUPDATE_BG,
    EXIT_BG,
    AGREE_BTN_D,
    AGREE_BTN_H,
    DISAGREE_BTN_D,
    DISAGREE_BTN_H,
    ACCOUNT_BTN_D,
    ACCOUNT_BTN_H,
    OFFICIAL_BTN_D,
    OFFICIAL_BTN_H,
    UPDATE_BTN_D,
    UPDATE_BTN_H,
    FORCEUPDATE_BTN_D,
    FORCEUPDATE_BTN_H,
    EXIT_BTN_D,
    EXIT_BTN_H,
    RUN_BTN_D,
    RUN_BTN_H,
    PROGRESS_BAR_B,
    COMFIRM_BTN_D,
    COMFIRM_BTN_H,
    CANCEL_BTN_D,
    CANCEL_BTN_H,
    REPAIRWINDRV_BTN_D,
    REPAIRWINDRV_BTN_H,
}
