namespace Ralmevik.Core.Interfaces
{
    /// <summary>
    /// Sanitizer types, with fixed numeric values.
    /// </summary>
    public enum AccuBlueSanitizationType
    {
        Chlorine = 0,
        Salt = 1,
        Bromine = 2,
        Biguanide = 3,
    }
}
