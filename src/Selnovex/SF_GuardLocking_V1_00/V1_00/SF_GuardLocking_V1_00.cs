/// <summary>
/// Guard locking safety function block: keeps a monitored guard locked while the
/// safety function is active, handles unlock requests, resets and reports diagnostics.
/// </summary>
public class SF_GuardLocking_V1_00
{
    #region Input / Output / Local / External Variables From PLC (tag aliases)

    // @INPUT
    public bool Activate = false; // Parameter to activate the function block

    // @INPUT_Safety
    public bool S_GuardMonitoring = false; // Safety Fieldbus Variable (from F-CPU)
    public bool S_SafetyActive = false; // Safety Fieldbus Variable (from F-CPU)
    public bool S_GuardLock = false; // Safety Fieldbus Variable (from F-CPU)

    /// <summary>
    /// This is read as a level in states 32785 and 32787, and as a rising edge through
    /// R_TRIG_UnlockRequest in state 32768.
    /// </summary>
    public bool UnlockRequest = false; // Parameter Interface for Request to unlock

    public bool S_StartReset = false;// Safety Fieldbus Variable (from F-CPU)
    public bool S_AutoReset = false;// Safety Fieldbus Variable (from F-CPU)

    /// <summary>
    /// This is read both as a level and as a rising edge through R_TRIG_Reset. A level without an
    /// edge leads to error states.
    /// </summary>
    public bool Reset = false; // 0 - No Reset; 1 - Reset

    // @OUTPUT
    public bool Ready = false; // 1 indicates the function is ready

    // @OUTPUT_Safety
    public bool S_GuardLocked = false; // Safety Fieldbus Variable (to F-CPU)
    public bool S_UnlockGuard = false; // Safety Fieldbus Variable (to F-CPU)

    public bool Error = false; // 1 - Parameter for external Error Management
    public ushort DiagCode = 0; // Diagnostic code

    // @INTRN_Needed
    public bool InternalS_GuardMonitoring = false; // set-value for Safety Fieldbus Variable
    public bool InternalS_SafetyActive = false; // set-value for Safety Fieldbus Variable
    public bool InternalS_StartReset = false; // set-value for Safety Fieldbus Variable
    public bool InternalS_AutoReset = false; // set-value for Safety Fieldbus Variable
    public bool InternalS_GuardLock = false; // set-value for Safety Fieldbus Variable
    public ushort InternalState = 0; // Internal state
    public ushort InternalState1 = 0; // Previous internal state

    public bool Q_R_TRIG_Reset = false; // Rising edge of Reset
    public bool Q_R_TRIG_UnlockRequest = false; // Rising edge of UnlockRequest

    // @INTRN_Function
    public R_TRIG R_TRIG_Reset = new R_TRIG();
    public R_TRIG R_TRIG_UnlockRequest = new R_TRIG();

    // @CONSTANT
    public static bool __CONST_BOOL_0 = (false);
    public static bool __CONST_BOOL_1 = (true);
    public static bool __CONST_SAFEBOOL_0 = (false);
    public static ushort __CONST_WORD_0 = (0);
    /// <summary>
    /// 32768 is the only state that sets S_GuardLocked.
    /// </summary>
    public static ushort __CONST_WORD_32768 = (32768);
    public static ushort __CONST_WORD_32769 = (32769);
    public static ushort __CONST_WORD_32771 = (32771);
    public static ushort __CONST_WORD_32785 = (32785);
    public static ushort __CONST_WORD_32786 = (32786);
    public static ushort __CONST_WORD_32787 = (32787);
    public static ushort __CONST_WORD_32788 = (32788);
    /// <summary>
    /// This is the mask for the two top bits that mark error states.
    /// </summary>
    public static ushort __CONST_WORD_49152 = (49152);
    public static ushort __CONST_WORD_49153 = (49153);
    public static ushort __CONST_WORD_49154 = (49154);
    public static ushort __CONST_WORD_49155 = (49155);
    public static ushort __CONST_WORD_49156 = (49156);

    #endregion

    #region Init

    /// <summary>
    /// Called before the first scan after coldstart. Used to set the initial
    /// values for all variables.
    /// </summary>
    public void __coldstart()
    {
        Activate = __CONST_BOOL_0;
        DiagCode = __CONST_WORD_0;
        Error = __CONST_BOOL_0;
        InternalS_AutoReset = __CONST_BOOL_0;
        InternalS_GuardLock = __CONST_BOOL_0;
        InternalS_GuardMonitoring = __CONST_BOOL_0;
        InternalS_SafetyActive = __CONST_BOOL_0;
        InternalS_StartReset = __CONST_BOOL_0;
        InternalState = __CONST_WORD_0;
        InternalState1 = __CONST_WORD_0;
        Q_R_TRIG_Reset = __CONST_BOOL_0;
        Q_R_TRIG_UnlockRequest = __CONST_BOOL_0;
        Ready = __CONST_BOOL_0;
        Reset = __CONST_BOOL_0;
        S_AutoReset = __CONST_SAFEBOOL_0;
        S_GuardLock = __CONST_SAFEBOOL_0;
        S_GuardLocked = __CONST_SAFEBOOL_0;
        S_GuardMonitoring = __CONST_SAFEBOOL_0;
        S_SafetyActive = __CONST_SAFEBOOL_0;
        S_StartReset = __CONST_SAFEBOOL_0;
        S_UnlockGuard = __CONST_SAFEBOOL_0;
        UnlockRequest = __CONST_BOOL_0;
        R_TRIG_Reset.__coldstart();
        R_TRIG_UnlockRequest.__coldstart();
    }
    #endregion
    #region Periodic

    /// <summary>
    /// Called repeatedly. Evaluates the guard locking state machine and
    /// updates the outputs.
    /// </summary>
    public void __SF_GuardLocking_V1_00()
    {
        // The state machine reads these copies rather than the fieldbus variables. Reset and
        // UnlockRequest are read directly.
        InternalS_GuardMonitoring = S_GuardMonitoring;
        InternalS_SafetyActive = S_SafetyActive;
        InternalS_GuardLock = S_GuardLock;
        InternalS_StartReset = S_StartReset;
        InternalS_AutoReset = S_AutoReset;
        // Both edge detectors run every scan, before the state machine, so their stored input
        // stays current even in states that ignore the edge.
        R_TRIG_Reset.CLK = Reset;
        R_TRIG_Reset.__R_TRIG();
        Q_R_TRIG_Reset = R_TRIG_Reset.Q;
        R_TRIG_UnlockRequest.CLK = UnlockRequest;
        R_TRIG_UnlockRequest.__R_TRIG();
        Q_R_TRIG_UnlockRequest = R_TRIG_UnlockRequest.Q;
        // InternalState1 holds the previous state only here. Inside the branches it is reused for
        // the intermediate result of the preceding call.
        InternalState1 = InternalState;
        InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(Activate, InternalState1, __CONST_WORD_0);
        // The else-if chain runs at most one state branch per scan, so a new state's own
        // conditions are first checked on the next scan.
        if (InternalState == __CONST_WORD_0)
        {
            /*ACTION*/

            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(Activate, __CONST_WORD_32769, __CONST_WORD_0);
        }
        else if (InternalState == __CONST_WORD_32769)
        {
            /*ACTION*/

            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(((Q_R_TRIG_Reset || (InternalS_StartReset))) && (InternalS_GuardMonitoring) && (InternalS_GuardLock), __CONST_WORD_32768, __CONST_WORD_32769);
            // Each following call gets the result just stored as its third argument, so the order
            // of these calls matters.
            InternalState1 = InternalState;
            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(((!(InternalS_GuardLock)) || (!(InternalS_GuardMonitoring))), __CONST_WORD_32785, InternalState1);
            InternalState1 = InternalState;
            // This is taken when Reset is high but gave no rising edge this scan and StartReset is
            // off, as with a Reset held over from earlier. 49153 reports Error.
            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(((Reset) && (!(Q_R_TRIG_Reset)) && (!(InternalS_StartReset))), __CONST_WORD_49153, InternalState1);
        }
        else if (InternalState == __CONST_WORD_49153)
        {
            /*ACTION*/

            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(Reset, __CONST_WORD_49153, __CONST_WORD_32769);
        }
        else if (InternalState == __CONST_WORD_32785)
        {
            /*ACTION*/

            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(((InternalS_GuardMonitoring) && (InternalS_GuardLock)), __CONST_WORD_32771, __CONST_WORD_32785);
            InternalState1 = InternalState;
            // && binds tighter than ||, so losing guard monitoring alone meets this condition,
            // without SafetyActive or UnlockRequest.
            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(((InternalS_SafetyActive) && (UnlockRequest) || (!(InternalS_GuardMonitoring))), __CONST_WORD_32786, InternalState1);
            InternalState1 = InternalState;
            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(((!(InternalS_SafetyActive)) && ((!(InternalS_GuardMonitoring)) || (!(InternalS_GuardLock)))), __CONST_WORD_49156, InternalState1);
        }
        else if (InternalState == __CONST_WORD_32771)
        {
            /*ACTION*/

            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(((Q_R_TRIG_Reset || (InternalS_AutoReset))), __CONST_WORD_32768, __CONST_WORD_32771);
            InternalState1 = InternalState;
            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(((!(InternalS_GuardMonitoring)) || (!(InternalS_GuardLock))), __CONST_WORD_32785, InternalState1);
            InternalState1 = InternalState;
            // This is the same held-Reset check as in state 32769, but tested against AutoReset
            // and leading to 49155.
            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(((Reset) && (!(Q_R_TRIG_Reset)) && (!(InternalS_AutoReset))), __CONST_WORD_49155, InternalState1);
        }
        else if (InternalState == __CONST_WORD_32786)
        {
            /*ACTION*/

            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(((!(InternalS_SafetyActive)) && (!(InternalS_GuardMonitoring))), __CONST_WORD_49156, __CONST_WORD_32786);
            InternalState1 = InternalState;
            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(InternalS_GuardMonitoring, __CONST_WORD_32787, InternalState1);
        }
        else if (InternalState == __CONST_WORD_32787)
        {
            /*ACTION*/

            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(UnlockRequest, __CONST_WORD_32787, __CONST_WORD_32785);
            InternalState1 = InternalState;
            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(InternalS_GuardMonitoring, InternalState1, __CONST_WORD_32786);
        }
        else if (InternalState == __CONST_WORD_49155)
        {
            /*ACTION*/

            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(Reset, __CONST_WORD_49155, __CONST_WORD_32771);
        }
        else if (InternalState == __CONST_WORD_49156)
        {
            /*ACTION*/

            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(InternalS_SafetyActive, __CONST_WORD_32788, __CONST_WORD_49156);
        }
        else if (InternalState == __CONST_WORD_32788)
        {
            /*ACTION*/

            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(Q_R_TRIG_Reset, __CONST_WORD_32785, __CONST_WORD_32788);
            InternalState1 = InternalState;
            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(InternalS_SafetyActive, InternalState1, __CONST_WORD_49156);
            InternalState1 = InternalState;
            // Unlike states 32769 and 32771, no StartReset or AutoReset input can stand in for the
            // Reset edge here.
            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(((Reset) && (!(Q_R_TRIG_Reset))), __CONST_WORD_49154, InternalState1);
        }
        else if (InternalState == __CONST_WORD_49154)
        {
            /*ACTION*/

            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(Reset, __CONST_WORD_49154, __CONST_WORD_32788);
        }
        else if (InternalState == __CONST_WORD_32768)
        {
            /*ACTION*/

            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(((Q_R_TRIG_UnlockRequest) && (InternalS_SafetyActive)), __CONST_WORD_32787, __CONST_WORD_32768);
            InternalState1 = InternalState;
            // Losing guard lock or guard monitoring while locked goes to 49156, which raises Error
            // and drops S_GuardLocked.
            InternalState = /*FUNC_CALL ACTF*/ACTF.__ACTF(((!(InternalS_GuardLock)) || (!(InternalS_GuardMonitoring))), __CONST_WORD_49156, InternalState1);
        }
        // XOR with true negates the comparison, so Ready is true in every nonzero state, error
        // states included.
        Ready = (InternalState == __CONST_WORD_0) ^ (__CONST_BOOL_1);
        S_GuardLocked = (InternalState == __CONST_WORD_32768);
        S_UnlockGuard = ((InternalState == __CONST_WORD_32786) || (InternalState == __CONST_WORD_32787));
        // 49152 is 0xC000. States 49153 to 49156 have both top bits set and raise Error. States
        // 32768 to 32788 have only bit 15 set and do not.
        Error = ((InternalState & __CONST_WORD_49152) == __CONST_WORD_49152);
        // DiagCode carries the raw state value, so renumbering a state changes the reported
        // diagnostic.
        DiagCode = InternalState;
    }
    #endregion
}
