using System;
using Ixritra.Shared.NetStandard.Enumerations;

namespace Ixritra.Shared.NetStandard.Interfaces
{
    /// <summary>
    /// One session record per program run, from start to exit.
    /// </summary>
    public interface IApplicationUsage : IEntity
    {
        /// <summary>
        /// MAC地址
        /// </summary>
        string MacAddress { get; set; }

        /// <summary>
        /// IP地址
        /// </summary>
        string IpAddress { get; set; }

        /// <summary>
        /// IP地理位置
        /// </summary>
        string IpLocation { get; set; }
        
        /// <summary>
        /// 是否64位操作系统
        /// </summary>
        bool Is64BitOs { get; set; }

        /// <summary>
        /// 启动时间
        /// </summary>
        DateTime StartTime { get; set; }

        /// <summary>
        /// 退出时间
        /// </summary>
        DateTime EndTime { get; set; }
        
        /// <summary>
        /// 应用程序版本
        /// </summary>
        ApplicationEditions ApplicationEdition { get; set; }

        /// <summary>
        /// 服务补丁
        /// </summary>
        string ServicePack { get; set; }

        /// <summary>
        /// 操作系统版本
        /// </summary>
        string OsVersionString { get; set; }

        /// <summary>
        /// 应用程序版本
        /// </summary>
        string ApplicationVersionString { get; set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        string DeviceId { get; set; }
    }
}
