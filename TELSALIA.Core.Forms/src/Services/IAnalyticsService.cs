/*
 * Analytics contract for sending crash reports built from exceptions and for tracking named
 * events, each optionally carrying extra string key-value data.
 */
using System;
using System.Collections.Generic;

namespace TELSALIA.Core.Forms.Services
{
    public interface IAnalyticsService
    {
        void SendCrashReport (Exception exception);
        void SendCrashReport (Exception exception, IDictionary<string, string> additionalData);
        void TrackEvent (string @event);
        void TrackEvent (string @event, IDictionary<string, string> additionalData);
    }
}
