/*
 * Repository for WildRecordNaming entities and their WildRecordElement items; its behaviour comes
 * from BaseNamingRepository, and its constructor only passes the context and event aggregator on.
 */
using System.Windows;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.Services.Repository
{
    public class WildRecordNamingRepository : BaseNamingRepository<WildRecordNaming, WildRecordElement>, IWildRecordNamingRepository
    {
        #region Constructors and Destructors

        public WildRecordNamingRepository(IContextManager context, IEventAggregator eventAggregator)
            : base(context, eventAggregator)
        {
        }

        #endregion
    }
}
