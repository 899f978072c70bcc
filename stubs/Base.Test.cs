// Stand-in for the host's plug-in base class (Base.TestDefinitionBase): the lifecycle the host drives, and the
// configuration members that save to and restore from the host's store (Base.DB).
using System;
using System.Linq;
using System.Windows.Forms;
using DF;

namespace Base
{
    public class TestDefinitionBase : UserControl
    {
        public TestDefinitionBase() { }
        public DF.TestConfigurationDescriptor TCD { get; set; }
        public TestDefinitionBase CallingTest { get; set; }
        public dynamic CallingParam { get; set; }
        protected string mQualifiedTestName;
        public string QualifiedTestName { get { return mQualifiedTestName; } }
        protected DBTestDescription mTestDescription;
        public DBTestDescription TestDescription { get { return mTestDescription; } }
        public int TestRunNum { get; set; }
        public object TestSpecificPrefs { get; set; }
        public bool ReadyToGo { get; set; }
        public ETestReturnStatus TestReturnStatus { get; set; }
        public object TestResultDetails { get; set; }
        public DBTestRun TestRun { get; set; }
        public DBSetRun SetRun { get; set; }
        public DBRepRun RepRun { get; set; }
        public bool IsPreviewRun { get; set; }

        public virtual string GetDisplayName() { return Name; }
        public virtual void InitUICommands() { }
        public virtual void ConnectCommands() { }
        public virtual void DisconnectCommands() { }
        public virtual bool WantCommands() { return false; }
        protected virtual void HandleCommandExecute(object sender, CommandManagement.Command cmd) { }
        protected virtual void HandleCommandUpdate(object sender, CommandManagement.Command cmd) { }
        public virtual bool InitTestOnCall(TestDefinitionBase inCallingTest, object inParam) { CallingTest = inCallingTest; CallingParam = inParam; return true; }
        public virtual void GatherPlugins() { }
        public virtual void SetupUIAddInsOnLoad() { }
        public virtual void TakeDownUIAddInsOnUnload() { }
        public virtual void UserPrefsChanged() { }
        public virtual void ReInitTestOnReturn(TestDefinitionBase inReturningTest, object inResult) { }
        public virtual void DoingExit() { }
        public virtual bool DisplayFirstWindow() { return true; }
        public virtual void FinishRestore(DF.TestConfigurationDescriptor newTCD) { }
        public virtual void CancelDF() { }
        public virtual void StartDF() { }
        public virtual void StopDF() { }
        public virtual void HandleStoppedDF() { }
        protected virtual bool SaveUIToConfig() { return true; }
        protected virtual void DoSaveConfigAs() { }

        /// <summary>Stores a copy of the configuration under its name (update or insert), with its pipeline record.</summary>
        public virtual DBTestDescriptionConfig SaveConfigToDB(DF.TestConfigurationDescriptor inTCD)
        {
            if (inTCD == null)
                return null;
            DBTestDescriptionConfig tdc = TestDescription.GetConfigsOwned(inTCD.Name).FirstOrDefault()
                ?? new DBTestDescriptionConfig { Name = inTCD.Name, OwnerLink = TestDescription.Key };
            if (inTCD.PCC != null)
            {
                DBPipelineConfiguration pipe = DB.Get().All<DBPipelineConfiguration>().FirstOrDefault(p => p.Key == inTCD.PCCKey);
                if (pipe == null || inTCD.PCCKey <= 0)
                {
                    pipe = new DBPipelineConfiguration();
                    DB.Get().PipelineConfigurationCollection.Add(pipe);
                }
                inTCD.PCCKey = pipe.Key;
                inTCD.PCC.DBKey = pipe.Key;
                pipe.Name = inTCD.PCC.Name;
                pipe.PipelineObject = Utilities.Utilities.Clone(inTCD.PCC);
                pipe.CommitModifications();
            }
            if (tdc.Key < 0)
                tdc.CommitModifications();
            inTCD.ThisKey = tdc.Key;
            tdc.ConfigObject = Utilities.Utilities.Clone(inTCD);
            tdc.CommitModifications();
            return tdc;
        }

        /// <summary>An independent copy of the stored configuration; an unknown key throws, an unknown name gives null
        /// (the manager restores each item it is about to rename by its text, project folders too).</summary>
        public DF.TestConfigurationDescriptor RestoreConfigFromDB(long key)
        {
            return Restored(new DBTestDescriptionConfig(key));
        }
        public DF.TestConfigurationDescriptor RestoreConfigFromDB(string name) { return RestoreConfigFromDB(name, false); }
        public DF.TestConfigurationDescriptor RestoreConfigFromDB(string name, bool flag)
        {
            DBTestDescriptionConfig tdc = TestDescription.GetConfigsOwned(name).FirstOrDefault();
            return tdc == null ? null : Restored(tdc);
        }
        DF.TestConfigurationDescriptor Restored(DBTestDescriptionConfig tdc)
        {
            DF.TestConfigurationDescriptor tcd = Utilities.Utilities.Clone((DF.TestConfigurationDescriptor)tdc.ConfigObject);
            tcd.ThisKey = tdc.Key;
            if (tcd.PCC != null)
                tcd.PCC.RefreshSensorRefs();
            FinishRestore(tcd);
            return tcd;
        }

        public void PrepForConfig() { }
        public void DoLoadConfig() { }
        public void DoNewConfig() { }
        public void ClearTCD() { TCD = null; }
        public void DoSaveConfig() { SaveConfigToDB(TCD); }
        public void DoUpdateConfig() { }
        public void ClearCurrentDFConfig() { DFController.Get().ClearConfigurationLists(); }
        public void ConfigTestForRun() { DFController.Get().SampleRate = TCD.SampleRate; }
    }
}
