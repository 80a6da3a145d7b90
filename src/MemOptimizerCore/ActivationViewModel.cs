/*
 * Supplies the licensing window with this application's title, icon and popup texts, on top of a
 * license status base class that decides when each popup is due. The constructor makes this object
 * the data context of the shared subscription window, so each Show method only has to set the
 * inherited Header and Description and then call Popup to display them. RefreshStatus defers to
 * the base status check, and OpenPurchasePage opens the store page in the browser.
 */
using System;
using System.Windows.Media.Imaging;
using Common.WinInterop.Helpers;
using DevMateKit;

namespace MemOptimizerCore
{
    public sealed class ActivationViewModel : LicenseStatusBase
    {
        #region Fields

        private readonly string _title = "Memory Optimizer 2";

        private readonly BitmapImage _icon = new BitmapImage(new Uri("pack://application:,,,/Images/icon_256.png"));

        #endregion

        #region Ctor

        public ActivationViewModel()
        {
            // The binding is set once here, so the window shows whichever texts the most recent
            // Show method assigned.
            Common.Windows.SubscriptionWindow.Current.DataContext = this;
        }

        #endregion

        #region Overriden properties

        public override string Title
        {
            get { return _title; }
        }

        public override BitmapImage Icon
        {
            get { return _icon; }
        }

        public sealed override void OpenPurchasePage()
        {
            ProcessHelper.SafeStartBrowserLink("https://dratedex.onfastspring.com/memory-optimizer-2");
        }

        public sealed override void RefreshStatus()
        {
            base.CheckStatus();
        }

        public override void ShowBetaEndedPopup()
        {
            Header = "Thanks for installing Memory Opitmizer 2!";
            Description =
                "You've already successfully installed Memory Optimizer 2! The beta is over.\n" +
                "Buy a license to optimize your memory and unlock restriction-free use.";
            Common.Windows.SubscriptionWindow.Current.Popup();
        }

        public override void ShowExpirationReminder()
        {
            // ExpirationDate is read as time left: 0.5 days gives the today text, 1.5 days the
            // tomorrow text, and anything from two days up falls to the count below.
            if (ExpirationDate < TimeSpan.FromDays(1))
            {
                Header = "Your license will expire today.";
                Description =
                    "This is a friendly reminder that your existing license will expire today.\n" +
                    "To continue using it – please renew your one-year license today.";
            }
            else if (ExpirationDate < TimeSpan.FromDays(2))
            {
                Header = "Your license will expire tomorrow.";
                Description =
                    "This is a friendly reminder that your existing license will expire tomorrow.\n" +
                    "To continue using it – please renew your one-year license today.";
            }
            else
            {
                Header = "Your license will expire soon.";
                Description =
                    string.Format("This is a friendly reminder that your existing license will expire in {0} days.\n" +
                    "To continue using it – please renew your one-year license today.",
                        Math.Round(ExpirationDate.TotalDays));
            }

            Common.Windows.SubscriptionWindow.Current.Popup();
        }

        public override void ShowExpiredPopup()
        {
            Header = "Your license has expired.";
            // The product name is taken from Title rather than repeated in the text.
            Description =
                string.Format("To continue using {0}, you need to purchase a license renewal.\n" +
                              "If you already done so, enter your license key. If not – please click the button below to continue.",
                    Title);
            Common.Windows.SubscriptionWindow.Current.Popup();
        }

        #endregion
    }
}
