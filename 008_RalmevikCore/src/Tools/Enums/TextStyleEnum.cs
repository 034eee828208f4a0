namespace Ralmevik.Core.Tools.Enums
{
    /// <summary>
    /// Font weight applied through the TextStyle binding.
    /// </summary>
    public enum TextStyleEnum
    {
        Regular,
        /// <summary>Bold at the subtitle size (16).</summary>
        Subtitle1Bold,
        Semibold,
        Bold,
        Header,
        CustomColor
    }
}
