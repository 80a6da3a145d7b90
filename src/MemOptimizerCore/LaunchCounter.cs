using Microsoft.Win32;

namespace MemOptimizerCore
{
    /// <summary>
    ///   Counts the program's launches in the registry key of <see cref="ActionFlagStore"/>.
    /// </summary>
    public sealed class LaunchCounter
    {
        private static LaunchCounter _current;

        private readonly int _launchCount;

        internal LaunchCounter()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(ActionFlagStore.KeyPath))
            {
                _launchCount = (int)key.GetValue("LaunchCount", 0);
                key.SetValue("LaunchCount", _launchCount + 1);
            }
        }

        public static LaunchCounter Current
        {
            get { return _current ?? (_current = new LaunchCounter()); }
        }

        /// <summary>
        ///   The count of launches before this one.
        /// </summary>
        public int GetLaunchCount()
        {
            return _launchCount;
        }
    }
}
