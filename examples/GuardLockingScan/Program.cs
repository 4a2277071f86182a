// Stand-in for the PLC runtime: cold start, then a fixed handful of scans of
// SF_GuardLocking_V1_00, printing the block's outputs after each scan.
using System;

// A bare constructor is not enough; __coldstart() sets the initial values before the first scan.
var fb = new SF_GuardLocking_V1_00();
fb.__coldstart();

fb.Activate = true;
Scan("Activate");
fb.S_GuardMonitoring = true;
fb.S_GuardLock = true;
Scan("S_GuardMonitoring, S_GuardLock");
fb.Reset = true;
Scan("Reset");
fb.Reset = false;
fb.S_SafetyActive = true;
// UnlockRequest acts on its rising edge, so it rises in the same scan that S_SafetyActive is set.
fb.UnlockRequest = true;
Scan("Reset off, S_SafetyActive, UnlockRequest");
fb.S_GuardMonitoring = false;
Scan("S_GuardMonitoring off");

void Scan(string changed)
{
    fb.__SF_GuardLocking_V1_00();
    // X4 pads to four hex digits, so 32769 prints as 16#8001.
    Console.WriteLine($"{changed,-42} DiagCode=16#{fb.DiagCode:X4} Ready={fb.Ready} S_GuardLocked={fb.S_GuardLocked} S_UnlockGuard={fb.S_UnlockGuard} Error={fb.Error}");
}
