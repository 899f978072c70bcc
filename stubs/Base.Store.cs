// Stand-in for the host's database (Base.DB and its records): a plain store that keeps every record in memory
// and in one file (store.bin) in a data folder, so that a restart finds what was saved. The folder is
// the environment variable PDAQ_DATA_DIR, or PDaqTestData in the user's application data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace Base
{
    public class DB
    {
        static DB sInstance;
        public static DB Get() { return sInstance ?? (sInstance = new DB(DefaultFolder())); }

        /// <summary>Opens the store kept in another folder (the next Get() returns it).</summary>
        public static DB UseFolder(string folder) { return sInstance = new DB(folder); }

        static string DefaultFolder()
        {
            string dir = Environment.GetEnvironmentVariable("PDAQ_DATA_DIR");
            return string.IsNullOrEmpty(dir) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PDaqTestData") : dir;
        }

        [Serializable]
        class Contents
        {
            public long NextKey = 1;
            public List<DBItemBase> Items = new List<DBItemBase>();
        }

        readonly string mFile;
        Contents mData;

        DB(string folder)
        {
            Directory.CreateDirectory(folder);
            mFile = Path.Combine(folder, "store.bin");
            if (File.Exists(mFile))
                using (FileStream fs = File.OpenRead(mFile))
                    mData = (Contents)new BinaryFormatter().Deserialize(fs);
            else
                mData = new Contents();
            if (Find<DBProjectItem>(0) == null)
                Commit(new DBProjectItem("Default", "", 0L) { Key = 0 });
            if (!Items<DBSystemItem>().Any())
                Commit(new DBSystemItem { Name = Environment.MachineName });
        }

        public string DataFolder { get { return Path.GetDirectoryName(mFile); } }

        internal IEnumerable<T> Items<T>() where T : DBItemBase { return mData.Items.OfType<T>(); }
        internal T Find<T>(long key) where T : DBItemBase { return Items<T>().FirstOrDefault(i => i.Key == key); }

        internal void Commit(DBItemBase item)
        {
            item.DateModified = DateTime.Now;
            if (item.Key < 0 || (item.Key == 0 && !(item is DBProjectItem)))
                item.Key = mData.NextKey++;
            int at = mData.Items.FindIndex(i => i.Key == item.Key && i.GetType() == item.GetType());
            if (at >= 0)
                mData.Items[at] = item;
            else
                mData.Items.Add(item);
            Save();
        }

        internal void Remove(DBItemBase item)
        {
            mData.Items.RemoveAll(i => i.Key == item.Key && i.GetType() == item.GetType());
            Save();
        }

        void Save()
        {
            string tmp = mFile + ".tmp";
            using (FileStream fs = File.Create(tmp))
                new BinaryFormatter().Serialize(fs, mData);
            if (File.Exists(mFile))
                File.Delete(mFile);
            File.Move(tmp, mFile);
        }

        public TestDescriptionCollection TestDescriptionCollection { get { return new TestDescriptionCollection(); } }
        public ProjectCollection ProjectCollection { get { return new ProjectCollection(Items<DBProjectItem>()); } }
        public TestDescriptionConfigCollection TestDescriptionConfigCollection { get { return new TestDescriptionConfigCollection(); } }
        public TestRunCollection TestRunCollection { get { return new TestRunCollection(); } }
        public PipelineConfigurationTable PipelineConfigurationCollection { get { return new PipelineConfigurationTable(); } }
        public SetRunCollection SetRunCollection { get { return new SetRunCollection(); } }
        public RepRunCollection RepRunCollection { get { return new RepRunCollection(); } }
        public List<T> All<T>() where T : DBItemBase { return Items<T>().ToList(); }
    }

    [Serializable]
    public class DBItemBase
    {
        public long Key { get; set; } = -1;
        public string Name { get; set; }
        public DateTime DateCreated { get; set; } = DateTime.Now;
        public DateTime DateModified { get; set; } = DateTime.Now;
        public void CommitModifications() { DB.Get().Commit(this); }
        public override string ToString() { return Name; }

        /// <summary>Copies the stored record with this key into this object (records are loaded by key).</summary>
        protected void LoadFrom<T>(long key) where T : DBItemBase
        {
            T stored = DB.Get().Find<T>(key);
            if (stored == null)
                throw new KeyNotFoundException("No " + typeof(T).Name + " with key " + key);
            foreach (System.Reflection.PropertyInfo p in typeof(T).GetProperties())
                if (p.CanRead && p.CanWrite)
                    p.SetValue(this, p.GetValue(stored));
        }
    }

    [Serializable]
    public class PersonRecord : DBItemBase
    {
    }

    [Serializable]
    public class DBCalibrationItem : DBItemBase
    {
        public DBCalibrationItem() { }
        public DBCalibrationItem(long key) { LoadFrom<DBCalibrationItem>(key); }
    }

    [Serializable]
    public class DBProjectItem : DBItemBase
    {
        public DBProjectItem(long key) { LoadFrom<DBProjectItem>(key); }
        public DBProjectItem(string name, string description, long parentKey) { Name = name; Description = description; ParentKey = parentKey; }
        public string Description { get; set; }
        public long ParentKey { get; set; }
    }

    [Serializable]
    public class DBPipelineConfiguration : DBItemBase
    {
        public DBPipelineConfiguration() { }
        public DBPipelineConfiguration(long key) { LoadFrom<DBPipelineConfiguration>(key); }
        public object PipelineObject { get; set; }
    }

    [Serializable]
    public class DBTestDescription : DBItemBase
    {
        public static string MakeTestQualifiedName(SnapInDescription description) { return description.Name + "::" + description.Description; }
        public Dictionary<string, string> Props { get; set; } = new Dictionary<string, string>();
        public List<DBTestDescriptionConfig> GetConfigsOwned() { return DB.Get().Items<DBTestDescriptionConfig>().Where(c => c.OwnerLink == Key).ToList(); }
        public List<DBTestDescriptionConfig> GetConfigsOwned(string name) { return GetConfigsOwned().Where(c => c.Name == name).ToList(); }
    }

    [Serializable]
    public class DBTestDescriptionConfig : DBItemBase
    {
        public DBTestDescriptionConfig() { }
        public DBTestDescriptionConfig(long key) { LoadFrom<DBTestDescriptionConfig>(key); }
        public object ConfigObject { get; set; }
        public long ProjectLink { get; set; }
        public long OwnerLink { get; set; }
    }

    [Serializable]
    public class DBSystemItem : DBItemBase
    {
        public static DBSystemItem ThisSystem() { return DB.Get().Items<DBSystemItem>().First(); }
    }

    [Serializable]
    public class DBTestRun : DBItemBase
    {
        public DBTestRun() { }
        public string TestConfigName { get; set; }
        public long TestSubjectLink { get; set; }
        public long TestOperatorLink { get; set; }
        public long RunOnSystem { get; set; }
        public long ProjectReference { get; set; }
    }

    [Serializable]
    public class DBSetRun : DBItemBase
    {
        public DBSetRun(string name) { Name = name; }
        public string DisplayName { get; set; }
        public ECompletionCode FinalStatus { get; set; }
        public long ForRunLink { get; set; }
        public enum ECompletionCode
        {
            Incomplete
        }
    }

    [Serializable]
    public class DBRepRun : DBItemBase
    {
        public DBRepRun(string name, string displayName, long setRunKey, int repNum, ECompletionCode status)
        {
            Name = name; DisplayName = displayName; ForSetRunLink = setRunKey; RepNum = repNum; Status = status;
        }
        public string DisplayName { get; set; }
        public int RepNum { get; set; }
        public ECompletionCode Status { get; set; }
        public long ForSetRunLink { get; set; }
        public Dictionary<string, string> Props { get; set; } = new Dictionary<string, string>();
        public enum ECompletionCode
        {
            Incomplete
        }
    }

    /// <summary>The samples of one rep: per channel name, the values the data flow stored.</summary>
    [Serializable]
    public class DBDataset : DBItemBase
    {
        public DBDataset(DBTestRun run, DBSetRun setRun, DBRepRun repRun)
        {
            Name = repRun.Name; TestRunLink = run.Key; SetRunLink = setRun.Key; RepRunLink = repRun.Key;
        }
        public long TestRunLink { get; set; }
        public long SetRunLink { get; set; }
        public long RepRunLink { get; set; }
        public int SampleRate { get; set; }
        public Dictionary<string, List<float>> Channels { get; set; } = new Dictionary<string, List<float>>();
    }

    public class TestDescriptionCollection
    {
        public DBTestDescription FindItemByName(string name)
        {
            DBTestDescription found = DB.Get().Items<DBTestDescription>().FirstOrDefault(t => t.Name == name);
            if (found == null)
            {
                found = new DBTestDescription { Name = name };
                found.CommitModifications();
            }
            return found;
        }
    }

    public class ProjectCollection : List<DBProjectItem>
    {
        public ProjectCollection(IEnumerable<DBProjectItem> items) : base(items) { }
        public void Delete(DBProjectItem item) { DB.Get().Remove(item); Remove(item); }
    }

    public class TestDescriptionConfigCollection
    {
        public void Delete(DBTestDescriptionConfig item) { DB.Get().Remove(item); }
    }

    public class PipelineConfigurationTable
    {
        public void Add(DBPipelineConfiguration item) { item.Key = -1; DB.Get().Commit(item); }
    }

    public class TestRunCollection
    {
        public IEnumerable<DBTestRun> FindForProject(DBProjectItem project) { return DB.Get().Items<DBTestRun>().Where(r => r.ProjectReference == project.Key).ToList(); }
        public DBTestRun FindItemByName(string name) { return DB.Get().Items<DBTestRun>().FirstOrDefault(r => r.Name == name); }
        public void CommitModifications(DBTestRun run) { DB.Get().Commit(run); }
        public void Add(DBTestRun run) { run.Key = -1; DB.Get().Commit(run); }
    }

    public class SetRunCollection
    {
        public void Add(DBSetRun item) { item.Key = -1; DB.Get().Commit(item); }
    }

    public class RepRunCollection
    {
        public void Add(DBRepRun item) { item.Key = -1; DB.Get().Commit(item); }
    }
}
