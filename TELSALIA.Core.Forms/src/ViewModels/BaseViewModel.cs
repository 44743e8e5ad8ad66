using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TELSALIA.Core.Forms.Controllers;
using TELSALIA.Library.Classes;

namespace TELSALIA.Core.Forms.ViewModels
{
	/// <summary>
	/// A model that a page is bound to.
	/// </summary>
	public class BaseViewModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The controller that built the page.
		/// </summary>
		public BaseController Controller { get; set; }

		protected bool SetProperty<U>(ref U field, U value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<U>.Default.Equals(field, value)) return false;
			field = value;
			OnPropertyChanged(propertyName);
			return true;
		}

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	public class BasePageViewModel : BaseViewModel
	{
		string pageTitle;

		public string PageTitle
		{
			get { return pageTitle; }
			set { SetProperty(ref pageTitle, value); }
		}
	}

	/// <summary>
	/// A page's model with its busy state, progress and validation errors.
	/// </summary>
	public class BaseViewModel<T> : BasePageViewModel
		where T : class
	{
		int updates;
		bool prepared;
		string busyTitle;
		string status;
		bool progressBar;
		double progress;

		public BaseViewModel()
		{
			ModelState = new ModelState<T>();
		}

		public ModelState<T> ModelState { get; }

		public bool Busy { get { return prepared || updates > 0; } }

		public bool Ready { get { return !Busy; } }

		public string BusyTitle
		{
			get { return busyTitle; }
			set { SetProperty(ref busyTitle, value); }
		}

		public string Status
		{
			get { return status; }
			set { SetProperty(ref status, value); }
		}

		public bool ProgressBar
		{
			get { return progressBar; }
			set { SetProperty(ref progressBar, value); }
		}

		public double Progress
		{
			get { return progress; }
			set { SetProperty(ref progress, value); }
		}

		/// <summary>
		/// Marks the model busy before its first load; the first update that ends clears it.
		/// </summary>
		public void PrepareUpdate()
		{
			prepared = true;
			busyChanged();
		}

		/// <summary>
		/// Busy with title until the result is disposed.
		/// </summary>
		public IDisposable BeginUpdate(string title = null)
		{
			updates++;
			prepared = false;
			BusyTitle = title ?? "Laden..";
			busyChanged();
			return new Update(EndUpdate);
		}

		/// <summary>
		/// Ends one update.
		/// </summary>
		public void EndUpdate()
		{
			if (updates > 0) updates--;
			busyChanged();
		}

		void busyChanged()
		{
			OnPropertyChanged(nameof(Busy));
			OnPropertyChanged(nameof(Ready));
		}
	}
}
