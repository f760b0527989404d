namespace LordeNo.Localization
{
    public enum EDateTimeFormat
    {
        Date,
        Time,
        DateAndTime
    };

    public enum ECategory
    {
        /// <summary>
        /// Unknown is minus one so the real categories start at zero.
        /// </summary>
        Unknown = -1,
        GPPs = 0,
        Materials,
        Media,
        Report,
        Results,
        Setup,
        UI
    }
}
