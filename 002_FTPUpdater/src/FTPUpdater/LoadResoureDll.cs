using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace FTPUpdater
{
    /// <summary>
    /// Serves an assembly that the launcher cannot find beside it from its own resources, where
    /// the DLL's name matches iPattern and is stored with '.' written as '_' (Newtonsoft_Json).
    /// </summary>
    static class LoadResoureDll
    {
        public static void RegistDLL(string iPattern)
        {
            Regex _fileNamePattern = new Regex("^" + Regex.Escape(iPattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string _name = new AssemblyName(args.Name).Name;
                if (!_fileNamePattern.IsMatch(_name + ".dll"))
                {
                    return null;
                }
                byte[] _dll = Properties.Resources.ResourceManager.GetObject(_name.Replace('.', '_')) as byte[];
                return (_dll != null) ? Assembly.Load(_dll) : null;
            };
        }
    }
}
