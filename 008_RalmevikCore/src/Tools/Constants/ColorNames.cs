namespace Ralmevik.Core.Tools.Constants
{
    /// <summary>Keys of the theme colours a cell asks for by name (GetColorForSelectedKey).</summary>
    public static class ColorNames
    {
        public const string Color_Content_Secondary = nameof(Color_Content_Secondary);
    }
}
