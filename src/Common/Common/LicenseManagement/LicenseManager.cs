/*
 * Queries the native licensing library for an application and module pair and interprets what it
 * returns. Both public methods share one static wrapper, which the static constructor creates
 * once. The validity check needs the native call to succeed, and the returned status word must
 * also pass a checksum and a bit test.
 */
using System;
using Advise.Common.Tools.Logging;
using ProjectBase.Utils;

namespace Advise.Common.LicenseManagement
{
    public class LicenseManager
    {
        private static readonly XSAdd32Wrapper Wrapper;

        static LicenseManager()
        {
            Wrapper = new XSAdd32Wrapper();
        }

        public DateTime? GetLicenseValidityTime(int applicationId, int package)
        {
            bool pIsThePC = false;
            long pCTStart = 0;
            long pCTExpiration = 0;
            int pKeyType = 0;
            uint pIsUseKeyOK = 0;

            Wrapper.GetLicInfo(applicationId, package, ref pIsThePC, ref pCTStart, ref pCTExpiration,
                               ref pKeyType, ref pIsUseKeyOK);

            // For key type 3 no expiration date is reported, so null is returned instead of
            // parsing the expiration value.
            if (pKeyType == 3)
                return null;
            // The expiration arrives as a number and is parsed from its decimal text form.
            return ProjectBase.Utils.TryPaser.ParseDateTime(pCTExpiration.ToString()).Value;
        }

        public bool HasValidLicense(int applicationId, int package)
        {
            bool pIsThePC = false;
            long pCTStart = 0;
            long pCTExpiration = 0;
            int pKeyType = 0;
            uint pIsUseKeyOK = 0;

            bool result = Wrapper.GetLicInfo(applicationId, package, ref pIsThePC, ref pCTStart, ref pCTExpiration,
                               ref pKeyType, ref pIsUseKeyOK);

            return result && IsValidLicence(pIsUseKeyOK);
        }

        /// <summary>
        /// The top byte of the status word must equal a checksum folded from the lower three bytes:
        /// each step multiplies the running byte by 9 (shift by 3 plus itself) and adds the next
        /// byte, wrapping at 8 bits. If they match, a bit index starting at 8 rises by one for each
        /// of seven set flag bits. That gives an index from 8 to 15, and the bit at that index
        /// decides the result.
        /// </summary>
        private static bool IsValidLicence(uint ultest)
        {
            bool result = false;

            try
            {
                byte b1 = (byte)(ultest >> 24);
                byte bb = 0xb5;
                bb = (byte)((bb << 3) + bb + (byte)(ultest & 0x000000ff));
                bb = (byte)((bb << 3) + bb + (byte)((ultest >> 8) & 0x000000ff));
                bb = (byte)((bb << 3) + bb + (byte)((ultest >> 16) & 0x000000ff));
                if (bb == b1)
                {
                    byte b = 8;
                    if ((ultest & 0x00400000) > 0)
                        b++;
                    if ((ultest & 0x00010000) > 0)
                        b++;
                    if ((ultest & 0x00000040) > 0)
                        b++;
                    if ((ultest & 0x00000008) > 0)
                        b++;
                    if ((ultest & 0x00080000) > 0)
                        b++;
                    if ((ultest & 0x00000002) > 0)
                        b++;
                    if ((ultest & 0x00000020) > 0)
                        b++;
                    result = ((((long)ultest) >> b) & 1) > 0;
                }
            }
            catch (Exception)
            {
                // Any exception yields an invalid result rather than propagating.
                result = false;
            }

            return result;
        }
    }
}
