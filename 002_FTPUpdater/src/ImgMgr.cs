/*
 * Maps ImgNo keys to image files under the application folder and loads them from disk on request.
 * The constructor picks one of two key sets by comparing the current process name with the two exe
 * names in ProgramMgr, with ".exe" removed. The launcher gets the ISP list, splash and bar images.
 * The game updater gets its form backgrounds, button pairs and bar. Looking up a key outside the
 * chosen set throws KeyNotFoundException. A missing file shows an error box through MessageMgr and
 * yields null instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

class ImgMgr
{
    // ***************************************************************************************************
    // Static Functions And Private .Att 
    // ***************************************************************************************************
    private string m_LogoIconPath;
    /// <summary>
    /// Holds paths relative to ProgramMgr.AppPath, with backslash separators.
    /// </summary>
    private Dictionary<ImgNo, string> m_ImgPathDic = new Dictionary<ImgNo, string>();

    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    // Constructor
    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    public ImgMgr()
    {
        // The icon path is set for both processes, unlike the image table.
        m_LogoIconPath = "\\System\\HYO.ico";

        var currentProcess = System.Diagnostics.Process.GetCurrentProcess();
        // Process names carry no extension, so ".exe" is removed before comparing. A process whose
        // name matches neither exe leaves the table empty, and then every GetImg call throws.
        if (currentProcess.ProcessName == ProgramMgr.FTPUpdater_FileName.Replace(".exe", ""))
        {
            m_ImgPathDic.Add(ImgNo.ISP_BG, "\\FTP\\isp_bg_01b.png");
            m_ImgPathDic.Add(ImgNo.OK_BTN_D, "\\FTP\\isp_but_D_001b.bmp");
            m_ImgPathDic.Add(ImgNo.OK_BTN_H, "\\FTP\\isp_but_H_001b.bmp");
            m_ImgPathDic.Add(ImgNo.FTPFORM_BG, "\\FTP\\logo_01b.png");
            m_ImgPathDic.Add(ImgNo.PROGRESS_BAR_A, "\\FTP\\bar_01b.png");
        }
        else if (currentProcess.ProcessName == ProgramMgr.GameUpdater_FileName.Replace(".exe", ""))//NEW - HEOGame.exe
        {
            // Button images come in D and H pairs; the forms swap between the two on mouse enter
            // and leave.
            m_ImgPathDic.Add(ImgNo.CONTRACT_BG, "\\FTP\\ftp_bg_01b.png");
            m_ImgPathDic.Add(ImgNo.MAINFORM_BG, "\\FTP\\ftp_bg_02b.png");
            m_ImgPathDic.Add(ImgNo.FORCEUPDATE_BG, "\\FTP\\ftp_bg_05b.png");
            m_ImgPathDic.Add(ImgNo.EXIT_BG, "\\FTP\\ftp_bg_04b.png");

            m_ImgPathDic.Add(ImgNo.AGREE_BTN_D, "\\FTP\\ftp_but_D_01b.bmp");
            m_ImgPathDic.Add(ImgNo.AGREE_BTN_H, "\\FTP\\ftp_but_H_01b.bmp");
            m_ImgPathDic.Add(ImgNo.DISAGREE_BTN_D, "\\FTP\\ftp_but_D_02b.bmp");
            m_ImgPathDic.Add(ImgNo.DISAGREE_BTN_H, "\\FTP\\ftp_but_H_02b.bmp");
            m_ImgPathDic.Add(ImgNo.ACCOUNT_BTN_D, "\\FTP\\ftp_but_D_03b.bmp");
            m_ImgPathDic.Add(ImgNo.ACCOUNT_BTN_H, "\\FTP\\ftp_but_H_03b.bmp");
            m_ImgPathDic.Add(ImgNo.OFFICIAL_BTN_D, "\\FTP\\ftp_but_D_04b.bmp");
            m_ImgPathDic.Add(ImgNo.OFFICIAL_BTN_H, "\\FTP\\ftp_but_H_04b.bmp");
            m_ImgPathDic.Add(ImgNo.UPDATE_BTN_D, "\\FTP\\ftp_but_D_05b.bmp");
            m_ImgPathDic.Add(ImgNo.UPDATE_BTN_H, "\\FTP\\ftp_but_H_05b.bmp");
            m_ImgPathDic.Add(ImgNo.FORCEUPDATE_BTN_D, "\\FTP\\ftp_but_D_06b.bmp");
            m_ImgPathDic.Add(ImgNo.FORCEUPDATE_BTN_H, "\\FTP\\ftp_but_H_06b.bmp");
            m_ImgPathDic.Add(ImgNo.EXIT_BTN_D, "\\FTP\\ftp_but_D_08b.bmp");
            m_ImgPathDic.Add(ImgNo.EXIT_BTN_H, "\\FTP\\ftp_but_H_08b.bmp");
            m_ImgPathDic.Add(ImgNo.RUN_BTN_D, "\\FTP\\ftp_but_D_10b.bmp");
            m_ImgPathDic.Add(ImgNo.RUN_BTN_H, "\\FTP\\ftp_but_H_10b.bmp");

            m_ImgPathDic.Add(ImgNo.PROGRESS_BAR_B, "\\FTP\\ftp_bar_001b.bmp");

            m_ImgPathDic.Add(ImgNo.COMFIRM_BTN_D, "\\FTP\\ftp_but_D_15b.bmp");
            m_ImgPathDic.Add(ImgNo.COMFIRM_BTN_H, "\\FTP\\ftp_but_H_15b.bmp");
            m_ImgPathDic.Add(ImgNo.CANCEL_BTN_D, "\\FTP\\ftp_but_D_16b.bmp");
            m_ImgPathDic.Add(ImgNo.CANCEL_BTN_H, "\\FTP\\ftp_but_H_16b.bmp");
            m_ImgPathDic.Add(ImgNo.REPAIRWINDRV_BTN_D, "\\FTP\\ftp_but_D_17b.bmp");
            m_ImgPathDic.Add(ImgNo.REPAIRWINDRV_BTN_H, "\\FTP\\ftp_but_H_17b.bmp");
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    // Public Functions
    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    public Image GetImg(ImgNo iImgNo)
    {
        // Throws KeyNotFoundException for a key this process did not register.
        string _tmpRelativePath = m_ImgPathDic[iImgNo];
        Image _tmpImg = null;
        if (File.Exists(ProgramMgr.AppPath + _tmpRelativePath))
        {
            // Backslashes are converted to the platform separator for the load. Image.FromFile
            // keeps the file open until the image is disposed.
            _tmpImg = Image.FromFile(ProgramMgr.AppPath + _tmpRelativePath.Replace('\\', Path.DirectorySeparatorChar));
        }
        else
        {
            // The box shows the full missing path, and the caller receives null.
            MessageMgr.ShowMessage(ErrorCode.NO_FILE, (ProgramMgr.AppPath + _tmpRelativePath));
        }
        return _tmpImg;
    }

    /// <summary>
    /// Like GetImg, this returns null after an error box when the icon file is absent.
    /// </summary>
    public Icon GetIcon()
    {
        Icon _tmpIcon = null;
        if (File.Exists(ProgramMgr.AppPath + m_LogoIconPath))
        {
            _tmpIcon = new Icon(ProgramMgr.AppPath + m_LogoIconPath);
        }
        else
        {
            MessageMgr.ShowMessage(ErrorCode.NO_FILE, (ProgramMgr.AppPath + m_LogoIconPath));
        }
        return _tmpIcon;
    }

    public int GetProgressBarWidth()
    {
        // Works only where PROGRESS_BAR_B is registered, which is the game updater process.
        // Returns 0 when the file is missing, after the error box. The image is only measured.
        using (Image _tmpImg = GetImg(ImgNo.PROGRESS_BAR_B))
        {
            return (_tmpImg != null) ? (_tmpImg.Width) : 0;
        }
    }
}
