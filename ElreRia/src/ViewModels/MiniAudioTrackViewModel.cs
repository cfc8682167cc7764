/*
 * Shows one output track as a small selectable tile whose border and background colours follow its
 * selection state. Changing IsSelected raises change notifications for both brush properties, and
 * each brush getter builds a new brush from the current state, so bound views pick up the new
 * colours.
 */
using System.Windows.Media;
using Caliburn.Micro;

namespace ElreRia.ViewModels
{
	public class MiniAudioTrackViewModel : Screen
	{
		private readonly int _outputTrackIndex;
		private bool _selected;
		public bool IsSelected
		{
			get { return _selected; }
			set
			{
				if (value == _selected)
					return;
				_selected = value;

				NotifyOfPropertyChange(() => IsSelected);
				// The brushes are computed on read rather than stored, so without these
				// notifications a bound view would keep the old colours.
				NotifyOfPropertyChange(() => BackgroundColor);
				NotifyOfPropertyChange(() => BorderBrush);
			}
		}

		public SolidColorBrush BorderBrush
		{
			get { return GetBorderBrush(); }
		}

		public SolidColorBrush BackgroundColor
		{
			get { return GetBackgroundColor(); }
		}

		public MiniAudioTrackViewModel(int outputTrackIndex, bool isSelected)
		{
			_outputTrackIndex = outputTrackIndex;
			// This goes through the setter, so passing true raises notifications. Passing false
			// returns early, since the field already defaults to false.
			IsSelected = isSelected;
		}

		private SolidColorBrush GetBorderBrush()
		{
			if (!IsSelected)
				return new SolidColorBrush(Colors.Gray);
			return new SolidColorBrush(Colors.CornflowerBlue);
		}

		private SolidColorBrush GetBackgroundColor()
		{
			if (!IsSelected)
				return new SolidColorBrush(Colors.Black);
			return new SolidColorBrush(Colors.CornflowerBlue);
		}
	}
}
