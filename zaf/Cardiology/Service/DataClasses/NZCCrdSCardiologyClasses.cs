using System;
using System.Collections.Generic;
using System.Linq;
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses;
using Melbelor.ZAF.Base.UI;

namespace Melbelor.ZAF.Cardiology.Service.DataClasses
{
    /// <summary>
    /// A cardiology measurement: the power spectrum of its activity values and the heart beats
    /// per second and per minute read from it.
    /// </summary>
    public class NZCCrdSCardiologyMeasurement : NZCBaseSActivityMeasurementBase
    {
        public NZCCrdSCardiologyMeasurement()
        {
            Frequencies = new List<double>();
            Powers = new List<double>();
            BPS = double.NaN;
            BPM = double.NaN;
        }

        public new NZCCrdSCardiologySubject Subject
        {
            get { return (NZCCrdSCardiologySubject)base.Subject; }
        }

        /// <summary>
        /// The frequencies of the power spectrum in Hz, from 0 to half the frame rate.
        /// </summary>
        public List<double> Frequencies { get; private set; }

        /// <summary>
        /// The power at each frequency.
        /// </summary>
        public List<double> Powers { get; private set; }

        /// <summary>
        /// Beats per second: the frequency of the highest power above 0 Hz.
        /// </summary>
        public double BPS { get; private set; }

        /// <summary>
        /// Beats per minute: 60 times BPS.
        /// </summary>
        public double BPM { get; private set; }

        public override void SetActivityValues(List<double> lstValues)
        {
            base.SetActivityValues(lstValues);
            ComputePowerSpectrum(Subject.Trial.VideoFrameRate);
        }

        /// <summary>
        /// Computes the power spectrum of the activity values with a discrete Fourier transform,
        /// and BPS and BPM from it.
        /// </summary>
        public void ComputePowerSpectrum(double dFrameRate)
        {
            Frequencies.Clear();
            Powers.Clear();
            int n = ActivityValues.Count;
            for (int k = 0; k <= n / 2; k++)
            {
                double dReal = 0.0;
                double dImaginary = 0.0;
                for (int t = 0; t < n; t++)
                {
                    double dAngle = 2.0 * Math.PI * k * t / n;
                    dReal += ActivityValues[t] * Math.Cos(dAngle);
                    dImaginary -= ActivityValues[t] * Math.Sin(dAngle);
                }
                Frequencies.Add(k * dFrameRate / n);
                Powers.Add((dReal * dReal + dImaginary * dImaginary) / n);
            }
            BPS = double.NaN;
            double dHighestPower = double.NegativeInfinity;
            for (int k = 1; k < Powers.Count; k++)
            {
                if (Powers[k] > dHighestPower)
                {
                    dHighestPower = Powers[k];
                    BPS = Frequencies[k];
                }
            }
            BPM = NZCBaseUISharedConstants.SecondsPerMinute * BPS;
        }
    }

    /// <summary>
    /// A subject with cardiology measurements, and the statistics of BPS and BPM over its
    /// acquired measurements.
    /// </summary>
    public class NZCCrdSCardiologySubject : NZCBaseSSubjectBase
    {
        public new NZCCrdSCardiologyTrial Trial
        {
            get { return (NZCCrdSCardiologyTrial)base.Trial; }
        }

        public NZCBaseSSimpleStatistics BPS { get; private set; }

        public NZCBaseSSimpleStatistics BPM { get; private set; }

        /// <summary>
        /// Computes the statistics; the measurement data must have been loaded once.
        /// </summary>
        public override void ComputeStatistics()
        {
            List<NZCCrdSCardiologyMeasurement> lstAcquired = Measurements.Cast<NZCCrdSCardiologyMeasurement>()
                .Where(m => m.AcquisitionStatus == MeasurementAcquisitionStatus.Acquired).ToList();
            BPS = new NZCBaseSSimpleStatistics(lstAcquired.Select(m => m.BPS));
            BPM = new NZCBaseSSimpleStatistics(lstAcquired.Select(m => m.BPM));
        }
    }
}
