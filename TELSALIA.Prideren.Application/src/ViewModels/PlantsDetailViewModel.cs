using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Data.Prideren.Models;
using System.Windows.Input;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// Viewmodel for Producers Detail
	/// </summary>
	public class PlantsDetailViewModel : DetailViewModel<Article> {
		/// <summary>
		/// Producer Command
		/// </summary>
		public ICommand ProducerCommand { get; set; }
		/// <summary>
		/// Is this a produce
		/// </summary>
		public bool Producers { get; set; }
	}
}
