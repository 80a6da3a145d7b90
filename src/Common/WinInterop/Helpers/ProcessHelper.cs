/*
 * Hands a link to Process.Start and, if that throws any exception, writes the link and the message
 * to Trace instead of rethrowing.
 */
using System;
using System.Diagnostics;

namespace Common.WinInterop.Helpers
{
    public static class ProcessHelper
    {
        public static void SafeStartBrowserLink(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Could not open {0}: {1}", url, ex.Message));
            }
        }
    }
}
