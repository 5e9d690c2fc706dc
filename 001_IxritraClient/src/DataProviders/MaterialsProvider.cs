using Ixritra.Client.DataProviders.DbContexts;
using Ixritra.Client.Global.Models;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixritra.Client.DataProviders
{
    /// <summary>
    ///     材料提供模块
    /// </summary>
    public static class MaterialsProvider
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Each get opens a new context and copies the whole table into a list, so callers get
        /// detached objects and every read queries the database again.
        /// </summary>
        public static IEnumerable<Material> Materials
        {
            get
            {
                using (var context = new MaterialsDbContext())
                {
                    return context.Materials.ToList();
                }
            }
        }

        /// <summary>
        ///     重置材料数据模块
        /// </summary>
        public static void Reset() => MaterialsDbContext.Reset();

        /// <summary>
        ///     保存材料数据.
        /// </summary>
        public static void Save(IEnumerable<Material> materials)
        {
            try
            {
                using (var context = new MaterialsDbContext())
                using (var transaction = context.Database.BeginTransaction())
                {
                    // All existing rows are deleted before the new set is added, inside one
                    // transaction, so if AddRange or the second save fails the old rows remain.
                    context.Materials.RemoveRange(context.Materials);
                    context.SaveChanges();
                    context.Materials.AddRange(materials);
                    context.SaveChanges();
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "无法保存材料数据.");
                // The exception is logged and then rethrown with its original stack, so callers
                // still see the failure.
                throw;
            }
        }
    }
}
