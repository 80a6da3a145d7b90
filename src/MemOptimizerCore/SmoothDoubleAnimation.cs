/*
 * A one-second DoubleAnimation to the given value that accelerates over the first tenth and
 * decelerates over the rest, easing into the target.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace MemOptimizerCore
{
    internal sealed class SmoothDoubleAnimation : DoubleAnimation
    {
        public SmoothDoubleAnimation(double newValue)
        {
            To = newValue;
            AccelerationRatio = 0.1;
            DecelerationRatio = 0.9;

            Duration = TimeSpan.FromSeconds(1);
        }
    }
}
