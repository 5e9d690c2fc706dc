/*
 * Extension methods that classify ModuleNames values; IsCharged and IsNotNone are the negations of
 * IsFree and IsNone. AllPayableModuleNames builds its list on first access and then returns it on
 * every later call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixritra.Shared.NetStandard.Attributes;

namespace Ixritra.Shared.NetStandard.Enumerations
{
    public static class ModuleNamesHelper
    {
        private static List<ModuleNames> _allPayableModuleNames;

        public static bool IsNone(this ModuleNames name)
        {
            return name == ModuleNames.None;
        }

        public static bool IsNotNone(this ModuleNames name)
        {
            return !name.IsNone();
        }

        public static bool IsCharged(this ModuleNames name)
        {
            return !name.IsFree();
        }

        public static bool IsFree(this ModuleNames name)
        {
            // A cast value with no named field, such as (ModuleNames)99, gets null from
            // GetRuntimeField, so the attribute lookup throws.
            return typeof(ModuleNames).GetRuntimeField(name.ToString())
                .GetCustomAttribute<FreeModuleAttribute>() != null;
        }

        public static List<ModuleNames> AllPayableModuleNames
        {
            get
            {
                if (_allPayableModuleNames == null)
                {
                    _allPayableModuleNames = Enum.GetValues(typeof(ModuleNames)).Cast<ModuleNames>().ToList();
                    _allPayableModuleNames.Remove(ModuleNames.None);
                }

                // Callers receive the shared list itself, so any change they make is seen by later
                // callers.
                return _allPayableModuleNames;
            }
        }
    }
}
