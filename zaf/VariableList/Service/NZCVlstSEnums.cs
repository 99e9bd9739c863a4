namespace Melbelor.ZAF.VariableList.Service
{
    /// <summary>
    /// The kind of a variable. Frequency and Qualification are the two kinds of dependent
    /// variable; asking for DepVariable gives both.
    /// </summary>
    public enum VariableType
    {
        Independent,
        Frequency,
        Qualification,
        DepVariable
    }

    /// <summary>
    /// What a variable's values are.
    /// </summary>
    public enum VariableValueType
    {
        /// <summary>A number.</summary>
        Value,
        /// <summary>One of the variable's predefined values.</summary>
        PredefinedValue
    }

    /// <summary>
    /// Where a variable's values are kept.
    /// </summary>
    public enum VariableScope
    {
        TrackVariable
    }
}
