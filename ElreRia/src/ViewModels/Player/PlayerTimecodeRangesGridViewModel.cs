/*
 * Shows one page of timecode break ranges for the player's channel and lets the view page through
 * them. Changing the page size or page number triggers a fresh request to the loop-recorder SOAP
 * service, and UpdateTimecodeRanges also refreshes periodically or while nothing is loaded. Each
 * request builds TimecodeRange objects first, then replaces the bound collection on the UI thread,
 * flagging the range that holds the currently playing frame. Total pages and total ranges come
 * from the same response and drive the navigation guards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Caliburn.Micro;

using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.ViewModels.Player
{
	public class PlayerTimecodeRangesGridViewModel : Screen
	{
		#region FIELDS

		private readonly VideoPlayerViewModel _videoPlayerViewModel;
		private uint _timecodeHistoryPageNumber = 1;
		private uint _timecodeHistoryPageSize = 5;
		private uint _timecodeHistoryTotalPages;

		/// <summary>
		/// Counts UpdateTimecodeRanges calls since the last request; every request resets it to 0,
		/// so the periodic refresh lands on the tenth call after any fetch.
		/// </summary>
		private uint _updateTimecodeRangesCounter;

		#endregion

		#region PROPERTIES

		public bool IsTimecodeRangesEmpty
		{
			get { return TimecodeHistoryTotalPages == 0; }
		}

		#region Pagination

		public BindableCollection<uint> PageSizeList { get; set; }

		public uint TimecodeHistoryPageSize
		{
			get { return _timecodeHistoryPageSize; }
			set
			{
				if (value == _timecodeHistoryPageSize) return;
				_timecodeHistoryPageSize = value;
				NotifyOfPropertyChange(() => TimecodeHistoryPageSize);

				// Page 1 is the only page certain to exist under the new size; if the page was
				// already 1 this setter returns early, so the explicit request below still
				// reloads.
				TimecodeHistoryPageNumber = 1;
				RequestTimecodeRangeAndUpdateCollection();
			}
		}

		public uint TimecodeHistoryPageNumber
		{
			get { return _timecodeHistoryPageNumber; }
			set
			{
				if (value == _timecodeHistoryPageNumber) return;
				_timecodeHistoryPageNumber = value;
				NotifyOfPropertyChange(() => TimecodeHistoryPageNumber);

				NotifyOfPropertyChange(() => CanGoToPreviousPageTimecodeHistory);
				NotifyOfPropertyChange(() => CanGoToNextPageTimecodeHistory);
				NotifyOfPropertyChange(() => CanGoToLastPageTimecodeHistory);
				NotifyOfPropertyChange(() => CanGoToFirstPageTimecodeHistory);

				// Page 0 is never fetched; it is reached when GoToLastPage runs with zero total
				// pages or when the page is decremented from 1.
				if (TimecodeHistoryPageNumber > 0)
					RequestTimecodeRangeAndUpdateCollection();
			}
		}

		public bool CanGoToFirstPageTimecodeHistory
		{
			get { return TimecodeHistoryPageNumber != 1 && TimecodeHistoryTotalPages != 0; }
		}

		public bool CanGoToNextPageTimecodeHistory
		{
			// Example: on page 3 of 3, 4 <= 3 is false, so the next button is disabled.
			get { return (TimecodeHistoryPageNumber + 1) <= TimecodeHistoryTotalPages; }
		}

		public bool CanGoToPreviousPageTimecodeHistory
		{
			// Example: on page 1, 0 > 0 is false, so going back is disabled.
			get { return (TimecodeHistoryPageNumber - 1) > 0 && TimecodeHistoryTotalPages != 0; }
		}

		public bool CanGoToLastPageTimecodeHistory
		{
			get { return TimecodeHistoryPageNumber < TimecodeHistoryTotalPages; }
		}

		#endregion

		#region Tables

		public BindableCollection<PlayerTimecodeRangeViewModel> PlayerTimecodeRangeCollection { get; private set; }

		public uint TimecodeHistoryTotalPages
		{
			get { return _timecodeHistoryTotalPages; }
			set
			{
				if (value == _timecodeHistoryTotalPages) return;
				_timecodeHistoryTotalPages = value;

				NotifyOfPropertyChange(() => TimecodeHistoryTotalPages);
				NotifyOfPropertyChange(() => IsTimecodeRangesEmpty);
				NotifyOfPropertyChange(() => CanGoToNextPageTimecodeHistory);
				NotifyOfPropertyChange(() => CanGoToPreviousPageTimecodeHistory);
				NotifyOfPropertyChange(() => CanGoToFirstPageTimecodeHistory);
				NotifyOfPropertyChange(() => CanGoToLastPageTimecodeHistory);
			}
		}

		public uint TimecodeHistoryTotalRanges { get; set; }

		#endregion

		#endregion

		#region CONSTRUCTOR

		public PlayerTimecodeRangesGridViewModel(VideoPlayerViewModel videoPlayerViewModel)
		{
			_videoPlayerViewModel = videoPlayerViewModel;

			PlayerTimecodeRangeCollection = new BindableCollection<PlayerTimecodeRangeViewModel>();

			PageSizeList = new BindableCollection<UInt32> { 1, 5, 10 };
		}

		#endregion

		#region METHODS

		#region Get

		/// <summary>
		/// Returns the Number of the first range flagged as playing on the current page, or -1 when
		/// none is.
		/// </summary>
		public Int32 GetPlayingTimecodeRangeNumber()
		{
			var playerTimecodeRangeViewModel = PlayerTimecodeRangeCollection.FirstOrDefault(x => x.IsPlaying);

			return playerTimecodeRangeViewModel != null ? playerTimecodeRangeViewModel.TimecodeRange.Number : -1;
		}

		#endregion

		#region Pagination

		public Boolean ValidateTimecodeHistoryPageNumber(Int32 pageNumber)
		{
			// Accepts 1 through TimecodeHistoryTotalPages inclusive; with zero pages no number
			// passes.
			return pageNumber > 0 && !(pageNumber > TimecodeHistoryTotalPages);
		}

		public void GoToFirstPageTimecodeHistory()
		{
			TimecodeHistoryPageNumber = 1;
		}

		public void GoToPreviousPageTimecodeHistory()
		{
			TimecodeHistoryPageNumber--;
		}

		public void GoToNextPageTimecodeHistory()
		{
			TimecodeHistoryPageNumber++;
		}

		public void GoToLastPageTimecodeHistory()
		{
			TimecodeHistoryPageNumber = TimecodeHistoryTotalPages;
		}

		#endregion

		#region Update

		public void UpdateTimecodeRanges()
		{
			_updateTimecodeRangesCounter++;

			// Also refreshes on every call while no pages are known, so an empty grid keeps
			// retrying until data arrives.
			if (_updateTimecodeRangesCounter % 10 == 0 || IsTimecodeRangesEmpty)
				RequestTimecodeRangeAndUpdateCollection();
		}

		private void RequestTimecodeRangeAndUpdateCollection()
		{
			_updateTimecodeRangesCounter = 0;
			var tempTimecodeHistory = new List<TimecodeRange>();
			FrameInfoRange[] timecodeRanges;

			// On a failed request the collection and totals keep their previous values.
			if (!RequestTimecodeRanges(out timecodeRanges)) return;

			foreach (var frameInfoRange in timecodeRanges)
			{
				// Gives each range its overall position across pages; example: page 3 with size 5
				// numbers the first created range 1 + 2 * 5 = 11. Count grows only on successful
				// creation, so skipped ranges use no number.
				var index = tempTimecodeHistory.Count + 1 + (TimecodeHistoryPageNumber - 1) * TimecodeHistoryPageSize;
				TimecodeRange timecodeRange;

				if (TimecodeHelper.CreateTimecodeRange(frameInfoRange, _videoPlayerViewModel.ChannelViewCurrentFrame, (Int32)index, out timecodeRange))
					tempTimecodeHistory.Add(timecodeRange);
			}

			// The list is built on the calling thread; only the swap of the bound collection runs
			// on the UI thread.
			Execute.OnUIThread(
				() =>
				{
					PlayerTimecodeRangeCollection.Clear();
					PlayerTimecodeRangeCollection.AddRange(
						tempTimecodeHistory.Select(x => new PlayerTimecodeRangeViewModel(x, _videoPlayerViewModel, IsTimecodeRangePlaying(x), CanShowTimecodeRangeDuration(x))));
				});
		}

		private Boolean CanShowTimecodeRangeDuration(TimecodeRange timecodeRange)
		{
			// Hides the duration for range 1, and for the last range overall while the channel is
			// eating its tail.
			return timecodeRange.Number != 1 && (timecodeRange.Number != TimecodeHistoryTotalRanges || !_videoPlayerViewModel.IsChannelEatingTail);
		}

		private Boolean IsTimecodeRangePlaying(TimecodeRange timecodeRange)
		{
			// Bounds are inclusive at both ends: a frame exactly at the out position still counts
			// as playing.
			return _videoPlayerViewModel.CurrentFramePlaying != null && _videoPlayerViewModel.CurrentFramePlaying.position >= timecodeRange.InFramePosition &&
					!(_videoPlayerViewModel.CurrentFramePlaying.position > timecodeRange.OutFramePosition);
		}

		private Boolean RequestTimecodeRanges(out FrameInfoRange[] frameInfoRanges)
		{
			LoopRecorderSOAPPortTypeClient client = null;

			try
			{
				client = new LoopRecorderSOAPPortTypeClient("LoopRecorderSOAP", ChannelHelper.GetSoapAddress(_videoPlayerViewModel.ChannelServerAddress, _videoPlayerViewModel.ChannelChannelNumber));
				// The service pages are zero-based, so page 1 here maps to pageId 0.
				var response = client.GetTimecodeBreaksPage(new GetTimecodeBreaksPage { pageId = TimecodeHistoryPageNumber - 1, pageSize = TimecodeHistoryPageSize });
				frameInfoRanges = response.rangeArray;

				// Setting the total here raises change notifications for IsTimecodeRangesEmpty and
				// all four navigation guards.
				TimecodeHistoryTotalPages = response.totalPages;
				TimecodeHistoryTotalRanges = response.totalTimecodeBreaks;

				return true;
			}
			catch (Exception)
			{
				// Any exception from the request is turned into a false result.
				frameInfoRanges = null;
				return false;
			}
			finally
			{
				if (client != null)
					VideoPlayerViewModel.DisposeSoapClient(client);
			}
		}

		#endregion

		#endregion
	}
}
