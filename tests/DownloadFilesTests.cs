using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace WinUpdateApp.Tests
{
    // WINUPDATE_FTP_URL is one per process: the tests that set it stand in this one class.
    public class DownloadFilesTests
    {
        [Fact]
        public void DownloadFiles_UnpacksThePackageOfTheStandInServer()
        {
            var stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs");
            var server = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(stubs, "ftp-server.sh") + "\"") { UseShellExecute = false });
            try
            {
                for (int i = 0; !Listening(); i++)
                {
                    Assert.True(i < 300 && !server.HasExited, "the stand-in FTP server did not start");
                    Thread.Sleep(100);
                }
                Environment.SetEnvironmentVariable("WINUPDATE_FTP_URL", "ftp://127.0.0.1");

                var extractPath = new WinDownloadHelper().DownloadFiles().Result;

                Assert.True(File.Exists(Path.Combine(extractPath, "config.xml")));
            }
            finally
            {
                server.Kill();
            }
        }

        [Fact]
        public void DownloadFiles_ThrowsWhereNoServerListens()
        {
            Environment.SetEnvironmentVariable("WINUPDATE_FTP_URL", "ftp://127.0.0.2");

            var error = Assert.ThrowsAny<Exception>(() => new WinDownloadHelper().DownloadFiles().GetAwaiter().GetResult());

            Assert.NotEmpty(error.Message);
        }

        static bool Listening()
        {
            try
            {
                using (new TcpClient("127.0.0.1", 21)) return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
