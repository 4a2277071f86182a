/// <summary>
/// State transition function: selects the next state of a safety function block.
/// </summary>
public static class ACTF
{
    #region Function

    /// <summary>
    /// Returns StateTrue when Condition is TRUE, else StateFalse.
    /// </summary>
    public static ushort __ACTF(bool Condition, ushort StateTrue, ushort StateFalse)
    {
        // The result depends only on the three arguments, with no stored state.
        if (Condition)
        {
            return StateTrue;
        }
        return StateFalse;
    }
    #endregion
}
