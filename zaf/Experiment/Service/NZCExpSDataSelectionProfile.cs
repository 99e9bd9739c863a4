/*
 * Keeps the set of measurement types the analysis takes its data from, built once from the data
 * selection listed in the experiment file, and answers whether a given measurement type is among
 * them.
 */
using System.Collections.Generic;
using Melbelor.ZAF.Base.Service;

namespace Melbelor.ZAF.Experiment.Service
{
    /// <summary>
    /// Which measurement types the analysis takes its data from.
    /// </summary>
    public class NZCExpSDataSelectionProfile
    {
        /// <summary>
        /// A set rather than a list, so a measurement type listed twice is kept once and a lookup
        /// does not depend on how many types are listed.
        /// </summary>
        private readonly HashSet<MeasurementType> m_setSelectedMeasurementTypes;

        public NZCExpSDataSelectionProfile(IEnumerable<MeasurementType> selectedMeasurementTypes)
        {
            m_setSelectedMeasurementTypes = new HashSet<MeasurementType>(selectedMeasurementTypes);
        }

        public bool GetMeasurementIsSelected(MeasurementType eMeasurementType)
        {
            return m_setSelectedMeasurementTypes.Contains(eMeasurementType);
        }
    }
}
