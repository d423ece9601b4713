/*
 * Declares the application setting keys and the read-only settings contract that Settings
 * implements. Enum member names become key strings through ToString, so renaming a member changes
 * the key it reads.
 */
using System;
using System.Globalization;

namespace Advise.Common
{
    public enum EAppSettings
    {
        DumpV2jobs,
        AgentNotificationKey,
        ClientNotificationKey,
        ApplicationName,
        ProcessorName,
        ProcessorNickName,
        ProcessorGroup,
        AutoAttachJobProcessors,
        VirtualIP,
        [Obsolete]
        XsquareInternalNotification,//NEVER USE IT
        XServerMaxConnection,
        ThreadPoolMinThreads
    }

    public interface ISettings
    {        
        CultureInfo CurrentCulture { get; }
        string Host { get; }
        bool MirroringEnabled { get; }
        Wrapper<Int32> XServerMaxConnection { get; }        
        Wrapper<Int32> ThreadPoolMinThreads { get; }        
        string MasterConnectionString { get; }

    }
}
