/*
 * Generic detail page base for Entity types that adds nothing to BaseEntityViewModel.
 */
using TELSALIA.Core.Forms.ViewModels;
using TELSALIA.Data.Prideren.Models;

namespace TELSALIA.Prideren.Application.ViewModels {
	public class DetailViewModel<T> : BaseEntityViewModel<T> where T : Entity {
	}
}
