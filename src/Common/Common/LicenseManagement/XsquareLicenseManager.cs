/*
 * Exposes one shared instance that checks the fixed application id against a base and a full
 * module. The combined validity time prefers the full module's date and falls back to the base
 * date only when full yields null. The combined license check passes when either module passes,
 * checking base first.
 */
using System;
using ProjectBase.Utils;
using Advise.Common.Tools.Logging;

namespace Advise.Common.LicenseManagement
{
    public class XsquareLicenseManager : LicenseManager
    {
        private const int XsquareId = 130;
        private const int BaseModule = 10;
        private const int FullModule = 20;
        private static readonly XsquareLicenseManager _instance;
        
        /// <summary>
        /// The private constructor and static initializer make Instance the only object of this
        /// type.
        /// </summary>
        private XsquareLicenseManager()
        { }

        static XsquareLicenseManager()
        {
            _instance = new XsquareLicenseManager();
        }

        public static XsquareLicenseManager Instance
        {
            get { return _instance; }
        }

        public DateTime? GetBaseLicenseValidityTime()
        {
            return GetLicenseValidityTime(XsquareId, BaseModule);
        }

        public DateTime? GetFullLicenseValidityTime()
        {
            return GetLicenseValidityTime(XsquareId, FullModule);
        }

        public DateTime? GetLicenseValidityTime()
        {
            return GetFullLicenseValidityTime() ?? GetBaseLicenseValidityTime();
        }

        public bool HasValidBaseLicense()
        {
            return HasValidLicense(XsquareId, BaseModule);
        }        

        public bool HasValidFullLicense()
        {
            return HasValidLicense(XsquareId, FullModule);
        }

        public bool HasValidLicense()
        {
            return HasValidBaseLicense() || HasValidFullLicense();
        }
    }
}
