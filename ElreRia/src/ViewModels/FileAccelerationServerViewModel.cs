/*
 * Edits one FileAccelerationServer entity and checks whether the server can be reached. Each
 * editable property writes straight to the entity and saves it through UpdateEntityOnDatabase,
 * which also hides any earlier test result. The name and server fields are validated through
 * ValidateInput, whose flags feed HasValidationErrors. TestFileAccelerationConnectionAsync posts
 * to the server on a background task, then updates IsFileAccelerationConnectionValid and the
 * visibility flags that control the result message.
 */
using System;
using System.Linq.Expressions;
using System.Net;
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Properties;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
    public class FileAccelerationServerViewModel : NamedEntityViewModel<FileAccelerationServer>, IFileAccelerationServerViewModel
    {
        private bool _hasServerError;
        private bool _isServerConnectionValid;
        private bool _isTestFileAccelerationConnectionResultVisible;

        /// <summary>
        /// Validation sets this flag from ValidateInput. HasValidationErrors is recomputed from it,
        /// so that property is re-announced too.
        /// </summary>
        public bool HasServerError
        {
            get { return _hasServerError; }
            set
            {
                if (value == _hasServerError)
                {
                    return;
                }
                _hasServerError = value;
                NotifyOfPropertyChange(() => HasServerError);
                NotifyOfPropertyChange(() => HasValidationErrors);
            }
        }
        private string _selectedProtocol;
        private string _testFileAccelerationConnectionResponseErrorMessage;

        public string TestFileAccelerationConnectionResponseErrorMessage
        {
            get { return _testFileAccelerationConnectionResponseErrorMessage; }
            set
            {
                if (value == _testFileAccelerationConnectionResponseErrorMessage)
                {
                    return;
                }
                _testFileAccelerationConnectionResponseErrorMessage = value;
                NotifyOfPropertyChange(() => TestFileAccelerationConnectionResponseErrorMessage);
            }
        }
        public bool IsTestFileAccelerationConnectionResultVisible
        {
            get { return _isTestFileAccelerationConnectionResultVisible; }
            set
            {
                if (value == _isTestFileAccelerationConnectionResultVisible)
                {
                    return;
                }
                _isTestFileAccelerationConnectionResultVisible = value;
                NotifyOfPropertyChange(() => IsTestFileAccelerationConnectionResultVisible);
                // The message depends on IsFileAccelerationConnectionValid, which is set before
                // the result becomes visible; announcing it here makes the view read the fresh
                // text when the result appears.
                NotifyOfPropertyChange(() => TestFileAccelerationConnectionMessage);
            }
        }
        public string TestFileAccelerationConnectionMessage
        {
            get { return GetTestFileAccelerationConnectionMessage(); }
        }
        private bool _canTestFileAccelerationConnectionAsync = true;
        public bool CanTestFileAccelerationConnectionAsync
        {
            get { return _canTestFileAccelerationConnectionAsync; }
            set
            {
                if (value == _canTestFileAccelerationConnectionAsync)
                {
                    return;
                }
                _canTestFileAccelerationConnectionAsync = value;
                NotifyOfPropertyChange(() => CanTestFileAccelerationConnectionAsync);
            }
        }
        public bool IsFileAccelerationConnectionValid
        {
            get { return _isServerConnectionValid; }
            set
            {
                if (value == _isServerConnectionValid)
                {
                    return;
                }
                _isServerConnectionValid = value;
                NotifyOfPropertyChange(() => IsFileAccelerationConnectionValid);
            }
        }

        public BindableCollection<string> ProtocolCollection { get; set; }
        public BindableCollection<FileAccelerationServerType> FileAccelerationServerTypeCollection { get; set; }
        public string SelectedProtocol
        {
            get { return _selectedProtocol; }
            set
            {
                if (value == _selectedProtocol)
                {
                    return;
                }
                _selectedProtocol = value;
                NotifyOfPropertyChange(() => SelectedProtocol);
                UseSecureConnection = SelectedProtocol != "http://";
            }
        }

        public FileAccelerationServerViewModel(IEventAggregator eventAggregator,
            FileAccelerationServer entity,
            IRepository<FileAccelerationServer> repository) :
            base(eventAggregator, entity, repository, "File Acceleration Server")
        {
            ProtocolCollection = new BindableCollection<string> 
            {
                "http://", 
                "https://"
            };
            SelectedProtocol = UseSecureConnection ? "https://" : "http://";

            FileAccelerationServerTypeCollection = new BindableCollection<FileAccelerationServerType>
            {
                FileAccelerationServerType.Aspera
            };
            // Aspera is the only type offered. An entity that already has it is left alone, and
            // any other stored type is overwritten and saved.
            Type = FileAccelerationServerTypeCollection[0];


            // Running validation now sets HasNameError and HasServerError from the loaded entity,
            // so HasValidationErrors is right before the view first asks for errors.
            ValidateInput("Name");
            ValidateInput("Server");
        }


        public override void Dispose()
        {

        }

        /// <summary>
        /// After a save, a visible test result may describe settings that no longer apply, so it is
        /// hidden.
        /// </summary>
        public override void UpdateEntityOnDatabase()
        {
            base.UpdateEntityOnDatabase();
            if (IsTestFileAccelerationConnectionResultVisible)
            {
                IsTestFileAccelerationConnectionResultVisible = false;
            }
        }

        public string Server
        {
            get { return Entity.Server; }
            set
            {
                // Returning early on an unchanged value avoids a database write every time the
                // binding re-sends the same value; Port, UseSecureConnection and Type follow the
                // same pattern.
                if (value == Entity.Server)
                {
                    return;
                }
                Entity.Server = value;
                NotifyOfPropertyChange(() => Server);
                UpdateEntityOnDatabase();
            }
        }
        public int Port
        {
            get { return Entity.Port; }
            set
            {
                if (value == Entity.Port)
                {
                    return;
                }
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
                if (value == Entity.UseSecureConnection)
                {
                    return;
                }
                Entity.UseSecureConnection = value;
                NotifyOfPropertyChange(() => UseSecureConnection);
                UpdateEntityOnDatabase();
            }
        }

        public FileAccelerationServerType Type
        {
            get { return Entity.Type; }
            set
            {
                if (value == Entity.Type)
                {
                    return;
                }
                Entity.Type = value;
                NotifyOfPropertyChange(() => Type);
                UpdateEntityOnDatabase();
            }
        }


        protected override bool HasEntityViewModelErrors()
        {
            return HasNameError || HasServerError;
        }

        /// <summary>
        /// Validation also updates the error flags as a side effect. Column names other than Name
        /// and Server return an empty string and leave the flags as they are.
        /// </summary>
        protected override string ValidateInput(string columnName)
        {
            string error = string.Empty;
            switch (columnName)
            {
                case "Name":
                    HasNameError = GetNameError(ref error);
                    break;
                case "Server":
                    // The helper receives error by reference, and its boolean result becomes the
                    // server error flag; "Hostname" is the label it is given.
                    HasServerError = ErrorMessagesHelper.IsPropertyNullOrEmpty(ref error, "Hostname", Server);
                    break;
            }
            return error;
        }

        /// <summary>
        /// Disables the test button and hides the old result, then runs the network call on the
        /// thread pool. After the await it continues on the calling context and re-enables the
        /// button. Showing the result refreshes TestFileAccelerationConnectionMessage.
        /// </summary>
        public async void TestFileAccelerationConnectionAsync()
        {
            StartTestingFileAccelerationConnectionUi();
            IsFileAccelerationConnectionValid = await Task.Run(() => CanConnectToFileAccelerationServer());
            // Resetting the text means a failed test reads "Connection failed: " with nothing
            // after it; the failure details go only to the log.
            TestFileAccelerationConnectionResponseErrorMessage = "";

            FinishedTestingFileAccelerationConnectionUi();
        }

        private void StartTestingFileAccelerationConnectionUi()
        {
            IsTestFileAccelerationConnectionResultVisible = false;
            CanTestFileAccelerationConnectionAsync = false;
        }
        private void FinishedTestingFileAccelerationConnectionUi()
        {
            IsTestFileAccelerationConnectionResultVisible = true;
            CanTestFileAccelerationConnectionAsync = true;
        }
        private string GetTestFileAccelerationConnectionMessage()
        {
            if (IsFileAccelerationConnectionValid)
                return "Connection succeeded";
            return string.Format("Connection failed: {0}",
                TestFileAccelerationConnectionResponseErrorMessage);
        }

        private bool CanConnectToFileAccelerationServer()
        {
            try
            {
                if (Type == FileAccelerationServerType.Aspera)
                {
                    var webClient = new WebClient();
                    string testUrl = (UseSecureConnection ? "https://" : "http://") + Server + ":" + Port.ToString() + "/api/test";
                    // UploadString sends a POST with an empty body. An unreachable host or an
                    // error status throws, and that lands in the catch below as a failed test.
                    webClient.UploadString(testUrl, "");
                    return true;
                }
                // Types other than Aspera are never contacted; the test logs a warning and reports
                // failure.
                Logger.Warn("File Acceleration Server Type not supported");
                return false;
            }
            catch (Exception e)
            {
                Logger.Warn(string.Format("File Acceleration Server {0} connection failed: {1}",
                    Name, e.Message));
                return false;
            }
        }
    }
}
