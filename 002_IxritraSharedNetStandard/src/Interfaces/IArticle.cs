using System;

namespace Ixritra.Shared.NetStandard.Interfaces
{
    /// <summary>
    /// An article record; its category lives on the implementing type.
    /// </summary>
    public interface IArticle : IEntity
    {
        /// <summary>
        ///     作者
        /// </summary>
        string Author { get; set; }

        /// <summary>
        ///     发表时间
        /// </summary>
        DateTime Time { get; set; }

        /// <summary>
        ///     标题
        /// </summary>
        string Title { get; set; }

        /// <summary>
        ///     内容
        /// </summary>
        string Content { get; set; }
    }
}
