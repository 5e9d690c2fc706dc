using System;
using Ixritra.Shared.NetStandard.Enumerations;

namespace Ixritra.Shared.NetStandard.Interfaces
{
    /// <summary>
    /// One published release per edition, with its size and download details.
    /// </summary>
    public interface IApplicationVersion : IEntity
    {
        /// <summary>
        /// 版本
        /// </summary>
        ApplicationEditions Edition { get; set; }

        /// <summary>
        /// 发布日期
        /// </summary>
        DateTime ReleaseDate { get; set; }

        /// <summary>
        /// 大小
        /// </summary>
        int Bytes { get; set; }

        /// <summary>
        /// 更新日志
        /// </summary>
        string ChangeLog { get; set; }

        /// <summary>
        /// 下载链接
        /// </summary>
        string DownloadLink { get; set; }

        /// <summary>
        /// 版本字符串
        /// </summary>
        string VersionString { get; set; }
    }
}
