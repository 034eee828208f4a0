namespace Ralmevik.Core.Tools.Enums
{
    /// <summary>
    /// Font weight applied through the TextStyle binding.
    /// </summary>
    public enum TextStyleEnum
    {
        Regular,
        Semibold,
        Bold,
        Header,
        CustomColor
    }
}
