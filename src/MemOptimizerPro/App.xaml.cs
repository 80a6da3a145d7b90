/*
 * Extends the WPF application with the file version details of the running assembly, read once
 * when the App is constructed. It also adds a method that sends an analytics event measurement and
 * returns its task.
 */
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using GoogleAnalytics.MeasurementProtocol;
using GoogleAnalytics.MeasurementProtocol.Measurements;

namespace MemOptimizerPro
{
    public partial class App
    {
        private readonly FileVersionInfo _appInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

        public FileVersionInfo AppInfo
        {
            get { return _appInfo; }
        }

        public Task SendGoogleReport(EventMeasurement eventMeasurement)
        {
            return MeasurementClient.SendAsync(eventMeasurement);
        }
    }
}
