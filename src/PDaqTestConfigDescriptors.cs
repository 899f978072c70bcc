/*
 * Defines the serializable configuration of a PDaq test: a descriptor that owns an ordered list of
 * task settings, plus the task-settings hierarchy that each task type derives from. Each concrete
 * task supplies its own defaults through RestoreDefault, a settings control, a Validate list of
 * problems, a text description, an icon, a nominal duration and a set of timed prompts. Prompts
 * sit in a list whose integer indexer reads them sorted by time. Subject sensor settings tie a
 * sensor to optional normalization against an MVC task. On deserialization the base task fields
 * are reset to defaults before stored values are read, so fields absent from the stream keep those
 * defaults.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;


namespace PDaqTest
{
    /// <summary>
    /// Top-level test configuration: the task list, the index of the current task and two run
    /// flags.
    /// </summary>
    [Serializable]
    public class PDaqTCD : DF.TestConfigurationDescriptor
    {
        private PDaqTaskSettingsList mPDaqTasks;
        /// <summary>
        /// Index into PDaqTasks; it starts at 0 while the list is still empty, so readers must
        /// check Count first.
        /// </summary>
        public int CurrentTaskIndex;
        
        public bool Upsampling;
        public bool SyncWithTrignoPM;

        public PDaqTCD()
            : base()
        {
            PDaqTasks = new PDaqTaskSettingsList();
            CurrentTaskIndex = 0;
            // SampleRate belongs to the base descriptor; assigning it after base() replaces
            // whatever value the base constructor set.
            SampleRate = 2000;
        }

        public PDaqTaskSettingsList PDaqTasks
        {
            get { return mPDaqTasks; }
            set { this.mPDaqTasks = value; }
        }
    }

    /// <summary>
    /// Ordered tasks of a test, with lookups that match tasks by Name rather than by reference.
    /// </summary>
    [Serializable]
    public class PDaqTaskSettingsList : List<PDaqTaskSettings>
    {
        // If inSuggestedName is not unique, add a number in parantheses to
        // the end of it.  If that's not unique, keep counting up until it
        // is unique.  Returns the resulting suggestion.
        public string MakeUniqueName(string inSuggestedName, 
                                     PDaqTaskSettings settingsToIgnore)
        {
            // An empty list cannot clash, so the suggestion comes back unchanged.
            if (this.Count == 0)
            {
                return inSuggestedName;
            }

            // The loop below keeps changing this while some entry already holds the name. An entry
            // that is settingsToIgnore itself, compared by reference, does not count, so a task
            // being renamed may keep its own name.
            string suggestedNameInParans = inSuggestedName;
            
            // Added to the number already in parentheses, or used as the appended number; it grows
            // by one on each pass.
            int addedNum = 1;

            // expression to match a number in parantheses:
            System.Text.RegularExpressions.Regex re = 
                new System.Text.RegularExpressions.Regex(@"\(([0-9]+?)\)");

            // check to see if there's already a number in parans:
            System.Text.RegularExpressions.Match m =
                re.Match(inSuggestedName);
                
            // While the suggestion is already in the list, keep adding 
            //  to the number in parantheses until there is a match.
            while ((settingsToIgnore == null && this[suggestedNameInParans] != null) ||
                   (settingsToIgnore != null && 
                    this[suggestedNameInParans] != null
                    && this[suggestedNameInParans] != settingsToIgnore) )
            {
                // With "Task (2)" taken and "Task (3)" free, the first pass gives 2 + 1 = 3, so
                // the result is "Task (3)". Without parentheses, a taken "Task" becomes "Task
                // (1)", then "Task (2)", and so on.
                if (m.Success)
                {
                    // there is already a number in parentheses.
                    int newNum = int.Parse(m.Groups[1].Value) + addedNum;
                    
                    // Regex.Replace rewrites every parenthesised number in the original
                    // suggestion, not only the first one matched, and always starts from the
                    // original text rather than the previous try.
                    suggestedNameInParans = 
                        re.Replace(inSuggestedName, "(" + newNum + ")");
                }
                else
                {
                    suggestedNameInParans = inSuggestedName + 
                                            " (" + addedNum.ToString() + ")";
                }

                addedNum++;
            }

            return suggestedNameInParans;
        }

        /// <summary>
        /// Linear scan that returns the first entry whose Name equals name exactly
        /// (case-sensitive), or null if none does. Every entry must have a non-null Name, because
        /// Equals is called on it.
        /// </summary>
        public PDaqTaskSettings this[string name]
        {
            get
            {
                foreach(PDaqTaskSettings tsettings in this)
                {
                    if (tsettings.Name.Equals(name))
                    {
                        return tsettings;
                    }
                }
                return null;
            }
        }
        
        /// <summary>
        /// A different object with the same Name counts as equivalent. Returns -1 for null settings
        /// or when nothing matches.
        /// </summary>
        public int IndexOfEquivalent(PDaqTaskSettings settings)
        {
            if (settings == null)
                return -1;
            
            for (int i = 0; i < this.Count; i++)
                if (this[i].Name == settings.Name)
                    return i;
            
            return -1;
        }

    }

    /// <summary>
    /// Prompts are stored in insertion order, but the integer indexer and RemoveAt work in time
    /// order.
    /// </summary>
    [Serializable]
    public class PDaqPromptInfoList : List<PDaqPromptInfo>
    {
        new public PDaqPromptInfo this[int i]
        {
            get
            {
                // Every read copies and sorts the whole list, so each access costs a sort. foreach
                // and any call through a List<PDaqPromptInfo> reference still use insertion order,
                // because this indexer only hides the base one.
                List<PDaqPromptInfo> tprompts = new List<PDaqPromptInfo>();
                
                foreach (PDaqPromptInfo pfo in this)
                {
                    tprompts.Add(pfo);
                }
                // Prompts added at 5, 1 and 3 s give this[0] = the 1 s prompt and this[2] = the 5
                // s prompt. List.Sort is not stable, so prompts with equal TimeSec may come back
                // in either order.
                tprompts.Sort(delegate (PDaqPromptInfo a, PDaqPromptInfo b) { return a.TimeSec.CompareTo(b.TimeSec); });


                return tprompts[i];
            }
        }

        /// <summary>Removes the prompt at position i in time order, the order the indexer reads.</summary>
        new public void RemoveAt(int i)
        {
            // Remove deletes the first reference-equal occurrence, since Equals is not overridden
            // here, so exactly the object picked in time order is removed.
            Remove(this[i]);
        }
    }

    /// <summary>
    /// One timed instruction, with separate subject and operator text, an optional audio file, and
    /// UseTTS and UseBeep flags.
    /// </summary>
    [Serializable]
    public class PDaqPromptInfo
    {
        private float mTimeSec;
        private string mSubjectPromptText;
        private string mOperatorPromptText;
        private string mAudioFile;
        private bool mUseTTS;
        private bool mUseBeep;

        /// <summary>
        /// A new prompt sits at 1 s with no audio file and both flags off.
        /// </summary>
        public PDaqPromptInfo() : base()
        {
            SubjectPromptText = "Subject Instruction";
            OperatorPromptText = "Operator Instruction";
            AudioFile = null;
            UseTTS = false;
            UseBeep = false;
            TimeSec = 1.0F;
        }

        /// <summary>
        /// With TimeSec 2.5, operator text "Relax", UseTTS on and no audio, this gives "@ 2.5 sec:
        /// Relax (TTS)". The subject text and UseBeep are not shown, and the number is formatted
        /// with the current culture.
        /// </summary>
        public override string ToString()
        {
            return "@ " + TimeSec.ToString() + " sec: " + mOperatorPromptText +
                   (mUseTTS ? " (TTS)" : "") +
                   (mAudioFile != null ? " (sound)" : "");
        }

        public float TimeSec
        {
            get { return mTimeSec; }
            set { mTimeSec = value; }
        }

        public string SubjectPromptText
        {
            get { return mSubjectPromptText; }
            set { mSubjectPromptText = value; }
        }

        public string OperatorPromptText
        {
            get { return mOperatorPromptText; }
            set { mOperatorPromptText = value; }
        }

        public string AudioFile
        {
            get { return mAudioFile; }
            set { mAudioFile = value; }
        }

        public bool UseTTS
        {
            get { return mUseTTS; }
            set { mUseTTS = value; }
        }

        public bool UseBeep
        {
            get { return mUseBeep; }
            set { mUseBeep = value; }
        }
    }

    /// <summary>
    /// Base of every task type: it holds the common run options, prompts and per-sensor data and
    /// declares the members each task type must fill in.
    /// </summary>
    [Serializable]
    public abstract class PDaqTaskSettings
    {
        private string mName;
        private bool mCompleted;
        private KnownColor mColor;
        /// <summary>
        /// Field initializers run only on construction, so SetDeserializationDefaults sets the same
        /// values again for deserialized objects.
        /// </summary>
        private int mNumReps = 1;
        private string mStartTriggerProvider;
        private string mStopTriggerProvider;
        private bool mStartAcqImmediately;
        private bool mContinueToNextTaskAuto;
        private float mStartDelaySec;

        private bool mUseDefaultPrompts = true;
        private PDaqPromptInfoList mPromptList;
        
        private bool mCountdownAfterStop;
        private TimeSpan mCountdownAfterStopTime;

        /// <summary>
        /// Keyed by a sensor's UserAssignedName, as GetPerSensorData reads it. The constructors
        /// leave it null; only SetDeserializationDefaults creates one.
        /// </summary>
        public Base.SensorSettingsDictionary PerSensorData;

        public abstract void RestoreDefault();
        /// <summary>
        /// Clears results left from a previous run in task types that keep any; the base keeps
        /// none.
        /// </summary>
        public virtual void ResetNewRun()
        {
            
        }

        public abstract Control GetSettingsUI(PDaqTestMain mainTest);
        /// <summary>
        /// Returns readable problem messages, where an empty list means the task is usable.
        /// Implementations may also clear references they find stale before reporting them.
        /// </summary>
        public abstract List<string> Validate(PDaqTestMain mainTest);
        public abstract string GetDescription();
        public virtual PDaqPromptInfoList GetNominalPrompts()
        {
            return new PDaqPromptInfoList();
        }

        /// <summary>
        /// Used as an estimate of how long the task runs, independent of any recorded run.
        /// </summary>
        public abstract double GetNominalDurationSecs();

        public abstract Bitmap Icon
        {
            get;
        }

        public string Name
        {
            get { return mName; }
            set {  mName = value; }
        }

        public bool Completed
        {
            get { return mCompleted; }
            set { mCompleted = value; }
        }

        /// <summary>
        /// List controls therefore show tasks by Name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Stored as a KnownColor enum value, not a Color, which keeps it a plain serializable
        /// value.
        /// </summary>
        public KnownColor Color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        /// <summary>
        /// Unit for RMS window lengths: seconds or sample points.
        /// </summary>
        public enum TimeUnit
        {
            Seconds,
            Points
        }

        public string StartTriggerProvider
        {
            get { return mStartTriggerProvider; }
            set { mStartTriggerProvider = value; }
        }

        public string StopTriggerProvider
        {
            get { return mStopTriggerProvider; }
            set { mStopTriggerProvider = value; }
        }

        public bool StartAcqImmediately
        {
            get { return mStartAcqImmediately; }
            set { mStartAcqImmediately = value; }
        }

        public bool ContinueToNextTaskAuto
        {
            get { return mContinueToNextTaskAuto; }
            set { mContinueToNextTaskAuto = value; }
        }

        public float StartDelaySec
        {
            get { return mStartDelaySec; }
            set { mStartDelaySec = value; }
        }

        public int NumReps 
        {
            get { return mNumReps; }
            set { mNumReps = value; }
        }

        public bool UseDefaultPrompts
        {
            get { return mUseDefaultPrompts; }
            set { mUseDefaultPrompts = value; }
        }

        public PDaqPromptInfoList PromptList
        {
            get { return mPromptList; }
            set { mPromptList = value; }
        }

        public bool CountdownAfterStop
        {
            get { return mCountdownAfterStop; }
            set { mCountdownAfterStop = value; }
        }

        public TimeSpan CountdownAfterStopTime
        {
            get { return mCountdownAfterStopTime; }
            set { mCountdownAfterStopTime = value; }
        }

        /// <summary>
        /// Looks the sensor up by UserAssignedName. When there is no data or no entry it returns a
        /// new empty dictionary, so the result is never null, but edits to that new dictionary are
        /// not stored back.
        /// </summary>
        public Base.PerSensorSettingsDictionary GetPerSensorData (DF.SensorBase sensor)
        {
            if (PerSensorData == null)
                return new Base.PerSensorSettingsDictionary();
            
            if (PerSensorData.ContainsKey(sensor.UserAssignedName))
            {
                return PerSensorData[sensor.UserAssignedName];
            }
            return new Base.PerSensorSettingsDictionary();
        }

        /// <summary>
        /// Runs before stored values are read in, so only fields missing from the stream keep these
        /// values. RestoreDefault is virtual and applies the derived type's defaults first, but the
        /// assignments after it win. For example, the offset task's RestoreDefault sets
        /// StartAcqImmediately to true, and the next assignments set it back to false.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing()]
        private void SetDeserializationDefaults(System.Runtime.Serialization.StreamingContext context)
        {
                RestoreDefault();
                StartTriggerProvider = null;
                StopTriggerProvider = null;
                StartAcqImmediately = false;
                ContinueToNextTaskAuto = false;
                StartDelaySec = 0.0F;
                NumReps = 1;
                UseDefaultPrompts = true;
                PromptList = new PDaqPromptInfoList();
                CountdownAfterStop = false;
                CountdownAfterStopTime = new System.TimeSpan(0);
                PerSensorData = new Base.SensorSettingsDictionary();
        }

    }

    /// <summary>
    /// Live monitoring task with one feedback sensor, plotted raw, as RMS or both overlaid. By
    /// default it starts acquiring immediately.
    /// </summary>
    [Serializable]
    public class PDaqSetupMonitoringTaskSettings : PDaqTaskSettings
    {
        public double RMSWindowLength;
        public bool UseSlewRateLimiting;
        public TimeUnit RMSWindowTimeUnit;

        public enum PlotStyle
        {
            Raw,
            RMS,
            Overlaid
        }

        public PlotStyle OperatorPlotStyle;

        public DF.SensorBase SensorForFeedback;


        public PDaqSetupMonitoringTaskSettings()
            : base()
        {
            RestoreDefault();
        }

        public override void RestoreDefault()
        {
            RMSWindowTimeUnit = TimeUnit.Seconds;
            // Read from application preferences at each call, so later changes to preferences
            // affect only tasks reset afterwards.
            RMSWindowLength = Base.AppPrefs.Get().Prefs.DefaultRmsWindowWidth;
            OperatorPlotStyle = PlotStyle.Overlaid;
            StartAcqImmediately = true;

        }

        public override Control GetSettingsUI(PDaqTestMain mainTest)
        {
            return new PDaqTest.PDaqTaskSettingsUI.PDaqSetupMonitoringTSUI(mainTest, this);
        }

        public override System.Collections.Generic.List<string> Validate(PDaqTestMain mainTest)
        {
            System.Collections.Generic.List<string> brokenRef = new System.Collections.Generic.List<string>();
            // A feedback sensor that is no longer in the test's sensor list is cleared here, so
            // Validate changes state and then reports the missing sensor.
            if (!mainTest.TCD.PCC.Sensors.Contains(SensorForFeedback))
                SensorForFeedback = null;

            if (SensorForFeedback == null)
                brokenRef.Add(Name + " does not specify a sensor for feedback");
            
            
            return brokenRef;
        }

        /// <summary>
        /// The duration comes from preferences, not from any setting of this task.
        /// </summary>
        public override double GetNominalDurationSecs()
        {
            return Base.AppPrefs.Get().Prefs.DefaultPreviewDurationSec;
        }

        public override PDaqPromptInfoList GetNominalPrompts()
        {
            return new PDaqPromptInfoList();
        }

        public override Bitmap Icon
        {
            get { return PDaqTest.Properties.Resources.setupandverifyaux; }
        }

        /// <summary>
        /// Dereferences SensorForFeedback, so it needs a sensor set, as Validate checks. With Raw
        /// only the sensor and plot lines appear; otherwise a line such as "RMS window = 0.125 sec"
        /// follows.
        /// </summary>
        public override string GetDescription()
        {
            System.Text.StringBuilder desc = new System.Text.StringBuilder();
            desc.AppendLine("Feedback sensor = " + SensorForFeedback.UserAssignedName);
            switch (OperatorPlotStyle)
            {
                case PlotStyle.Overlaid:
                    desc.AppendLine("Plot style = overlaid");
                    break;
                case PlotStyle.Raw:
                    desc.AppendLine("Plot style = raw");
                    break;
                case PlotStyle.RMS:
                    desc.AppendLine("Plot style = RMS");
                    break;

            }
            if (OperatorPlotStyle != PlotStyle.Raw)
                desc.AppendLine("RMS window = " + RMSWindowLength.ToString() + " " + (RMSWindowTimeUnit == TimeUnit.Points ? "points" : "sec"));


            return desc.ToString();
        }


    }

    /// <summary>
    /// Shared settings for tasks that record an MVC value for one feedback sensor over several
    /// timed attempts. Subclasses differ in sensor kind, settings UI, icon and description.
    /// </summary>
    [Serializable]
    public abstract class PDaqAcquireMvcTaskSettings : PDaqTaskSettings
    {
        public int NumberOfAttempts;
        public int AttemptTime;
        public double RestTimeMin;

        public DF.SensorBase SensorForFeedback;

        public int chanIdex;

        /// <summary>
        /// Both stay null until a value is stored; ResetNewRun sets them back to null and clears
        /// ManuallyEnteredMVC.
        /// </summary>
        public float? AcquiredMvcValue;
        public float? AcquiredMvcOffset;

        public bool ManuallyEnteredMVC;

        /// <summary>
        /// Defaults are 3 attempts of 3 s with a rest time of 1 minute.
        /// </summary>
        public override void RestoreDefault()
        {
            NumberOfAttempts = 3;
            AttemptTime = 3;
            RestTimeMin = 1.0;
        }

        public override void ResetNewRun()
        {
            AcquiredMvcValue = null;
            AcquiredMvcOffset = null;
            ManuallyEnteredMVC = false;
        }

        public override double GetNominalDurationSecs()
        {
            // Each attempt adds 10 s to AttemptTime, matching the 5 s before and after it in
            // GetNominalPrompts. With the defaults this is 3 × (10 + 3) = 39 s. RestTimeMin is not
            // counted.
            return NumberOfAttempts * (10 + AttemptTime);
        }

        /// <summary>
        /// With the defaults, Pull/Relax pairs fall at 5/8, 18/21 and 31/34 s, and curTime ends at
        /// 39, which equals GetNominalDurationSecs.
        /// </summary>
        public override PDaqPromptInfoList GetNominalPrompts()
        {
            PDaqPromptInfoList prompts = new PDaqPromptInfoList();

            float curTime = 0.0F;
            for (int attempt = 1; attempt <= NumberOfAttempts; attempt++)
            {
                // 5 s lead-in before each Pull.
                curTime += 5;

                PDaqPromptInfo prompt = new PDaqPromptInfo();
                prompt.OperatorPromptText = "Pull!";
                prompt.SubjectPromptText = "Pull!";
                prompt.UseTTS = true;
                prompt.TimeSec = curTime;
                prompts.Add(prompt);
                curTime += AttemptTime;


                prompt = new PDaqPromptInfo();
                prompt.OperatorPromptText = "Relax";
                prompt.SubjectPromptText = "Relax";
                prompt.UseTTS = true;
                prompt.TimeSec = curTime;
                prompts.Add(prompt);
                // 5 s after Relax; together with the next lead-in this leaves 10 s between a Relax
                // and the next Pull.
                curTime += 5;
            }

            return prompts;

        }

        /// <summary>
        /// Needs a non-null SensorForFeedback. "g3" keeps three significant digits, so 123.456
        /// prints as "123".
        /// </summary>
        public override string GetDescription()
        {
            System.Text.StringBuilder desc = new System.Text.StringBuilder();
            desc.AppendLine("Feedback sensor = " + SensorForFeedback.UserAssignedName);
            if (AcquiredMvcValue.HasValue)
                desc.AppendLine("MVC Value = " + AcquiredMvcValue.Value.ToString("g3") + " " + SensorForFeedback.Units());
            else
                desc.AppendLine("No MVC value stored.");

            if (AcquiredMvcOffset.HasValue)
                desc.AppendLine("MVC Offset = " + AcquiredMvcOffset.Value.ToString("g3") + " " + SensorForFeedback.Units());
            else
                desc.AppendLine("Mo MVC offset stored.");

            if (ManuallyEnteredMVC)
                desc.AppendLine("MVC was manually entered.");


            desc.AppendLine("Number of attempts = " + NumberOfAttempts);
            desc.AppendLine("Attempt time (sec) = " + AttemptTime);
            desc.AppendLine("Rest time (min) = " + RestTimeMin);

            return desc.ToString();
        }

    }

    /// <summary>
    /// MVC task whose settings UI opens in Fixed mode. Its description leaves out the manual-entry
    /// line and the attempt counts that the base description adds.
    /// </summary>
    [Serializable]
    public class PDaqFixedMVCTaskSettings : PDaqAcquireMvcTaskSettings
    {
        public PDaqFixedMVCTaskSettings()
            : base()
        {
            RestoreDefault();
        }

        public override Control GetSettingsUI(PDaqTestMain mainTest)
        {
            return new PDaqTest.PDaqTaskSettingsUI.PDaqAcquireMvcTSUI(mainTest, this, PDaqTaskSettingsUI.PDaqAcquireMvcTSUI.MvcSensorType.Fixed);  
        }

        public override System.Collections.Generic.List<string> Validate(PDaqTestMain mainTest)
        {
            System.Collections.Generic.List<string> brokenRef = new System.Collections.Generic.List<string>();

            if (!mainTest.TCD.PCC.Sensors.Contains(SensorForFeedback))
                SensorForFeedback = null;

            if (SensorForFeedback == null)
                brokenRef.Add(Name + " does not specify a sensor for feedback");


            return brokenRef;

        }

        public override string GetDescription()
        {
            System.Text.StringBuilder desc = new System.Text.StringBuilder();
            desc.AppendLine("Feedback sensor = " + SensorForFeedback.UserAssignedName);
            if (AcquiredMvcValue.HasValue)
                desc.AppendLine("MVC Value = " + AcquiredMvcValue.Value.ToString("g3") + " " + SensorForFeedback.Units());
            else
                desc.AppendLine("No MVC value stored.");

            if (AcquiredMvcOffset.HasValue)
                desc.AppendLine("MVC Offset = " + AcquiredMvcOffset.Value.ToString("g3") + " " + SensorForFeedback.Units());
            else
                desc.AppendLine("Mo MVC offset stored.");


            return desc.ToString();
        }

        public override Bitmap Icon
        {
            get
            {
                return PDaqTest.Properties.Resources.mvc_fixed;
            }
        }
    
    }

    /// <summary>
    /// MVC task with an EMG settings UI and its own RMS window settings.
    /// </summary>
    [Serializable]
    public class PDaqAcquireMvcRmsTaskSettings : PDaqAcquireMvcTaskSettings
    {
        public double RMSWindowLength;
        public TimeUnit RMSWindowTimeUnit;
        public bool UseSlewRateLimiting;

        public PDaqAcquireMvcRmsTaskSettings()
            : base()
        {
            RestoreDefault();
        }

        public override void RestoreDefault()
        {
            // The base attempt defaults are set first, then the RMS window values.
            base.RestoreDefault();
            RMSWindowTimeUnit = TimeUnit.Seconds;
            RMSWindowLength = Base.AppPrefs.Get().Prefs.DefaultRmsWindowWidth;
        }

        public override Control GetSettingsUI(PDaqTestMain mainTest)
        {
            return new PDaqTest.PDaqTaskSettingsUI.PDaqAcquireMvcTSUI(mainTest, this, PDaqTaskSettingsUI.PDaqAcquireMvcTSUI.MvcSensorType.EMG);
            
        }

        public override System.Collections.Generic.List<string> Validate(PDaqTestMain mainTest)
        {
            System.Collections.Generic.List<string> brokenRef = new System.Collections.Generic.List<string>();

            if (!mainTest.TCD.PCC.Sensors.Contains(SensorForFeedback))
                SensorForFeedback = null;
            
            if (SensorForFeedback == null)
                brokenRef.Add(Name + " does not specify a sensor for feedback");


            return brokenRef;
        }

        public override string GetDescription()
        {
            // Seeded with the base text, so the RMS window line comes last.
            System.Text.StringBuilder desc = new System.Text.StringBuilder(base.GetDescription());
            desc.AppendLine("RMS window = " + RMSWindowLength.ToString() + " " + (RMSWindowTimeUnit == TimeUnit.Points ? "points" : "sec"));
            return desc.ToString();
        }

        public override Bitmap Icon
        {
            get
            {
                return PDaqTest.Properties.Resources.mvc_rms;
            }
        }

    }

    /// <summary>
    /// MVC task with a Force settings UI, using the base description unchanged.
    /// </summary>
    [Serializable]
    public class PDaqAcquireMvcForceTaskSettings : PDaqAcquireMvcTaskSettings
    {
        public PDaqAcquireMvcForceTaskSettings()
            : base()
        {
            RestoreDefault();
        }

        public override Control GetSettingsUI(PDaqTestMain mainTest)
        {
            return new PDaqTest.PDaqTaskSettingsUI.PDaqAcquireMvcTSUI(mainTest, this, PDaqTaskSettingsUI.PDaqAcquireMvcTSUI.MvcSensorType.Force);
        }

        public override System.Collections.Generic.List<string> Validate(PDaqTestMain mainTest)
        {
            System.Collections.Generic.List<string> brokenRef = new System.Collections.Generic.List<string>();

            if (!mainTest.TCD.PCC.Sensors.Contains(SensorForFeedback))
                SensorForFeedback = null;

            if (SensorForFeedback == null)
                brokenRef.Add(Name + " does not specify a sensor for feedback");


            return brokenRef;
        }

        public override Bitmap Icon
        {
            get
            {
                return PDaqTest.Properties.Resources.mvc_force;
            }
        }
    }

    /// <summary>
    /// Short task with a single zero-offset prompt and no settings of its own.
    /// </summary>
    [Serializable]
    public class PDaqOffsetCompensateTaskSettings : PDaqTaskSettings
    {
        public PDaqOffsetCompensateTaskSettings()
            :base()
        {
            RestoreDefault();
        }

        public override void RestoreDefault()
        {
            // The only default this task changes.
            StartAcqImmediately = true;
        }

        public override double GetNominalDurationSecs()
        {
            return 2.0;
        }

        /// <summary>
        /// One prompt at 0 s, spoken through UseTTS.
        /// </summary>
        public override PDaqPromptInfoList GetNominalPrompts()
        {
            PDaqPromptInfoList prompts = new PDaqPromptInfoList();
            PDaqPromptInfo prompt = new PDaqPromptInfo();
            prompt.OperatorPromptText = "Place all sensors in a zero-offset position.";
            prompt.SubjectPromptText = "Place all sensors in a zero-offset position.";
            prompt.UseTTS = true;
            prompt.TimeSec = 0.0F;
            prompts.Add(prompt);
            return prompts;
        }

        public override Control GetSettingsUI(PDaqTestMain mainTest)
        {
            return new Label() { Text = "This task has no user-configurable settings", AutoSize = true }; // A placeholder
        }

        public override System.Collections.Generic.List<string> Validate(PDaqTestMain mainTest)
        {
            return new List<string>(); // Nothing to proscribe
        }

        public override string GetDescription()
        {
            return "Offset Compensation";
        }

        public override Bitmap Icon
        {
            get { return PDaqTest.Properties.Resources.offset_compensate; }
        }
    }

    /// <summary>
    /// Per-sensor options for the subject: RMS windowing and optional normalization against an MVC
    /// task.
    /// </summary>
    [Serializable]
    public class SubjectSensorSettings
    {
        public double RMSWindowLength = 0.125;
        public bool doAcRms;
        public DF.SensorBase Sensor;
        public bool UseNormalization;
        public PDaqAcquireMvcTaskSettings MVCSettings;
        public PDaqTaskSettings.TimeUnit RMSWindowTimeUnit;

        public SubjectSensorSettings()
        {
            // Replaces the 0.125 initializer with the preference value as soon as the object is
            // constructed.
            RMSWindowLength = Base.AppPrefs.Get().Prefs.DefaultRmsWindowWidth;
        }


        /// <summary>
        /// With normalization on and no MVC task this gives "Normalized against unspecified task".
        /// </summary>
        public string GetDescription()
        {
            if (UseNormalization)
                return "Normalized against " + (MVCSettings != null ? MVCSettings.Name : "unspecified task");
            else
                return "Not normalized";
        }
    }


    [Serializable]
    public class SubjectSensorSettingsList : List<SubjectSensorSettings>
    {
        /// <summary>
        /// Matches by SameUserAssignedNameAs rather than by reference and returns the first match
        /// or null. Every entry needs a non-null Sensor.
        /// </summary>
        public SubjectSensorSettings FindSettingsForSensor(DF.SensorBase inSensorBase)
        {
            foreach (SubjectSensorSettings tsettings in this)
            {
                if (tsettings.Sensor.SameUserAssignedNameAs(inSensorBase))
                {
                    return tsettings;
                }
            }
            return null;
        }

    }
}
