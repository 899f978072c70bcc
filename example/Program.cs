// The host's part and no more: its main window, the plug-in's start-up calls in the host's order, and DoingExit on close.
using System;
using System.Windows.Forms;
using EW4App;
using PDaqTest;

namespace Example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // The host reports an error raised on the UI thread in its message list and carries on.
            Application.ThreadException += (s, e) => Base.Sysout.Get().DisplayUserMessage(Base.EMessageSeverity.Error, e.Exception.Message);
            MainForm host = MainForm.Get();
            PDaqTestMain test = new PDaqTestMain();
            test.Dock = DockStyle.Fill;
            host.Controls.Add(test);
            test.InitUICommands();
            test.InitTestOnCall(null, true);
            test.DisplayFirstWindow();
            host.FormClosing += (s, e) => test.DoingExit();
            Application.Run(host);
        }
    }
}
