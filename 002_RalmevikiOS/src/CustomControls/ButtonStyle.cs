namespace Ralmevik.iOS.CustomControls
{
    /// <summary>The looks a RoundedCornerButton takes (its Style); not the view models' ButtonStyle.</summary>
    public enum ButtonStyle
    {
        Gray,
        LightGray,
        Dark,
        White,
        Red,
    }
}
