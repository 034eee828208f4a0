namespace Ralmevik.Core.Tools.Enums
{
    /// <summary>Sides of a card; All rounds every corner.</summary>
    [Flags]
    public enum Orientation
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        Left = 4,
        Right = 8,
        All = Top | Bottom | Left | Right
    }
}
