// Stand-in for the Google Analytics measurement protocol client, which no registry serves here.
// It records each event's fields with Trace instead of sending them.
using System.Diagnostics;
using System.Threading.Tasks;
using GoogleAnalytics.MeasurementProtocol.Measurements;

namespace GoogleAnalytics.MeasurementProtocol.Measurements
{
    public sealed class EventMeasurement
    {
        public EventMeasurement(string applicationName, string category, string action, string label, string applicationVersion, long value)
        {
            ApplicationName = applicationName;
            Category = category;
            Action = action;
            Label = label;
            ApplicationVersion = applicationVersion;
            Value = value;
        }

        public string ApplicationName { get; private set; }
        public string Category { get; private set; }
        public string Action { get; private set; }
        public string Label { get; private set; }
        public string ApplicationVersion { get; private set; }
        public long Value { get; private set; }
    }
}

namespace GoogleAnalytics.MeasurementProtocol
{
    public static class MeasurementClient
    {
        public static Task SendAsync(EventMeasurement measurement)
        {
            Trace.WriteLine(string.Format("Analytics: {0} {1} {2} {3} {4} {5}", measurement.ApplicationName, measurement.ApplicationVersion,
                measurement.Category, measurement.Action, measurement.Label, measurement.Value));
            // Returns an already finished task after only tracing. Awaiting it therefore never
            // waits on a request, unlike a Measurement Protocol client that sends the hit to
            // Google Analytics.
            return Task.FromResult(0);
        }
    }
}
