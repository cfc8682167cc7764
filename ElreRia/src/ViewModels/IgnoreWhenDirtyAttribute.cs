using System;

namespace ElreRia.ViewModels
{
    /// <summary>
    /// Marks a view-model property whose changes don't make the view model count as changed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class IgnoreWhenDirtyAttribute : Attribute
    {
    }
}
