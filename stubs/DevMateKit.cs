// Stand-in for the DevMate kit (settings, tracking and licensing), which no registry serves here.
// The licence part stands in for the licence server and always refuses: no licence is ever found.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Media.Imaging;

namespace DevMateKit.DMFramework
{
    public static class DMFrameworkSettings
    {
        public static string CompanyName { get; set; }
        public static string ApplicationName { get; set; }
        public static string ApplicationBundleId { get; set; }
        public static string ApplicationVersion { get; set; }
        public static string Localization { get; set; }
        public static bool IsFirstRun { get; set; }
        public static bool IsBeta { get; set; }
        public static string PublicRSAKey { get; set; }
    }
}

namespace DevMateKit.DMFeedback.API
{
    public static class DMFeedbackFrameworkSettings
    {
        public static string LogFilePath { get; set; }
    }
}

namespace DevMateKit.DMTracking.API
{
    public sealed class TrackingFramework
    {
        private static readonly TrackingFramework _current = new TrackingFramework();

        public static TrackingFramework Current
        {
            get { return _current; }
        }

        public void ApplicationStarted()
        {
            Trace.WriteLine("Tracking: application started");
        }

        public void TrackEvent(string category, string action, long value)
        {
            Trace.WriteLine(string.Format("Tracking: {0} {1} {2}", category, action, value));
        }
    }
}

namespace DevMateKit
{
    public abstract class LicenseStatusBase : INotifyPropertyChanged
    {
        private string _header;
        private string _description;

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract string Title { get; }

        public abstract BitmapImage Icon { get; }

        public string Header
        {
            get { return _header; }
            set
            {
                _header = value;
                OnPropertyChanged("Header");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        public TimeSpan ExpirationDate
        {
            get { return TimeSpan.Zero; }
        }

        public abstract void OpenPurchasePage();

        public abstract void RefreshStatus();

        public abstract void ShowBetaEndedPopup();

        public abstract void ShowExpirationReminder();

        public abstract void ShowExpiredPopup();

        public void CheckStatus()
        {
            ShowBetaEndedPopup();
        }

        public bool CheckIsPurchased(bool silent)
        {
            if (!silent)
                CheckStatus();
            return false;
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
