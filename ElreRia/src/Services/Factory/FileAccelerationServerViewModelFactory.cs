/*
 * Builds a file acceleration server's view model from only what the base factory holds, the event
 * aggregator and the server repository, with no further dependencies.
 */
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.Services.Factory
{
    public class FileAccelerationServerViewModelFactory : BaseViewModelFactory<FileAccelerationServer, IFileAccelerationServerViewModel, IFileAccelerationServerRepository>, IFileAccelerationServerViewModelFactory
    {
        public FileAccelerationServerViewModelFactory(IEventAggregator eventAggregator, IFileAccelerationServerRepository entityRepository)
            : base(eventAggregator, entityRepository)
        {
        }

        /// <summary>
        /// A new model per call, over the given file acceleration server.
        /// </summary>
        public override IFileAccelerationServerViewModel CreateViewModel(FileAccelerationServer entity)
        {
            // Here the entity comes before the repository, unlike the naming factories, which pass
            // it last.
            return new FileAccelerationServerViewModel(EventAggregator, entity, EntityRepository);
        }
    }
}
