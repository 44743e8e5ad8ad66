using System.Threading.Tasks;

namespace TELSALIA.Library.Classes
{
	/// <summary>
	/// A PaginatedCollection whatever its item type.
	/// </summary>
	public interface IPaginatedCollection
	{
		Task Load(string search = null);
		Task LoadMore();
		Task Reload();
	}
}
