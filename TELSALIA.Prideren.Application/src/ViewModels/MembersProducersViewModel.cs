/*
 * Lists member summaries through IndexViewModel and carries the related Article, which raises
 * change notification through SetProperty when it is replaced.
 */
using TELSALIA.Data.Prideren.Models;
using TELSALIA.Library;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// Viewmodel for producers of a member
	/// </summary>
	public class MembersProducersViewModel :IndexViewModel<TELSALIA.Data.Prideren.Models.Member.Summary> {
		public TELSALIA.Data.Prideren.Models.Article Article {
			get { return article; }
			set { SetProperty(ref article, value); }
		}
		private Article article;
	}
}
