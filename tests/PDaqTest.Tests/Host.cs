using System;
using System.IO;
using System.Windows.Forms;
using Base;
using PDaqTest;

namespace PDaqTest.Tests
{
    /// <summary>Starts the plug-in as the example does, on a fresh store in a folder of its own.</summary>
    public sealed class Host : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "pdaqtest-" + Guid.NewGuid().ToString("N"));
        public PDaqTestMain Main;
        public Form Window;

        public Host(bool lite = true)
        {
            DB.UseFolder(Folder);
            Start(lite);
        }

        /// <summary>Starts the plug-in again on the same store, as the next start of the example does.</summary>
        public void Start(bool lite = true)
        {
            DB.UseFolder(Folder);
            Window = new Form { Size = new System.Drawing.Size(1280, 800) };
            Main = new PDaqTestMain { Dock = DockStyle.Fill };
            Window.Controls.Add(Main);
            Main.InitUICommands();
            Main.InitTestOnCall(null, lite);
            Main.DisplayFirstWindow();
            Window.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            Window.Dispose();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
