using System;

namespace TELSALIA.Prideren.Application.Classes
{
	/// <summary>
	/// A labelled field of a form.
	/// </summary>
	public abstract class InputField
	{
		protected InputField(string label)
		{
			Label = label;
		}

		public string Label { get; }
	}

	/// <summary>
	/// A field whose value of type T is read from and written to a model of type M.
	/// </summary>
	public class InputField<T, M> : InputField
	{
		readonly InputValue<T, M> value;

		public InputField(string label, InputValue<T, M> value) : base(label)
		{
			this.value = value;
		}

		public T Value
		{
			get { return value.Value; }
			set { this.value.Value = value; }
		}
	}

	/// <summary>
	/// A value of a model, through its getter and setter.
	/// </summary>
	public class InputValue<T, M>
	{
		readonly M model;
		readonly Func<M, T> get;
		readonly Action<M, T> set;

		public InputValue(M model, Func<M, T> get, Action<M, T> set)
		{
			this.model = model;
			this.get = get;
			this.set = set;
		}

		public T Value
		{
			get { return get(model); }
			set { set(model, value); }
		}
	}
}
