using System;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a personal note.
    /// </summary>
    public class PersonalNoteDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public string Message { get; set; }
        public string Author { get; set; }
        public DateTime CreationDate { get; set; }
    }
}
