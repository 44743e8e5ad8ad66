using System;
using System.ComponentModel;
using System.Reflection;

namespace TELSALIA.Library
{
	public static class Enums
	{
		/// <summary>
		/// The text of the value's [Description], else its name.
		/// </summary>
		public static string GetDescription(Enum value)
		{
			var field = value.GetType().GetField(value.ToString());
			var attribute = field?.GetCustomAttribute<DescriptionAttribute>();
			return attribute != null ? attribute.Description : value.ToString();
		}
	}
}
