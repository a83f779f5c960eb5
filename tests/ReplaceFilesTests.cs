/*
 * Checks that ReplaceFiles copies a package folder, nested folders included, into a target folder,
 * but leaves out the updater's own exe, FluentFTP.dll and config.xml.
 */
using System.IO;
using Xunit;

namespace WinUpdateApp.Tests
{
    public class ReplaceFilesTests
    {
        [Fact]
        public void ReplaceFiles_CopiesThePackageButTheUpdatersOwnFilesAndConfig()
        {
            var from = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var to = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            Directory.CreateDirectory(Path.Combine(from, "images"));
            Directory.CreateDirectory(Path.Combine(from, "AttendanceMachine", "Devices"));
            // Each file holds its own relative path as text, so no file is empty.
            foreach (var file in new[] { "Main.exe", "config.xml", "WinUpdateApp.exe", "FluentFTP.dll",
                Path.Combine("images", "logo.png"), Path.Combine("AttendanceMachine", "machine.dll"),
                Path.Combine("AttendanceMachine", "Devices", "device.dll") })
                File.WriteAllText(Path.Combine(from, file), file);

            // Both folders are fresh random temp directories, so nothing left from earlier runs
            // can affect the checks.
            var dest = new WinDownloadHelper().ReplaceFiles(from, to).Result;

            // The result is the target folder itself, not a new folder inside it.
            Assert.Equal(to, dest);
            Assert.True(File.Exists(Path.Combine(to, "Main.exe")));
            Assert.False(File.Exists(Path.Combine(to, "config.xml")));
            Assert.False(File.Exists(Path.Combine(to, "WinUpdateApp.exe")));
            Assert.False(File.Exists(Path.Combine(to, "FluentFTP.dll")));
            Assert.True(File.Exists(Path.Combine(to, "images", "logo.png")));
            Assert.True(File.Exists(Path.Combine(to, "AttendanceMachine", "machine.dll")));
            Assert.True(File.Exists(Path.Combine(to, "AttendanceMachine", "Devices", "device.dll")));
        }
    }
}
