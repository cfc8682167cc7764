/*
 * Declares a disposable view model for a Target, with its Storage, an append path, an MTargetKind
 * with its name, a mandatory flag, a max frame chase duration, and CreateTargetKindCollection for
 * the bindable list of kind names.
 */
using System;
using Caliburn.Micro;
using ValvaVik.Media;
using ElreRia.Model;

namespace ElreRia.ViewModels.Interfaces
{
    public interface ITargetViewModel : IDisposable
    {
        string StorageAppendPath { get; set; }
        string TargetKindName { get; set; }
        MTargetKind TargetKind { get; set; }
        BindableCollection<string> TargetKindCollection { get; set; }
        bool IsTargetMandatory { get; set; }
        Storage Storage { get; set; }
        Target Target { get; set; }
        float MaxFrameChaseDuration { get; set; }
        void CreateTargetKindCollection();
    }
}
