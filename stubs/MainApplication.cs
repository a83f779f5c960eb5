// Stand-in for the main application, another program that is not rebuilt here: stubs/ftp-server.sh
// compiles it under the exe name that frmWinUpdate.cs starts, and it only opens a window.
using System.Windows.Forms;

static class MainApplication
{
    static void Main()
    {
        Application.Run(new Form { Text = "Main application (stand-in)" });
    }
}
