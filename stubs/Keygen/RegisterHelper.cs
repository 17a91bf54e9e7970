// Stand-in for the maker's licence component, which can't be had. No registration code is ever
// accepted, so the trial stays in force: the runs are counted per program name in the current
// user's registry.
namespace Keygen
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using Microsoft.Win32;

    public static class RegisterHelper
    {
        private const string UsedTimesValue = "UsedTimes";

        /// <summary>
        /// Always false: no registration is ever recorded.
        /// </summary>
        public static bool CheckRegistry(string softwareName)
        {
            return false;
        }

        /// <summary>
        /// Always false: every code is refused.
        /// </summary>
        public static bool Register(string softwareName, string registerCode)
        {
            return false;
        }

        /// <summary>
        /// Made from this machine's name and the program name, so it is the same on every run.
        /// </summary>
        public static string GetMachineCode(string softwareName)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + softwareName));
                string hex = BitConverter.ToString(hash, 0, 8).Replace("-", "");
                return hex.Substring(0, 4) + "-" + hex.Substring(4, 4) + "-" + hex.Substring(8, 4) + "-" + hex.Substring(12, 4);
            }
        }

        public static int GetUsedTimes(string softwareName)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + softwareName))
            {
                return (int)key.GetValue(UsedTimesValue, 0);
            }
        }

        public static void IncreaseUsedTimes(string softwareName)
        {
            setUsedTimes(softwareName, GetUsedTimes(softwareName) + 1);
        }

        public static void ClearUsedTimes(string softwareName)
        {
            setUsedTimes(softwareName, 0);
        }

        private static void setUsedTimes(string softwareName, int usedTimes)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + softwareName))
            {
                key.SetValue(UsedTimesValue, usedTimes, RegistryValueKind.DWord);
            }
        }
    }
}
