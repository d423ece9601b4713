/*
 * Loads service settings from the application configuration once, through a lazily created shared
 * instance. The constructor parses the two integer limits and derives mirroring from whether a
 * virtual IP is configured. It also reads the master connection string if present. Host is
 * resolved on first read and cached.
 */
using ProjectBase.Utils;

using System;
using System.Configuration;
using System.Globalization;
using System.Net;

namespace Advise.Common
{
    public class Settings : ISettings
    {
        private Nullable<int> _xServerMaxConnection;
        private Nullable<int> _threadPoolMinThreads;
        private readonly bool _mirroringEnabled;        

        private string _host;

        #region _instance

        /// <summary>
        /// Lazy&lt;T&gt; creates the instance on first access and, in its default mode, runs the
        /// factory on only one thread.
        /// </summary>
        private static readonly Lazy<ISettings> _instance = new Lazy<ISettings>(() => new Settings());

        public static ISettings Instance
        {
            get { return _instance.Value; }
        }

        #endregion _instance

        public string MasterConnectionStringName = "Master";

        public Settings()
        {
            int maxConn, threadPoolMin;

            bool hasMaxConn = TryGetAppSettingValue(EAppSettings.XServerMaxConnection.ToString(), out maxConn);            
            bool hasThreadPoolMin = TryGetAppSettingValue(EAppSettings.ThreadPoolMinThreads.ToString(), out threadPoolMin);

            // A missing or non-integer value is kept as null rather than zero.
            _xServerMaxConnection = hasMaxConn == false ? default(Nullable<Int32>) : maxConn;
            _threadPoolMinThreads = hasThreadPoolMin == false ? default(Nullable<Int32>) : threadPoolMin;

            string virtualHost = ProjectBase.Utils.Configuration.GetAppSettingValue(EAppSettings.VirtualIP.ToString());
            // Fixed at construction; the same virtual IP key also feeds Host.
            _mirroringEnabled = !String.IsNullOrEmpty(virtualHost);
            
            ConnectionStringSettings masterConnectionString = ConfigurationManager.ConnectionStrings[MasterConnectionStringName];
            // When the entry is absent, MasterConnectionString stays null.
            if (masterConnectionString != null)
                MasterConnectionString = masterConnectionString.ConnectionString;            
        }        

        #region ISettings Members
        private readonly CultureInfo _currentCulture = CultureInfo.InvariantCulture;
        public CultureInfo CurrentCulture
        {
            get { return _currentCulture; }
        }

        public Wrapper<int> XServerMaxConnection
        {
            // Reading this when the setting was absent or unparsable throws
            // InvalidOperationException, since Nullable.Value needs a value; each read returns a
            // new wrapper.
            get { return new Wrapper<int> { Object = _xServerMaxConnection.Value }; }
        }

        public Wrapper<int> ThreadPoolMinThreads
        {
            get { return new Wrapper<int> { Object = _threadPoolMinThreads.Value }; }
        }

        public string Host
        {
            get 
            {
                // The virtual IP takes precedence and the machine's DNS host name is the fallback;
                // whichever is found is cached for later reads.
                if (String.IsNullOrEmpty(_host))
                    _host = ProjectBase.Utils.Configuration.GetAppSettingValue(EAppSettings.VirtualIP.ToString());

                if (String.IsNullOrEmpty(_host))
                    _host = Dns.GetHostName();

                return _host;
            }
        }

        public bool MirroringEnabled
        {
            get { return _mirroringEnabled; }
        }

        public string MasterConnectionString
        {
            get;
            set;
        }

        public static string StaticHost
        {
            get { return Instance.Host; }
        }
        #endregion ISettings Members

        /// <summary>
        /// Int32.TryParse returns false for null or non-numeric text and leaves value at zero.
        /// </summary>
        private bool TryGetAppSettingValue(string key, out int value)
        {
            return Int32.TryParse(ProjectBase.Utils.Configuration.GetAppSettingValue(key), out value);
        }
    }
}
