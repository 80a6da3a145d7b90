// Stand-in for the DevMate kit's update service, which no registry serves here.
// It reads an RSS file, updates.xml beside the program, whose items hold a <title> and a <version>.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;
using DevMateKit.DMFramework;

namespace DevMateKit.DMUpdates.API
{
    public static class DMUpdatesFrameworkSettings
    {
        public static bool CheckForBetaUpdates { get; set; }
        public static bool CheckForTestUpdates { get; set; }
        public static bool CheckForUpdatesAutomatically { get; set; }
        public static string UpdateArguments { get; set; }
        public static string PublicDSAKey { get; set; }
    }

    public sealed class UpdateItem
    {
        public string Title { get; set; }
        public Version Version { get; set; }
    }

    public sealed class UpdatesFramework
    {
        public void AutoCheckUpdate(Dispatcher dispatcher, Action<UpdateItem> callback)
        {
            if (!DMUpdatesFrameworkSettings.CheckForUpdatesAutomatically)
                return;
            Task.Run(() =>
            {
                var feed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "updates.xml");
                if (!File.Exists(feed))
                    return;
                var newest = XDocument.Load(feed).Descendants("item")
                    .Select(item => new UpdateItem { Title = (string)item.Element("title"), Version = new Version((string)item.Element("version")) })
                    .OrderByDescending(item => item.Version)
                    .FirstOrDefault();
                if (newest != null && newest.Version > new Version(DMFrameworkSettings.ApplicationVersion))
                    dispatcher.BeginInvoke(callback, newest);
            });
        }
    }
}

namespace DevMateKit.DMUpdates.UI
{
    public sealed class DMUpdatesWindow : Window
    {
        private readonly Image _icon = new Image { Width = 64, Height = 64 };

        public DMUpdatesWindow(API.UpdateItem update)
        {
            Title = update.Title;
            SizeToContent = SizeToContent.WidthAndHeight;
            var close = new Button { Content = "Close" };
            close.Click += delegate { Close(); };
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(_icon);
            panel.Children.Add(new TextBlock { Text = string.Format("{0} {1} is available.", update.Title, update.Version) });
            panel.Children.Add(close);
            Content = panel;
        }

        public ImageSource BigIconSource
        {
            get { return _icon.Source; }
            set { _icon.Source = value; }
        }
    }
}
