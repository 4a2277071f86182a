/// <summary>
/// Standard IEC 61131-3 rising edge detection: Q is TRUE for the one scan in
/// which CLK changes from FALSE to TRUE.
/// </summary>
public class R_TRIG
{
    #region Input / Output / Local / External Variables From PLC (tag aliases)

    // @INPUT
    public bool CLK = false; // Signal to detect

    // @OUTPUT
    public bool Q = false; // Rising edge of CLK

    // @INTRN_Needed
    public bool M = false; // CLK of the previous scan

    // @CONSTANT
    public static bool __CONST_BOOL_0 = (false);

    #endregion

    #region Init

    /// <summary>
    /// Called before the first scan after coldstart. Used to set the initial
    /// values for all variables.
    /// </summary>
    public void __coldstart()
    {
        CLK = __CONST_BOOL_0;
        M = __CONST_BOOL_0;
        Q = __CONST_BOOL_0;
    }
    #endregion
    #region Periodic

    /// <summary>
    /// Called repeatedly. Sets Q on a rising edge of CLK.
    /// </summary>
    public void __R_TRIG()
    {
        // Q must be computed before M is overwritten; otherwise Q would always be FALSE. Since
        // coldstart clears M, a CLK already TRUE on the first scan counts as an edge.
        Q = (CLK) && (!(M));
        M = CLK;
    }
    #endregion
}
