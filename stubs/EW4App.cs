// Stand-in for the host program's main window (EW4App.MainForm) and its background command stack.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EW4App
{
    public class LowerAppReadout
    {
        static LowerAppReadout sInstance;
        public static LowerAppReadout Get() { return sInstance ?? (sInstance = new LowerAppReadout()); }
        public bool waitingForTrigger;
    }

    public class MainForm : Form
    {
        static MainForm sInstance;
        public static MainForm Get() { return sInstance == null || sInstance.IsDisposed ? (sInstance = new MainForm()) : sInstance; }
        public MainForm()
        {
            Text = "Biosignal Acquisition Host";
            Size = new System.Drawing.Size(1280, 800);
            CommandStack = new CommandStack();
            FormClosing += (s, e) => DoingExit = true;
        }
        public CommandStack CommandStack { get; private set; }
        /// <summary>Every test that was called, with its caller and parameter.</summary>
        public List<object[]> CalledTests = new List<object[]>();
        public void CallTest(Base.TestDefinitionBase test, Base.TestDefinitionBase callingTest, long param)
        {
            CalledTests.Add(new object[] { test, callingTest, param });
            if (test != null)
                test.InitTestOnCall(callingTest, param);
        }
        public bool DoingExit { get; set; }
    }

    /// <summary>Runs commands that have a Do() method, one after another.</summary>
    public class CommandStack
    {
        public List<object> Done = new List<object>();
        public void BackgroundPushAndDo(object command)
        {
            Done.Add(command);
            System.Reflection.MethodInfo doIt = command.GetType().GetMethod("Do");
            if (doIt != null)
                doIt.Invoke(command, null);
        }
    }
}
