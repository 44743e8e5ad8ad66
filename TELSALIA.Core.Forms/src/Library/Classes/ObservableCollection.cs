using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TELSALIA.Library.Classes
{
	/// <summary>
	/// An observable collection whose notifications can be held back during an update.
	/// </summary>
	public class ObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
	{
		int updates;

		/// <summary>
		/// Holds back the change notifications until the result is disposed, then raises one reset.
		/// </summary>
		public IDisposable BeginUpdate()
		{
			updates++;
			return new Update(() =>
			{
				if (--updates > 0) return;
				OnPropertyChanged(new PropertyChangedEventArgs("Count"));
				OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			});
		}

		public void AddRange(IEnumerable<T> items)
		{
			foreach (var item in items) Add(item);
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			if (updates == 0) base.OnCollectionChanged(e);
		}

		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (updates == 0) base.OnPropertyChanged(e);
		}
	}
}
