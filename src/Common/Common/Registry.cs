/*
 * Reads the global serial number from HKLM, trying the 64-bit registry view first and then the
 * 32-bit view. It returns the first value found as text, or an empty string when neither view has
 * the key or the value.
 */
using Microsoft.Win32;

namespace Advise.Common
{
    public class Registry
    {
        public static string SerialNumber
        {
            get
            {
                RegistryView[] views = new RegistryView[] { RegistryView.Registry64, RegistryView.Registry32 };
                RegistryKey hklm;
                foreach (var view in views)
                {
                    hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view);
                    hklm = hklm.OpenSubKey(@"Software\TORBETOR Broadcast Equipment\Common");
                    if (hklm != null && hklm.GetValue("Global Serial Number") != null)
                    {
                        return hklm.GetValue("Global Serial Number").ToString();
                    }
                        
                }
                return string.Empty;
            }
        }
    }
}
