/*
 * Shows every value of an enum type as its description text and reports the chosen value back as a
 * bindable object. Setting EnumSource fills Items from the enum type of its first element and
 * selects the item matching Default. The SelectedIndexChanged handler then maps the index back to
 * the enum value at that position and stores it in EnumSelected. Because the selection is computed
 * only when EnumSource changes, Default should be set before EnumSource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using TELSALIA.Library;

namespace TELSALIA.Core.Forms.Controls
{
    public class EnumPicker : Picker
    {
        public EnumPicker()
        {

            // Items were filled in Enum.GetValues order, so an index converts straight back to its
            // enum value.
            this.SelectedIndexChanged 
                += new EventHandler((sender, args)=> {
                    // A selection index of -1 means nothing is selected, so EnumSelected is
                    // cleared.
                    if (SelectedIndex == -1)
                    {
                        EnumSelected = null;
                    }
                    else
                    {
                        // Only the type of the first source element matters; the value is looked
                        // up by position, e.g. index 2 of an enum A, B, C gives C.
                        EnumSelected = Enum.GetValues(EnumSource.First().GetType()).Cast<object>().ElementAt(SelectedIndex);
                    }
                });
        }
        public static readonly BindableProperty EnumSourceProperty = BindableProperty.Create("EnumSource", typeof(IList<object>), typeof(EnumPicker), null, BindingMode.TwoWay, propertyChanged: OnEnumSourcePropertyChanged);
        public static readonly BindableProperty DefaultProperty = BindableProperty.Create("Default", typeof(object), typeof(EnumPicker), null, BindingMode.TwoWay);
        public static readonly BindableProperty EnumSelectedProperty = BindableProperty.Create("EnumSelected", typeof(object), typeof(EnumPicker), null, BindingMode.TwoWay);

        public IList<object> EnumSource
        {
            get { return (IList<object>)GetValue(EnumSourceProperty); }
            set { SetValue(EnumSourceProperty, value); }
        }

        public object Default
        {
            get { return GetValue(DefaultProperty); }
            set { SetValue(DefaultProperty, value); }
        }

        public object EnumSelected
        {
            get { return GetValue(EnumSelectedProperty); }
            set { SetValue(EnumSelectedProperty, value); }
        }

        private static void OnEnumSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var picker = bindable as EnumPicker;
            if (picker == null) return;
            if (newValue == null) return;
            // The new value must be a non-empty List<object>, since it is cast to that type and
            // First() reads its first element.
            var enumType = ((List<object>)newValue).First().GetType();
            var descriptions = Enum.GetValues(enumType).Cast<Enum>().Select(item=>Enums.GetDescription(item));
            picker.Items.Clear();
            foreach (var item in descriptions)
                picker.Items.Add(item);
            // For Default B of A, B, C this selects index 1, which fires the handler and sets
            // EnumSelected to B; a description not found gives -1 and no selection.
            picker.SelectedIndex = picker.Items.IndexOf(Enums.GetDescription((Enum)picker.Default));            
         }
    }
}
