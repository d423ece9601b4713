/*
 * Checks that Registry.SerialNumber reads the "Global Serial Number" value under the HKLM key, and
 * that it returns an empty string when the value is absent.
 */
using Microsoft.Win32;
using Xunit;

namespace Advise.Common.Tests
{
    public class RegistryTests
    {
        [Fact]
        public void SerialNumberIsReadFromLocalMachine()
        {
            // The unqualified Registry is the one that exposes SerialNumber, so the Win32 class is
            // named in full. CreateSubKey opens or creates the key for writing.
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\TORBETOR Broadcast Equipment\Common"))
            {
                // Passing false means deleting a missing value does not throw.
                key.DeleteValue("Global Serial Number", false);
                Assert.Equal(string.Empty, Registry.SerialNumber);

                key.SetValue("Global Serial Number", "XS-1234");
                try
                {
                    Assert.Equal("XS-1234", Registry.SerialNumber);
                }
                finally
                {
                    // The finally removes the test value even when the assertion fails.
                    key.DeleteValue("Global Serial Number");
                }
            }
        }
    }
}
