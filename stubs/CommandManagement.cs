// Stand-in for the host's command manager (CommandManagement): named commands with execute and update handlers,
// bound to buttons (a click runs the command, the update sets the buttons' Enabled), and the host's own
// TestPlay and TestStop commands, which start and stop the data flow of the registered test.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CommandManagement
{
    public class Command
    {
        readonly ExecuteHandler mExecute;
        readonly UpdateHandler mUpdate;
        bool mEnabled = true;

        public Command(string name, ExecuteHandler execute, UpdateHandler update) : this(name, execute, update, false) { }
        public Command(string name, ExecuteHandler execute, UpdateHandler update, bool supportsMultiExecute)
        {
            Name = name; mExecute = execute; mUpdate = update;
            CommandUIControls = new UIControlList(this);
        }
        public string Name { get; private set; }
        public bool Enabled
        {
            get { return mEnabled; }
            set
            {
                mEnabled = value;
                foreach (Control c in CommandUIControls.OfType<Control>())
                    c.Enabled = value;
            }
        }
        public UIControlList CommandUIControls { get; private set; }
        public void Execute(object sender) { if (mExecute != null) mExecute(sender, this); }
        public void Update(object sender) { if (mUpdate != null) mUpdate(sender, this); }
        public delegate void ExecuteHandler(object sender, Command cmd);
        public delegate void UpdateHandler(object sender, Command cmd);

        /// <summary>The controls bound to a command: clicking one executes it.</summary>
        public class UIControlList : List<object>
        {
            readonly Command mCommand;
            public UIControlList(Command command) { mCommand = command; }
            public new void Add(object item)
            {
                base.Add(item);
                Control c = item as Control;
                if (c != null) { c.Click += OnClick; c.Enabled = mCommand.Enabled; }
            }
            public new bool Remove(object item)
            {
                Control c = item as Control;
                if (c != null) c.Click -= OnClick;
                return base.Remove(item);
            }
            void OnClick(object sender, EventArgs e) { mCommand.Execute(sender); }
        }
    }

    public class CommandManager
    {
        static CommandManager sInstance;
        public static CommandManager Get() { return sInstance ?? (sInstance = new CommandManager()); }

        readonly List<object> mHandlers = new List<object>();

        public CommandManager()
        {
            Commands = new CommandsList(this);
            Commands.Add(new Command("TestPlay", (s, c) => { var t = CurrentTest(); if (t != null) t.StartDF(); }, null));
            Commands.Add(new Command("TestStop", (s, c) => { var t = CurrentTest(); if (t != null) t.StopDF(); }, null));
            Application.Idle += (s, e) => UpdateAll();
        }

        Base.TestDefinitionBase CurrentTest() { return mHandlers.OfType<Base.TestDefinitionBase>().LastOrDefault(); }

        public CommandsList Commands { get; private set; }
        public void AddCommandHandler(object handler) { if (!mHandlers.Contains(handler)) mHandlers.Add(handler); }
        public void RemoveCommandHandler(object handler) { mHandlers.Remove(handler); }

        /// <summary>Hands a global command to the local command of the same name of each active handler.</summary>
        public void DispatchCommandExecute(object sender, Command cmd)
        {
            foreach (Command local in LocalsNamed(cmd.Name))
                local.Execute(sender);
        }
        public void DispatchCommandUpdate(object sender, Command cmd)
        {
            foreach (Command local in LocalsNamed(cmd.Name))
                local.Update(sender);
        }

        internal IEnumerable<Command> LocalsNamed(string name)
        {
            return mHandlers.OfType<IUICommandHandler>().Where(h => h.UIHandlerActive && h.LocalCommands != null)
                .Select(h => h.LocalCommands[name]).Where(c => c != null).ToList();
        }

        /// <summary>Runs every command's update handler, as the host does when it is idle.</summary>
        public void UpdateAll()
        {
            foreach (Command c in Commands.All.ToList())
                c.Update(this);
            foreach (IUICommandHandler h in mHandlers.OfType<IUICommandHandler>().ToList())
                if (h.LocalCommands != null)
                    foreach (Command c in h.LocalCommands.All.ToList())
                        c.Update(this);
        }

        public class CommandsList
        {
            readonly Dictionary<string, Command> mCommands = new Dictionary<string, Command>();
            public CommandsList(CommandManager manager) { }
            public void Add(Command command) { mCommands[command.Name] = command; }
            public Command this[string name] { get { Command c; return mCommands.TryGetValue(name, out c) ? c : null; } }
            public IEnumerable<Command> All { get { return mCommands.Values; } }
        }
    }

    public interface IUICommandHandler
    {
        CommandManager.CommandsList LocalCommands { get; }
        bool UIHandlerActive { get; }
    }
}
