/*
 * Declares a disposable screen for a Storage that reports its free space, connection state and
 * threshold, holds per-server connection view models, and offers an update action and a used-space
 * text toggle.
 */
using System;
using Caliburn.Micro;
using ElreRia.Model;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IStorageStatusViewModel : IScreen, IDisposable
    {
        Storage Storage { get; }
        double FreeSpacePercentage { get; }
        string StorageSpaceText { get; }
        bool IsStorageConnected { get; }
        int ThresholdLimit { get; set; }
        bool IsStorageInThreshold { get; }
        void UpdateStorageSpaceInfo();
        BindableCollection<ServerStorageConnectionViewModel> ServerStorageConnectionCollection { get; }
        void ToggleShowUsedSpaceInText();
    }
}
