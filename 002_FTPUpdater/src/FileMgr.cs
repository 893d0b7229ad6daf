/*
 * Saves any object as a JSON file with Newtonsoft.Json and loads one back. Failures are written to
 * the console in place of throwing.
 */
using System;
using System.IO;

public class FileMgr
{
    public static void SaveJsonFile<T>(string iPath, T iData, Newtonsoft.Json.Formatting iFormatting = Newtonsoft.Json.Formatting.Indented)
    {
        // A null or empty path writes nothing.
        if (string.IsNullOrEmpty(iPath))
        {
            Console.WriteLine("[Error] SaveJsonFile path is null or empty!");
            return;
        }

        string jsonStr = null;
        try
        {
            // Serializing before touching the disk means a failed serialize leaves any existing
            // file unchanged.
            jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(iData, iFormatting);
        }
        catch (Exception e)
        {
            Console.WriteLine("[Error] SaveJsonFile SerializeObject failed. Path:{0}", iPath);
            Console.WriteLine(e.ToString());
            return;
        }

        try
        {
            string directory = Path.GetDirectoryName(iPath);
            // Missing parent folders are created. A bare file name has an empty directory and is
            // written to the working folder.
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            
            // This StreamWriter constructor overwrites an existing file.
            using (StreamWriter writer = new StreamWriter(iPath))
            {
                writer.Write(jsonStr);
                writer.Flush();
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("[Error] SaveJsonFile failed. Path:{0} ", iPath);
            Console.WriteLine(ex.ToString());
        }
    }

    /// <summary>
    /// Returns default(T) for a missing file, an empty file, or any read or parse error, so callers
    /// cannot tell these cases from a stored null.
    /// </summary>
    public static T LoadJsonFile<T>(string iPath)
    {
        try
        {
            string strRead = null;
            if (!File.Exists(iPath))
            {
                Console.WriteLine("[Error] LoadJsonFile Info: File not found Path:{0}", iPath);
                return default(T);
            }
            using (StreamReader sr = new StreamReader(iPath))
            {
                strRead = sr.ReadToEnd();
            }

            return (!string.IsNullOrEmpty(strRead)) ? (Newtonsoft.Json.JsonConvert.DeserializeObject<T>(strRead)) : (default(T));
        }
        catch (Exception ex)
        {
            Console.WriteLine("[Error] LoadJsonFile Path:{0}", iPath);
            Console.WriteLine(ex.ToString());
            return default(T);
        }
    }
}
