/*
 * Runs a background worker that repeatedly reads not-yet-persisted check-in jobs from the
 * repository and asks the job's mRes channel over SOAP for the clip's state. A job is checked into
 * Interplay once its clip is finished, or earlier, once only, for a growing clip whose AAF file
 * already exists on disk. Before check-in the destination URI and AAF path are refreshed from
 * mRes. Failures set a warning on the clip, raise a warning notification, and queue non-growing
 * jobs for deletion. Queued deletions are executed on the UI thread after each pass, so the two
 * synchronized collections are shared between the worker thread and the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using InterplayWebServicesClient;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using mResUILibrary.Helpers;

namespace ElreRia.Services
{
    /// <summary>
    /// The worker thread starts in the constructor, so the repository must be usable as soon as it
    /// is passed in.
    /// </summary>
    public class CheckInAafManager : ICheckInAafManager
    {	
		/// <summary>
		/// Background thread, so it never keeps the process alive on shutdown.
		/// </summary>
		private readonly Thread _checkInAafThread;
		/// <summary>
		/// Jobs waiting to be removed from the repository; the worker adds to it and the UI-thread
		/// deletion drains it.
		/// </summary>
		private readonly SynchronizedCollection<CheckInAafAction> _checkInAafActionsToBeDeleted = new SynchronizedCollection<CheckInAafAction>();
		/// <summary>
		/// Ids of growing jobs that already had their early check-in attempt.
		/// </summary>
		private readonly SynchronizedCollection<Guid> _checkInGrowingAafActionsCheckedIn = new SynchronizedCollection<Guid>();
		public ICheckInAafActionRepository CheckInAafActionRepository { get; }

        public CheckInAafManager(ICheckInAafActionRepository checkInAafActionRepository)
        {
            CheckInAafActionRepository = checkInAafActionRepository;
			_checkInAafThread = new Thread(CheckInAafThread) { IsBackground = true, Name = "CheckIn Aaf Thread"};
			_checkInAafThread.Start();
		}

        /// <summary>
        /// An empty list returns at once, and a null list throws inside the try and is only logged.
        /// The repository write is handed to the UI thread and not awaited, so the success log can
        /// come before the write.
        /// </summary>
        public void AddCheckInActionsToDatabase(List<CheckInAafAction> checkInAafActions)
        {
            try
            {
                if (!checkInAafActions.Any())
                {
                    return;
                }
                
                Execute.OnUIThreadAsync(() =>
                {
                    CheckInAafActionRepository.AddRange(checkInAafActions);
                    return Task.CompletedTask;
                });
                
                Logger.Info($"Added aaf action to database...");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error adding check in aaf actions do database: {ex.Message}");
            }
        }
   
        private void CheckInAafThread()
		{
			while (true)
			{
				// Each pass re-reads the pending jobs. Jobs queued for deletion in an earlier pass
				// stay pending until the UI-thread deletion has run.
				var checkInAafActions = CheckInAafActionRepository.GetEntitiesNotPersisted();

				foreach (var checkInAafAction in checkInAafActions)
				{
					LoopRecorderSOAPPortTypeClient mResSoapClient = null;
					try
					{
						// A fresh SOAP client is made for each job, and the finally block disposes
						// it even when the loop continues.
						mResSoapClient = CreateSoapClient(checkInAafAction);
                        var clipInfoResponse = RequestClipInfo(mResSoapClient, checkInAafAction);

                        // A non-OK response or any clip error takes the non-growing failure path,
                        // so the job is queued for deletion.
                        if (clipInfoResponse.@base.code != ResponseCode.ResponseCodeOk || clipInfoResponse.clipErrorCode != ClipError.ClipErrorNoError)
                        {
                            var notificationMessage = $"{Path.GetFileName(checkInAafAction.AafLocation)} failed to checkin to Interplay, because clip has errors: {clipInfoResponse.clipErrorMsg ?? clipInfoResponse.@base.message}";
                            var clipInfoResponseLogMessage = $"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - Clip has errors: {clipInfoResponse.clipErrorMsg ?? clipInfoResponse.@base.message}";
                            CheckInAafFailed(checkInAafAction, clipInfoResponseLogMessage, notificationMessage, false);
                            continue;
                        }

                        // A growing job is checked in at most once; its id leaves this set when
                        // the job itself is deleted.
                        if (checkInAafAction.IsGrowing && !_checkInGrowingAafActionsCheckedIn.Contains(checkInAafAction.Id))
						{
							mResSoapClient = CreateSoapClient(checkInAafAction);
							ClipCreationClipDetailsResponse clipDetailsResponse;
							
                            // When the details request fails, the state switch is skipped for this
                            // pass and the job is tried again on the next pass.
                            if (!RequestClipDetails(checkInAafAction, mResSoapClient, out clipDetailsResponse))
                            {
                                continue;
                            }

                            var clipDetails = ClipCreationHelper.ParseClipDetailsXml(clipDetailsResponse.clipDetails);

							// An index outside either collection throws. The general catch only
							// logs this, so the job stays pending and is tried again.
							var encodingDetails = clipDetails.EncodingDetailsCollection[checkInAafAction.TierIndex];
							var targetDetails = encodingDetails.TargetDetailsCollection[checkInAafAction.TargetIndex];
							
							foreach (var fileDetails in targetDetails.FileDetailsCollection)
							{
								if (fileDetails.Kind == "aaf" && File.Exists(fileDetails.FullPath))
								{
									PerformCheckInAaf(checkInAafAction, checkInAafAction.IsGrowing);
									_checkInGrowingAafActionsCheckedIn.Add(checkInAafAction.Id);
								}
							}
						}

						// A finished clip gets a final check-in with growing set to false, so the
						// job is queued for deletion whether the check-in succeeds or fails. Other
						// states leave the job for the next pass.
						switch (clipInfoResponse.state)
						{
							case ClipState.ClipStateFinished:
								PerformCheckInAaf(checkInAafAction, false);
								break;
							
                            case ClipState.ClipStateFailed:
								// A failed clip is queued for deletion with a log entry but no
								// notification.
								ClipFailed(checkInAafAction, clipInfoResponse.clipErrorMsg);
                                break;
						}
					}
					catch (EndpointNotFoundException ex)
					{
						// An unreachable mRes channel is treated as a final failure;
						// CheckInAafFailed then tries the same channel again to set the clip
						// warning.
						var notificationMessage = $"{Path.GetFileName(checkInAafAction.AafLocation)} failed to checkin to Interplay, because mRes channel is not reachable!";
						var clipInfoResponseLogMessage = $"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - mRes Server {checkInAafAction.MResServerAddress} seems to be offline or unreachbale for AAF {checkInAafAction.AafLocation} checkin: {ex.Message}";
                        CheckInAafFailed(checkInAafAction, clipInfoResponseLogMessage, notificationMessage, false);
                        continue;
					}
					catch (Exception ex)
					{
                        // Any other error is only logged, so the job stays pending and is retried
                        // about a second later.
                        var clipInfoResponseLogMessage = $"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - Error while trying to get info for AAF {checkInAafAction.AafLocation}: {ex.Message}";
						Logger.Warn(clipInfoResponseLogMessage);
						continue;
					}
					finally
					{
						DisposeSoapClient(mResSoapClient);
					}
				}

				// Deletions queued in this pass are handed to the UI thread before the one-second
				// pause.
				DeleteCheckInAafActions();
				Thread.Sleep(1000);
			}
		}

		private void ClipFailed(CheckInAafAction checkInAafAction, string clipErrorMsg)
		{
			Logger.Warn($"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} has failed: {clipErrorMsg}. Removing it from database.");
			_checkInAafActionsToBeDeleted.Add(checkInAafAction);
		}

		private static ClipCreationClipInfoResponse2 RequestClipInfo(LoopRecorderSOAPPortTypeClient mResSoapClient, CheckInAafAction checkInAafAction)
		{
			return mResSoapClient.ClipCreationClipInfo2(new ClipCreationClipInfo2
			{
				clipId = checkInAafAction.ClipId
			});
		}

		/// <summary>
		/// WCF Dispose closes the channel, and Close can throw CommunicationException or
		/// TimeoutException; Abort then tears the channel down without a graceful close.
		/// </summary>
		private static void DisposeSoapClient(LoopRecorderSOAPPortTypeClient mResSoapClient)
		{
			if (mResSoapClient != null)
			{
				try
				{
					((IDisposable)mResSoapClient).Dispose();
				}
				catch (CommunicationException)
				{
					mResSoapClient.Abort();
				}
				catch (TimeoutException)
				{
					mResSoapClient.Abort();
				}
			}
		}

		private void DeleteCheckInAafActions()
		{
			try
			{
				if (_checkInAafActionsToBeDeleted.Any())
				{
					Logger.Info($"Preparing to delete aaf actions...");
					
                    // Deletion runs later on the UI thread on a snapshot of the queued jobs; only
                    // those jobs leave the queue and the growing set.
                    var actionsToDelete = _checkInAafActionsToBeDeleted.ToList();
                    Execute.OnUIThreadAsync(() =>
                    {
                        CheckInAafActionRepository.DeleteAllEntities(actionsToDelete);
                        foreach (var deletedAction in actionsToDelete)
                        {
                            _checkInAafActionsToBeDeleted.Remove(deletedAction);
                            _checkInGrowingAafActionsCheckedIn.Remove(deletedAction.Id);
                        }
                        Logger.Info($"Deleted aaf actions...");
						return Task.CompletedTask;
                    });
				}
			}
			catch (Exception ex)
			{
				Logger.Error($"Error deleting check in aaf actions: {ex.Message}");
			}
		}

		/// <summary>
		/// Performs AAF checkin to Interplay for an specific AAF action.
		/// </summary>
		/// <returns>True if it was possible to checkin to Interplay, false otherwise.</returns>
		private bool PerformCheckInAaf(CheckInAafAction checkInAafAction, bool growing)
		{
			try
			{
				// A new Interplay client is made for each attempt, and its success is judged by
				// the client's last error list rather than by exceptions.
				var interplayClient = CreateInterplayClient(checkInAafAction);

				if (!IsInterplayClientValid(interplayClient))
				{
					var notificationMessage = $"{Path.GetFileName(checkInAafAction.AafLocation)} failed to checkin to Interplay, because Interplay is not reachable!";
                    var logMessage =
                        $"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - Interplay is not reachable or valid: {interplayClient.GetPlainStringFromErrorTypeList()}";
                    CheckInAafFailed(checkInAafAction, logMessage, notificationMessage, growing);
					return false;
				}
                
			    // The rewritten destination URI is stored on the job object itself, so folder
			    // creation, check-in and the log messages all use the parsed value.
			    UpdateInterplayUriUsingSoap(ref checkInAafAction);

			    // The destination folder is created before the AAF is checked in; a false result
			    // or a client error ends the attempt as a failure.
			    var createFolderResponse = interplayClient.CreateFolder(checkInAafAction.InterplayDestinationUri);
				if (DoesCreateFolderInInterplayFailed(createFolderResponse, interplayClient))
				{
					var notificationMessage = $"{Path.GetFileName(checkInAafAction.AafLocation)} failed to checkin to Interplay, because mRes Controller cannot create folder in Interplay!";
					var logMessage = $"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - Cannot create folder(s) for Aaf {checkInAafAction.AafLocation} checkin into Interplay {checkInAafAction.InterplayDestinationUri}";
					CheckInAafFailed(checkInAafAction, logMessage, notificationMessage, growing);
					return false;
				}

				// Points AafLocation at the first AAF file in the chosen tier and target; it keeps
				// its old value if the lookup fails or finds none.
				UpdateAafLocationUsingSoap(ref checkInAafAction);

				var checkInAafResponse = interplayClient.CheckinAafIntoInterplayUri(checkInAafAction.AafLocation, checkInAafAction.InterplayDestinationUri, null, null);
				// An empty or null response, or any client error, counts as failure.
				if (DoesCheckInAafIntoInterplayFailed(checkInAafResponse, interplayClient))
				{
					var notificationMessage = $"{Path.GetFileName(checkInAafAction.AafLocation)} failed to checkin to Interplay, because: {interplayClient.GetPlainStringFromErrorTypeList()}";
				    var logMessage = $"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - Cannot checkin Aaf {checkInAafAction.AafLocation} to Interplay {checkInAafAction.InterplayDestinationUri}: {interplayClient.GetPlainStringFromErrorTypeList()}";
				    CheckInAafFailed(checkInAafAction, logMessage, notificationMessage, growing);
					return false;
				}

				CheckInAafSucceeded(checkInAafAction, growing);
				return true;
			}
			catch (EndpointNotFoundException ex)
			{
                var notificationMessage = $"{Path.GetFileName(checkInAafAction.AafLocation)} failed to checkin to Interplay, because Interplay's not reachable!";
                var logMessage = $"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - Interplay is not reachable or valid. Error while trying to perform AAF {checkInAafAction.AafLocation} checkin to Interplay {checkInAafAction.InterplayDestinationUri}: {ex.Message}";
                CheckInAafFailed(checkInAafAction, logMessage, notificationMessage, growing);
				return false;
			}
			catch (Exception ex)
			{
				var notificationMessage = $"{Path.GetFileName(checkInAafAction.AafLocation)} failed checkin to Interplay, because: {ex.Message}";
                var logMessage = $"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - Error while trying to perform AAF {checkInAafAction.AafLocation} checkin to Interplay {checkInAafAction.InterplayDestinationUri}: {ex.Message}";
                CheckInAafFailed(checkInAafAction, logMessage, notificationMessage, growing);
                return false;
			}
		}

        /// <summary>
        /// Asks mRes to fill in the name and time values in the destination URI, then turns
        /// backslashes into forward slashes. Example: "Projects\News" becomes "Projects/News". On
        /// any failure the URI keeps its old value and the error is only logged or shown.
        /// </summary>
        private void UpdateInterplayUriUsingSoap(ref CheckInAafAction checkInAafAction)
        {
            LoopRecorderSOAPPortTypeClient mResSoapClient = null;
            try
            {
                mResSoapClient = CreateSoapClient(checkInAafAction);
                ClipCreationParseNameTimeValuesResponse response;
                if(! ReplaceDateAndTimeValues(checkInAafAction, mResSoapClient, out response))
                {
                    return; 
                }

                checkInAafAction.InterplayDestinationUri = response.parsedString.Replace("\\", "/");
            }
            catch(Exception ex)
            {
                Logger.Warn($"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - Cannot update Interplay URI location from SOAP request: " + ex.Message);
            }
            finally
            {
                DisposeSoapClient(mResSoapClient);
            }
        }

        /// <summary>
        /// A non-OK response shows an error dialog through MessageBoxHelper, called from the worker
        /// thread, logs a warning and returns false.
        /// </summary>
        private static bool ReplaceDateAndTimeValues(CheckInAafAction checkInAafAction, LoopRecorderSOAPPortTypeClient mResSoapClient, out ClipCreationParseNameTimeValuesResponse response)
        {
            response = mResSoapClient.ClipCreationParseNameTimeValues(new ClipCreationParseNameTimeValues
            {
                clipId = checkInAafAction.ClipId,
                stringToParse = checkInAafAction.InterplayDestinationUri
            });

            if (response.@base.code != ResponseCode.ResponseCodeOk)
            {
                MessageBoxHelper.ShowError($"Error trying to update Interplay URI for AAF checkin: {response.@base.message}");
                Logger.Warn($"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - Error trying to parse Interplay URI {checkInAafAction.InterplayDestinationUri} for AAF checkin: {response.@base.message}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// A check-in counts as failed when the response is null or empty or the client reports any
        /// error.
        /// </summary>
        private bool DoesCheckInAafIntoInterplayFailed(string checkInAafResponse, InterplayWSClient interplayClient)
		{
			return string.IsNullOrEmpty(checkInAafResponse) || !IsInterplayClientValid(interplayClient);
		}

		/// <summary>
		/// Folder creation fails on a false result or on any error reported by the client.
		/// </summary>
		private bool DoesCreateFolderInInterplayFailed(bool createFolderResponse, InterplayWSClient interplayClient)
		{
			return !createFolderResponse || !IsInterplayClientValid(interplayClient);
		}

		private void UpdateAafLocationUsingSoap(ref CheckInAafAction checkInAafAction)
		{
			LoopRecorderSOAPPortTypeClient mResSoapClient = null;
			try
			{					
					mResSoapClient = CreateSoapClient(checkInAafAction);
					ClipCreationClipDetailsResponse clipDetailsResponse;
					if(! RequestClipDetails(checkInAafAction, mResSoapClient, out clipDetailsResponse))
					{
						return; 
					}

					var clipDetails = ClipCreationHelper.ParseClipDetailsXml(clipDetailsResponse.clipDetails);

					var encodingDetails = clipDetails.EncodingDetailsCollection[checkInAafAction.TierIndex];
					var targetDetails = encodingDetails.TargetDetailsCollection[checkInAafAction.TargetIndex];
					
					// The first entry with kind "aaf" wins, whether or not the file exists on
					// disk.
					foreach (var fileDetails in targetDetails.FileDetailsCollection)
					{
						if (IsAafFile(fileDetails))
						{
							checkInAafAction.AafLocation = fileDetails.FullPath;
							break;
						}
					}
			}
		    catch (Exception ex)
		    {
				Logger.Warn($"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - Cannot update AAF location {checkInAafAction.AafLocation} from Clip Details request: " + ex.Message);
			}
		    finally
		    {
				DisposeSoapClient(mResSoapClient);
			}
		}

		private static LoopRecorderSOAPPortTypeClient CreateSoapClient(CheckInAafAction checkInAafAction)
		{
			// Reads the endpoint configuration named "LoopRecorderSOAP" and overrides its address
			// with one built from the job's mRes server and channel number.
			return new LoopRecorderSOAPPortTypeClient("LoopRecorderSOAP", ChannelHelper.GetSoapAddress(checkInAafAction.MResServerAddress, checkInAafAction.MResChannelNumber));
		}

		private static bool IsAafFile(IFileDetails fileDetails)
		{
			// Exact, case-sensitive comparison, so "AAF" does not match.
			return fileDetails.Kind == "aaf";
		}

		/// <summary>
		/// A non-OK response shows an error dialog, logs a warning and returns false, leaving the
		/// response in the out parameter.
		/// </summary>
		private static bool RequestClipDetails(CheckInAafAction checkInAafAction, LoopRecorderSOAPPortTypeClient mResSoapClient, out ClipCreationClipDetailsResponse clipDetailsResponse)
		{
			clipDetailsResponse = mResSoapClient.ClipCreationClipDetails(new ClipCreationClipDetails
			{
				clipId = checkInAafAction.ClipId
			});

			if (clipDetailsResponse.@base.code != ResponseCode.ResponseCodeOk)
			{
				MessageBoxHelper.ShowError($"Error requesting clip details to get AAF location: {clipDetailsResponse.@base.message}");
				Logger.Warn($"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - Error requesting clip details to get AAF location {checkInAafAction.AafLocation}: {clipDetailsResponse.@base.message}");
				return false;
			}
			return true;
		}

		private bool IsInterplayClientValid(InterplayWSClient interplayWsClient)
		{
			// The client is valid when its last error list is null or empty.
			return interplayWsClient.LastErrorTypeList() == null || !interplayWsClient.LastErrorTypeList().Any();
		}

		private static InterplayWSClient CreateInterplayClient(ICheckInAafAction checkInAafAction)
		{
			return new InterplayWSClient(checkInAafAction.InterplayServerAddress, checkInAafAction.InterplayPort, checkInAafAction.InterplayUseSecureConnection, checkInAafAction.InterplayUsername, checkInAafAction.InterplayPassword);
		}

		/// <summary>
		/// First tries to store the notification text as the clip's warning on mRes. If the channel
		/// is unreachable, both the notification and the log text are replaced with the
		/// unreachable-channel text, and those are what get shown and logged. The warning
		/// notification is always raised. Only non-growing jobs are queued for deletion, so a
		/// growing job stays pending.
		/// </summary>
		private void CheckInAafFailed(CheckInAafAction checkInAafAction, string logMessage, string notificationMessage, bool growing)
		{
		    LoopRecorderSOAPPortTypeClient mResSoapClient = null;
		    try
			{
			    mResSoapClient = CreateSoapClient(checkInAafAction);
				var setClipWarningMessage = new SetClipWarningMessage { clipid = checkInAafAction.ClipId, warningmessage = notificationMessage };
				mResSoapClient.SetClipWarningMessage(setClipWarningMessage);
			}
			catch (EndpointNotFoundException ex)
			{
				notificationMessage = $"{Path.GetFileName(checkInAafAction.AafLocation)} failed to checkin to Interplay, because mRes channel is not reachable!";
				logMessage = $"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - mRes Server {checkInAafAction.MResServerAddress} seems to be offline or unreachbale for AAF {checkInAafAction.AafLocation} checkin: {ex.Message}";
			}
			catch (Exception ex)
			{
				Logger.Warn($"(CheckInAAF) Clip with Id {checkInAafAction.ClipId} - Error while trying to get info for AAF {checkInAafAction.AafLocation}: {ex.Message}");
			}
            finally
            {
                DisposeSoapClient(mResSoapClient);
            }

			NotificationManager.Instance.ShowWarningNotification(notificationMessage, NotificationSource.Clip, "");
            if (!growing)
            {
                _checkInAafActionsToBeDeleted.Add(checkInAafAction);
            }
            Logger.Warn(logMessage);
		}

		/// <summary>
		/// Raises a success notification, which NotificationManager clears after ten seconds. Only
		/// non-growing jobs are queued for deletion.
		/// </summary>
		private void CheckInAafSucceeded(CheckInAafAction checkInAafAction, bool growing)
		{
			NotificationManager.Instance.ShowSuccessNotification($"{Path.GetFileName(checkInAafAction.AafLocation)} checked in Interplay with success!", NotificationSource.Clip,"");
			if (!growing)
			{
				_checkInAafActionsToBeDeleted.Add(checkInAafAction);
			}
			Logger.Info($"(CheckInAAF) Aaf {checkInAafAction.AafLocation} checked in with Success to Interplay {checkInAafAction.InterplayDestinationUri}!");
		}
	}
}
