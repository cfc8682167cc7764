using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using mResUILibrary.Helpers;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using System;
using Caliburn.Micro;

namespace ElreRia.ViewModels
{
    /*
        Base view model for any entity in the treeview
        (such as server settings, folder naming, etc).
        Inherits Dispose from IDisposable, because these
        entities have children, so we will need to dispose
        those children (which happens automatically in the
        dispose of the conductor class).

        It is abstract because each entity provides its own
        validation.
    */
    public abstract class EntityViewModel<TEntity> : EntityViewModel, IDataErrorInfo, IEntityViewModel<TEntity> 
        where TEntity : IEntity
    {
        /// <summary>
        /// Starts true so a selection made by the user in the view is published; it is only false
        /// during SetIsSelectedFromTreeView.
        /// </summary>
        private bool _raiseSelectedEvent = true;

        private SolidColorBrush _borderColor;
        public SolidColorBrush BorderColor
        {
            get { return _borderColor; }
            private set
            {
                // Skips the change notification when the same brush instance is assigned again.
                if (Equals(value, _borderColor))
                {
                    return;
                }
                _borderColor = value;
                NotifyOfPropertyChange(() => BorderColor);
            }
        }

        private bool RaiseSelectedEvent
        {
            get { return _raiseSelectedEvent; }
            set { _raiseSelectedEvent = value; }
        }

        public string EntityTypeName { get; set; }

        protected EntityViewModel(IEventAggregator eventAggregator,
            TEntity entity,
            IRepository<TEntity> repository,
            string entityTypeName)
        {
            EventAggregator = eventAggregator;
            // Subscribing here registers the view model with the aggregator before any selection
            // can be published by it.
            EventAggregator.Subscribe(this);
            Entity = entity;
            EntityRepository = repository;
            EntityTypeName = entityTypeName;
        }
        private bool _isSelected;

        public abstract void Dispose();

        #region Validation

        protected abstract bool HasEntityViewModelErrors();

        /// <summary>
        /// IDataErrorInfo indexer: the binding engine calls it for each bound property, so
        /// validation also refreshes error flags such as HasNameError as a side effect.
        /// </summary>
        public string this[string columnName]
        {
            get { return ValidateInput(columnName); }
        }

        protected abstract string ValidateInput(string columnName);

        public string Error
        {
            // Always empty; per-property errors come only through the indexer.
            get { return string.Empty; }
        }
        #endregion

        #region Delete

        /// <summary>
        /// Ask the user to delete the Model.Entity on the selected profile.
        /// </summary>
        public virtual void CanDelete()
        {
            string entityName = string.Empty;
            // Entities without a name still get a prompt, with an empty name.
            var entityHasName = Entity as INamedEntity;
            if (entityHasName != null)
            {
                entityName = entityHasName.Name;
            }
            MessageBoxResult result = MessageBoxHelper.PromptDeleteEntity(EntityTypeName, entityName);
            if (result == MessageBoxResult.Yes)
            {
                // The wait cursor is cleared in finally so a failing delete does not leave it
                // stuck.
                Mouse.OverrideCursor = Cursors.Wait;
                try
                {
                    EntityRepository.DeleteEntity(Entity);
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }

            }
        }
        #endregion

        #region Selected

        public IEventAggregator EventAggregator { get; set; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Returning early on an unchanged value also stops a repeated publish for an item
                // that is already selected.
                if (value == _isSelected)
                {
                    return;
                }
                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);

                // Only a change to true is published; deselecting never raises the event.
                if (RaiseSelectedEvent && IsSelected)
                {
                    // this is used to deselect previous selected items in the tree
                    EventAggregator.PublishOnUIThreadAsync(this);
                }
            }
        }

        /// <summary>
        /// Set the ViewModel as Is Selected.
        /// This will set the RaisedSelectedEvent to false,
        /// so we don't get in an indefinitely loop
        /// changing the IsSelected value of the ViewModel.
        /// </summary>
        /// <param name="newSelectedValue"></param>
        public void SetIsSelectedFromTreeView(bool newSelectedValue)
        {
            // While false, the IsSelected setter does not publish, so a selection pushed from the
            // tree is not echoed back to the tree.
            RaiseSelectedEvent = false;
            IsSelected = newSelectedValue;
            RaiseSelectedEvent = true;
        }

        #endregion


        public TEntity Entity { get; protected set; }
        public IRepository<TEntity> EntityRepository { get; private set; }

        /// <summary>
        /// When changing a binded property in the view,
        /// we should update the Model.Entity in the Database.
        /// </summary>
        public virtual void UpdateEntityOnDatabase()
        {
            EntityRepository.UpdateEntity(Entity);
        }

        public bool HasValidationErrors { get { return HasEntityViewModelErrors(); } }
        protected void UpdateBorderColor()
        {
            // Queued on the UI thread because SolidColorBrush is a dispatcher object and
            // BorderColor is bound in the view.
            Execute.BeginOnUIThread(() =>
            {
                // Green when the entity has no validation errors, orange otherwise; a new brush is
                // built on every call.
                BorderColor = !HasValidationErrors ?
                    new SolidColorBrush(Color.FromRgb(RecorderStateHelper.Green[0],
                                                    RecorderStateHelper.Green[1],
                                                    RecorderStateHelper.Green[2])) :
                    new SolidColorBrush(Color.FromRgb(RecorderStateHelper.Orange[0],
                                                    RecorderStateHelper.Orange[1],
                                                    RecorderStateHelper.Orange[2]));
            }
            );
        }
    }
}
