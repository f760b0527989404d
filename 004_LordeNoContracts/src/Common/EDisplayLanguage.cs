namespace LordeNo.Contracts.Common
{
    /// <summary>
    /// Values are language codes, not in sequence; do not renumber them.
    /// </summary>
    public enum EDisplayLanguage
    {
        None = 0,
        German = 7,
        English = 9,
        Spanish = 10,
        French = 12,
        Italian = 16,
        Dutch = 19,
        Danish = 6,
        Czech = 5,
        Polish = 21,
        Norwegian = 20,
        Turkish = 31,
        Russian = 25,
        // Language id as the others (primary language id).
        Swedish = 29,
    }
}
