/*
 * Drives the main window through a singleton built on first access. Building it configures the
 * update, feedback and tracking library, runs the license check and starts automatic update
 * checks. It then serves as the bound source for memory figures and the optimize button.
 * ReadMemoryFigures copies a fresh memory snapshot into the bound properties. RecoverMemory trims
 * working sets off the UI thread while the button is disabled, and reports the gain in available
 * memory. Setters raise PropertyChanged through the base class so bindings update.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using Common.WinInterop.Memory;
using MemOptimizerPro;

namespace MemOptimizerCore
{
    public sealed class MainViewModel : ObservableBase
    {
        #region Singleton

        #region Ctor

        /// <summary>
        /// InitApp runs first, so the framework settings are in place before the purchase check and
        /// the update check run.
        /// </summary>
        private MainViewModel()
        {
            InitApp();
            ActivationVm = new ActivationViewModel();
            ActivationVm.CheckIsPurchased(false);
            InitUpdate();
        }

        #endregion

        #region Properties

        private static MainViewModel _current;

        public static MainViewModel Current
        {
            // The instance is created on the first read of Current and reused afterwards, so the
            // constructor's license and update checks happen at that first read.
            get { return _current ?? (_current = new MainViewModel()); }
        }
        public ActivationViewModel ActivationVm { get; private set; }

        #endregion

        #endregion

        #region Gui Binds

        #region Fields

        /// <summary>
        /// Values shown before the first memory read: the total reads as calculating and the
        /// optimize button stays disabled.
        /// </summary>
        private int _progressSize = 128;
        private string _totalRam = "(calculating)";
        private double _percentUsed;
        private double _percentCached;
        private double _percentReserved;
        private double _percentFree;
        private bool _buttonOptimizeEnable;
        private string _optimizeText = "Recover Free Memory";
        private bool _figuresRead;

        #endregion

        #region Properties

        public int ProgressSize
        {
            get { return _progressSize; }
            set
            {
                // Equal values are ignored so bindings are not refreshed for no change; the
                // percentage setters below raise the event on every set.
                if (_progressSize == value)
                    return;
                _progressSize = value;
                OnPropertyChanged("ProgressSize");
            }
        }

        public string TotalRam
        {
            get { return _totalRam; }
            set
            {
                // Null or empty text is dropped, keeping the previous total rather than blanking
                // the label.
                if (string.IsNullOrEmpty(value)) return;
                _totalRam = value;
                OnPropertyChanged("TotalRam");
            }
        }

        public double PercentUsed
        {
            get { return _percentUsed; }
            set
            {
                _percentUsed = value;
                OnPropertyChanged("PercentUsed");
            }
        }
        public double PercentCached
        {
            get { return _percentCached; }
            set
            {
                _percentCached = value;
                OnPropertyChanged("PercentCached");
            }
        }
        public double PercentReserved
        {
            get { return _percentReserved; }
            set
            {
                _percentReserved = value;
                OnPropertyChanged("PercentReserved");
            }
        }

        public double PercentFree
        {
            get { return _percentFree; }
            set
            {
                _percentFree = value;
                OnPropertyChanged("PercentFree");
            }
        }

        public string ButtonOptimizeText
        {
            get { return _optimizeText; }
            set
            {
                // As with TotalRam, empty text leaves the current caption in place.
                if (string.IsNullOrEmpty(value))
                    return;
                _optimizeText = value;
                OnPropertyChanged("ButtonOptimizeText");
            }
        }

        public bool ButtonOptimizeEnable
        {
            get { return _buttonOptimizeEnable; }
            set
            {
                _buttonOptimizeEnable = value;
                OnPropertyChanged("ButtonOptimizeEnable");
            }
        }
        #endregion

        #endregion

        #region Public methods

        /// <summary>
        ///   Reads the memory figures into the binds; the first figures enable the button.
        /// </summary>
        public void ReadMemoryFigures()
        {
            var status = MemoryStatus.Read();
            // Installed is divided by 2^30, so 17179869184 bytes shows as 16.0 GB, with one
            // decimal place.
            TotalRam = string.Format("{0:0.0} GB", status.Installed / 1073741824.0);
            PercentUsed = status.PercentUsed;
            PercentCached = status.PercentCached;
            PercentReserved = status.PercentReserved;
            PercentFree = status.PercentFree;
            // _figuresRead latches after the first call, so only the first read enables the
            // button; later reads, including ones made while RecoverMemory has it disabled, leave
            // it as it is.
            if (_figuresRead)
                return;
            _figuresRead = true;
            ButtonOptimizeEnable = true;
        }

        /// <summary>
        ///   Recovers free memory and returns the MB recovered.
        /// </summary>
        public async Task<long> RecoverMemory()
        {
            ButtonOptimizeEnable = false;
            ButtonOptimizeText = "Recovering...";
            // Available memory is sampled before and after the trim, and only the difference is
            // reported.
            var before = MemoryStatus.Read().Available;
            // Task.Run moves the trim onto the thread pool so the window stays responsive; awaited
            // from the UI thread, the code after it resumes there to set the bound properties.
            await Task.Run(new Action(MemoryOptimizer.EmptyWorkingSets));
            var after = MemoryStatus.Read().Available;
            ButtonOptimizeText = "Recover Free Memory";
            ButtonOptimizeEnable = true;
            // Bytes become MB by integer division: a gain of 524288000 bytes gives 500, and a drop
            // in available memory, which would be negative, is clamped to 0.
            return Math.Max(0, (after - before) / 1048576);
        }

        #endregion

        #region Private methods

        private static void InitApp()
        {
            InitLibSettings();
            DevMateKit.DMTracking.API.TrackingFramework.Current.ApplicationStarted();
        }

        private static void InitLibSettings()
        {
            DevMateKit.DMFramework.DMFrameworkSettings.CompanyName = "Dratedex";
            DevMateKit.DMFramework.DMFrameworkSettings.ApplicationName = "Memory Optimizer 2";
            DevMateKit.DMFramework.DMFrameworkSettings.ApplicationBundleId = "YOUR_APP_BUNDLE_ID";
            DevMateKit.DMFramework.DMFrameworkSettings.ApplicationVersion = ((App)Application.Current).AppInfo.FileVersion;
            DevMateKit.DMFramework.DMFrameworkSettings.Localization = "en";

            // The first run is detected by a launch count of zero.
            DevMateKit.DMFramework.DMFrameworkSettings.IsFirstRun = LaunchCounter.Current.GetLaunchCount().Equals(0);
            DevMateKit.DMFramework.DMFrameworkSettings.IsBeta = false;

            DevMateKit.DMUpdates.API.DMUpdatesFrameworkSettings.CheckForBetaUpdates = false;
            DevMateKit.DMUpdates.API.DMUpdatesFrameworkSettings.CheckForTestUpdates = false;
            DevMateKit.DMUpdates.API.DMUpdatesFrameworkSettings.CheckForUpdatesAutomatically = true;
            DevMateKit.DMUpdates.API.DMUpdatesFrameworkSettings.UpdateArguments = "/silent";

            // The feedback log path is set only when a log file is found; otherwise that setting
            // is left untouched.
            var log = LogFileLocator.FindFirstLog();
            if (log != null)
                DevMateKit.DMFeedback.API.DMFeedbackFrameworkSettings.LogFilePath = log.FullName;

            // Public keys for the framework (RSA) and for updates (DSA), embedded as PEM text with
            // CRLF line breaks.
            DevMateKit.DMFramework.DMFrameworkSettings.PublicRSAKey =
                "-----BEGIN PUBLIC KEY-----\r\nMIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEA0Kdr3lGMJSS9NybBZJWc\r\nu0c95rdTpDPt6sOgJU6Ew3AMF7vrUitC9Ucbr82+/MoewDwzlfjjVGs8dYlXnRDg\r\nePE3ezGL/EuosbWvjj5fzH91w5PhWRX8GPVGfcKPgf/fiVhcKVvoznrHq9hk5T5p\r\nkZqpzgkfM84f5x4uUYald6ppwgiI0WPnQYuVfePmZ2L/Dci0sWytV8vcg7lhm1yN\r\ntkznDqUjAuU7k5pMFDUhVTsOXArfUeXX/dW9o0/uO1SjDCbeyxNlUpIECK4uCxJV\r\ntv3542QiiI9mgFvHJc7s3TH9JkV/qUKqQ4Pc2mtUTaF6TmgfNDMfL8Y09FzocAJ0\r\n4wIDAQAB\r\n-----END PUBLIC KEY-----";

            DevMateKit.DMUpdates.API.DMUpdatesFrameworkSettings.PublicDSAKey =
                "-----BEGIN PUBLIC KEY-----\r\nMIIBtjCCASsGByqGSM44BAEwggEeAoGBAOeU3KbSFTUlGAJp5fjSm4KwVVflZriw\r\ndaDUVZNpyMtjb/+MNDGt3KrqiuhxZaHNZaflezqMI9ooHJZJ5LaL1a6WxBhwkN+I\r\nnnaPyTn8Q9DQwpwxixSbbKaiE5uTULNPB1dWD5hJEnut+b+ZBe8KYOZ8lilVx8uY\r\n2xjdtTdD6m2TAhUAlEjj6YOUEqD5q1y6DDsPOi1xPe8CgYAYx4Ti8aEhtKuDbmZe\r\npqg6YJYenKDiC17/MnRbr9jU7PrLq/Ijg05rQMKJdCZlJuq4SEGisZzPk+8x5+LB\r\nx1XPIZHS5ZtAV+0DrGu7DouFW0fa5zM7sbdDMNWliLl86+DRUotVofv2J96XnvrG\r\nugtsN53OMXisEKYS38VNBF8jaQOBhAACgYA6YuCmxIQZxbNzDePq7OnR7Iio3RkP\r\nI7xS7ygyCypnqD6BH42jDbieOcjwD8kW7qphSR2W0tFUzuDXWYLydblZaZ+zn77A\r\nZzDQuIJ1tWe1nzsBmIYb+0imNtaPQJ5ckQlXto/sPLDb4gFabCxFdVcOm91VTIJF\r\n63YcCmAseh6b/w==\r\n-----END PUBLIC KEY-----";
        }

        private static void InitUpdate()
        {
            // Automatic update checks report through the application dispatcher, and each update
            // found is shown in a modal update window with the same icon resource as the
            // activation view model.
            new DevMateKit.DMUpdates.API.UpdatesFramework().AutoCheckUpdate(Application.Current.Dispatcher,
                update =>
                    new DevMateKit.DMUpdates.UI.DMUpdatesWindow(update)
                    {
                        BigIconSource = new BitmapImage(new Uri("pack://application:,,,/Images/icon_256.png"))
                    }.ShowDialog());
        }

        #endregion
    }
}
