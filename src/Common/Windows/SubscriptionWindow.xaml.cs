/*
 * Keeps one lazily created licence window whose Buy and Refresh buttons forward to the
 * LicenseStatusBase set as its DataContext. That DataContext must be set before a click. Closing
 * only hides the window, so Current keeps returning the same instance and Popup can show and focus
 * it again.
 */
using System.ComponentModel;
using System.Windows;
using DevMateKit;

namespace Common.Windows
{
    public sealed partial class SubscriptionWindow
    {
        private static SubscriptionWindow _current;

        private SubscriptionWindow()
        {
            InitializeComponent();
        }

        public static SubscriptionWindow Current
        {
            get { return _current ?? (_current = new SubscriptionWindow()); }
        }

        public void Popup()
        {
            Show();
            Activate();
        }

        private LicenseStatusBase LicenseStatus
        {
            get { return (LicenseStatusBase)DataContext; }
        }

        private void BuyClick(object sender, RoutedEventArgs e)
        {
            LicenseStatus.OpenPurchasePage();
        }

        private void RefreshClick(object sender, RoutedEventArgs e)
        {
            LicenseStatus.RefreshStatus();
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window alive for later Popup calls.
            e.Cancel = true;
            Hide();
        }
    }
}
