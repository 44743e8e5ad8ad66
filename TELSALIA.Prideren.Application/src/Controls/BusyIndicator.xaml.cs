/*
 * A busy-indicator layout (a Grid whose children come from its XAML through InitializeComponent)
 * exposes five bindable properties: whether it is active, whether a progress bar is used, the
 * progress value, a title and a status text.
 */
using System;

using Xamarin.Forms;

namespace TELSALIA.Prideren.Application.Controls
{
	public partial class BusyIndicator : Grid
	{
		#region Properties
		/// <summary>
		/// Each property below defaults to OneWay binding, so values flow from the bound source
		/// into the control and are not pushed back.
		/// </summary>
		public static readonly BindableProperty ActiveProperty =
			BindableProperty.Create (
				propertyName: "Active",
				returnType: typeof(bool),
				declaringType: typeof(BusyIndicator),
				defaultValue: false,
				defaultBindingMode: BindingMode.OneWay);
		public static readonly BindableProperty ProgressBarProperty =
			BindableProperty.Create (
				propertyName: "ProgressBar",
				returnType: typeof(bool),
				declaringType: typeof(BusyIndicator),
				defaultValue: false,
				defaultBindingMode: BindingMode.OneWay);
		/// <summary>
		/// Progress is a double starting at 0.0; no range is enforced here.
		/// </summary>
		public static readonly BindableProperty ProgressProperty =
			BindableProperty.Create (
				propertyName: "Progress",
				returnType: typeof(double),
				declaringType: typeof(BusyIndicator),
				defaultValue: 0.0,
				defaultBindingMode: BindingMode.OneWay);
		public static readonly BindableProperty TitleProperty =
			BindableProperty.Create (
				propertyName: "Title",
				returnType: typeof(string),
				declaringType: typeof(BusyIndicator),
				defaultValue: "Laden..",
				defaultBindingMode: BindingMode.OneWay);
		/// <summary>
		/// Status starts as null rather than an empty string.
		/// </summary>
		public static readonly BindableProperty StatusProperty =
			BindableProperty.Create (
				propertyName: "Status",
				returnType: typeof(string),
				declaringType: typeof(BusyIndicator),
				defaultValue: null,
				defaultBindingMode: BindingMode.OneWay);

		/// <summary>
		/// Each CLR wrapper just reads or writes its BindableProperty, so bindings and direct
		/// assignment share one stored value.
		/// </summary>
		public bool Active {
			get { return (bool)GetValue (ActiveProperty); }
			set { SetValue (ActiveProperty, value); }
		}
		public bool ProgressBar {
			get { return (bool)GetValue (ProgressBarProperty); }
			set { SetValue (ProgressBarProperty, value); }
		}
		public double Progress {
			get { return (double)GetValue (ProgressProperty); }
			set { SetValue (ProgressProperty, value); }
		}
		public string Title {
			get { return (string)GetValue (TitleProperty); }
			set { SetValue (TitleProperty, value); }
		}
		public string Status {
			get { return (string)GetValue (StatusProperty); }
			set { SetValue (StatusProperty, value); }
		}
		#endregion

		public BusyIndicator ()
		{
			InitializeComponent ();

			// This assigns the same text as TitleProperty's default, after the XAML is loaded.
			Title = "Laden..";
		}
	}
}
