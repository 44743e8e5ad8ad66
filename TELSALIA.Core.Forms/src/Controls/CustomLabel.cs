/*
 * Adds two bindable boolean flags, Underline and Shadow, to the Xamarin.Forms Label; both default
 * to false and bind two-way, and each CLR property only reads or writes its bindable value.
 */
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Controls
{
    public class CustomLabel : Label
    {
        /// <summary>
        /// Registered as "Underline"; a label that never sets it reports false.
        /// </summary>
        public static readonly BindableProperty UnderlineProperty
            = BindableProperty.Create("Underline", typeof(bool), typeof(CustomLabel), false, BindingMode.TwoWay, null);

        public static readonly BindableProperty ShadowProperty
            = BindableProperty.Create("Shadow", typeof(bool), typeof(CustomLabel), false, BindingMode.TwoWay, null);

        /// <summary>
        /// Nothing here draws an underline or shadow; the label only carries the flags.
        /// </summary>
        public bool Underline
        {
            get { return (bool)GetValue(UnderlineProperty); }
            set { SetValue(UnderlineProperty, value); }
        }

        public bool Shadow
        {
            get { return (bool)GetValue(ShadowProperty); }
            set { SetValue(ShadowProperty, value); }
        }
    }
}
