using System;
using System.IO;
using DevMateKit.DMFramework;
using MemOptimizerCore;
using Microsoft.Win32;
using Xunit;

namespace MemOptimizerPro.Tests
{
    // The registry key and the log folder are named after the program, so each test names a program of its own.
    public sealed class UserDataTests : IDisposable
    {
        public UserDataTests()
        {
            DMFrameworkSettings.CompanyName = "MemOptimizerPro.Tests";
            DMFrameworkSettings.ApplicationName = Guid.NewGuid().ToString();
        }

        public void Dispose()
        {
            // Passing false means a missing key, as after a test that wrote nothing, raises no
            // error.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\MemOptimizerPro.Tests", false);
        }

        [Fact]
        public void AWrittenFlagReadsBackAndAnotherDoesNot()
        {
            Assert.False(ActionFlagStore.IsWrittenToRegistryHkcu("1_Tweet"));
            ActionFlagStore.WriteToRegistryHkcu("1_Tweet");
            Assert.True(ActionFlagStore.IsWrittenToRegistryHkcu("1_Tweet"));
            Assert.False(ActionFlagStore.IsWrittenToRegistryHkcu("2_Tweet"));
        }

        [Fact]
        public void TheFirstLaunchReadsZeroAndTheNextOne()
        {
            // Each LaunchCounter built directly reads the stored count and then increments it. So
            // the first one reads 0 and writes 1, and the second one reads that 1.
            Assert.Equal(0, new LaunchCounter().GetLaunchCount());
            Assert.Equal(1, new LaunchCounter().GetLaunchCount());
        }

        [Fact]
        public void TheFirstLogByNameIsFoundAndNoFolderGivesNone()
        {
            Assert.Null(LogFileLocator.FindFirstLog());
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                DMFrameworkSettings.CompanyName, DMFrameworkSettings.ApplicationName);
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "b.log"), "");
                File.WriteAllText(Path.Combine(folder, "a.txt"), "");
                File.WriteAllText(Path.Combine(folder, "c.log"), "");
                // a.txt is excluded by the *.log pattern, and b.log sorts before c.log.
                Assert.Equal("b.log", LogFileLocator.FindFirstLog().Name);
            }
            finally
            {
                // The log folder is outside the registry, so Dispose does not remove it and the
                // test deletes it itself.
                Directory.Delete(folder, true);
            }
        }
    }
}
