/*
 * Checks SF_GuardLocking_V1_00 scan by scan. Each test cold-starts a block, writes inputs, and
 * calls Scan() once per scan, then asserts the returned DiagCode along with Ready, S_GuardLocked,
 * S_UnlockGuard and Error. Locked() chains the steps that reach 16#8000 so later tests can start
 * from there. An input written between scans only counts at the next Scan() call, so the order of
 * writes and scans fixes every expected code.
 */
using System;
using System.Reflection;
using Xunit;

/// <summary>
/// Drives SF_GuardLocking_V1_00 as a PLC runtime does: __coldstart() once, then
/// inputs written and __SF_GuardLocking_V1_00() called once per scan.
/// </summary>
public class SF_GuardLocking_V1_00Tests
{
    private static SF_GuardLocking_V1_00 ColdStarted()
    {
        var fb = new SF_GuardLocking_V1_00();
        fb.__coldstart();
        return fb;
    }

    /// <summary>
    /// Runs one scan and returns DiagCode, so a test can scan and assert the code in one
    /// expression.
    /// </summary>
    private static ushort Scan(SF_GuardLocking_V1_00 fb)
    {
        fb.__SF_GuardLocking_V1_00();
        return fb.DiagCode;
    }

    /// <summary>
    /// Activated with the guard closed and locked, then a Reset pulse: 16#8000.
    /// </summary>
    private static SF_GuardLocking_V1_00 Locked()
    {
        var fb = ColdStarted();
        fb.Activate = true;
        fb.S_GuardMonitoring = true;
        fb.S_GuardLock = true;
        // This first active scan yields 16#8001, and Reset is raised only afterwards. The
        // held-Reset test shows that Reset already TRUE at activation ends in 16#C001.
        Scan(fb);
        fb.Reset = true;
        Scan(fb);
        // Reset is released so callers start with Reset FALSE, and the block stays at 16#8000.
        fb.Reset = false;
        Assert.Equal(0x8000, Scan(fb));
        return fb;
    }

    [Fact]
    public void ColdStartPutsEveryVariableBackToItsInitialValue()
    {
        var fb = Locked();
        fb.S_SafetyActive = true;
        fb.S_StartReset = true;
        fb.S_AutoReset = true;
        fb.Reset = true;
        fb.UnlockRequest = true;
        // S_SafetyActive plus a fresh UnlockRequest moves the block from 16#8000 to 16#8013, so
        // its state differs from the initial values before the cold start.
        Assert.Equal(0x8013, Scan(fb));

        fb.__coldstart();

        // R_TRIG fields hold instances, so their CLK, Q and M are checked. Every other public
        // field must equal the default of its type, which Activator.CreateInstance gives for value
        // types.
        foreach (var field in typeof(SF_GuardLocking_V1_00).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var value = field.GetValue(fb);
            if (value is R_TRIG trig)
            {
                Assert.False(trig.CLK || trig.Q || trig.M, field.Name);
            }
            else
            {
                Assert.True(Equals(Activator.CreateInstance(field.FieldType), value), field.Name);
            }
        }
        Assert.Equal(0x0000, Scan(fb));
    }

    [Fact]
    public void ActivateSwitchesBetweenIdleAndReady()
    {
        var fb = ColdStarted();
        Assert.Equal(0x0000, Scan(fb));
        Assert.False(fb.Ready);
        fb.Activate = true;
        Assert.Equal(0x8001, Scan(fb));
        Assert.True(fb.Ready);

        fb.S_GuardMonitoring = true;
        fb.S_GuardLock = true;
        fb.S_StartReset = true;
        Assert.Equal(0x8000, Scan(fb));
        Assert.True(fb.S_GuardLocked);
        fb.Activate = false;
        // Dropping Activate returns to 16#0000 in one scan, even from the locked state.
        Assert.Equal(0x0000, Scan(fb));
        Assert.False(fb.Ready);
        Assert.False(fb.S_GuardLocked);
    }

    [Fact]
    public void ResetLocksTheClosedGuardDirectlyOrAfterWaitingForIt()
    {
        var fb = ColdStarted();
        fb.Activate = true;
        fb.S_GuardMonitoring = true;
        fb.S_GuardLock = true;
        Assert.Equal(0x8001, Scan(fb));
        fb.Reset = true;
        Assert.Equal(0x8000, Scan(fb));
        Assert.True(fb.S_GuardLocked);

        fb.Activate = false;
        fb.Reset = false;
        fb.S_GuardLock = false;
        Scan(fb);
        fb.Activate = true;
        Assert.Equal(0x8001, Scan(fb));
        // With S_GuardLock still FALSE, the second active scan moves on from 16#8001 to 16#8011.
        Assert.Equal(0x8011, Scan(fb));
        fb.S_GuardLock = true;
        Assert.Equal(0x8003, Scan(fb));
        Assert.False(fb.S_GuardLocked);
        fb.S_AutoReset = true;
        Assert.Equal(0x8000, Scan(fb));
        Assert.True(fb.S_GuardLocked);
    }

    [Fact]
    public void UnlockRequestEdgeUnlocksOnlyWhileSafetyIsActive()
    {
        var fb = Locked();
        fb.UnlockRequest = true;
        Assert.Equal(0x8000, Scan(fb));
        fb.S_SafetyActive = true;
        Assert.Equal(0x8000, Scan(fb));
        // UnlockRequest was already TRUE when S_SafetyActive came, so it is dropped for one scan
        // and raised again to make a new rising edge.
        fb.UnlockRequest = false;
        Scan(fb);
        fb.UnlockRequest = true;
        Assert.Equal(0x8013, Scan(fb));
        Assert.True(fb.S_UnlockGuard);
        Assert.False(fb.S_GuardLocked);

        fb.S_GuardMonitoring = false;
        // Opening the unlocked guard gives 16#8012 and keeps S_UnlockGuard, with no error.
        Assert.Equal(0x8012, Scan(fb));
        Assert.True(fb.S_UnlockGuard);
        fb.S_GuardMonitoring = true;
        Assert.Equal(0x8013, Scan(fb));
        fb.UnlockRequest = false;
        Assert.Equal(0x8011, Scan(fb));
        Assert.False(fb.S_UnlockGuard);
    }

    [Fact]
    public void HeldResetAndOpenedLockedGuardAreErrorsUntilReset()
    {
        var fb = ColdStarted();
        fb.Activate = true;
        fb.S_GuardMonitoring = true;
        fb.S_GuardLock = true;
        fb.Reset = true;
        Assert.Equal(0x8001, Scan(fb));
        // A Reset held from activation shows as 16#C001 one scan later and stays until released.
        Assert.Equal(0xC001, Scan(fb));
        Assert.True(fb.Error);
        Assert.Equal(0xC001, Scan(fb));
        fb.Reset = false;
        Assert.Equal(0x8001, Scan(fb));
        Assert.False(fb.Error);

        fb.S_GuardLock = false;
        Assert.Equal(0x8011, Scan(fb));
        fb.S_GuardLock = true;
        fb.Reset = true;
        Assert.Equal(0x8003, Scan(fb));
        Assert.Equal(0xC003, Scan(fb));
        Assert.True(fb.Error);
        fb.Reset = false;
        Assert.Equal(0x8003, Scan(fb));
        fb.Reset = true;
        Assert.Equal(0x8000, Scan(fb));

        fb.S_GuardMonitoring = false;
        // Opening the locked guard while S_SafetyActive is FALSE gives 16#C004 and drops
        // S_GuardLocked.
        Assert.Equal(0xC004, Scan(fb));
        Assert.True(fb.Error);
        Assert.False(fb.S_GuardLocked);
        fb.S_SafetyActive = true;
        Assert.Equal(0x8014, Scan(fb));
        Assert.False(fb.Error);
        // S_SafetyActive clears Error for one scan, but the still-held Reset then gives 16#C002.
        Assert.Equal(0xC002, Scan(fb));
        fb.Reset = false;
        Assert.Equal(0x8014, Scan(fb));
        fb.Reset = true;
        Assert.Equal(0x8011, Scan(fb));
    }
}
