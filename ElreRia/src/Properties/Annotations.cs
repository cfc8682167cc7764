using System;

namespace ElreRia.Properties
{
    /// <summary>
    /// Specify what is considered to be an implicit use
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default value, it is interpreted in different ways depending on the context
        /// </summary>
        Default = InstantiatedWithFixedConstructorSignature | Assign | Access,
        /// <summary>
        /// Only entity marked with attribute considered used
        /// </summary>
        Access = 1,
        /// <summary>
        /// Indicates implicit assignment to a member
        /// </summary>
        Assign = 2,
        /// <summary>
        /// Indicates implicit instantiation of a type with fixed constructor signature
        /// (string, params object[])
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>
        /// Indicates implicit instantiation of a type
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }

    /// <summary>
    /// Specify what is considered to be the use location
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default is the same as Itself, so a bare attribute covers the marked entity only.
        /// </summary>
        Default = Itself,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// Combines Itself and Members.
        /// </summary>
        WithMembers = Itself | Members
    }

    /// <summary>
    /// Flags kind of access a method makes to a collection.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>
        /// Indicates value is not changed nor used
        /// </summary>
        None = 0,
        /// <summary>
        /// Method that read collections elements
        /// </summary>
        Read = 1,
        /// <summary>
        /// Method that modifies existing collection content
        /// e.g. foreach(var col in collection) { col.a = col.b }
        /// </summary>
        ModifyExistingContent = 2,
        /// <summary>
        /// Includes ModifyExistingContent plus the 4 bit, so a value of 6 also tests true for
        /// ModifyExistingContent.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }

    /// <summary>
    /// Condition an assertion method checks on its argument.
    /// </summary>
    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3
    }
}
