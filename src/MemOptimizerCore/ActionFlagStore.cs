/*
 * Records named flags as DWORD values of 1 under a per-user registry key built from the company
 * and application names. It checks a flag only by whether its value exists.
 */
using DevMateKit.DMFramework;
using Microsoft.Win32;

namespace MemOptimizerCore
{
    /// <summary>
    ///   Flags of the user's actions, kept under HKCU\Software\company\application.
    /// </summary>
    public static class ActionFlagStore
    {
        internal static string KeyPath
        {
            get { return string.Format(@"Software\{0}\{1}", DMFrameworkSettings.CompanyName, DMFrameworkSettings.ApplicationName); }
        }

        public static void WriteToRegistryHkcu(string flag)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(KeyPath))
                key.SetValue(flag, 1);
        }

        public static bool IsWrittenToRegistryHkcu(string flag)
        {
            // A missing key reads as not written, and opening it here never creates it.
            using (var key = Registry.CurrentUser.OpenSubKey(KeyPath))
                return key != null && key.GetValue(flag) != null;
        }
    }
}
