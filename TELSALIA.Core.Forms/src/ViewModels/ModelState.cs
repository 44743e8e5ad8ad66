using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using TELSALIA.Library.Classes;

namespace TELSALIA.Core.Forms.ViewModels
{
	/// <summary>
	/// The validation errors of a model, each under the name of its property.
	/// </summary>
	public class ModelState<T> : INotifyPropertyChanged
		where T : class
	{
		readonly List<KeyValuePair<string, string>> errors = new List<KeyValuePair<string, string>>();
		int updates;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The errors in the order they were added; Key is the property, Value the message.
		/// </summary>
		public IEnumerable<KeyValuePair<string, string>> Errors { get { return errors; } }

		public bool Valid { get { return errors.Count == 0; } }

		/// <summary>
		/// The message of the property's first error, or null.
		/// </summary>
		public string this[string property]
		{
			get { return errors.Where(m => m.Key == property).Select(m => m.Value).FirstOrDefault(); }
		}

		/// <summary>
		/// Clears the errors; the change is told when the result is disposed.
		/// </summary>
		public IDisposable BeginUpdate()
		{
			updates++;
			errors.Clear();
			return new Update(() =>
			{
				updates--;
				changed();
			});
		}

		public void AddError<U>(Expression<Func<T, U>> expression, string message)
		{
			errors.Add(new KeyValuePair<string, string>(((MemberExpression)expression.Body).Member.Name, message));
			changed();
		}

		void changed()
		{
			if (updates > 0) return;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Valid)));
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
		}
	}
}
