using System;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model
{
    /// <summary>
    /// A note the user writes, with its author and creation date.
    /// </summary>
    public class PersonalNote : OrderedEntity, IPersonalNote
    {
        public string Name { get; set; }
        public string Message { get; set; }
        public string Author { get; set; }
        public DateTime CreationDate { get; set; }
    }
}
