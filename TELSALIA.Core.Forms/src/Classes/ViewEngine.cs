using System;
using System.Collections.Generic;

namespace TELSALIA.Core.Forms.Classes
{
	/// <summary>
	/// Finds the view type of a controller's action.
	/// </summary>
	public static class ViewEngine
	{
		public static List<Func<string, string, Type>> Resolvers { get; } = new List<Func<string, string, Type>>();

		/// <summary>
		/// The first resolver's answer that is not null.
		/// </summary>
		public static Type Resolve(string controller, string view)
		{
			foreach (var resolver in Resolvers)
			{
				var type = resolver(controller, view);
				if (type != null) return type;
			}
			throw new InvalidOperationException(string.Format("View {0}/{1} not found", controller, view));
		}
	}
}
