/*
 * Gathers the machine's memory figures from three Win32 calls and turns them into four shares of
 * installed memory. Read takes total and available physical bytes from GlobalMemoryStatusEx and
 * converts the system cache from pages to bytes with GetPerformanceInfo. It also asks for the
 * installed size in kilobytes. The constructor caps the cache at the available bytes. As a result,
 * reserved (installed minus total), used (total minus available), cached and free (available minus
 * cached) always add up to 100 percent of installed memory.
 */
using System;
using System.Runtime.InteropServices;

namespace Common.WinInterop.Memory
{
    /// <summary>
    ///   The machine's memory figures in bytes, and the shares of installed memory they make.
    /// </summary>
    public sealed class MemoryStatus
    {
        #region Native

        [StructLayout(LayoutKind.Sequential)]
        private struct MemoryStatusEx
        {
            /// <summary>
            /// Read sets this to the struct size before the call, which GlobalMemoryStatusEx
            /// requires.
            /// </summary>
            public uint Length;
            public uint MemoryLoad;
            public ulong TotalPhys;
            public ulong AvailPhys;
            public ulong TotalPageFile;
            public ulong AvailPageFile;
            public ulong TotalVirtual;
            public ulong AvailVirtual;
            public ulong AvailExtendedVirtual;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PerformanceInformation
        {
            public uint Size;
            public UIntPtr CommitTotal;
            public UIntPtr CommitLimit;
            public UIntPtr CommitPeak;
            public UIntPtr PhysicalTotal;
            public UIntPtr PhysicalAvailable;
            public UIntPtr SystemCache;
            public UIntPtr KernelTotal;
            public UIntPtr KernelPaged;
            public UIntPtr KernelNonpaged;
            public UIntPtr PageSize;
            public uint HandleCount;
            public uint ProcessCount;
            public uint ThreadCount;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GlobalMemoryStatusEx(ref MemoryStatusEx buffer);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GetPhysicallyInstalledSystemMemory(out ulong totalMemoryInKilobytes);

        [DllImport("psapi.dll", SetLastError = true)]
        private static extern bool GetPerformanceInfo(out PerformanceInformation information, uint size);

        #endregion

        public MemoryStatus(long installed, long total, long available, long cache)
        {
            Installed = installed;
            Total = total;
            Available = available;
            // Cache is counted inside available memory, so the cap keeps PercentFree from going
            // negative. For example, with 6 GB available and 8 GB of cache, Cached becomes 6 GB
            // and free becomes 0.
            Cached = Math.Min(cache, available);
        }

        public long Installed { get; private set; }
        public long Total { get; private set; }
        public long Available { get; private set; }
        public long Cached { get; private set; }

        public double PercentReserved
        {
            get { return Percent(Installed - Total); }
        }

        public double PercentUsed
        {
            get { return Percent(Total - Available); }
        }

        public double PercentCached
        {
            get { return Percent(Cached); }
        }

        public double PercentFree
        {
            get { return Percent(Available - Cached); }
        }

        private double Percent(long bytes)
        {
            // Installed is the base of every share. It is a double division, so an Installed of
            // zero gives infinity or NaN rather than an exception.
            return 100.0 * bytes / Installed;
        }

        public static MemoryStatus Read()
        {
            var status = new MemoryStatusEx { Length = (uint)Marshal.SizeOf(typeof(MemoryStatusEx)) };
            GlobalMemoryStatusEx(ref status);

            PerformanceInformation performance;
            GetPerformanceInfo(out performance, (uint)Marshal.SizeOf(typeof(PerformanceInformation)));
            // SystemCache is a count of pages, so it is multiplied by PageSize to get bytes.
            var cache = (long)performance.SystemCache.ToUInt64() * (long)performance.PageSize.ToUInt64();

            ulong installedKb;
            // The kilobyte count is scaled by 1024. If the call fails, TotalPhys stands in, which
            // makes PercentReserved zero.
            var installed = GetPhysicallyInstalledSystemMemory(out installedKb) ? (long)installedKb * 1024 : (long)status.TotalPhys;

            return new MemoryStatus(installed, (long)status.TotalPhys, (long)status.AvailPhys, cache);
        }
    }
}
