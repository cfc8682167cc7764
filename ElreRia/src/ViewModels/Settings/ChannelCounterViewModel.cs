/*
 * Presents one key/value metadata item as a counter row, whose name and start value come from the
 * metadata while the next value is held only here.
 */
using Caliburn.Micro;
using ElreRia.Model.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
  public class ChannelCounterViewModel : Screen, IChannelCounterViewModel
  {
    /// <summary>
    /// Name and StartValue read through this object, so replacing it raises change notifications
    /// for both.
    /// </summary>
    public IKeyValueMetadata KeyValueMetadata
    {
      get { return _keyValueMetadata; }
      set
      {
        if (Equals(value, _keyValueMetadata)) return;
        _keyValueMetadata = value;
        NotifyOfPropertyChange(() => KeyValueMetadata);
        NotifyOfPropertyChange(() => Name);
        NotifyOfPropertyChange(() => StartValue);
      }
    }

    /// <summary>
    /// Name and StartValue keep no state of their own and write into the KeyValueMetadata object,
    /// so it must be set before either is used.
    /// </summary>
    public string Name
    {
      get { return KeyValueMetadata.Name; }
      set
      {
        if (value == KeyValueMetadata.Name) return;
        KeyValueMetadata.Name = value;
        NotifyOfPropertyChange(() => Name);
      }
    }

    public string StartValue
    {
      get { return KeyValueMetadata.Value; }
      set
      {
        if (value == KeyValueMetadata.Value) return;
        KeyValueMetadata.Value = value;
        NotifyOfPropertyChange(() => StartValue);
      }
    }

    /// <summary>
    /// NextValue is stored only in this view model and never written to the metadata.
    /// </summary>
    public string NextValue
    {
      get { return _nextValue; }
      set
      {
        if (value == _nextValue) return;
        _nextValue = value;
        NotifyOfPropertyChange(() => NextValue);
      }
    }

    private IKeyValueMetadata _keyValueMetadata;
    private string _nextValue;

    public ChannelCounterViewModel(IKeyValueMetadata keyValueMetadata, string nextValue)
    {
      KeyValueMetadata = keyValueMetadata;
      NextValue = nextValue;
    }
  }
}
