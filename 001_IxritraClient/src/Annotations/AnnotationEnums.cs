/*
 * Enumerations for assertion conditions, collection access and implicit-use kinds; the three
 * [Flags] types combine bit values so several kinds can be set at once.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Ixritra.Client.Annotations
{
    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3
    }

    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1 << 0,
        ModifyExistingContent = 1 << 1,
        /// <summary>
        /// UpdatedContent is 6 and includes the ModifyExistingContent bit, so a test for that bit
        /// also matches it.
        /// </summary>
        UpdatedContent = ModifyExistingContent | (1 << 2)
    }

    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Declared ahead of its parts, which C# allows; its value is 1 | 2 | 4 = 7.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1 << 0,
        Assign = 1 << 1,
        InstantiatedWithFixedConstructorSignature = 1 << 2,
        InstantiatedNoFixedConstructorSignature = 1 << 3
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1 << 0,
        Members = 1 << 1,
        WithMembers = Itself | Members
    }
}
