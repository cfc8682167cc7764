using System;

namespace ElreRia.ViewModels
{
    /// <summary>
    /// Marks a view-model property that the check before destroying a view model skips, such as
    /// child view models and lists that only feed the view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class IgnoreCanDystroyCheckAttribute : Attribute
    {
    }
}
