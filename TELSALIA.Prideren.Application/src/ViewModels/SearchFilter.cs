using TELSALIA.Library.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using TELSALIA.Library;

namespace TELSALIA.Prideren.Application.ViewModels {
	/// <summary>
	/// Search filter with search term and facetts
	/// </summary>
	public class SearchFilter : BaseViewModel<SearchFilter> {
		/// <summary>
		/// Get or Set Facetts
		/// </summary>
		public ObservableCollection<Facett> Facetts { get; set; }

		public SearchFilter() {
			Facetts = new ObservableCollection<Facett>();
		}

		private bool loaded;

		/// <summary>
		/// Get or Set if the filter is loaded
		/// </summary>
		public bool Loaded {
			get { return loaded; }
			set { SetProperty(ref loaded, value); }
		}

		private string term;

		/// <summary>
		/// Get or Set the search term
		/// </summary>
		public string Term {
			get { return term; }
			set { SetProperty(ref term, value); }
		}

		/// <summary>
		/// Gets title built from term and active facetts
		/// </summary>
		public string Title {
			get {
				List<string> parts = new List<string>();
				// A term is wrapped in single quotes, e.g. rose becomes 'rose'. A null or empty
				// term is left out.
				if (!String.IsNullOrEmpty(term)) { parts.Add("'" + term + "'"); }
				// Only facets whose Search is not null count as active, here and in ToDictionary.
				foreach (Facett facett in Facetts.Where(m => m.Search != null)) {
					parts.Add(facett.DisplayValue);
				}
				// With no term and no active facet, the title is just "Suche".
				if (parts.Count == 0) { return "Suche"; }
				return "Suche nach " + Strings.ListStringCombine(parts, m => m, ", ");
			}
		}

		/// <summary>
		/// Converts term and active facetts to a dictionary
		/// </summary>
		public Dictionary<string, string> ToDictionary() {
			Dictionary<string, string> values = new Dictionary<string, string>();
			// Unlike in Title, "term" is always added, even when null or empty.
			values.Add("term", Term);
			foreach (Facett facett in Facetts.Where(m => m.Search != null)) {
				// Add throws on a duplicate key, so active facet names must be unique and none may
				// be "term".
				values.Add(facett.Name, facett.DisplayValue);
			}
			return values;
		}

		/// <summary>
		/// Clears the filter
		/// </summary>
		public void Clear() {
			// Writes the field directly, so Loaded raises no notification. Term is kept.
			loaded = false;
			// The Facetts setter raises no notification, so bindings stay on the old collection.
			Facetts = new ObservableCollection<Facett>();
		}
	}
}
