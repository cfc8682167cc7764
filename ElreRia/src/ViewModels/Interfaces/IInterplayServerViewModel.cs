/*
 * Entity view model for this server's connection settings: host, port, secure-connection flag,
 * username, password, workgroup and base folder.
 */
using ElreRia.Model;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IInterplayServerViewModel : IEntityViewModel<InterplayServer>
    {
        string Server { get; set; }
        int Port { get; set; }
        bool UseSecureConnection { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        string Workgroup { get; set; }
        string BaseFolder { get; set; }
    }
}
