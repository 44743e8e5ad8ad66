// Stand-in for the package Microsoft.Azure.Mobile (Mobile Center), an analytics and crash service
// that is not served: it keeps the started services and each event with its data, and writes them
// to the phone's output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Azure.Mobile
{
	public static class MobileCenter
	{
		public static List<Type> Services { get; } = new List<Type>();

		public static void Start(string appSecret, params Type[] services)
		{
			Services.AddRange(services);
			Console.WriteLine("MobileCenter started: " + string.Join(", ", services.Select(m => m.Name)));
		}
	}
}

namespace Microsoft.Azure.Mobile.Analytics
{
	public static class Analytics
	{
		public static List<KeyValuePair<string, IDictionary<string, string>>> Events { get; } = new List<KeyValuePair<string, IDictionary<string, string>>>();

		public static void TrackEvent(string name, IDictionary<string, string> properties = null)
		{
			Events.Add(new KeyValuePair<string, IDictionary<string, string>>(name, properties));
			Console.WriteLine("Analytics: " + name + (properties == null ? "" : " " + string.Join(", ", properties.Select(m => m.Key + "=" + m.Value))));
		}
	}
}

namespace Microsoft.Azure.Mobile.Crashes
{
	public static class Crashes
	{
	}
}
