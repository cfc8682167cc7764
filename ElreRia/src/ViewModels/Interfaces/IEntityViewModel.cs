/*
 * Base screen contract for editing a database entity. The non-generic part carries selection and
 * an event aggregator. The generic part adds the entity, its repository, a validation-error flag
 * and a call to update the entity in the database.
 */
using System;
using Caliburn.Micro;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IEntityViewModel : IScreen, IDisposable
    {

        void CanDelete();

        IEventAggregator EventAggregator { get; set; }

        bool IsSelected { get; set; }

        void SetIsSelectedFromTreeView(bool newSelectedValue);
    }

    public interface IEntityViewModel<TEntity> : IEntityViewModel
        where TEntity : IEntity
    {
        TEntity Entity { get; }

        IRepository<TEntity> EntityRepository { get; }

        void UpdateEntityOnDatabase();

        bool HasValidationErrors { get; }
    }
}
