using System;
using System.Collections.Generic;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Tests.Services;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Tests.ViewModels.Settings
{
    /// <summary>
    /// An entity's view model as a settings page lists it, without the WPF parts the real ones hold
    /// (they can't be loaded under Mono). It derives from EntityViewModel, as the real ones do, so
    /// that publishing it reaches the settings conductor.
    /// </summary>
    internal abstract class FakeEntityViewModel<TEntity> : EntityViewModel, IEntityViewModel<TEntity>
        where TEntity : IEntity
    {
        /// <summary>
        /// Set by the factories right after construction.
        /// </summary>
        public TEntity Entity { get; set; }
        /// <summary>
        /// The factories leave these null, so they stay null unless a test sets them.
        /// </summary>
        public IRepository<TEntity> EntityRepository { get; set; }
        public IEventAggregator EventAggregator { get; set; }
        /// <summary>
        /// A plain flag: SetIsSelectedFromTreeView just writes it, and neither one publishes
        /// anything.
        /// </summary>
        public bool IsSelected { get; set; }
        /// <summary>
        /// Always false, so a fake never reports validation errors.
        /// </summary>
        public bool HasValidationErrors => false;
        /// <summary>
        /// Set only by Dispose, so a test can see whether the fake's owner disposed it.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Deleting and saving through a fake both throw, so a page that tries either one fails the
        /// test.
        /// </summary>
        public void CanDelete() => throw new NotSupportedException();
        public void SetIsSelectedFromTreeView(bool newSelectedValue) => IsSelected = newSelectedValue;
        public void UpdateEntityOnDatabase() => throw new NotSupportedException();
        public void Dispose() => IsDisposed = true;
    }

    internal class FakeStorageViewModel : FakeEntityViewModel<Storage>, IStorageViewModel
    {
        public bool IsMonitored { get; set; }
        public string Name { get; set; }
        public string FullPath { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public StorageType StorageType { get; set; }
        public bool StorageWasCreatedInThisSession { get; set; }
        /// <summary>
        /// Always false, whatever the other storage fields hold.
        /// </summary>
        public bool CanPromptToMonitorStorage => false;
    }

    internal class FakeRecordProfileViewModel : FakeEntityViewModel<RecordProfile>, IRecordProfileViewModel
    {
        public string Name { get; set; }
        /// <summary>
        /// Starts empty and nothing in the fake fills it. AddNewTier throws instead of adding to
        /// it.
        /// </summary>
        public BindableCollection<ITierViewModel> TierCollection { get; } = new BindableCollection<ITierViewModel>();
        public bool IsCollapsed { get; set; }
        public void AddNewTier() => throw new NotSupportedException();
        public void ToggleIsCollapsed() => throw new NotSupportedException();
    }

    internal class FakeServerViewModel : FakeEntityViewModel<Server>, IServerViewModel
    {
        public string ServerAddress { get; set; }
        public int NumberOfChannels { get; set; }
        /// <summary>
        /// All three flags are fixed at false, and PauseAllChannels and StartAllChannels throw if
        /// called anyway.
        /// </summary>
        public bool IsPauseAllStartAllVisible => false;
        public bool CanPauseAllChannels => false;
        public bool CanStartAllChannels => false;
        /// <summary>
        /// Null unless a test sets it.
        /// </summary>
        public BindableCollection<IChannelServerViewModel> ChannelServerViewModelCollection { get; set; }
        public void PauseAllChannels() => throw new NotSupportedException();
        public void StartAllChannels() => throw new NotSupportedException();
    }

    /// <summary>
    /// Base for the three factories. It only maps an entity to a fake, and EntityRepository throws,
    /// so a page that reads the factory's repository fails the test.
    /// </summary>
    internal abstract class FakeViewModelFactory<TEntity, TEntityViewModel, TRepository> : IViewModelFactory<TEntity, TEntityViewModel, TRepository>
        where TEntity : class, IEntity
        where TEntityViewModel : IEntityViewModel<TEntity>
        where TRepository : IRepository<TEntity>
    {
        public TRepository EntityRepository => throw new NotSupportedException();
        /// <summary>
        /// Each subclass returns a new fake for every call, wrapping the given entity.
        /// </summary>
        public abstract TEntityViewModel CreateViewModel(TEntity entity);
    }

    internal class FakeStorageViewModelFactory : FakeViewModelFactory<Storage, IStorageViewModel, IStorageRepository>, IStorageViewModelFactory
    {
        public override IStorageViewModel CreateViewModel(Storage entity) => new FakeStorageViewModel { Entity = entity };
    }

    internal class FakeRecordProfileViewModelFactory : FakeViewModelFactory<RecordProfile, IRecordProfileViewModel, IRecordProfileRepository>, IRecordProfileViewModelFactory
    {
        public override IRecordProfileViewModel CreateViewModel(RecordProfile entity) => new FakeRecordProfileViewModel { Entity = entity };
    }

    internal class FakeServerViewModelFactory : FakeViewModelFactory<Server, IServerViewModel, IServerRepository>, IServerViewModelFactory
    {
        public override IServerViewModel CreateViewModel(Server entity) => new FakeServerViewModel { Entity = entity };
    }

    /// <summary>
    /// Adds UpdateChannelName as a throwing member. All other behaviour comes from FakeRepository
    /// of Channel.
    /// </summary>
    internal class FakeChannelRepository : FakeRepository<Channel>, IChannelRepository
    {
        public void UpdateChannelName(Channel channel) => throw new NotSupportedException();
    }

    /// <summary>
    /// Keeps the targets saved, in the order the view model saves them.
    /// </summary>
    internal class TargetSavingRecordProfileRepository : FakeRepository<RecordProfile>, IRecordProfileRepository
    {
        /// <summary>
        /// Grows by one with each UpdateTarget call, duplicates included, so a test can check both
        /// which targets were saved and in what order.
        /// </summary>
        public List<Target> SavedTargets { get; } = new List<Target>();

        public void UpdateTarget(Target target) => SavedTargets.Add(target);

        /// <summary>
        /// Every other record profile operation throws, so target updates are the only operation
        /// this repository accepts.
        /// </summary>
        public void ImportTiersAndTargets(IEnumerable<Tier> tiers, IEnumerable<Target> targets) => throw new NotSupportedException();
        public void AddTierToRecordProfile(RecordProfile recordProfile, Tier tier) => throw new NotSupportedException();
        public void AddTargetToRecordProfile(Tier tier, Target target) => throw new NotSupportedException();
        public void UpdateTier(Tier tier) => throw new NotSupportedException();
        public void DeleteTier(Tier tier) => throw new NotSupportedException();
        public void DeleteTarget(Target target) => throw new NotSupportedException();
        public RecordProfile GetRecordProfileForTier(Guid tierId) => throw new NotSupportedException();
        public RecordProfile GetRecordProfileForTarget(Guid targetId) => throw new NotSupportedException();
    }

    /// <summary>
    /// Stands for every settings page a test doesn't look at. It carries none of the interfaces the
    /// settings conductor routes entities by, except those of the pages given to it separately.
    /// </summary>
    internal class OtherSettingsPage : BaseSettingsViewModel, IRecordProfileSettingsViewModel, IServerSettingsViewModel,
        IClipnamingSettingsViewModel, IWildRecordNamingSettingsViewModel, IMetadataProfileSettingsViewModel,
        IFolderNamingSettingsViewModel, IPersonalNoteSettingsViewModel, IImportExportSettingsViewModel,
        IStorageStatusSettingsViewModel, IInterplayServerSettingsViewModel, IFileAccelerationServerSettingsViewModel,
        IGroupSettingsViewModel
    {
        /// <summary>
        /// A fixed name for the placeholder page.
        /// </summary>
        public string Name => "Other";
        /// <summary>
        /// The import and export sub-pages are both null.
        /// </summary>
        public IImportSettingsViewModel ImportSettingsViewModel => null;
        public IExportSettingsViewModel ExportSettingsViewModel => null;
        /// <summary>
        /// The page's actions throw, so a test that makes the conductor drive this placeholder
        /// fails instead of quietly succeeding.
        /// </summary>
        public void AddNewEntity() => throw new NotSupportedException();
        public void ShowEntityViewModel(IScreen selectedSettingViewModel) => throw new NotSupportedException();
        public void LoadViewModel(IScreen selectedSettingViewModel) => throw new NotSupportedException();
    }
}
