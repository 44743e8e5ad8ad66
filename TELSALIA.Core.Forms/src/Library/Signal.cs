namespace TELSALIA.Library
{
	/// <summary>
	/// A flag that is set once, such as the abort signal of the error page.
	/// </summary>
	public class Signal
	{
		public bool IsSet { get; private set; }

		public void Set()
		{
			IsSet = true;
		}
	}
}
