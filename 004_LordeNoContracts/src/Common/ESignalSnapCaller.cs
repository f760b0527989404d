namespace LordeNo.Contracts.Common
{
    /// <summary>
    /// Identifies which measurement requested a signal snapshot.
    /// </summary>
    public enum ESignalSnapCaller
    {
        GenericMeasure = 0,
        UserPosition = 1,
        TransitTime = 2,
        WallThickness = 3,
        NoiseTrek = 4,
        SoundSpeed = 5,
        // Further callers the snap properties tell apart.
        Loop = 6,
        FlowLoop = 7,
        TTDetLoop = 8,
    }
}
