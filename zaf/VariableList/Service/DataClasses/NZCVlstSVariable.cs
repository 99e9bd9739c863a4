using System.Collections.Generic;
using System.Linq;
using Melbelor.ZAF.Base.Service;

namespace Melbelor.ZAF.VariableList.Service.DataClasses
{
    /// <summary>
    /// A variable of the experiment: an independent variable that identifies subjects, or a
    /// dependent (morphology) variable measured on them.
    /// </summary>
    public class NZCVlstSVariable
    {
        /// <summary>
        /// The ID that stands for no variable.
        /// </summary>
        public const long IDNone = -1;

        /// <summary>
        /// The ID of a variable that has not been set.
        /// </summary>
        public const long IDUndefined = -2;

        public NZCVlstSVariable(long lID, string strName, VariableType eType, VariableValueType eValueType, VariableScope eScope)
        {
            ID = lID;
            Name = strName;
            Type = eType;
            ValueType = eValueType;
            Scope = eScope;
            PredefinedValues = new List<NZCVlstSPredefinedValue>();
            SelectedMeasurementTypes = new List<MeasurementType>();
        }

        public long ID { get; private set; }

        public string Name { get; private set; }

        public VariableType Type { get; private set; }

        public VariableValueType ValueType { get; private set; }

        public VariableScope Scope { get; private set; }

        /// <summary>
        /// The MorphologyVariableType of a morphology variable, else null.
        /// </summary>
        public object Tag { get; set; }

        public List<NZCVlstSPredefinedValue> PredefinedValues { get; private set; }

        public List<string> PredefinedValueStrings
        {
            get { return PredefinedValues.Select(v => v.Value).ToList(); }
        }

        /// <summary>
        /// The measurement types the variable is selected for.
        /// </summary>
        public List<MeasurementType> SelectedMeasurementTypes { get; private set; }
    }

    /// <summary>
    /// One of the values a variable can take.
    /// </summary>
    public class NZCVlstSPredefinedValue
    {
        public NZCVlstSPredefinedValue(string strValue)
        {
            Value = strValue;
        }

        public string Value { get; private set; }

        public override string ToString()
        {
            return Value;
        }
    }
}
