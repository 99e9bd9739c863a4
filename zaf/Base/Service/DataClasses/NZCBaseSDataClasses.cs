using System;
using System.Collections.Generic;
using System.Drawing;

namespace Melbelor.ZAF.Base.Service.DataClasses
{
    /// <summary>
    /// A trial of an experiment: the subjects recorded in one video or image.
    /// </summary>
    public abstract class NZCBaseSTrialBase
    {
        protected NZCBaseSTrialBase()
        {
            Subjects = new List<NZCBaseSSubjectBase>();
        }

        public string Name { get; set; }

        public List<NZCBaseSSubjectBase> Subjects { get; private set; }
    }

    /// <summary>
    /// A trial recorded on video.
    /// </summary>
    public abstract class NZCBaseSVideoTrialBase : NZCBaseSTrialBase
    {
        public string VideoFilePath { get; set; }

        public int VideoWidth { get; set; }

        public int VideoHeight { get; set; }

        public double VideoFrameRate { get; set; }

        /// <summary>
        /// The experiment's burst thresholds, used when the measurement data is loaded.
        /// </summary>
        public Activity.Service.NZCActSActivitySettings ActivitySettings { get; set; }

        /// <summary>
        /// True while the activity values of the trial's measurements are in memory.
        /// </summary>
        public bool IsMeasurementDataLoaded { get; protected set; }

        /// <summary>
        /// Reads the activity values of every measurement of the trial from its measurement data
        /// file in the given folder, then lets each measurement compute what it derives from them.
        /// </summary>
        public void LoadMeasurementData(string strFolder)
        {
            Dictionary<Tuple<string, string>, List<double>> dicValues = NZCBaseSMeasurementDataFile.Read(strFolder, Name);
            foreach (NZCBaseSSubjectBase subject in Subjects)
            {
                foreach (NZCBaseSActivityMeasurementBase measurement in subject.Measurements)
                {
                    List<double> lstValues;
                    if (dicValues.TryGetValue(Tuple.Create(subject.Name, measurement.Name), out lstValues))
                    {
                        measurement.SetActivityValues(lstValues);
                    }
                }
            }
            IsMeasurementDataLoaded = true;
        }

        /// <summary>
        /// Drops the activity values again; what was computed from them stays.
        /// </summary>
        public void CloseMeasurementData()
        {
            foreach (NZCBaseSSubjectBase subject in Subjects)
            {
                foreach (NZCBaseSActivityMeasurementBase measurement in subject.Measurements)
                {
                    measurement.ActivityValues.Clear();
                }
            }
            IsMeasurementDataLoaded = false;
        }
    }

    /// <summary>
    /// A subject (one larva or well) of a trial, with its variable values and measurements.
    /// </summary>
    public abstract class NZCBaseSSubjectBase
    {
        private readonly Dictionary<long, string> m_dicVariableValues = new Dictionary<long, string>();

        protected NZCBaseSSubjectBase()
        {
            Measurements = new List<NZCBaseSMeasurementBase>();
        }

        public string Name { get; set; }

        public NZCBaseSTrialBase Trial { get; set; }

        public List<NZCBaseSMeasurementBase> Measurements { get; private set; }

        /// <summary>
        /// The subject's value of a variable as text, or the undefined text when it has none.
        /// </summary>
        public string GetVariableValue(long lVariableID)
        {
            string strValue;
            return m_dicVariableValues.TryGetValue(lVariableID, out strValue) ? strValue : Text.NZCTxtStrings.ValueUndefined;
        }

        public void SetVariableValue(long lVariableID, string strValue)
        {
            m_dicVariableValues[lVariableID] = strValue;
        }

        /// <summary>
        /// Computes the subject's statistics from its measurements, whose data must have been
        /// loaded once; a subject without measurement statistics has nothing to compute.
        /// </summary>
        public virtual void ComputeStatistics()
        {
        }
    }

    /// <summary>
    /// A measurement of a subject.
    /// </summary>
    public abstract class NZCBaseSMeasurementBase
    {
        public string Name { get; set; }

        public MeasurementAcquisitionStatus AcquisitionStatus { get; set; }

        public NZCBaseSSubjectBase Subject { get; set; }
    }

    /// <summary>
    /// A measurement over a range of video frames.
    /// </summary>
    public abstract class NZCBaseSVideoMeasurementBase : NZCBaseSMeasurementBase
    {
        public long StartFrame { get; set; }

        public long StopFrame { get; set; }
    }

    /// <summary>
    /// A video measurement inside a shape drawn on the video.
    /// </summary>
    public abstract class NZCBaseSShapeMeasurementBase : NZCBaseSVideoMeasurementBase
    {
        /// <summary>
        /// Width of a thumbnail in pixels.
        /// </summary>
        public const int ThumbnailWidth = 160;

        protected NZCBaseSShapeMeasurementBase()
        {
            ShapePoints = new List<Point>();
        }

        public ShapeType ShapeType { get; set; }

        public Rectangle ShapeBounds { get; set; }

        public List<Point> ShapePoints { get; private set; }

        /// <summary>
        /// The trial's video frame at the measurement's start frame, scaled down to
        /// ThumbnailWidth.
        /// </summary>
        public Bitmap Thumbnail
        {
            get
            {
                NZCBaseSVideoTrialBase trial = (NZCBaseSVideoTrialBase)Subject.Trial;
                int iHeight = Math.Max(1, (int)Math.Round((double)trial.VideoHeight * ThumbnailWidth / trial.VideoWidth));
                using (Bitmap frame = VideoDecoding.NVideoDecoder.DecodeFrame(trial.VideoFilePath, StartFrame, trial.VideoWidth, trial.VideoHeight))
                {
                    return new Bitmap(frame, ThumbnailWidth, iHeight);
                }
            }
        }
    }

    /// <summary>
    /// A shape measurement with one activity value per frame, from StartFrame to StopFrame, and
    /// the bursts found in them.
    /// </summary>
    public abstract class NZCBaseSActivityMeasurementBase : NZCBaseSShapeMeasurementBase
    {
        protected NZCBaseSActivityMeasurementBase()
        {
            ActivityValues = new List<double>();
            Bursts = new List<Tuple<long, long>>();
        }

        public List<double> ActivityValues { get; private set; }

        /// <summary>
        /// Each burst as its absolute start frame and its length in frames.
        /// </summary>
        public List<Tuple<long, long>> Bursts { get; private set; }

        /// <summary>
        /// Takes the activity values read from the measurement data and computes what the
        /// measurement derives from them.
        /// </summary>
        public virtual void SetActivityValues(List<double> lstValues)
        {
            ActivityValues.Clear();
            ActivityValues.AddRange(lstValues);
        }

        /// <summary>
        /// Finds the bursts: a burst starts at a frame whose activity is above the onset threshold
        /// and lasts while the activity stays at or above the offset threshold.
        /// </summary>
        public void DetectBursts(double dOnsetThreshold, double dOffsetThreshold)
        {
            Bursts.Clear();
            int i = 0;
            while (i < ActivityValues.Count)
            {
                if (ActivityValues[i] > dOnsetThreshold)
                {
                    int iStart = i;
                    i++;
                    while (i < ActivityValues.Count && ActivityValues[i] >= dOffsetThreshold)
                    {
                        i++;
                    }
                    Bursts.Add(new Tuple<long, long>(StartFrame + iStart, i - iStart));
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// The part of the frames that lie in a burst, in percent.
        /// </summary>
        public double GetBurstActivityPercentage()
        {
            return ActivityValues.Count == 0 ? double.NaN : 100.0 * GetBurstFrameCount() / ActivityValues.Count;
        }

        public long GetBurstFrameCount()
        {
            long lFrames = 0;
            foreach (Tuple<long, long> burst in Bursts)
            {
                lFrames += burst.Item2;
            }
            return lFrames;
        }
    }
}
