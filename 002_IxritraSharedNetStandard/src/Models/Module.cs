/*
 * Builds module licence records only through CreateNew, because the constructor is private; the
 * properties can still be set afterward. A free name gets a record that never expires, and a
 * charged name gets a status worked out from its expiration time.
 */
using System;
using Ixritra.Shared.NetStandard.Enumerations;

namespace Ixritra.Shared.NetStandard.Models
{
    public class Module
    {
        private Module()
        {
        }

        public ModuleNames Name { get; set; }

        public DateTime ExpirationTime { get; set; }

        public ModuleStatus Status { get; set; }
        
        public static Module CreateNew(ModuleNames name, DateTime expirationTime)
        {
            return name.IsFree() ? NewFreeModule(name) : NewChargedModule(name, expirationTime);
        }

        private static Module NewFreeModule(ModuleNames name)
        {
            // MaxValue makes every later date comparison treat a free module as never expiring;
            // the expiration time passed to CreateNew is ignored.
            return new Module
            {
                Name = name,
                Status = ModuleStatus.Free,
                ExpirationTime = DateTime.MaxValue
            };
        }

        private static Module NewChargedModule(ModuleNames name, DateTime expirationTime)
        {
            var module = new Module
            {
                Name = name,
                ExpirationTime = expirationTime
            };

            // DateTime.MinValue stands for no expiry given and marks the module as not yet bought.
            if (expirationTime == DateTime.MinValue)
            {
                module.Status = ModuleStatus.Pending;
            }
            else if (expirationTime > DateTime.Now)
            {
                // The check uses local DateTime.Now, so an expiry equal to now or earlier falls
                // through to Expired.
                module.Status = ModuleStatus.Paid;
            }
            else
            {
                module.Status = ModuleStatus.Expired;
            }

            return module;
        }
    }
}
