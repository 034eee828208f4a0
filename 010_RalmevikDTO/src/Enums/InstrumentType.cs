namespace Ralmevik.DTO.Enums
{
    /// <summary>
    /// Kind of water-testing instrument a pool device is.
    /// </summary>
    public enum InstrumentType
    {
        Unknown,
        Accublue,
        SpinLite
    }
}
