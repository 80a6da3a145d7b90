/*
 * Shows the result of a memory recovery in a window with drag, minimize and close handlers. It
 * offers a tweet action that records the recovered amount with the app's tracking service and
 * Google Analytics. When the tweet checkbox is ticked, closing stores a flag through
 * ActionFlagStore.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using GoogleAnalytics.MeasurementProtocol.Measurements;
using MemOptimizerCore;

namespace MemOptimizerPro.Windows
{
    public sealed partial class Congratulation
    {
        private readonly long freeMemory;

        public Congratulation(long freeMemory)
        {
            InitializeComponent();
            DataContext = this;

            // Sets the window icon only on Windows version 6.1 and later: 6.0 and 5.x keep the
            // default, while 6.1 or 10.0 pass the check.
            if (Environment.OSVersion.Version.Major > 5)
            {
                if (Environment.OSVersion.Version.Major > 6 || Environment.OSVersion.Version.Minor > 0)
                {
                    Icon = BitmapFrame.Create(new Uri("pack://application:,,,/memory_optimizer.ico", UriKind.RelativeOrAbsolute));
                }
            }

            this.freeMemory = freeMemory;

            RecoveredText.Text = string.Format("You have recovered {0} MB of RAM", freeMemory);
        }


        #region Events

        private void TwitterButtonClick(object sender, RoutedEventArgs e)
        {
            TrackingService.TrackEvent(TrackingCategory.Congratulation, TrackingAction.Tweet, freeMemory);

            // The product name and action text are URI-escaped before being placed in the Google
            // Analytics event, along with the file version.
            var eventMeasurement = new EventMeasurement(Uri.EscapeDataString(((App) Application.Current).AppInfo.ProductName), "UI", Uri.EscapeDataString("Interaction with app"), "Tweet", ((App)Application.Current).AppInfo.FileVersion, 0);
            ((App)Application.Current).SendGoogleReport(eventMeasurement);

            Close();
        }

        private void BtnMinimize_OnClick(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void OnDragMoveWindow(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            if (TweetCheckBox.IsChecked == true)
                ActionFlagStore.WriteToRegistryHkcu("1_Tweet");

            Close();
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // Writes the same flag as the close button whenever the box is ticked.
            if (TweetCheckBox.IsChecked == true)
                ActionFlagStore.WriteToRegistryHkcu("1_Tweet");
        }
        #endregion
    }
}
