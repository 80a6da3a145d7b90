/*
 * Passes events to TrackingFramework.Current, sending the names of the enum members as the
 * category and action text along with the value.
 */
using DevMateKit.DMTracking.API;

namespace MemOptimizerCore
{
    public enum TrackingCategory
    {
        Congratulation
    }

    public enum TrackingAction
    {
        Tweet
    }

    public static class TrackingService
    {
        public static void TrackEvent(TrackingCategory category, TrackingAction action, long value)
        {
            TrackingFramework.Current.TrackEvent(category.ToString(), action.ToString(), value);
        }
    }
}
