using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace TELSALIA.Library.Classes
{
	/// <summary>
	/// A list that is loaded page by page through LoadItems (search, pageIndex, pageSize).
	/// </summary>
	public class PaginatedCollection<T> : ObservableCollection<T>, IPaginatedCollection
	{
		int pageIndex;
		int totalPages;
		int loads;
		int generation;
		string search;

		public PaginatedCollection(int pageSize = 10)
		{
			PageSize = pageSize;
		}

		public int PageSize { get; set; }

		public Func<string, int, int, Task<Paginated<T>>> LoadItems { get; set; }

		public Action<int, int> InvalidateItems { get; set; }

		public bool Busy { get { return loads > 0; } }

		public bool Ready { get { return !Busy; } }

		/// <summary>
		/// Whether a page after the loaded ones exists.
		/// </summary>
		public bool HasMore { get { return pageIndex + 1 < totalPages; } }

		/// <summary>
		/// Loads the first page for search in place of the items; a load started later wins.
		/// </summary>
		public async Task Load(string search = null)
		{
			this.search = search;
			var current = ++generation;
			var page = await load(search, 0);
			if (current != generation) return;
			Clear();
			pageIndex = 0;
			totalPages = page?.TotalPages ?? 0;
			if (page != null) AddRange(page.Items);
		}

		/// <summary>
		/// Adds the next page, if there is one and no load is running.
		/// </summary>
		public async Task LoadMore()
		{
			if (Busy || !HasMore) return;
			var current = generation;
			var page = await load(search, pageIndex + 1);
			if (current != generation || page == null) return;
			pageIndex++;
			AddRange(page.Items);
		}

		/// <summary>
		/// Drops the cached items and loads the first page again with the same search.
		/// </summary>
		public Task Reload()
		{
			InvalidateItems?.Invoke(pageIndex, PageSize);
			return Load(search);
		}

		async Task<Paginated<T>> load(string search, int index)
		{
			setLoads(1);
			try
			{
				return await LoadItems(search, index, PageSize);
			}
			finally
			{
				setLoads(-1);
			}
		}

		void setLoads(int change)
		{
			loads += change;
			OnPropertyChanged(new PropertyChangedEventArgs(nameof(Busy)));
			OnPropertyChanged(new PropertyChangedEventArgs(nameof(Ready)));
		}
	}
}
