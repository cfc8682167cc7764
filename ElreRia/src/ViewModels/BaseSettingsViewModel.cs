/*
 * Keeps an observable list of entity view models in step with a repository and with the added,
 * deleted and updated events received through the Caliburn.Micro event aggregator. The constructor
 * subscribes, then fills the list from Repository.GetEntities via the factory. Added events append
 * a new view model. Deleted events dispose the view model with the matching Id and remove it.
 * Updated events for IRecordProfile entities rebuild the whole list when the Index order is
 * broken. A child screen passed to LoadViewModel is held until the view loads or is attached
 * again, then handed to the subclass's ShowEntityViewModel and cleared.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Properties;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
  public abstract class BaseSettingsViewModel<TEntity, TEntityViewModel, TRepository> : BaseSettingsViewModel, ISettingsViewModel, IHandle<EntityAddedEvent<TEntity>>, IHandle<EntityDeletedEvent<TEntity>>, IHandle<EntityUpdatedEvent<TEntity>>
    where TEntity : class, IOrderedEntity
    where TEntityViewModel : IEntityViewModel<TEntity>
    where TRepository : IRepository<TEntity>
  {
    public abstract string Name { get; }

    public IEventAggregator EventAggregator { get; private set; }

    public IRepository<TEntity> Repository { get; private set; }

    public IViewModelFactory<TEntity, TEntityViewModel, TRepository> ViewModelFactory { get; private set; }

    public ObservableCollection<TEntityViewModel> ViewModelCollection { get; private set; }

    /// <summary>
    /// Pending child screen set by LoadViewModel; OnViewLoaded or a later OnViewAttached passes it
    /// to ShowEntityViewModel and resets it to null, so it is shown once.
    /// </summary>
    public IScreen NextToBeLoadedChildSettingViewModel { get; set; }

    /// <summary>
    /// Stays false until OnViewLoaded has run once; OnViewAttached checks it.
    /// </summary>
    public bool IsViewLoaded { get; set; }

    protected BaseSettingsViewModel(IEventAggregator eventAggregator, IRepository<TEntity> repository, IViewModelFactory<TEntity, TEntityViewModel, TRepository> viewModelFactory)
    {
      // subscribe to the event aggregator
      EventAggregator = eventAggregator;
      EventAggregator.Subscribe(this);

      Repository = repository;
      ViewModelFactory = viewModelFactory;
      ViewModelCollection = new ObservableCollection<TEntityViewModel>();

      // The initial list follows the order GetEntities returns.
      foreach (var entity in Repository.GetEntities())
      {
        ViewModelCollection.Add(ViewModelFactory.CreateViewModel(entity));
      }
    }

    #region IHandle implementation

    public virtual Task HandleAsync(EntityAddedEvent<TEntity> message, CancellationToken cancellationToken)
    {
      var entityViewModel = ViewModelFactory.CreateViewModel(message.Entity);
      ViewModelCollection.Add(entityViewModel);
      return Task.CompletedTask;
    }

    public virtual Task HandleAsync(EntityDeletedEvent<TEntity> message, CancellationToken cancellationToken)
    {
      // First throws InvalidOperationException when no view model holds an entity with the deleted
      // entity's Id.
      var entityViewModel = this.ViewModelCollection.First(x => x.Entity.Id == message.Entity.Id);

      entityViewModel.Dispose();

      ViewModelCollection.Remove(entityViewModel);
      return Task.CompletedTask;
    }

    public virtual Task HandleAsync(EntityUpdatedEvent<TEntity> message, CancellationToken cancellationToken)
    {
      // Only IRecordProfile entities start the order check; any other update returns with the list
      // unchanged.
      if (message.Entity != null && message.Entity is IRecordProfile)
      {
        var valueInOrder = true;
        var lastIndex = -1;

        // Index values must rise strictly along the list: for 0,1,2 the loop ends in order, while
        // for 0,2,1 the third item fails 1 > 2 and stops the scan; equal indexes also count as out
        // of order.
        foreach (var viewModel in ViewModelCollection)
        {
          if (viewModel.Entity.Index > lastIndex)
          {
            lastIndex = viewModel.Entity.Index;
            continue;
          }

          //The order has been altered, let's reset the viewmodels
          valueInOrder = false;
          break;
        }

        if (valueInOrder)
        {
          return Task.CompletedTask;
        }

        //Order
        ViewModelCollection.OrderBy(o => o.Entity.Index);

        // A new collection is assigned rather than the old one cleared, so bindings see it only
        // through the NotifyOfPropertyChange below; the new order is the repository's.
        ViewModelCollection = new ObservableCollection<TEntityViewModel>();

        foreach (var entity in Repository.GetEntities())
        {
          ViewModelCollection.Add(ViewModelFactory.CreateViewModel(entity));
        }
        NotifyOfPropertyChange(() => ViewModelCollection);
      }
      return Task.CompletedTask;
    }

    #endregion

    public abstract void AddNewEntity();
    public abstract void ShowEntityViewModel(IScreen selectedSettingViewModel);
 
    public void LoadViewModel(IScreen selectedSettingViewModel)
    {
      NextToBeLoadedChildSettingViewModel = selectedSettingViewModel;
    }

    /// <summary>
    /// On an attach before the first load, this returns without calling base; the pending child is
    /// then shown by OnViewLoaded.
    /// </summary>
    protected override void OnViewAttached(object view, object context)
    {
      if (!this.IsViewLoaded)
      {
        return;
      }

      base.OnViewAttached(view, context);

      if (NextToBeLoadedChildSettingViewModel != null)
      {
        ShowEntityViewModel(NextToBeLoadedChildSettingViewModel);
        NextToBeLoadedChildSettingViewModel = null;
      }
    }

    protected override void OnViewLoaded(object view)
    {
      base.OnViewLoaded(view);

      if (NextToBeLoadedChildSettingViewModel != null)
      {
        ShowEntityViewModel(NextToBeLoadedChildSettingViewModel);
        NextToBeLoadedChildSettingViewModel = null;
      }

      this.IsViewLoaded = true;
    }

  }

  public abstract class BaseSettingsViewModel : Conductor<IScreen>.Collection.OneActive
  {

  }
}
