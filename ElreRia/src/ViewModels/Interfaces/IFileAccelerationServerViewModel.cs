/*
 * Entity view model for a file acceleration server: host, port, secure-connection flag and server
 * type.
 */
using ElreRia.Model;
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IFileAccelerationServerViewModel : IEntityViewModel<FileAccelerationServer>
    {
        string Server { get; set; }
        int Port { get; set; }
        bool UseSecureConnection { get; set; }
        FileAccelerationServerType Type { get; set; }
    }
}
