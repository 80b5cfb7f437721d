namespace Extension.NGFC.Model.Shutter
{
    /// <summary>
    /// The numbers the blind service puts into its state read requests: a state's index in the blind
    /// function, or the length of the answer it waits for (2 header bytes and the value). They are
    /// the numbers NgfcShutterService writes out for the same states of the shutter function.
    /// </summary>
    public enum StateEnum : byte
    {
        // answer lengths
        Fb = 3,
        CurrentSlatPosition = 4,
        CurrentShutterhPosition = 4,
        TravelTimeViaDetection = 6,
        EvaluatetPosition = 34,

        // state indexes
        SunProtectionStatus = 2,
        SunIsActive = 6,
        RoomTemperture = 7,
        ShutterPosition = 9,
        SlatPosition = 10,
        ScenesPosition = 11,
        SafetyAlarmStatus = 43,
        TravelTimeUpViaDetection = 44,
        TravelTimeDownViaDetection = 45,
        LimitTravelRange = 46
    }

    /// <summary>The value of a move input (1-bit up/down, as on the bus: 0 up, 1 down).</summary>
    public enum MovementState : byte
    {
        MovingUper = 0,
        MovingDown = 1
    }

    /// <summary>The value of the 2-bit forced operation input (control bit and value bit).</summary>
    public enum Forced2Bit : byte
    {
        StopUpLock = 2,
        Move = 3
    }

    /// <summary>The state the blind service reads as its exposed internal value (the shutter service reads the same index).</summary>
    public enum FunctionObject : byte
    {
        PID_JASBLIND_POS_SHUTTER = 1
    }
}
