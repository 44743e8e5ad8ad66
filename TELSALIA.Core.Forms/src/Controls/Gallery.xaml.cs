/*
 * Grid-based control that exposes five bindable properties for its items, item template, peek
 * insets, an indicator flag and a linear layout, and loads its content from compiled XAML in the
 * constructor. The properties only store values through the bindable-property system, with no
 * change callback or validation, so anything reacting to them does so through bindings.
 */
using System.Collections;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TELSALIA.Core.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Gallery : Grid
    {
        /// <summary>
        /// Defaults to null, and setting the same collection instance again does not raise a change
        /// notification.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(Gallery));

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(Gallery));

        /// <summary>
        /// Unset, this reads as a Thickness of all zeros.
        /// </summary>
        public static readonly BindableProperty PeekAreaInsetsProperty =
            BindableProperty.Create(nameof(PeekAreaInsets), typeof(Thickness), typeof(Gallery));

        /// <summary>
        /// Registered without a default, so it reads false until set.
        /// </summary>
        public static readonly BindableProperty IndicatorProperty =
            BindableProperty.Create(nameof(Indicator), typeof(bool), typeof(Gallery));

        public static readonly BindableProperty ItemsLayoutProperty =
            BindableProperty.Create(nameof(ItemsLayout), typeof(LinearItemsLayout), typeof(Gallery));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public Thickness PeekAreaInsets
        {
            get => (Thickness)GetValue(PeekAreaInsetsProperty);
            set => SetValue(PeekAreaInsetsProperty, value);
        }

        public bool Indicator
        {
            get => (bool)GetValue(IndicatorProperty);
            set => SetValue(IndicatorProperty, value);
        }

        public LinearItemsLayout ItemsLayout
        {
            get => (LinearItemsLayout)GetValue(ItemsLayoutProperty);
            set => SetValue(ItemsLayoutProperty, value);
        }

        public Gallery()
        {
            // Loads the markup compiled at build time and must run before any XAML-defined
            // children exist.
            InitializeComponent();
        }
    }
}
