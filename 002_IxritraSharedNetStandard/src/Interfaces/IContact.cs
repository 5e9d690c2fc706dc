using System;
using Ixritra.Shared.NetStandard.Enumerations;

namespace Ixritra.Shared.NetStandard.Interfaces
{
    /// <summary>
    /// A message from a visitor, classified by ContactType.
    /// </summary>
    public interface IContact : IEntity
    {
        /// <summary>
        ///     反馈时间
        /// </summary>
        DateTime Time { get; set; }

        /// <summary>
        ///     姓名
        /// </summary>
        string Name { get; set; }

        /// <summary>
        ///     手机
        /// </summary>
        string PhoneNumber { get; set; }

        /// <summary>
        ///     反馈类型
        /// </summary>
        ContactType Type { get; set; }

        /// <summary>
        ///     反馈信息
        /// </summary>
        string Message { get; set; }
    }
}
