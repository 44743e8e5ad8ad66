/*
 * Reports exceptions and named events to Mobile Center Analytics. A crash report becomes one
 * "EXCEPTION" event whose properties are the caller's data plus the message and stack trace of
 * every exception in the inner chain.
 */
using TELSALIA.Core.Forms.Services;
using Microsoft.Azure.Mobile.Analytics;
using System;
using System.Collections.Generic;

namespace TELSALIA.Prideren.Application.Services {
	/// <summary>
	/// Service accessing XAMARIN MOBILECENTER for Analytics
	/// </summary>
	public class MobileCenterAnalyticsService: IAnalyticsService {
		public MobileCenterAnalyticsService() {
		}

		public void SendCrashReport(Exception exception) {
			this.SendCrashReport(exception, null);
		}

		public void SendCrashReport(Exception exception, IDictionary<string, string> additionalData) {
			Dictionary<string, string> data = new Dictionary<string, string>();
			if (additionalData != null) {
				foreach (var pair in additionalData) {
					// Indexer assignment, so duplicate keys overwrite instead of throwing, and
					// exception keys written below replace caller keys of the same name.
					data[pair.Key] = pair.Value;
				}
			}
			int i = 0;
			// Goes from outer to inner: an exception wrapping one inner gives exception0.* for the
			// outer and exception1.* for the inner. A null exception sends the event with caller
			// data only.
			for (var e = exception; e != null; e = e.InnerException) {
				data["exception" + i + ".message"] = e.Message;
				data["exception" + i + ".stacktrace"] = e.StackTrace;
				i++;
			}
			Analytics.TrackEvent("EXCEPTION", data);
		}

		public void TrackEvent(string @event) {
			Analytics.TrackEvent(@event);
		}

		public void TrackEvent(string @event, IDictionary<string, string> additionalData) {
			Analytics.TrackEvent(@event, additionalData);
		}
	}
}
