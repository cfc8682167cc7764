/*
 * Connection details for a media server, stored as an ordered entity that targets can reference.
 */
namespace ElreRia.Model
{
    #region

    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using Interfaces;

    #endregion

    public class InterplayServer : OrderedEntity, IInterplayServer
    {
        #region Constructors

        /// <summary>
        /// Applied by the constructor, so a new server uses port 80 until it is set otherwise.
        /// Turning on UseSecureConnection does not change this port.
        /// </summary>
        public const int DefaultPort = 80;

        public InterplayServer()
        {
            Port = DefaultPort;
        }

        #endregion

        public virtual ICollection<Target> Targets { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public bool UseSecureConnection { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Workgroup { get; set; }
        public string BaseFolder { get; set; }
        public string Name { get; set; }
    }
}
