namespace Melbelor.ZAF.Base.Service
{
    /// <summary>
    /// The kinds of measurement an experiment can hold.
    /// </summary>
    public enum MeasurementType
    {
        Activity,
        Cardiology,
        Flow,
        Morphology
    }

    /// <summary>
    /// The shape of a measured region.
    /// </summary>
    public enum ShapeType
    {
        Rectangle,
        Circle,
        Ellipse,
        Dot,
        Polygon
    }

    /// <summary>
    /// Whether a measurement was acquired.
    /// </summary>
    public enum MeasurementAcquisitionStatus
    {
        Acquired,
        NotAcquired
    }

    /// <summary>
    /// The kind of value a morphology variable measures.
    /// </summary>
    public enum MorphologyVariableType
    {
        Area,
        Length,
        Frequency
    }

    /// <summary>
    /// The result of an operation.
    /// </summary>
    public enum NZResult
    {
        True,
        False
    }

    /// <summary>
    /// The events sent through the event mediator.
    /// </summary>
    public enum ApplicationEvent
    {
        ExperimentSettingsChanged,
        GroupStatisticsCompleted,
        GroupStatisticsValueChanged,
        ActiveTrialChanged,
        ShowInProgress,
        ShowInProgressDone
    }

    /// <summary>
    /// Handles an application event sent through the event mediator.
    /// </summary>
    public delegate void ApplicationEventHandler(ApplicationEvent e, NZCBaseSEventHintBase hint);
}
