/*
 * Shows the shared view model's memory shares on four range bars. It rereads the figures at once
 * and then every second on the UI thread through a DispatcherTimer, animating each bar to its new
 * value. The optimize button awaits memory recovery, then shows a Congratulation dialog owned by
 * this window unless the 1_Tweet flag is already stored.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using MemOptimizerCore;

namespace MemOptimizerPro.Windows
{
    public sealed partial class MainWindow
    {
        private readonly DispatcherTimer _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };

        public MainWindow()
        {
            InitializeComponent();
            DataContext = MainViewModel.Current;

            // The first read happens before the timer starts, so the bars are filled without
            // waiting a second.
            RefreshMemory();
            _timer.Tick += delegate { RefreshMemory(); };
            _timer.Start();
        }

        private void RefreshMemory()
        {
            var viewModel = MainViewModel.Current;
            viewModel.ReadMemoryFigures();
            UsedBar.BeginAnimation(RangeBase.ValueProperty, new SmoothDoubleAnimation(viewModel.PercentUsed));
            CachedBar.BeginAnimation(RangeBase.ValueProperty, new SmoothDoubleAnimation(viewModel.PercentCached));
            ReservedBar.BeginAnimation(RangeBase.ValueProperty, new SmoothDoubleAnimation(viewModel.PercentReserved));
            FreeBar.BeginAnimation(RangeBase.ValueProperty, new SmoothDoubleAnimation(viewModel.PercentFree));
        }

        private async void OptimizeClick(object sender, RoutedEventArgs e)
        {
            var recovered = await MainViewModel.Current.RecoverMemory();
            if (!ActionFlagStore.IsWrittenToRegistryHkcu("1_Tweet"))
                new Congratulation(recovered) { Owner = this }.ShowDialog();
        }
    }
}
