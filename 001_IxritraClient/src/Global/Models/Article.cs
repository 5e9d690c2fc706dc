/*
 * Carries one article's id, author, time, title, content and category, implementing IArticle.
 * Every property except Content is marked Required for data-annotation validation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Ixritra.Shared.NetStandard.Enumerations;
using Ixritra.Shared.NetStandard.Interfaces;

namespace Ixritra.Client.Global.Models
{
    [Obfuscation]
    public class Article : IArticle
    {
        [Required]
        public int Id { get; set; }
        [Required]
        public string Author { get; set; }
        [Required]
        public DateTime Time { get; set; }
        [Required]
        public string Title { get; set; }
        /// <summary>
        /// Content alone has no Required mark, so validation accepts an article whose Content is
        /// null.
        /// </summary>
        public string Content { get; set; }
        [Required]
        public ArticleCategory Category { get; set; }
    }
}
