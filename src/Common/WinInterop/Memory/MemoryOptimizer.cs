/*
 * Walks every running process and opens each with query-information and set-quota access. It then
 * asks EmptyWorkingSet to trim that process's working set and closes the handle. A process whose
 * open call returns a zero handle is skipped.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Common.WinInterop.Memory
{
    public static class MemoryOptimizer
    {
        private const uint ProcessQueryInformation = 0x0400;
        private const uint ProcessSetQuota = 0x0100;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr OpenProcess(uint desiredAccess, bool inheritHandle, int processId);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("psapi.dll", SetLastError = true)]
        private static extern bool EmptyWorkingSet(IntPtr process);

        /// <summary>
        ///   Empties the working set of every process that may be opened; the others are passed over.
        /// </summary>
        public static void EmptyWorkingSets()
        {
            foreach (var process in Process.GetProcesses())
            {
                var handle = OpenProcess(ProcessQueryInformation | ProcessSetQuota, false, process.Id);
                if (handle == IntPtr.Zero)
                    continue;
                // The result of EmptyWorkingSet is not checked, so the handle is closed on the
                // next line whether or not the trim worked.
                EmptyWorkingSet(handle);
                CloseHandle(handle);
            }
        }
    }
}
