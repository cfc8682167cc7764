/*
 * Shows one key/value metadata item for editing in the channel manager, deriving a brush, field
 * width, length limit and tooltips from it. Setting Value writes into the metadata and, for
 * counter items, resets every channel counter for that item. It then queues on the UI thread an
 * update of the first metadata profile the repository returns, carrying the changed item.
 */
using System.Linq;
using System.Windows.Media;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
  public class ChannelManagerKeyValueMetadataViewModel : Screen, IChannelManagerKeyValueMetadataViewModel
  {
    public string ResetCounterTooltip
    {
      get
      {
        // For Name "Take" and Value "5" this yields "Reset Take to it's original value (5)".
        return string.Format("Reset {0} to it's original value ({1})", Name, Value);
      }
    }

    public IChannelCounterRepository ChannelCounterRepository { get; set; }

    public Brush BackgroundColor
    {
      get
      {
        // Each read parses the hex string again and creates a new brush.
        return new SolidColorBrush(ColorUtils.ConvertHexStringToColor(KeyValueMetadata.BackgroundColor));
      }
    }

    public int FieldSize
    {
      get
      {
        // Counter fields are 100 wide and every other type 175.
        if(this.KeyValueMetadata.MetadataValueType == MetadataValueType.Counter)
        {
          return 100;
        }

        return 175;
      }
    }

    public bool IsEditable { get; }

    public ChannelManagerKeyValueMetadataViewModel(IMetadataProfileRepository metadataProfileRepository, IChannelCounterRepository channelCounterRepository, IKeyValueMetadata keyValueMetadata, bool isEditable)
    {
      MetadataProfileRepository = metadataProfileRepository;
      KeyValueMetadata = keyValueMetadata;
      IsEditable = isEditable;
      ChannelCounterRepository = channelCounterRepository;
    }

    public int MaxCharsMetadataValue
    {
      get
      {
        return KeyValueMetadata.ValueMaxChars;
      }
    }

    public bool IsCounterType
    {
      get
      {
        return (KeyValueMetadata.MetadataValueType == MetadataValueType.Counter);
      }
    }

    public string ValueTooltip
    {
      get { return this.GetValueTooltip(); }
    }

    /// <summary>
    /// The setter has no equality check, so every assignment, even of the same value, triggers the
    /// counter reset and the profile update.
    /// </summary>
    public string Value
    {
      get { return KeyValueMetadata.Value; }
      set
      {
        KeyValueMetadata.Value = value;
        NotifyOfPropertyChange(() => Value);
        this.UpdateKeyValueMetadataOnDatabase();
      }
    }

    public string Name
    {
      get { return KeyValueMetadata.Name; }
    }

    public IMetadataProfileRepository MetadataProfileRepository { get; private set; }
    public IKeyValueMetadata KeyValueMetadata { get; set; }

    private void UpdateKeyValueMetadataOnDatabase()
    {
      // Counters are reset synchronously, before the profile update is queued.
      if (IsCounterType)
      {
        //IF we update a key value metadata profile with metadata value type 'Counter', then reset all the counter so the nex counter will
        //be the new start counter value
        ChannelCounterRepository.ResetAllChannelCounterFor(KeyValueMetadata);
      }
      
      // Only the first profile from GetEntities is updated, and the item is cast to the concrete
      // KeyValueMetadata type.
      Execute.BeginOnUIThread(() => MetadataProfileRepository.UpdateMetadataValueAndAllNamingElements(MetadataProfileRepository.GetEntities().First(), (KeyValueMetadata)KeyValueMetadata));
    }
    private string GetValueTooltip()
    {
      return MetadataTooltipHelper.GetMetadataValueTooltip(KeyValueMetadata);
    }
  }
}
