/*
 * Item list for one Member's stock, where replacing Member raises change notification through
 * SetProperty.
 */
using TELSALIA.Data.Prideren.Models;
using TELSALIA.Library;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// Viewmodel for plants
	/// </summary>
	public class PlantsStockViewModel :IndexViewModel<TELSALIA.Data.Prideren.Models.Item> {
		private Member member;

		public Member Member {
			get { return member; }
			set { SetProperty(ref member, value); }
		}
	}
}
