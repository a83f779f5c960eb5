/*
 * Checks that the static IsZipValid accepts an archive written with ZipFile and rejects a plain
 * text file beside it.
 */
using System.IO;
using System.IO.Compression;
using Xunit;

namespace WinUpdateApp.Tests
{
    public class WinDownloadHelperTests
    {
        [Fact]
        public void IsZipValid_TellsARealZipFromAFileThatIsNotOne()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var zip = Path.Combine(dir, "package.zip");
            // The archive holds one empty entry, so the check cannot depend on any entry having
            // content.
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                archive.CreateEntry("a.txt");
            var notZip = Path.Combine(dir, "package.txt");
            File.WriteAllText(notZip, "not a zip");

            Assert.True(WinDownloadHelper.IsZipValid(zip));
            Assert.False(WinDownloadHelper.IsZipValid(notZip));
        }
    }
}
