/*
 * Generic base view models: one holds a paginated collection of any class for summary lists, and
 * the others expose a single Entity-derived object through a change-notifying property.
 */
using Xamarin.Forms;
using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Data.Prideren.Models;

namespace TELSALIA.Prideren.Application.ViewModels
{
    public abstract class BaseSummaryViewModel<T> : BaseViewModel<BaseSummaryViewModel<T>> where T : class
    {
        public BaseSummaryViewModel ()
        {
            Entities = new Library.Classes.PaginatedCollection<T>();
        }

        public Library.Classes.PaginatedCollection<T> Entities { get; set; }
    }


	public abstract class BaseEntityViewModel<T, E> : BaseViewModel<T> where T : class where E : Entity
	{
		E entity;

		public E Entity	{
			get { return entity; }
			set { SetProperty (ref entity, value); }
		}

		protected BaseEntityViewModel()
		{
		}
	}

    /// <summary>
    /// Passes itself as the self-type argument of the two-parameter base, so subclasses only name
    /// the entity type.
    /// </summary>
    public abstract class BaseEntityViewModel<T> : BaseEntityViewModel<BaseEntityViewModel<T>, T> where T : Entity
    {
        protected BaseEntityViewModel()
        {
        }
    }
}
