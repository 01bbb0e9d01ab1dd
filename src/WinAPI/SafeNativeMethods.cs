using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ElvaVia.WinAPI
{
    /// <summary>
    /// WinAPI (INI files) = kernel32.dll
    /// </summary>
    public static class SafeNativeMethods
    {
        [DllImport("kernel32.dll")]
        public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// retVal is [In, Out] so the ANSI char buffer the driver fills is copied back.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern int GetPrivateProfileSection(string section, [In, Out] char[] retVal, int size, string filePath);
        [DllImport("kernel32.dll")]
        public static extern int WritePrivateProfileString(string section, string key, string val, string filePath);
    }
}
