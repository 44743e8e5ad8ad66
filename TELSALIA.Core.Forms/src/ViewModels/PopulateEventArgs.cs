/*
 * Async list-population delegate restricted to reference types, plus the populate contexts: list,
 * typeahead, markup and Facetts.
 */
using System.Threading.Tasks;

namespace TELSALIA.Core.Forms.ViewModels
{
	public delegate Task PopulateListHandler<T> (object sender, PopulateListEventArgs<T> args)
		where T : class;

	public enum PopulateContext
	{ 
		List,
		Typeahead,
		Markup,
		Facetts
	}
}
