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

        /// <summary>Dialogs that nobody answered within 10 s: closed, so that a test fails instead of hanging.</summary>
        public readonly System.Collections.Generic.List<string> Unanswered = new System.Collections.Generic.List<string>();
        readonly Timer mWatchdog = new Timer { Interval = 1000 };
        readonly System.Collections.Generic.Dictionary<Form, DateTime> mSeen = new System.Collections.Generic.Dictionary<Form, DateTime>();

        public Host(bool lite = true)
        {
            DB.UseFolder(Folder);
            Start(lite);
            mWatchdog.Tick += (s, e) =>
            {
                foreach (Form f in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                {
                    if (!f.Modal || !f.Visible) continue;
                    if (!mSeen.ContainsKey(f)) mSeen[f] = DateTime.Now;
                    else if (DateTime.Now - mSeen[f] > TimeSpan.FromSeconds(10))
                    {
                        mSeen.Remove(f);
                        Unanswered.Add(f.Text + ": " + string.Join(" ", System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<Control>(f.Controls), c => c.Text)));
                        f.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            mWatchdog.Start();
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
            mWatchdog.Dispose();
            // The runner on show leaves the host's commands, as it would when the program ends.
            PDaqTaskRun.PDaqTaskRunner runner = Main.ConfigPane.LoadedTaskRunner;
            if (runner != null) runner.UnhookFromCommandsAndPipeline();
            Window.Dispose();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
            if (Unanswered.Count > 0)
                throw new InvalidOperationException("Unanswered dialogs: " + string.Join("; ", Unanswered));
        }
    }
}
