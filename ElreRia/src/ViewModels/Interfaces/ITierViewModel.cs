/*
 * Declares a disposable view model for a Tier, with its target view models, a codec chosen through
 * a menu collection, and an MEncodingKind with its name. Width, height, bit rates, GOP size,
 * volume and component depth are typed as strings, and AddNewTarget adds a target.
 */
using System;
using System.Windows.Controls;
using Caliburn.Micro;
using ValvaVik.Media;
using ElreRia.Model;
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface ITierViewModel : IDisposable
    {
        BindableCollection<ITargetViewModel> TargetCollection { get; }
        BindableCollection<MenuItem> CodecMenuCollection { get; }
        Tier Tier { get; }
        ICodec Codec { get; set; }
        MEncodingKind Kind { get; set; }
        int MaxAdvancedOptionsInputDigits { get; }
        string VideoBitRate { get; set; }
        string VideoComponentDepth { get; set; }
        string AudioBitRate { get; set; }
        string Width { get; set; }
        string Height { get; set; }
        string GopSize { get; set; }
        string Volume { get; set; }
        string KindName { get; set; }
        void AddNewTarget();
    }
}
