/*
 * Runs a three-page import wizard as a Caliburn.Micro conductor with one active page at a time.
 * The pages are kept in a fixed order: initial, second, third. CurrentViewIndex selects the active
 * page, and moving forward or back changes the slide direction before activating the new page. The
 * conductor listens to each page's PropertyChanged so that its CanGoToNextView and CanGoToBackView
 * guards are re-evaluated when a page's validity, restart or import state changes.
 */
using Caliburn.Micro;
using MahApps.Metro.Controls;
using ElreRia.Model;
using System.ComponentModel;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using INotifyPropertyChanged = System.ComponentModel.INotifyPropertyChanged;
using IWizardPageViewModel = ElreRia.ViewModels.Interfaces.IWizardPageViewModel;
using IWizardConductorViewModel = ElreRia.ViewModels.Interfaces.IWizardConductorViewModel;
using IInitialImportSettingsViewModel = ElreRia.ViewModels.Interfaces.IInitialImportSettingsViewModel;
using IImportSettingsViewModel = ElreRia.ViewModels.Interfaces.IImportSettingsViewModel;
using ISecondImportSettingsViewModel = ElreRia.ViewModels.Interfaces.ISecondImportSettingsViewModel;
using IThirdImportSettingsViewModel = ElreRia.ViewModels.Interfaces.IThirdImportSettingsViewModel;

namespace ElreRia.ViewModels
{
    public sealed class ImportSettingsViewModel : Conductor<IWizardPageViewModel>.Collection.OneActive, IImportSettingsViewModel
    {
        #region Private members

        /// <summary>
        /// The index into WizardViewModels, from 0 to Count - 1. It decides which page is current
        /// and which navigation guards apply.
        /// </summary>
        private int _currentViewIndex;

        private IObservableCollection<IWizardPageViewModel> _importViewModels;
        private TransitionType _viewTransition = TransitionType.Left;

        #endregion

        #region Constructor

        public ImportSettingsViewModel(IInitialImportSettingsViewModel initialImportSettingsViewModel, ISecondImportSettingsViewModel secondImportSettingsViewModel, IThirdImportSettingsViewModel thirdImportSettingsViewModel)
        {
            // The list order sets the wizard step order.
            WizardViewModels = new BindableCollection<IWizardPageViewModel> { initialImportSettingsViewModel, secondImportSettingsViewModel, thirdImportSettingsViewModel };

            foreach (IWizardPageViewModel wizardVM in WizardViewModels)
            {
                wizardVM.PropertyChanged += OnBaseWizardImportSettingsViewModel;
            }

            // _currentViewIndex already defaults to 0, so this assignment hits the early return
            // and raises no notifications. The first page is then activated directly.
            CurrentViewIndex = 0;
            ActivateItemAsync(WizardViewModels[CurrentViewIndex]);
        }

        #endregion

        #region IWizardConductorViewModel Members

        public TransitionType ViewTransition
        {
            get { return _viewTransition; }
            private set
            {
                if (value == _viewTransition)
                    return;

                _viewTransition = value;
                NotifyOfPropertyChange(() => ViewTransition);
            }
        }

        public IObservableCollection<IWizardPageViewModel> WizardViewModels
        {
            get { return _importViewModels; }
            private set
            {
                if (Equals(value, _importViewModels))
                    return;

                _importViewModels = value;
                NotifyOfPropertyChange(() => WizardViewModels);
            }
        }

        public IWizardPageViewModel CurrentWizardViewModel
        {
            get { return WizardViewModels[CurrentViewIndex]; }
        }

        #endregion

        #region IImportSettingsViewModel Members

        /// <summary>
        /// Going back is blocked on the first page, and also while the current page is the
        /// third-page type and reports restarting or importing.
        /// </summary>
        public bool CanGoToBackView
        {
            get { return CurrentViewIndex > 0 && !IsRestarting() && !IsImporting(); }
        }

        /// <summary>
        /// Forward is allowed only before the last page and while the current page reports IsValid.
        /// With three pages, index 1 allows it if that page is valid, and index 2 never does.
        /// </summary>
        public bool CanGoToNextView
        {
            get { return CurrentViewIndex < WizardViewModels.Count - 1 && CurrentWizardViewModel.IsValid; }
        }

        public int CurrentViewIndex
        {
            get { return _currentViewIndex; }
            // Each index change re-raises both guard properties, because both depend on the index.
            private set
            {
                if (value == _currentViewIndex)
                    return;

                _currentViewIndex = value;
                NotifyOfPropertyChange(() => CurrentViewIndex);
                NotifyOfPropertyChange(() => CanGoToBackView);
                NotifyOfPropertyChange(() => CanGoToNextView);
            }
        }

        /// <summary>
        /// Pre-increment updates CurrentViewIndex, and its notifications, before the page at the
        /// new index is activated. The index stays in range only because Caliburn.Micro's naming
        /// convention makes CanGoToNextView the guard for this action.
        /// </summary>
        public void GoToNextView()
        {
            ViewTransition = TransitionType.Left;
            ActivateItemAsync(WizardViewModels[++CurrentViewIndex]);
        }

        public void GoToBackView()
        {
            ViewTransition = TransitionType.Right;
            ActivateItemAsync(WizardViewModels[--CurrentViewIndex]);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Turns page property names into guard notifications. "IsValid" affects forward
        /// navigation, while "IsRestarting" and "IsImporting" affect backward navigation.
        /// </summary>
        private void OnBaseWizardImportSettingsViewModel(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsValid")
            {
                NotifyOfPropertyChange(() => CanGoToNextView);
            }
            else if (e.PropertyName == "IsRestarting" || e.PropertyName == "IsImporting")
            {
                NotifyOfPropertyChange(() => CanGoToBackView);
            }
        }

        #endregion

        #region Private methods

        private bool IsImporting()
        {
            // Any page other than the third-page type gives null here, so it never blocks backward
            // navigation.
            var viewModel = CurrentWizardViewModel as IThirdImportSettingsViewModel;
            return viewModel != null && viewModel.IsImporting;
        }

        private bool IsRestarting()
        {
            var viewModel = CurrentWizardViewModel as IThirdImportSettingsViewModel;
            return viewModel != null && viewModel.IsRestarting;
        }

        #endregion
    }
}
