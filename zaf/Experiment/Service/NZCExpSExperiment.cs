/*
 * Opens an experiment from its XML file and keeps its measurement types, variables, trials,
 * subjects and measurements. Open checks that the file exists, loads the XML and lets Read parse
 * the root in a fixed order: name, thresholds, measurement types, data selection, variables,
 * grouping variables, compared parameters and then trials. It then loads each video trial's
 * measurement data from a folder beside the file, computes subject statistics and closes the data.
 * Group statistics are computed lazily by the GroupStatistics property, guarded by a dirty flag
 * that the grouping setters raise. Each change is announced through the event mediator, when there
 * is one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Melbelor.ZAF.Activity.Service;
using Melbelor.ZAF.Activity.Service.DataClasses;
using Melbelor.ZAF.Analysis.Service;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;
using Melbelor.ZAF.Cardiology.Service.DataClasses;
using Melbelor.ZAF.Flow.Service.DataClasses;
using Melbelor.ZAF.Morphology.Service;
using Melbelor.ZAF.Morphology.Service.DataClasses;
using Melbelor.ZAF.Text;
using Melbelor.ZAF.VariableList.Service;
using Melbelor.ZAF.VariableList.Service.DataClasses;

namespace Melbelor.ZAF.Experiment.Service
{
    /// <summary>
    /// An experiment opened from its experiment file: its variables, trials, subjects and
    /// measurements, the statistics of its trials, and the grouping of its subjects.
    /// </summary>
    public class NZCExpSExperiment
    {
        #region Data Members

        /// <summary>
        /// May be null; Send then drops every event, so the experiment still works without
        /// listeners.
        /// </summary>
        private readonly NZCBaseSEventMediator m_eventMediator;
        /// <summary>
        /// The experiment's own selected measurement types in file order; this is a different list
        /// from the data selection profile, and GetDataSelectedSubjects needs a type to be in both.
        /// </summary>
        private readonly List<MeasurementType> m_lstMeasurementTypes = new List<MeasurementType>();
        private readonly List<NZCVlstSVariable> m_lstVariables = new List<NZCVlstSVariable>();
        /// <summary>
        /// Trials in file order, of every measurement type; Read makes the first video trial among
        /// them the active one.
        /// </summary>
        private readonly List<NZCBaseSTrialBase> m_lstTrials = new List<NZCBaseSTrialBase>();
        /// <summary>
        /// Parameter numbers or morphology variable IDs read from the Comparison element; being a
        /// set, adding an ID that is already there changes nothing.
        /// </summary>
        private readonly HashSet<long> m_setParametersShownInComparison = new HashSet<long>();
        /// <summary>
        /// Returned by GetVariable for IDNone but never added to m_lstVariables, so it does not
        /// appear in GetVariablesOfType or in the per-measurement-type lists.
        /// </summary>
        private readonly NZCVlstSVariable m_variableNone;
        /// <summary>
        /// Cache filled by the GroupStatistics getter; it stays null until that getter runs for the
        /// first time.
        /// </summary>
        private Dictionary<Tuple<string, string>, NZCAnaSGroupStatistics> m_dicGroupStatistics;
        /// <summary>
        /// Starts true, so the first read of GroupStatistics computes the groups.
        /// </summary>
        private bool m_bGroupStatisticsDirty = true;

        #endregion // Data Members

        #region Construction

        private NZCExpSExperiment(string strFilePath, NZCBaseSEventMediator eventMediator)
        {
            // Stored as a full path so that the folders taken from it for videos, images and
            // measurement data are absolute, even if the current directory changes later.
            FilePath = Path.GetFullPath(strFilePath);
            m_eventMediator = eventMediator;
            ActivitySettings = new NZCActSActivitySettings();
            m_variableNone = new NZCVlstSVariable(NZCVlstSVariable.IDNone, NZCTxtStrings.ValueNone,
                VariableType.Independent, VariableValueType.PredefinedValue, VariableScope.TrackVariable);
        }

        /// <summary>
        /// Opens an experiment file and computes the statistics of its trials from their
        /// measurement data. A missing file throws FileNotFoundException; a file that can't be
        /// read as an experiment throws InvalidDataException.
        /// </summary>
        public static NZCExpSExperiment Open(string strFilePath, NZCBaseSEventMediator eventMediator)
        {
            // File.Exists also gives false for a null or malformed path or for a file the caller
            // may not read, so those cases throw FileNotFoundException here too.
            if (!File.Exists(strFilePath))
            {
                throw new FileNotFoundException("The experiment file does not exist.", strFilePath);
            }
            // Built before the XML is read because ReadTrial and GetTrialMeasurementDataFolder
            // resolve file names against FilePath.
            NZCExpSExperiment experiment = new NZCExpSExperiment(strFilePath, eventMediator);
            XDocument document;
            try
            {
                // Only XML syntax errors are wrapped; other I/O errors raised by the load reach
                // the caller unchanged.
                document = XDocument.Load(strFilePath);
            }
            catch (XmlException ex)
            {
                throw new InvalidDataException(strFilePath + ": " + ex.Message, ex);
            }
            // Read throws InvalidDataException at the first missing attribute or unparsable value,
            // so Open never returns a half-read experiment.
            experiment.Read(document.Root);
            // Needs the trials and subjects created by Read, and the trial folders that depend on
            // FilePath.
            experiment.ComputeTrialStatistics();
            return experiment;
        }

        #endregion // Construction

        #region Properties

        public string FilePath { get; private set; }

        public string Name { get; private set; }

        public NZCActSActivitySettings ActivitySettings { get; private set; }

        public NZCExpSDataSelectionProfile ActiveDataSelectionProfile { get; private set; }

        /// <summary>
        /// The trial whose video is shown: the first video trial when the experiment is opened,
        /// or null when it has none.
        /// </summary>
        public NZCBaseSVideoTrialBase ActiveTrial { get; private set; }

        public long GroupIndependentVariableID1 { get; private set; }

        public long GroupIndependentVariableID2 { get; private set; }

        /// <summary>
        /// The values of the first grouping variable found among the data-selected subjects; empty
        /// when there is no first grouping variable.
        /// </summary>
        public List<string> GroupIndependentVariableValuesID1
        {
            // Recomputed on every read from all data-selected subjects; it is not cached.
            get { return GetGroupVariableValues(GroupIndependentVariableID1, GetAllDataSelectedSubjects()); }
        }

        /// <summary>
        /// The values of the second grouping variable found among the data-selected subjects;
        /// empty when there is no second grouping variable.
        /// </summary>
        public List<string> GroupIndependentVariableValuesID2
        {
            get { return GetGroupVariableValues(GroupIndependentVariableID2, GetAllDataSelectedSubjects()); }
        }

        /// <summary>
        /// The statistics of every group, computed when they are dirty, after which
        /// GroupStatisticsCompleted is sent.
        /// </summary>
        public Dictionary<Tuple<string, string>, NZCAnaSGroupStatistics> GroupStatistics
        {
            get
            {
                // Set by SetGroupStatisticsDirty and SetGroupIndependentVariables, and true for a
                // new experiment.
                if (m_bGroupStatisticsDirty)
                {
                    m_dicGroupStatistics = ComputeGroupStatistics();
                    // Cleared before the event is sent, so a handler that reads GroupStatistics
                    // gets the cached groups instead of starting another computation.
                    m_bGroupStatisticsDirty = false;
                    Send(ApplicationEvent.GroupStatisticsCompleted, null);
                }
                return m_dicGroupStatistics;
            }
        }

        #endregion // Properties

        #region Measurement types and variables

        /// <summary>
        /// Checks the experiment's selected measurement types, not the active data selection
        /// profile.
        /// </summary>
        public bool IsMeasurementTypeSelected(MeasurementType eMeasurementType)
        {
            return m_lstMeasurementTypes.Contains(eMeasurementType);
        }

        public int GetNumberOfSelectedMeasurementTypes()
        {
            return m_lstMeasurementTypes.Count;
        }

        /// <summary>
        /// The variable with the given ID; IDNone gives the none variable, an unknown ID null.
        /// </summary>
        public NZCVlstSVariable GetVariable(long lID)
        {
            // IDNone is answered before the list search, because the none variable is never in
            // m_lstVariables.
            if (lID == NZCVlstSVariable.IDNone)
            {
                return m_variableNone;
            }
            // When two variables share an ID, the one read first wins; an unknown ID gives null.
            return m_lstVariables.FirstOrDefault(v => v.ID == lID);
        }

        public ReadOnlyCollection<NZCVlstSVariable> GetVariablesOfType(VariableType eType)
        {
            // Builds a new list each call, so later changes to the variables are not reflected in
            // a collection already returned.
            return m_lstVariables.Where(v => IsOfType(v, eType)).ToList().AsReadOnly();
        }

        /// <summary>
        /// The variables of the given type that are selected for the given measurement type.
        /// </summary>
        public NZCVlstClVariableList GetVariablesSelectedForMeasurementType(VariableType eType, MeasurementType eMeasurementType)
        {
            // Uses the same type test as GetVariablesOfType, so DepVariable selects frequency and
            // qualification variables here too.
            return new NZCVlstClVariableList(m_lstVariables.Where(v => IsOfType(v, eType) &&
                v.SelectedMeasurementTypes.Contains(eMeasurementType)));
        }

        private static bool IsOfType(NZCVlstSVariable variable, VariableType eType)
        {
            // DepVariable groups two stored types: a frequency variable matches both Frequency and
            // DepVariable, while every other type matches only itself.
            if (eType == VariableType.DepVariable)
            {
                return variable.Type == VariableType.Frequency || variable.Type == VariableType.Qualification;
            }
            return variable.Type == eType;
        }

        #endregion // Measurement types and variables

        #region Subjects and trials

        /// <summary>
        /// The subjects of the trials of a measurement type, when the active data selection
        /// profile selects it; iNumberOfSubjects is the number returned.
        /// </summary>
        public List<NZCBaseSSubjectBase> GetDataSelectedSubjects(MeasurementType eMeasurementType, out int iNumberOfSubjects)
        {
            List<NZCBaseSSubjectBase> lstSubjects = new List<NZCBaseSSubjectBase>();
            // A measurement type gives subjects only when the experiment selects it and the active
            // data selection profile also selects it; otherwise the list is empty and the count 0.
            if (IsMeasurementTypeSelected(eMeasurementType) && ActiveDataSelectionProfile.GetMeasurementIsSelected(eMeasurementType))
            {
                // Trials are matched by class through GetMeasurementType, not by the type
                // attribute in the file.
                foreach (NZCBaseSTrialBase trial in m_lstTrials.Where(t => GetMeasurementType(t) == eMeasurementType))
                {
                    lstSubjects.AddRange(trial.Subjects);
                }
            }
            // The count is simply the length of the returned list.
            iNumberOfSubjects = lstSubjects.Count;
            return lstSubjects;
        }

        /// <summary>
        /// The folder beside the experiment file that holds the measurement data files of a
        /// measurement type.
        /// </summary>
        public string GetTrialMeasurementDataFolder(MeasurementType eMeasurementType)
        {
            // A subfolder named after the enum value, in the folder of the experiment file: for an
            // experiment at folder\exp.xml, Cardiology gives folder\Cardiology.
            return Path.Combine(Path.GetDirectoryName(FilePath), eMeasurementType.ToString());
        }

        public void SelectActiveActivityTrial(NZCActSActivityTrial trial)
        {
            SelectActiveTrial(trial);
        }

        public void SelectActiveCardiologyTrial(NZCCrdSCardiologyTrial trial)
        {
            SelectActiveTrial(trial);
        }

        public void SelectActiveFlowTrial(NZCFlwSFlowTrial trial)
        {
            SelectActiveTrial(trial);
        }

        /// <summary>
        /// Makes a trial the active one and sends ActiveTrialChanged, so its video is shown.
        /// </summary>
        private void SelectActiveTrial(NZCBaseSVideoTrialBase trial)
        {
            // Set before the event is sent, so handlers already see the new trial in ActiveTrial.
            ActiveTrial = trial;
            Send(ApplicationEvent.ActiveTrialChanged, new NZCBaseSEventHint<NZCBaseSVideoTrialBase>(trial));
        }

        public static MeasurementType GetMeasurementType(NZCBaseSTrialBase trial)
        {
            // Tested class by class; any trial that is not cardiology, flow or morphology,
            // activity trials included, counts as Activity.
            if (trial is NZCCrdSCardiologyTrial)
            {
                return MeasurementType.Cardiology;
            }
            if (trial is NZCFlwSFlowTrial)
            {
                return MeasurementType.Flow;
            }
            if (trial is NZCMphSMorphologyTrial)
            {
                return MeasurementType.Morphology;
            }
            return MeasurementType.Activity;
        }

        #endregion // Subjects and trials

        #region Grouping and comparison

        /// <summary>
        /// Sets the two grouping variables, marks the group statistics dirty and sends
        /// ExperimentSettingsChanged.
        /// </summary>
        public void SetGroupIndependentVariables(long lID1, long lID2)
        {
            // Both IDs are replaced together; IDNone stands for no grouping variable at that
            // position.
            GroupIndependentVariableID1 = lID1;
            GroupIndependentVariableID2 = lID2;
            // Only marks the groups dirty; they are computed on the next read of GroupStatistics,
            // after ExperimentSettingsChanged has gone out.
            SetGroupStatisticsDirty();
            Send(ApplicationEvent.ExperimentSettingsChanged, null);
        }

        public void SetGroupStatisticsDirty()
        {
            m_bGroupStatisticsDirty = true;
        }

        /// <summary>
        /// Whether a parameter (0 to 9) or morphology variable (by its ID) is shown in the
        /// comparison.
        /// </summary>
        public bool GetShowParameterInComparison(long lParameterID)
        {
            return m_setParametersShownInComparison.Contains(lParameterID);
        }

        /// <summary>
        /// Shows or hides a parameter in the comparison; a change sends
        /// GroupStatisticsValueChanged.
        /// </summary>
        public void SetShowParameterInComparison(long lParameterID, bool bShow)
        {
            // HashSet Add and Remove return false when nothing changes, so showing a shown
            // parameter or hiding a hidden one sends no event.
            bool bChanged = bShow ? m_setParametersShownInComparison.Add(lParameterID) : m_setParametersShownInComparison.Remove(lParameterID);
            if (bChanged)
            {
                Send(ApplicationEvent.GroupStatisticsValueChanged, null);
            }
        }

        private List<string> GetGroupVariableValues(long lVariableID, List<NZCBaseSSubjectBase> lstSubjects)
        {
            NZCVlstSVariable variable = GetVariable(lVariableID);
            // IDNone, or an ID that no variable has, counts as no grouping variable and gives an
            // empty list, which ComputeGroupStatistics takes as a missing variable.
            if (lVariableID == NZCVlstSVariable.IDNone || variable == null)
            {
                return new List<string>();
            }
            List<string> lstFound = lstSubjects.Select(s => s.GetVariableValue(lVariableID)).Distinct().ToList();
            // Predefined values keep the variable's order; other values follow in the order found.
            List<string> lstValues = variable.PredefinedValueStrings.Where(lstFound.Contains).ToList();
            // With predefined values wt, mut, het and found values het, x, wt, the result is wt,
            // het, x: predefined values that were never found are left out.
            lstValues.AddRange(lstFound.Where(v => !lstValues.Contains(v)));
            return lstValues;
        }

        private List<NZCBaseSSubjectBase> GetAllDataSelectedSubjects()
        {
            List<NZCBaseSSubjectBase> lstSubjects = new List<NZCBaseSSubjectBase>();
            int iCount;
            // Every enum value is tried, and GetDataSelectedSubjects returns nothing for
            // unselected types; the count it gives is not needed here.
            foreach (MeasurementType eType in Enum.GetValues(typeof(MeasurementType)))
            {
                lstSubjects.AddRange(GetDataSelectedSubjects(eType, out iCount));
            }
            return lstSubjects;
        }

        /// <summary>
        /// One group for every combination of the values of the two grouping variables, empty
        /// groups included; a missing variable contributes the none value.
        /// </summary>
        private Dictionary<Tuple<string, string>, NZCAnaSGroupStatistics> ComputeGroupStatistics()
        {
            // One subject list is used for both the value lists and the group filters, so every
            // group is built from the same subjects.
            List<NZCBaseSSubjectBase> lstSubjects = GetAllDataSelectedSubjects();
            List<string> lstValues1 = GetGroupVariableValues(GroupIndependentVariableID1, lstSubjects);
            List<string> lstValues2 = GetGroupVariableValues(GroupIndependentVariableID2, lstSubjects);
            // Remembered before the none value is added below, because after that both lists are
            // never empty.
            bool bHasVariable1 = lstValues1.Count > 0;
            bool bHasVariable2 = lstValues2.Count > 0;
            if (!bHasVariable1)
            {
                // A missing variable gets the single value none, so the loops below still run once
                // for it and the key has two parts.
                lstValues1.Add(NZCTxtStrings.ValueNone);
            }
            if (!bHasVariable2)
            {
                lstValues2.Add(NZCTxtStrings.ValueNone);
            }
            // Each group's statistics are given the morphology dependent variables (frequency and
            // qualification) selected for morphology.
            List<NZCVlstSVariable> lstMorphologyVariables = GetVariablesSelectedForMeasurementType(VariableType.DepVariable, MeasurementType.Morphology);
            Dictionary<Tuple<string, string>, NZCAnaSGroupStatistics> dicGroups = new Dictionary<Tuple<string, string>, NZCAnaSGroupStatistics>();
            foreach (string strValue1 in lstValues1)
            {
                foreach (string strValue2 in lstValues2)
                {
                    // A missing variable does not filter; with values a, b for variable 1 and no
                    // variable 2, keys (a, none) and (b, none) are built, each with the subjects
                    // whose variable 1 value is a or b.
                    List<NZCBaseSSubjectBase> lstGroupSubjects = lstSubjects.Where(s =>
                        (!bHasVariable1 || s.GetVariableValue(GroupIndependentVariableID1) == strValue1) &&
                        (!bHasVariable2 || s.GetVariableValue(GroupIndependentVariableID2) == strValue2)).ToList();
                    // Groups with no subjects are stored too, so every combination of values has
                    // an entry.
                    dicGroups[Tuple.Create(strValue1, strValue2)] = new NZCAnaSGroupStatistics(lstGroupSubjects, lstMorphologyVariables);
                }
            }
            return dicGroups;
        }

        #endregion // Grouping and comparison

        #region Reading

        private void Send(ApplicationEvent e, NZCBaseSEventHintBase hint)
        {
            // Without a mediator the event is simply not sent.
            if (m_eventMediator != null)
            {
                m_eventMediator.Send(e, hint);
            }
        }

        /// <summary>
        /// Loads the measurement data of every video trial, computes the statistics of its
        /// subjects and closes the data again.
        /// </summary>
        private void ComputeTrialStatistics()
        {
            // Only video trials have measurement data files; morphology trials are skipped.
            foreach (NZCBaseSVideoTrialBase trial in m_lstTrials.OfType<NZCBaseSVideoTrialBase>())
            {
                // Subject statistics read measurement values, so the data must be loaded before
                // ComputeStatistics runs.
                trial.LoadMeasurementData(GetTrialMeasurementDataFolder(GetMeasurementType(trial)));
                foreach (NZCBaseSSubjectBase subject in trial.Subjects)
                {
                    subject.ComputeStatistics();
                }
                // Closed per trial once its subjects are done, so the data of at most one trial is
                // open at a time.
                trial.CloseMeasurementData();
            }
        }

        private void Read(XElement root)
        {
            // Name and both thresholds are required; a missing or non-numeric one throws.
            Name = GetAttribute(root, "name");
            ActivitySettings.ActivityOnsetThreshold = GetDouble(root, "onsetThreshold");
            ActivitySettings.ActivityOffsetThreshold = GetDouble(root, "offsetThreshold");
            // A missing MeasurementTypes element gives no types rather than an error.
            m_lstMeasurementTypes.AddRange(GetEnums<MeasurementType>(root, "MeasurementTypes"));
            // A missing DataSelection element gives a profile that selects nothing, so no subjects
            // are data-selected.
            ActiveDataSelectionProfile = new NZCExpSDataSelectionProfile(GetEnums<MeasurementType>(root, "DataSelection"));
            foreach (XElement element in root.Elements("Variable"))
            {
                NZCVlstSVariable variable = new NZCVlstSVariable(GetLong(element, "id"), GetAttribute(element, "name"),
                    GetEnum<VariableType>(element, "type"), GetEnum<VariableValueType>(element, "valueType"), VariableScope.TrackVariable);
                // The morphology kind is optional; only variables that carry it get a Tag.
                if (element.Attribute("morphology") != null)
                {
                    variable.Tag = GetEnum<MorphologyVariableType>(element, "morphology");
                }
                variable.PredefinedValues.AddRange(element.Elements("PredefinedValue").Select(v => new NZCVlstSPredefinedValue(v.Value)));
                // The attribute is required but may be empty, which selects the variable for no
                // measurement type.
                variable.SelectedMeasurementTypes.AddRange(ParseEnums<MeasurementType>(GetAttribute(element, "measurementTypes")));
                m_lstVariables.Add(variable);
            }
            // Not checked against the variables read above; an unknown ID later counts as no
            // grouping variable.
            GroupIndependentVariableID1 = GetOptionalVariableID(root, "groupVariable1");
            GroupIndependentVariableID2 = GetOptionalVariableID(root, "groupVariable2");
            // Splitting with a null separator array splits on whitespace, and empty entries are
            // dropped; a missing element gives no IDs.
            foreach (string strID in (GetText(root, "Comparison") ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                m_setParametersShownInComparison.Add(ParseLong(strID, "Comparison"));
            }
            foreach (XElement element in root.Elements("Trial"))
            {
                m_lstTrials.Add(ReadTrial(element));
            }
            // Null when the experiment has no video trials.
            ActiveTrial = m_lstTrials.OfType<NZCBaseSVideoTrialBase>().FirstOrDefault();
        }

        private static long GetOptionalVariableID(XElement element, string strName)
        {
            // A missing attribute means no grouping variable; a present one must hold a whole
            // number.
            return element.Attribute(strName) == null ? NZCVlstSVariable.IDNone : GetLong(element, strName);
        }

        private NZCBaseSTrialBase ReadTrial(XElement element)
        {
            // The type attribute must hold exactly one measurement type name.
            MeasurementType eType = GetEnum<MeasurementType>(element, "type");
            string strFolder = Path.GetDirectoryName(FilePath);
            NZCBaseSTrialBase trial;
            if (eType == MeasurementType.Morphology)
            {
                NZCMphSMorphologyTrial trialMorphology = new NZCMphSMorphologyTrial();
                // Image and video names are resolved against the folder of the experiment file;
                // Path.Combine returns the second part unchanged when it is already rooted.
                trialMorphology.ImageFilePath = Path.Combine(strFolder, GetAttribute(element, "image"));
                trialMorphology.CalibrationProfile = new NZCMphSCalibrationProfile();
                trialMorphology.CalibrationProfile.MicrometersPerPixel = GetDouble(element, "micrometersPerPixel");
                trial = trialMorphology;
            }
            else
            {
                // Activity and Cardiology get their own trial classes; every other non-morphology
                // type gets a flow trial.
                NZCBaseSVideoTrialBase trialVideo = eType == MeasurementType.Activity ? new NZCActSActivityTrial() :
                    eType == MeasurementType.Cardiology ? (NZCBaseSVideoTrialBase)new NZCCrdSCardiologyTrial() : new NZCFlwSFlowTrial();
                trialVideo.VideoFilePath = Path.Combine(strFolder, GetAttribute(element, "video"));
                trialVideo.VideoWidth = (int)GetLong(element, "width");
                trialVideo.VideoHeight = (int)GetLong(element, "height");
                trialVideo.VideoFrameRate = GetDouble(element, "frameRate");
                // All video trials share the experiment's ActivitySettings object, so the
                // thresholds read in Read apply to each of them.
                trialVideo.ActivitySettings = ActivitySettings;
                trial = trialVideo;
            }
            trial.Name = GetAttribute(element, "name");
            foreach (XElement elementSubject in element.Elements("Subject"))
            {
                // The subject class follows the trial's type, with morphology as the last case.
                NZCBaseSSubjectBase subject = eType == MeasurementType.Activity ? new NZCActSActivitySubject() :
                    eType == MeasurementType.Cardiology ? new NZCCrdSCardiologySubject() :
                    eType == MeasurementType.Flow ? (NZCBaseSSubjectBase)new NZCFlwSFlowSubject() : new NZCMrphSMorphologySubject();
                subject.Name = GetAttribute(elementSubject, "name");
                // Set before the measurements are read, because a measurement reaches the trial
                // through its subject, for example to get the video frame rate.
                subject.Trial = trial;
                foreach (XElement elementValue in elementSubject.Elements("Value"))
                {
                    subject.SetVariableValue(GetLong(elementValue, "variable"), elementValue.Value);
                }
                foreach (XElement elementMeasurement in elementSubject.Elements("Measurement"))
                {
                    subject.Measurements.Add(ReadMeasurement(elementMeasurement, eType, subject));
                }
                // Added only after its values and measurements are read, so a failure leaves it
                // out of the trial.
                trial.Subjects.Add(subject);
            }
            return trial;
        }

        private static NZCBaseSMeasurementBase ReadMeasurement(XElement element, MeasurementType eType, NZCBaseSSubjectBase subject)
        {
            // Activity and Cardiology get their own measurement classes; every other type gets a
            // flow measurement.
            NZCBaseSShapeMeasurementBase measurement = eType == MeasurementType.Activity ? new NZCActSActivityMeasurement() :
                eType == MeasurementType.Cardiology ? (NZCBaseSShapeMeasurementBase)new NZCCrdSCardiologyMeasurement() : new NZCFlwSFlowMeasurement();
            measurement.Name = GetAttribute(element, "name");
            measurement.Subject = subject;
            measurement.ShapeType = GetEnum<ShapeType>(element, "shape");
            measurement.StartFrame = GetLong(element, "start");
            measurement.StopFrame = GetLong(element, "stop");
            measurement.AcquisitionStatus = GetEnum<MeasurementAcquisitionStatus>(element, "status");
            // A polygon takes its outline from points, and every other shape from bounds.
            if (measurement.ShapeType == ShapeType.Polygon)
            {
                List<int> lstCoordinates = GetIntegers(element, "points");
                // Coordinates are read as x, y pairs, and an odd last value is ignored: "10 20 30
                // 5" gives (10,20) and (30,5).
                for (int i = 0; i + 1 < lstCoordinates.Count; i += 2)
                {
                    measurement.ShapePoints.Add(new Point(lstCoordinates[i], lstCoordinates[i + 1]));
                }
                int iLeft = measurement.ShapePoints.Min(p => p.X);
                int iTop = measurement.ShapePoints.Min(p => p.Y);
                // The bounds enclose every point: for (10,20) and (30,5), left 10, top 5, right
                // 30, bottom 20, so width 20 and height 15.
                measurement.ShapeBounds = Rectangle.FromLTRB(iLeft, iTop, measurement.ShapePoints.Max(p => p.X), measurement.ShapePoints.Max(p => p.Y));
            }
            else
            {
                List<int> lstBounds = GetIntegers(element, "bounds");
                // Bounds must list exactly four numbers, in the order x, y, width and height.
                if (lstBounds.Count != 4)
                {
                    throw new InvalidDataException("The bounds of measurement " + measurement.Name + " need x, y, width and height.");
                }
                measurement.ShapeBounds = new Rectangle(lstBounds[0], lstBounds[1], lstBounds[2], lstBounds[3]);
            }
            return measurement;
        }

        private static string GetAttribute(XElement element, string strName)
        {
            XAttribute attribute = element.Attribute(strName);
            if (attribute == null)
            {
                // Every required attribute goes through here, so a missing one gives
                // InvalidDataException naming the element and the attribute.
                throw new InvalidDataException(string.Format("The element {0} lacks the attribute {1}.", element.Name, strName));
            }
            return attribute.Value;
        }

        private static string GetText(XElement element, string strName)
        {
            XElement child = element.Element(strName);
            // Null when the child element is missing; callers treat that as empty.
            return child == null ? null : child.Value;
        }

        private static double GetDouble(XElement element, string strName)
        {
            double dValue;
            // Invariant culture, so "0.5" reads the same on any machine; Float allows a sign, a
            // decimal point, an exponent and surrounding whitespace, but no thousands separators.
            if (!double.TryParse(GetAttribute(element, strName), NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
            {
                throw new InvalidDataException(string.Format("The attribute {0} of {1} is not a number.", strName, element.Name));
            }
            return dValue;
        }

        private static long GetLong(XElement element, string strName)
        {
            return ParseLong(GetAttribute(element, strName), strName);
        }

        /// <summary>
        /// The name is used only in the error message.
        /// </summary>
        private static long ParseLong(string strValue, string strName)
        {
            long lValue;
            // Integer allows a sign and surrounding whitespace, but no decimal point or thousands
            // separators.
            if (!long.TryParse(strValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out lValue))
            {
                throw new InvalidDataException(string.Format("'{0}' in {1} is not a whole number.", strValue, strName));
            }
            return lValue;
        }

        private static List<int> GetIntegers(XElement element, string strName)
        {
            // Whitespace-separated whole numbers, each checked by ParseLong; an empty attribute
            // gives an empty list.
            return GetAttribute(element, strName).Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => (int)ParseLong(s, strName)).ToList();
        }

        private static T GetEnum<T>(XElement element, string strName) where T : struct
        {
            // Single throws InvalidOperationException when the attribute holds no name or several,
            // so a single value is required.
            return ParseEnums<T>(GetAttribute(element, strName)).Single();
        }

        private static IEnumerable<T> GetEnums<T>(XElement element, string strName) where T : struct
        {
            // A missing element reads as empty and gives no values.
            return ParseEnums<T>(GetText(element, strName) ?? string.Empty);
        }

        private static List<T> ParseEnums<T>(string strValues) where T : struct
        {
            List<T> lstValues = new List<T>();
            foreach (string strValue in strValues.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                T value;
                // This overload matches enum names case-sensitively; a name that doesn't parse
                // stops the whole read.
                if (!Enum.TryParse(strValue, out value))
                {
                    throw new InvalidDataException(string.Format("'{0}' is not a {1}.", strValue, typeof(T).Name));
                }
                lstValues.Add(value);
            }
            return lstValues;
        }

        #endregion // Reading
    }
}
