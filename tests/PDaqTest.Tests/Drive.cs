using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PDaqTest.Tests
{
    /// <summary>What a person does: reach a pane's controls, click them, and answer the next dialog.</summary>
    public static class Drive
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>The object's field of that name, declared in its class or a base class.</summary>
        public static T Field<T>(object o, string name)
        {
            Type type = o.GetType();
            while (type.GetField(name, All) == null)
                type = type.BaseType;
            return (T)type.GetField(name, All).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, All).Invoke(o, args); }

        public static void Click(object pane, string handler) { Call(pane, handler, pane, EventArgs.Empty); Application.DoEvents(); }

        /// <summary>Types the text into the box and leaves it: the box's Validating handlers run. False when they refuse it.</summary>
        public static bool Type(TextBox box, string text)
        {
            box.Text = text;
            CancelEventArgs e = new CancelEventArgs();
            Call(box, "OnValidating", e);
            Application.DoEvents();
            return !e.Cancel;
        }

        /// <summary>When a dialog of type T opens, answers it with <paramref name="answer"/> and closes it with the result.</summary>
        public static void Answer<T>(Action<T> answer, DialogResult result = DialogResult.OK) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                timer.Dispose();
                answer(dialog);
                dialog.DialogResult = result;
            };
            timer.Start();
        }

        /// <summary>When a message box opens, presses the button that gives <paramref name="result"/>.</summary>
        public static void AnswerMessageBox(DialogResult result)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
                if (box == null) return;
                timer.Dispose();
                box.DialogResult = result;
            };
            timer.Start();
        }
    }
}
