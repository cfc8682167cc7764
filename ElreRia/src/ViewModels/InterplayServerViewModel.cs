/*
 * Edits a stored Interplay server connection and checks it on demand. Each setter of Server, Port,
 * UseSecureConnection, Username, Password, Workgroup and BaseFolder writes through to the wrapped
 * entity and saves it at once, and every save hides any earlier test result. Validation keeps one
 * error flag per required field, and those flags feed HasEntityViewModelErrors.
 * TestInterplayConnectionAsync runs CanConnectToInterplay off the UI thread, which lists the base
 * folder, checks in a test AAF and deletes it again, then shows the outcome through
 * TestInterplayConnectionMessage. The check returns its outcome as an InterplayConnectionResponse
 * and lets no exception escape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Caliburn.Micro;
using InterplayWebServicesClient;
using ElreRia.Model;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
    public class InterplayServerViewModel : NamedEntityViewModel<InterplayServer>, IInterplayServerViewModel
    {
        private bool _isInterplayConnectionValid;
        private bool _isTestInterplayConnectionResultVisible;
        private string _selectedProtocol;
        private string _testInterplayConnectionResponseErrorMessage;
        /// <summary>
        /// Starts true so the test control is enabled before any test has run; it is cleared only
        /// while a test is in progress.
        /// </summary>
        private bool _canTestInterplayConnectionAsync = true;
        private bool _hasBaseFolderError;
        private bool _hasPasswordError;
        private bool _hasServerError;
        private bool _hasUsernameError;
        private bool _hasWorkgroupError;

        public InterplayServerViewModel(IEventAggregator eventAggregator, InterplayServer entity,
            IRepository<InterplayServer> repository) : base(eventAggregator, entity, repository, "Interplay Server")
        {
            ProtocolCollection = new BindableCollection<string>
            {
                "http://",
                "https://"
            };
            SelectedProtocol = UseSecureConnection ? "https://" : "http://";

            // Runs every field check once so missing values are flagged as soon as the editor
            // opens, not only after the user types.
            ValidateInput("Name");
            ValidateInput("Server");
            ValidateInput("Username");
            ValidateInput("Password");
            ValidateInput("Workgroup");
            ValidateInput("BaseFolder");
        }

        public bool HasServerError
        {
            get { return _hasServerError; }
            set
            {
                if (value == _hasServerError) return;
                _hasServerError = value;
                NotifyOfPropertyChange(() => HasServerError);
                // HasValidationErrors depends on these flags, so each flag change also tells
                // bindings to re-read it.
                NotifyOfPropertyChange(() => HasValidationErrors);
            }
        }

        public bool HasUsernameError
        {
            get { return _hasUsernameError; }
            set
            {
                if (value == _hasUsernameError) return;
                _hasUsernameError = value;
                NotifyOfPropertyChange(() => HasUsernameError);
                NotifyOfPropertyChange(() => HasValidationErrors);
            }
        }

        public bool HasPasswordError
        {
            get { return _hasPasswordError; }
            set
            {
                if (value == _hasPasswordError) return;
                _hasPasswordError = value;
                NotifyOfPropertyChange(() => HasPasswordError);
                NotifyOfPropertyChange(() => HasValidationErrors);
            }
        }

        public bool HasWorkgroupError
        {
            get { return _hasWorkgroupError; }
            set
            {
                if (value == _hasWorkgroupError) return;
                _hasWorkgroupError = value;
                NotifyOfPropertyChange(() => HasWorkgroupError);
                NotifyOfPropertyChange(() => HasValidationErrors);
            }
        }

        public bool HasBaseFolderError
        {
            get { return _hasBaseFolderError; }
            set
            {
                if (value == _hasBaseFolderError) return;
                _hasBaseFolderError = value;
                NotifyOfPropertyChange(() => HasBaseFolderError);
                NotifyOfPropertyChange(() => HasValidationErrors);
            }
        }

        public string TestInterplayConnectionResponseErrorMessage
        {
            get { return _testInterplayConnectionResponseErrorMessage; }
            set
            {
                if (value == _testInterplayConnectionResponseErrorMessage) return;
                _testInterplayConnectionResponseErrorMessage = value;
                NotifyOfPropertyChange(() => TestInterplayConnectionResponseErrorMessage);
            }
        }

        public bool IsTestInterplayConnectionResultVisible
        {
            get { return _isTestInterplayConnectionResultVisible; }
            set
            {
                if (value == _isTestInterplayConnectionResultVisible) return;
                _isTestInterplayConnectionResultVisible = value;
                NotifyOfPropertyChange(() => IsTestInterplayConnectionResultVisible);
                // TestInterplayConnectionMessage is computed from IsInterplayConnectionValid and
                // the error text, whose setters do not raise it; this notification is what
                // refreshes the shown message.
                NotifyOfPropertyChange(() => TestInterplayConnectionMessage);
            }
        }

        public string TestInterplayConnectionMessage
        {
            get { return GetTestInterplayConnectionMessage(); }
        }

        /// <summary>
        /// Under the Caliburn.Micro naming convention this guard enables or disables the control
        /// bound to TestInterplayConnectionAsync; it is false while a test runs so tests cannot
        /// overlap.
        /// </summary>
        public bool CanTestInterplayConnectionAsync
        {
            get { return _canTestInterplayConnectionAsync; }
            set
            {
                if (value == _canTestInterplayConnectionAsync) return;
                _canTestInterplayConnectionAsync = value;
                NotifyOfPropertyChange(() => CanTestInterplayConnectionAsync);
            }
        }

        public bool IsInterplayConnectionValid
        {
            get { return _isInterplayConnectionValid; }
            set
            {
                if (value == _isInterplayConnectionValid) return;

                _isInterplayConnectionValid = value;
                NotifyOfPropertyChange(() => IsInterplayConnectionValid);
            }
        }

        public BindableCollection<string> ProtocolCollection { get; set; }

        public string SelectedProtocol
        {
            get { return _selectedProtocol; }
            set
            {
                if (value == _selectedProtocol) return;
                _selectedProtocol = value;
                NotifyOfPropertyChange(() => SelectedProtocol);
                UseSecureConnection = SelectedProtocol != "http://";
            }
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Every property save lands here, so editing any field after a test hides the result that
        /// no longer matches the saved settings.
        /// </summary>
        public override void UpdateEntityOnDatabase()
        {
            base.UpdateEntityOnDatabase();
            if (IsTestInterplayConnectionResultVisible)
                IsTestInterplayConnectionResultVisible = false;
        }

        public string Server
        {
            get { return Entity.Server; }
            set
            {
                if (value == Entity.Server) return;
                Entity.Server = value;
                NotifyOfPropertyChange(() => Server);
                // Each change is saved immediately; there is no separate save step.
                UpdateEntityOnDatabase();
            }
        }

        public int Port
        {
            get { return Entity.Port; }
            set
            {
                if (value == Entity.Port) return;
                Entity.Port = value;
                NotifyOfPropertyChange(() => Port);
                UpdateEntityOnDatabase();
            }
        }

        public bool UseSecureConnection
        {
            get { return Entity.UseSecureConnection; }
            set
            {
                if (value == Entity.UseSecureConnection) return;
                Entity.UseSecureConnection = value;
                NotifyOfPropertyChange(() => UseSecureConnection);
                UpdateEntityOnDatabase();
            }
        }

        public string Username
        {
            get { return Entity.Username; }
            set
            {
                if (value == Entity.Username) return;
                Entity.Username = value;
                NotifyOfPropertyChange(() => Username);
                UpdateEntityOnDatabase();
            }
        }

        public string Password
        {
            get { return Entity.Password; }
            set
            {
                if (value == Entity.Password) return;
                Entity.Password = value;
                NotifyOfPropertyChange(() => Password);
                UpdateEntityOnDatabase();
            }
        }

        public string Workgroup
        {
            get { return Entity.Workgroup; }
            set
            {
                if (value == Entity.Workgroup) return;
                Entity.Workgroup = value;
                NotifyOfPropertyChange(() => Workgroup);
                UpdateEntityOnDatabase();
            }
        }

        public string BaseFolder
        {
            get { return Entity.BaseFolder; }
            set
            {
                if (value == Entity.BaseFolder) return;
                Entity.BaseFolder = value;
                NotifyOfPropertyChange(() => BaseFolder);
                UpdateEntityOnDatabase();
            }
        }

        protected override bool HasEntityViewModelErrors()
        {
            // True when any single field check failed; HasNameError comes from the base class's
            // name check.
            return HasNameError || HasServerError || HasUsernameError || HasPasswordError || HasWorkgroupError ||
                   HasBaseFolderError;
        }

        /// <summary>
        /// Recomputes the flag for one field and returns its message. The helper returns whether
        /// the value is null or empty and can fill errorMessage through the ref argument; the label
        /// passed, such as "Hostname" for Server, is the name used in the message. An unknown
        /// column name changes no flag and returns an empty string.
        /// </summary>
        protected override string ValidateInput(string columnName)
        {
            var errorMessage = string.Empty;

            switch (columnName)
            {
                case "Name":
                    HasNameError = GetNameError(ref errorMessage);
                    break;
                case "Server":
                    HasServerError = ErrorMessagesHelper.IsPropertyNullOrEmpty(ref errorMessage, "Hostname", Server);
                    break;
                case "Username":
                    HasUsernameError = ErrorMessagesHelper.IsPropertyNullOrEmpty(ref errorMessage, "Username", Username);
                    break;
                case "Password":
                    HasPasswordError = ErrorMessagesHelper.IsPropertyNullOrEmpty(ref errorMessage, "Password", Password);
                    break;
                case "Workgroup":
                    HasWorkgroupError = ErrorMessagesHelper.IsPropertyNullOrEmpty(ref errorMessage, "Workgroup",
                        Workgroup);
                    break;
                case "BaseFolder":
                    HasBaseFolderError = ErrorMessagesHelper.IsPropertyNullOrEmpty(ref errorMessage, "Base Folder",
                        BaseFolder);
                    break;
            }

            return errorMessage;
        }

        /// <summary>
        /// Runs the check on a worker thread and awaits it, so the UI stays responsive while the
        /// code after the await updates bound properties. CanConnectToInterplay catches every
        /// exception and returns a response instead, so the awaited task does not fault.
        /// </summary>
        public async void TestInterplayConnectionAsync()
        {
            StartTestingInterplayConnectionUi();
            var task = Task.Run(() => { return CanConnectToInterplay(); });
            InterplayConnectionResponse response = await task;
            // Result and error text are set before FinishedTestingInterplayConnectionUi makes the
            // result visible, because that visibility change is what refreshes the message.
            IsInterplayConnectionValid = response.IsSuccess;
            TestInterplayConnectionResponseErrorMessage = response.ErrorMessage;
            FinishedTestingInterplayConnectionUi();
        }

        private void StartTestingInterplayConnectionUi()
        {
            // Hiding first guarantees that the later switch to visible is a real change and raises
            // its notifications, even when the previous result was on screen.
            IsTestInterplayConnectionResultVisible = false;
            CanTestInterplayConnectionAsync = false;
        }

        private void FinishedTestingInterplayConnectionUi()
        {
            IsTestInterplayConnectionResultVisible = true;
            CanTestInterplayConnectionAsync = true;
        }

        private string GetTestInterplayConnectionMessage()
        {
            // Failure text is prefixed to the error message, e.g. an unreachable endpoint gives
            // "Connection failed: Please make sure Hostname and Port are valid and reachable from
            // this machine."
            return !IsInterplayConnectionValid
                ? $"Connection failed: {TestInterplayConnectionResponseErrorMessage}"
                : $"Connection succeeded";
        }

        /// <summary>
        /// Tests with the stored settings in three round trips: list assets in BaseFolder, check in
        /// a test AAF there, then delete it by its mob id. The first step that fails returns a
        /// failed response with the client's collected error text; a success is returned only when
        /// all three pass.
        /// </summary>
        private InterplayConnectionResponse CanConnectToInterplay()
        {
            try
            {
                Logger.Info($"Starting to test Interplay Server {Name} connection from services");
                var interplayWebServicesClient = new InterplayWSClient(Server, Port, UseSecureConnection, Username,
                    Password);
                interplayWebServicesClient.ListAssetsInInterplayFolder(Workgroup, BaseFolder);

                // The listing call reports problems through the client's error list rather than by
                // throwing, so the list is checked right after it.
                if (interplayWebServicesClient.LastErrorTypeList().Any())
                {
                    var errorMessage = interplayWebServicesClient.GetPlainStringFromErrorTypeList();
                    Logger.Warn($"Interplay Server {Name} connection failed: {errorMessage}");
                    return new InterplayConnectionResponse(false, errorMessage);
                }

                var filename = "test.aaf";
                Dictionary<string, string> extendedMetadataValues = null;
                // No extended metadata is sent with the test file.
                var path = interplayWebServicesClient.CheckinAafIntoFolder(filename, Workgroup, BaseFolder,
                    extendedMetadataValues);
                // A null path alone counts as failure, even when the error list is empty.
                if (path == null || interplayWebServicesClient.LastErrorTypeList().Any())
                {
                    Logger.Warn($"Interplay Server {Name} failed to commit test AAF");
                    return new InterplayConnectionResponse(false, interplayWebServicesClient.GetPlainStringFromErrorTypeList());
                }

                // The mob id taken from the returned path identifies the asset to delete, so a
                // successful test leaves nothing behind.
                var mobId = InterplayWSClient.GetMobId(path);
                if (!interplayWebServicesClient.DeleteAsset(Workgroup, BaseFolder, mobId))
                {
                    Logger.Warn($"Interplay Server {Name} failed to delete test AAF");
                    return new InterplayConnectionResponse(false, interplayWebServicesClient.GetPlainStringFromErrorTypeList());
                }

                Logger.Info($"Interplay Server {Name} connection was successful");
                return new SuccessInterplayConnectionResponse();
            }
            catch (EndpointNotFoundException exception)
            {
                // Reached when the endpoint cannot be contacted; the raw message is only logged,
                // and the user gets a hint about Hostname and Port instead.
                Logger.Warn($"Interplay Server {Name} connection failed: {exception.Message}");
                return
                    new InterplayConnectionResponse(false,
                        "Please make sure Hostname and Port are valid and reachable from this machine.");
            }
            catch (Exception exception)
            {
                // Any other exception, including failures inside the client calls, ends the test
                // with its own message.
                Logger.Warn($"Interplay Server {Name} connection failed: {exception.Message}");
                return new InterplayConnectionResponse(false, exception.Message);
            }
        }
    }

    /// <summary>
    /// Fixed success result: IsSuccess true and an empty error message.
    /// </summary>
    public class SuccessInterplayConnectionResponse : InterplayConnectionResponse
    {
        public SuccessInterplayConnectionResponse()
            : base(true, "")
        {
        }
    }


    /// <summary>
    /// Outcome of one connection test; both values are set once in the constructor and cannot be
    /// changed from outside the class.
    /// </summary>
    public class InterplayConnectionResponse
    {
        public InterplayConnectionResponse(bool isSuccess, string errorMessage)
        {
            IsSuccess = isSuccess;
            ErrorMessage = errorMessage;
        }

        public bool IsSuccess { get; private set; }
        public string ErrorMessage { get; private set; }
    }
}
