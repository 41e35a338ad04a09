namespace FQ2_Simulator
{
    /// <summary>
    /// Total judge values the engine reports; 0 is OK.
    /// </summary>
    public enum SensorDecisionDefine : int
    {
        DECISION_OK = 0,
    }
}
