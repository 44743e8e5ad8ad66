/*
 * Holds one page of a result list as the server sends it, with the page's position and the totals
 * across all pages.
 */
using System.Collections.Generic;

namespace TELSALIA.Library.Classes
{
	/// <summary>
	/// One page of a longer list.
	/// </summary>
	public class Paginated<T>
	{
		public Paginated(int pageIndex, int pageSize)
		{
			PageIndex = pageIndex;
			PageSize = pageSize;
			// Items starts empty rather than null, so new pages can be filled with Add.
			Items = new List<T>();
		}

		public int PageIndex { get; set; }
		public int PageSize { get; set; }
		public List<T> Items { get; set; }
		public int TotalCount { get; set; }
		public int TotalPages { get; set; }
	}
}
