/*
 * Wraps the native licensing export so callers need not know the process bitness. The private
 * overload picks the 32-bit or 64-bit library at run time. The public method allocates a 60-byte
 * unmanaged buffer for the soft key, makes the call, and frees the buffer before returning. It
 * returns the native success flag, and the other values come back through the ref parameters.
 */
using System;
using System.Runtime.InteropServices;
using Advise.Common.Tools.Logging;
using ProjectBase.Utils;
using ProjectBase.Tools.Logging;

namespace Advise.Common.LicenseManagement
{
    class XSAdd32Wrapper
    {
        /// <summary>
        /// Both imports bind the same entry point with the cdecl convention and differ only in
        /// library name, so each library must export the same signature.
        /// </summary>
        [DllImport("XSAdd32", EntryPoint = "GetLicInfoV", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool GetLicInfo_32(int AppNB, int ModNB, int DLL_version, IntPtr p_SoftKey,
                                              ref bool p_IsThePC, ref long p_CTStart, ref long p_CTExpiration,
                                              ref int p_keyType, ref uint p_IsUseKeyOK);

        [DllImport("XSAdd32_x64", EntryPoint = "GetLicInfoV", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool GetLicInfo_64(int AppNB, int ModNB, int DLL_version, IntPtr p_SoftKey,
                                              ref bool p_IsThePC, ref long p_CTStart, ref long p_CTExpiration,
                                              ref int p_keyType, ref uint p_IsUseKeyOK);

        private static bool GetLicInfo(int AppNB, int ModNB, IntPtr p_SoftKey,
                                              ref bool p_IsThePC, ref long p_CTStart, ref long p_CTExpiration,
                                              ref int p_keyType, ref uint p_IsUseKeyOK)
        {
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one; loading the library
            // built for the other bitness would fail, so each call is routed to the matching
            // import.
            if(IntPtr.Size == 8)
                return GetLicInfo_64(AppNB, ModNB, 0, p_SoftKey, ref p_IsThePC, ref p_CTStart, ref p_CTExpiration,
                                                 ref p_keyType, ref p_IsUseKeyOK);
            else
                return GetLicInfo_32(AppNB, ModNB, 0, p_SoftKey, ref p_IsThePC, ref p_CTStart, ref p_CTExpiration,
                                                 ref p_keyType, ref p_IsUseKeyOK);
        }

        public bool GetLicInfo(int AppNB, int ModNB, ref bool p_IsThePC, ref long p_CTStart, ref long p_CTExpiration,
                               ref int p_keyType, ref uint p_IsUseKeyOK)
        {
            // Starts at zero so the finally block can tell whether allocation happened before any
            // exception.
            IntPtr softKeyPointer = IntPtr.Zero;
            bool result = false;
            string softKey = string.Empty;

            try
            {
                //Alloc memory to receive the softkey returned by the dll
                softKeyPointer = Marshal.AllocHGlobal(60);

                //Call the function to get Licencing information
                result = GetLicInfo(AppNB, ModNB, softKeyPointer, ref p_IsThePC, ref p_CTStart, ref p_CTExpiration,
                                    ref p_keyType, ref p_IsUseKeyOK);
                //convert the softkey pointer to a string
                softKey = Marshal.PtrToStringAuto(softKeyPointer);
            }
            catch (Exception)
            {
                // Exceptions, including a missing native library, reach the caller unchanged,
                // while the finally block still releases the buffer.
                throw;
            }
            finally
            {
                //free any allocated memory block
                try
                {
                    // Errors while freeing are swallowed so they cannot replace the call's own
                    // result or exception.
                    if (softKeyPointer != IntPtr.Zero)
                        Marshal.FreeHGlobal(softKeyPointer);
                }
                catch
                {
                }
            }

            return result;
        }
    }
}
