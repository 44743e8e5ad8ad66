/*
 * Turns search facets from the data layer into bindable view models. Facett copies a facet's title
 * and name, then builds its Values list: a leading "Alle" entry summarising all counts, followed
 * by the facet's values sorted by display text. Setting Value copies the chosen entry's fields
 * onto the Facett and derives a display label and a color resource, so views can bind to the
 * Facett alone.
 */
using System;
using System.Linq;
using TELSALIA.Data.Prideren.Models;
using TELSALIA.Library.Classes;
using TELSALIA.Library;
using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.ViewModels
{
    public class FacettValue : BaseViewModel<FacettValue>
    {
        string displayValue;
        string info;
        string image;
        string search;
        string color;
        int count;

        public string DisplayValue
        {
            get { return displayValue; }
            set { SetProperty(ref displayValue, value); }
        }

        public string Info
        {
            get { return info; }
            set { SetProperty(ref info, value); }
        }

        public string Image
        {
            get { return image; }
            set { SetProperty(ref image, value); }
        }

        public string Search
        {
            get { return search; }
            set { SetProperty(ref search, value); }
        }

        public string Color
        {
            get { return color; }
            set { SetProperty(ref color, value); }
        }

        public int Count
        {
            get { return count; }
            set { SetProperty(ref count, value); }
        }

        public FacettValue(string displayValue, string image = null, string info = null)
        {
            DisplayValue = displayValue;
            // Writes the fields directly; no view is bound during construction, so skipping change
            // notification has no visible effect.
            this.image = image;
            this.info = info;
        }

        /// <summary>
        /// Copies every field of the data-layer value, including Color, Search and Count, which the
        /// other constructor leaves at their defaults.
        /// </summary>
        public FacettValue(TELSALIA.Data.Prideren.Models.SearchFacettValue searchFacett)
        {
            DisplayValue = searchFacett.DisplayValue;
            Info = searchFacett.Info;
            Image = searchFacett.Image;
            Color = searchFacett.Color;
            Search = searchFacett.Search;
            Count = searchFacett.Count;
        }
    }


    public class Facett : BaseViewModel<Facett>
    {
        string name;
        string title;
        FacettValue value;
        object valueColorName;
        string displayValue;
        string displayValueAndCount;
        string displayName;
        string color;
        string image;
        string search;
        int count;

        public Facett(SearchFacett searchFacett)
        {
            Title = searchFacett.Title;
            Name = searchFacett.Name;

            Values = new ObservableCollection<FacettValue>();

            // Value is set inside this block only after the list is complete, because the Value
            // setter reads Values to build its summary label.
            using (Values.BeginUpdate())
            {
                // The summary entry borrows the first non-empty image among the values, or null if
                // none has one.
                var image = searchFacett.Values.FirstOrDefault(m => !string.IsNullOrEmpty(m.Image));
                // Info totals every count, so counts 3 and 5 give "8 Einträge"; Search stays null
                // and Count stays 0, which the Value setter treats as the summary case.
                Values.Add(new FacettValue("Alle", image?.Image, $"{searchFacett.Values.Sum(m => m.Count)} Einträge"));

                // Sorting affects only the entries after the summary entry, which stays at index
                // 0.
                foreach (SearchFacettValue val in searchFacett.Values.OrderBy(m => m.DisplayValue))
                {
                    Values.Add(new FacettValue(val));
                }
                // Selects the summary entry at the start, which also fills DisplayValueAndCount
                // and the other mirrored properties.
                Value = Values.First();
            }

            // DisplayName copies Title once; later changes to Title do not update it.
            DisplayName = Title;
        }

        public ObservableCollection<FacettValue> Values { get; set; }

        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        public FacettValue Value
        {
            get { return value; }
            set
            {
                SetProperty(ref this.value, value);
                // The setter requires a non-null value, because null throws as soon as its fields
                // are read.
                DisplayValue = value.DisplayValue;
                // With a Search, the label is the display text plus the count when it is positive,
                // e.g. "Rot (4)". Without one, it joins the display texts of up to ten searchable
                // entries with ", " and passes the result to Strings.Truncate with a limit of 40
                // and "…".
                DisplayValueAndCount = value.Search != null ? value.DisplayValue + (value.Count > 0 ? $" ({value.Count})" : "") : Strings.Truncate(Strings.ListStringCombine(Values.Where(m => m.Search != null).Take(10), m => m.DisplayValue, ", "), 40, "…");
                Color = value.Color;
                Image = value.Image;
                Search = value.Search;
                Count = value.Count;

                // Uses the PrimaryDark resource for a specific value and Terciery for the summary;
                // both keys must exist in the application resources, or the indexer throws.
                ValueColorName = value.Search != null ? Xamarin.Forms.Application.Current.Resources["PrimaryDark"] : Xamarin.Forms.Application.Current.Resources["Terciery"];
            }
        }

        public object ValueColorName
        {
            get { return valueColorName; }
            set { SetProperty(ref valueColorName, value); }
        }

        public string DisplayValue
        {
            get { return displayValue; }
            set { SetProperty(ref displayValue, value); }
        }

        public string DisplayValueAndCount
        {
            get { return displayValueAndCount; }
            set { SetProperty(ref displayValueAndCount, value); }
        }

        public string DisplayName
        {
            get { return displayName; }
            set { SetProperty(ref displayName, value); }
        }

        public string Color
        {
            get { return color; }
            set { SetProperty(ref color, value); }
        }

        public string Image
        {
            get { return image; }
            set { SetProperty(ref image, value); }
        }

        public string Search
        {
            get { return search; }
            set { SetProperty(ref search, value); }
        }

        public int Count
        {
            get { return count; }
            set { SetProperty(ref count, value); }
        }
    }
}
