/*
 * Runs the download path end to end against a local FTP server that a shell script starts. One
 * test expects the returned extract folder to hold config.xml, and one expects an error when no
 * server is started. The third runs frmWinUpdate on its own thread and expects the window to close
 * itself and end every running copy of the main application. StartStandInServer returns only once
 * port 21 accepts connections.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WinUpdateApp.Tests
{
    // WINUPDATE_FTP_URL is one per process: the tests that set it stand in this one class.
    public class DownloadFilesTests
    {
        [Fact]
        public void DownloadFiles_UnpacksThePackageOfTheStandInServer()
        {
            var server = StartStandInServer();
            try
            {
                Environment.SetEnvironmentVariable("WINUPDATE_FTP_URL", "ftp://127.0.0.1");

                // .Result blocks until the download and unpacking finish, so the file check below
                // sees the finished folder.
                var extractPath = new WinDownloadHelper().DownloadFiles().Result;

                Assert.True(File.Exists(Path.Combine(extractPath, "config.xml")));
            }
            finally
            {
                // Waiting for exit frees port 21 before the next test starts another server.
                server.Kill();
                server.WaitForExit();
            }
        }

        [Fact]
        public void DownloadFiles_ThrowsWhereNoServerListens()
        {
            Environment.SetEnvironmentVariable("WINUPDATE_FTP_URL", "ftp://127.0.0.2");

            // GetAwaiter().GetResult() rethrows the task's own exception instead of wrapping it in
            // an AggregateException.
            var error = Assert.ThrowsAny<Exception>(() => new WinDownloadHelper().DownloadFiles().GetAwaiter().GetResult());

            Assert.NotEmpty(error.Message);
        }

        [Fact]
        public void Window_UpdatesFromItsOwnThreadAndClosesEveryRunningMainApplication()
        {
            // Under Mono a managed main application is named mono-sgen: a copy of sleep carries the name instead.
            var mainApplication = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, "Brilliant Accounting");
            File.Copy("/bin/sleep", mainApplication);
            // Both copies sleep 60 seconds, so they are still alive unless the window ends them.
            var running = new[] { Process.Start(new ProcessStartInfo(mainApplication, "60") { UseShellExecute = false }),
                Process.Start(new ProcessStartInfo(mainApplication, "60") { UseShellExecute = false }) };
            var server = StartStandInServer();
            try
            {
                Environment.SetEnvironmentVariable("WINUPDATE_FTP_URL", "ftp://127.0.0.1");
                // WinForms now throws when a control is touched from a thread other than the one
                // that created it, so updating the window from a worker thread fails the test.
                Control.CheckForIllegalCrossThreadCalls = true;
                // A background thread cannot keep the test process alive if the window never
                // closes.
                var ui = new Thread(() => Application.Run(new frmWinUpdate())) { IsBackground = true };

                ui.Start();

                // Join returns true only once Application.Run has ended, that is, once the window
                // has closed itself.
                Assert.True(ui.Join(60000), "the window did not close after the update");
                Assert.All(running, process => Assert.True(process.HasExited));
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                foreach (var process in running)
                    if (!process.HasExited) process.Kill();
                // pkill -f matches the name anywhere in a command line, so it ends leftover
                // processes started under that exe name.
                Process.Start("pkill", "-f \"Brilliant Accounting.exe\"").WaitForExit();
            }
        }

        static Process StartStandInServer()
        {
            // Four levels up from the test output folder, so the path depends on the build layout.
            var stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs");
            var server = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(stubs, "ftp-server.sh") + "\"") { UseShellExecute = false });
            // At most 300 polls 100 ms apart, about 30 seconds, and the test fails at once if the
            // script exits early.
            for (int i = 0; !Listening(); i++)
            {
                Assert.True(i < 300 && !server.HasExited, "the stand-in FTP server did not start");
                Thread.Sleep(100);
            }
            return server;
        }

        static bool Listening()
        {
            try
            {
                // A refused connection throws SocketException, which means nothing is listening
                // yet.
                using (new TcpClient("127.0.0.1", 21)) return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
