/*
 * Conducts a three-page export wizard for personal notes, keeping one page active and moving
 * between pages by index. Each page's PropertyChanged is watched: an IsValid change re-evaluates
 * CanGoToNextView, and an IsExporting change re-evaluates CanGoToBackView, which are the guards
 * for the navigation actions. ViewTransition is set before each activation so the view can animate
 * in the matching direction, and IsCollapsed is a plain toggle exposed to the view.
 */
using System.ComponentModel;
using Caliburn.Micro;
using MahApps.Metro.Controls;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels.PersonalNotes
{
    public sealed class ExportPersonalNotesViewModel : Conductor<IWizardPageViewModel>.Collection.OneActive, IExportPersonalNotesViewModel
    {
        private int _currentViewIndex;
        private bool _isCollapsed;
        private TransitionType _viewTransition = TransitionType.Left;

        public ExportPersonalNotesViewModel(IInitialExportToPdfPersonalNotesViewModel initialExportToPdfPersonalNotesViewModel, 
                                            ISecondExportToPdfPersonalNotesViewModel secondExportToPdfPersonalNotesViewModel, 
                                            IThirdExportToPdfPersonalNotesViewModel thirdExportToPdfPersonalNotesViewModel)
        {
            // The order of this list fixes the navigation order: index 0 is shown first and the
            // last index turns Next off.
            WizardViewModels = new BindableCollection<IWizardPageViewModel>
            {
                initialExportToPdfPersonalNotesViewModel,
                secondExportToPdfPersonalNotesViewModel,
                thirdExportToPdfPersonalNotesViewModel
            };

            // The handler matches property names as strings, so renaming IsValid or IsExporting on
            // the pages silently stops these guard refreshes.
            foreach (var vm in WizardViewModels)
                vm.PropertyChanged += OnBaseWizardExportPersonalNotesViewModel;

            // _currentViewIndex is already 0, so this assignment raises no notifications; the
            // first page is then activated directly.
            CurrentViewIndex = 0;
            ActivateItemAsync(WizardViewModels[CurrentViewIndex]);
        }

        public bool IsCollapsed
        {
            get { return _isCollapsed; }
            set
            {
                if (value == _isCollapsed) return;

                _isCollapsed = value;
                NotifyOfPropertyChange(() => IsCollapsed);
            }
        }

        public TransitionType ViewTransition
        {
            get { return _viewTransition; }
            private set
            {
                if (value == _viewTransition) return;
                _viewTransition = value;

                NotifyOfPropertyChange(() => ViewTransition);
            }
        }

        public IObservableCollection<IWizardPageViewModel> WizardViewModels { get; private set; }

        public IWizardPageViewModel CurrentWizardViewModel
        {
            get { return WizardViewModels[CurrentViewIndex]; }
        }

        public int CurrentViewIndex
        {
            get { return _currentViewIndex; }
            private set
            {
                if (value == _currentViewIndex) return;
                _currentViewIndex = value;

                NotifyOfPropertyChange(() => CurrentViewIndex);
                NotifyOfPropertyChange(() => CanGoToBackView);
                NotifyOfPropertyChange(() => CanGoToNextView);
            }
        }

        public bool CanGoToBackView
        {
            // Back is blocked on the first page, and also while the current page is the export
            // page with an export running.
            get { return CurrentViewIndex > 0 && !IsExporting(); }
        }

        public bool CanGoToNextView
        {
            // With three pages, index 0 or 1 allows Next when that page is valid; index 2 never
            // does, whatever its IsValid holds.
            get { return CurrentViewIndex < WizardViewModels.Count - 1 && CurrentWizardViewModel.IsValid; }
        }

        public void GoToNextView()
        {
            ViewTransition = TransitionType.Left;
            // The pre-increment updates CurrentViewIndex and its guard notifications before the
            // next page is activated. There is no bounds check here, so the CanGoToNextView guard
            // is what keeps the index in range.
            ActivateItemAsync(WizardViewModels[++CurrentViewIndex]);
        }

        public void GoToBackView()
        {
            ViewTransition = TransitionType.Right;
            // Mirror of GoToNextView: the direction is Right, the index is decremented first, and
            // CanGoToBackView keeps it in range.
            ActivateItemAsync(WizardViewModels[--CurrentViewIndex]);
        }

        private void OnBaseWizardExportPersonalNotesViewModel(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsValid")
            {
                NotifyOfPropertyChange(() => CanGoToNextView);
            }
            else if (e.PropertyName == "IsExporting")
            {
                NotifyOfPropertyChange(() => CanGoToBackView);
            }
        }

        private bool IsExporting()
        {
            // Detects the export page by its interface type, not by index; any other current page
            // counts as not exporting.
            var thirdExportToPdfPersonalNotesViewModel = CurrentWizardViewModel as IThirdExportToPdfPersonalNotesViewModel;
            return thirdExportToPdfPersonalNotesViewModel != null && thirdExportToPdfPersonalNotesViewModel.IsExporting;
        }

        public void ToggleIsCollapsed()
        {
            IsCollapsed = !IsCollapsed;
        }
    }
}
