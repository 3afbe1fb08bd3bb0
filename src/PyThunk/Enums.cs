/*
 * Command, mode, exception, report-token, notification, sound and transducer-range enums for the
 * script bridge.
 */
namespace CalroVex.Utils.PyThunk
{
    #region Enumerations

    public enum GapCmdType
    {
        /// <summary>
        /// Invalid is -1, so Zero is 0 and Stop is 5. default(GapCmdType) is therefore Zero, not
        /// Invalid.
        /// </summary>
        Invalid = -1,
        Zero,
        Loading,
        Sample,
        Trim,
        Tare,
        Stop
    }

    public enum MotorCmdMode
    {
        /// <summary>
        /// Same layout as GapCmdType: Idle is 0 and Pending is 10, and default(MotorCmdMode) is
        /// Idle.
        /// </summary>
        Invalid = -1,
        Idle,
        Off,
        SteadyRate,
        Creep,
        StepStrain,
        SineStrain,
        SineStress,
        GotoPosn,
        Wave,
        Error,
        Pending
    }

    public enum PyThunkExceptionType
    {
        Unknown,
        CommandFail,
        NotImplemented
    }

    public enum ReportToken
    {
        None,
        Procedure,
        Sample,
        Geometry,
        Graph,
        Overlay,
        Analysis
    }

    public enum ScriptNotification
    {
        /// <summary>
        /// Members count up from 15500: Unknown is 15501 and Trace is 15513, all within ushort
        /// range.
        /// </summary>
        NotifyBase = 15500,
        Unknown,
        General,
        Error,
        LibraryFail,
        LibraryException,
        ScriptIdleQueued,
        ScriptIdleLaunch,
        Exception,
        UserVariableParseFail,
        CalibrationFailed,
        Forbidden,
        ErrorAbort,
        Trace
    }

    public enum SystemSoundType
    {
        Asterisk,
        Beep,
        Exclamation,
        Hand,
        Question,
        Default
    }

    public enum TransducerRange
    {
        High,
        Mid,
        Low
    }

    #endregion
}
