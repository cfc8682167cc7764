/*
 * Binds the shared naming repository base to folder namings and their folder elements, and adds no
 * behavior of its own beyond the constructor.
 */
using System.Data.Entity;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Model;
using ElreRia.Properties;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Services.Repository
{
    public class FolderNamingRepository : BaseNamingRepository<FolderNaming, FolderElement>, IFolderNamingRepository
    {
        public FolderNamingRepository(IContextManager context, IEventAggregator eventAggregator)
            : base(context, eventAggregator) { }
    }
}
