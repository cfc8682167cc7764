using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ElreRia.Model.Interfaces
{
    /// <summary>
    /// Base of every stored entity. The Guid key is made here, not by the database, so a new
    /// entity's Id can be used as a foreign key before it is saved and imported Ids are kept.
    /// </summary>
    public abstract class BaseEntity : IEntity
    {
        protected BaseEntity()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public Guid Id { get; set; }
    }
}
