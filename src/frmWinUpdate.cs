/*
 * Runs an automatic update as soon as the form loads. A background task downloads a zip over FTP
 * into C:\temp and extracts it, then every running process with a fixed application name is
 * killed. A second background task copies the extracted files over this program's base directory,
 * after which the executable is relaunched and the form closes. Progress is shown by setting the
 * bar to fixed values (10, 50, 60, 90) and changing the label text between steps. Any exception on
 * this path is shown in a message box, after which the first process named WinUpdateApp is killed.
 */
using FluentFTP;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace WinUpdateApp
{
    public partial class frmWinUpdate : Form
    {
        /// <summary>
        /// Holds the directory returned by ReplaceFiles, used to build the path of the executable
        /// to relaunch.
        /// </summary>
        string destFile = "";
        public frmWinUpdate()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            doUpdate();
        }

        /// <summary>
        /// Declared async void so the load handler can start it without awaiting; the download and
        /// copy run on thread-pool threads via Task.Run, while the progress and label updates after
        /// each await run back on the UI thread.
        /// </summary>
        private async void doUpdate()
        {
            try
            {
                progressBar1.Value = 10;
                lUpdateReport.Text = "The application is busy downloading Files Brilliant Clouds, The process might take few minutes depends on the Internet speed";
                // Task.Run unwraps the inner Task<string>, so info is the extract folder path; any
                // download or extraction failure surfaces here as an exception handled by the
                // catch below.
                var info = await Task.Run(() => new WinDownloadHelper().DownloadFiles());
                progressBar1.Value = 50;
                lUpdateReport.Text = "Download Files has been completed, Please wait until we finish updating";
                if (info != null)
                {
                    // Each matching process is killed and awaited before copying, so the target
                    // files are no longer held open when they are overwritten.
                    Process[] processes = Process.GetProcessesByName("Brilliant Accounting");
                    foreach (Process process in processes)
                    {
                        process.Kill();
                        process.WaitForExit();
                    }
                    progressBar1.Value = 60;
                    lUpdateReport.Text = "Brilliant is busy completing the update on this PC, Please wait until we finish updating";

                    // No destination is passed, so ReplaceFiles copies into this program's own
                    // base directory.
                    destFile = await Task.Run(() => new WinDownloadHelper().ReplaceFiles(info));
                    Process.Start(Path.Combine(destFile, "Brilliant Accounting.exe"));
                    progressBar1.Value = 90;
                    this.Close();

                }

            }
            catch (Exception exx)
            {

                if (exx.Message.Contains("End of Central Directory record could not be found"))
                {
                }
                MessageBox.Show(exx.Message);
                // Only the first process with this name is killed; any others with the same name
                // keep running.
                Process[] processes = Process.GetProcessesByName("WinUpdateApp");
                if (processes.Length > 0)
                {
                    processes[0].Kill();
                }
            }

        }

        private async void frmWinUpdate_Shown(object sender, EventArgs e)
        {

        }

        private async void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {

        }

        private async void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
    }

    public class WinDownloadHelper
    {
        /// <summary>
        /// Opening the archive and reading Entries forces its central directory to be parsed; only
        /// InvalidDataException maps to false, so other errors, such as a missing file, propagate
        /// to the caller.
        /// </summary>
        public static bool IsZipValid(string zipFilePath)
        {
            try
            {
                using (System.IO.Compression.ZipArchive archive = System.IO.Compression.ZipFile.OpenRead(zipFilePath))
                {
                    _ = archive.Entries;
                    return true;
                }
            }
            catch (InvalidDataException)
            {
                // Invalid data in zip file, indicating that the "End of Central Directory record" could not be found
                return false;
            }
        }
        public async Task<string> DownloadFiles()
        {
            var url = Environment.GetEnvironmentVariable("WINUPDATE_FTP_URL") ?? "ftp://203.0.113.10";
            var Username = "FTP_USERNAME_PLACEHOLDER";
            var Password = "FTP_PASSWORD_PLACEHOLDER";


            FtpClient client = new FtpClient(url);
            string zipFileName = "ERP32.zip";
            // Picks the archive by OS bitness: ERP64.zip on a 64-bit system, otherwise ERP32.zip.
            if (Environment.Is64BitOperatingSystem)
            {
                zipFileName = "ERP64.zip";
            }



            var tempDir = @"C:\temp";
            if (!Directory.Exists(tempDir))
            {
                Directory.CreateDirectory(tempDir);
            }
            var tempFile = Path.Combine(tempDir, zipFileName);

            client.Credentials = new NetworkCredential(Username, Password);
            using (client)
            {
                client.Connect();
                // The remote path is the chosen archive name under /public_html/.
                client.DownloadFile(tempFile, @"/public_html/" + zipFileName);
                client.Disconnect();
            }

            string extractPath = Path.Combine(tempDir, "Extract");
            // Clears an earlier extraction, because ExtractToDirectory throws if a file it writes
            // already exists; when the folder is absent, ExtractToDirectory creates it itself.
            if (Directory.Exists(extractPath))
            {
                Directory.Delete(extractPath, true);
                Directory.CreateDirectory(extractPath);
            }
            System.IO.Compression.ZipFile.ExtractToDirectory(tempFile, extractPath);
            return extractPath;
        }

        /// <summary>
        /// Copies top-level files with overwrite, skipping any name that contains config.xml,
        /// WinUpdateApp or FluentFTP; matching is by substring, so a file named app.config.xml is
        /// skipped too.
        /// </summary>
        public async Task<string> ReplaceFiles(string baseDirectory, string destFile = null)
        {
            if (destFile == null)
            {
                destFile = AppDomain.CurrentDomain.BaseDirectory;
            }


            foreach (string file in Directory.GetFiles(baseDirectory))
            {
                string fileName = Path.GetFileName(file);

                if (!fileName.Contains("config.xml")
                    && !fileName.Contains("WinUpdateApp")
                    && !fileName.Contains("FluentFTP"))
                {
                    File.Copy(Path.Combine(baseDirectory, fileName), Path.Combine(destFile, fileName), true);
                }
            }

            // Both subfolders must exist in the extracted package, because CopyFolder reads its
            // source with Directory.GetFiles, which throws for a missing folder.
            CopyFolder(Path.Combine(baseDirectory, "images"), Path.Combine(destFile, "images"));
            CopyFolder(Path.Combine(baseDirectory, "AttendanceMachine"), Path.Combine(destFile, "AttendanceMachine"));
            return destFile;
        }
        /// <summary>
        /// Mirrors a whole tree: creates the destination if needed, overwrites each file, then
        /// recurses into each subdirectory.
        /// </summary>
        private void CopyFolder(string sourceFolder, string destFolder)
        {
            if (!Directory.Exists(destFolder))
                Directory.CreateDirectory(destFolder);

            // Copy all files from the source folder to the destination folder
            foreach (string file in Directory.GetFiles(sourceFolder))
            {
                string fileName = Path.GetFileName(file);
                string destFile = Path.Combine(destFolder, fileName);
                File.Copy(file, destFile, true);
            }

            // Recursively copy all subdirectories and their contents
            foreach (string subdir in Directory.GetDirectories(sourceFolder))
            {
                string subdirName = Path.GetFileName(subdir);
                string destSubdir = Path.Combine(destFolder, subdirName);
                CopyFolder(subdir, destSubdir);
            }
        }
    }
}
