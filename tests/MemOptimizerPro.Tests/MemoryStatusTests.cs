/*
 * Checks the four shares on a 16 GB machine with 15 GB total and 6 GB available. Reserved is 1/16
 * = 6.25 and used is 9/16 = 56.25. A 2 GB cache gives cached 12.5 and free 25, while an 8 GB cache
 * is capped to 6 GB, giving 37.5 and 0.
 */
using Common.WinInterop.Memory;
using Xunit;

namespace MemOptimizerPro.Tests
{
    public sealed class MemoryStatusTests
    {
        private const long Gb = 1L << 30;

        [Theory]
        [InlineData(2, 6.25, 56.25, 12.5, 25)]
        [InlineData(8, 6.25, 56.25, 37.5, 0)]
        public void TheFourSharesOfInstalledMemoryAddUpTo100(long cacheGb, double reserved, double used, double cached, double free)
        {
            var status = new MemoryStatus(16 * Gb, 15 * Gb, 6 * Gb, cacheGb * Gb);
            Assert.Equal(reserved, status.PercentReserved);
            Assert.Equal(used, status.PercentUsed);
            Assert.Equal(cached, status.PercentCached);
            Assert.Equal(free, status.PercentFree);
        }
    }
}
