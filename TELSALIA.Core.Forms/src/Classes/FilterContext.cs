/*
 * A mutable holder for nullable member and user IDs, a navigation service and a success flag.
 */
using TELSALIA.Core.Forms.Services;

namespace TELSALIA.Core.Forms.Classes
{
	public class FilterContext
	{
		public long? MemberID { get; set; }
		public long? UserID { get; set; }
		public INavigationService NavigationService { get; set; }
		public bool Success { get; set; }
	}
}
