/*
 * Adds an editable, validated Name to the entity view model for named entities. Setting Name
 * writes it to the entity and saves it at once through UpdateEntityOnDatabase. When an entity of
 * the same type is updated or deleted, both handlers call ValidateEntity, which re-raises the Name
 * notification so that bindings read the name and its validation again. GetNameError reports an
 * empty name first and a duplicate name second.
 */
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
	public abstract class NamedEntityViewModel<TEntity> : EntityViewModel<TEntity>, Interfaces.INamedEntityViewModel<TEntity>, 
		IHandle<EntityUpdatedEvent<TEntity>>, IHandle<EntityDeletedEvent<TEntity>>
		where TEntity : INamedEntity
	{
		private bool _hasNameError;

		protected NamedEntityViewModel(IEventAggregator eventAggregator, TEntity entity,
		                               IRepository<TEntity> repository, string entityTypeName)
			: base(eventAggregator, entity, repository, entityTypeName)
		{
		}

		public Task HandleAsync(EntityDeletedEvent<TEntity> message, CancellationToken cancellationToken)
		{
			ValidateEntity();
			return Task.CompletedTask;
		}

		public Task HandleAsync(EntityUpdatedEvent<TEntity> message, CancellationToken cancellationToken)
		{
			ValidateEntity();
			return Task.CompletedTask;
		}

		public bool HasNameError
		{
			get { return _hasNameError; }
			set
			{
				// HasValidationErrors is notified as well, because its value depends on this flag.
				if (value.Equals(_hasNameError))
					return;
				_hasNameError = value;
				NotifyOfPropertyChange(() => HasNameError);
				NotifyOfPropertyChange(() => HasValidationErrors);
			}
		}

		public string Name
		{
			get { return Entity.Name; }
			set
			{
				// An unchanged value returns early, so no database write happens.
				if (value == Entity.Name)
					return;
				Entity.Name = value;
				NotifyOfPropertyChange( () => Name );
				UpdateEntityOnDatabase();
			}
		}

		/// <summary>
		/// Returns true and sets errorMessage only when there is an error; otherwise errorMessage
		/// keeps whatever the caller passed in. The empty check runs first, so the repository is
		/// never asked about an empty name.
		/// </summary>
		public bool GetNameError(ref string errorMessage)
		{
			bool hasNameError = false;
			if (string.IsNullOrEmpty(Name))
			{
				errorMessage = "Please fill Name";
				hasNameError = true;
			}
			else if (EntityRepository.EntityNameAlreadyExists(Entity))
			{
				errorMessage = "Name already exists";
				hasNameError = true;
			}
			return hasNameError;
		}

		/// <summary>
		/// Derived classes can override this to add checks; the base version only re-raises Name.
		/// </summary>
		protected virtual void ValidateEntity()
		{
			NotifyOfPropertyChange(() => Name);
		}
	}
}
