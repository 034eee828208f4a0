namespace Ralmevik.iOS.CustomControls
{
    /// <summary>What shows the tooltips of a list's rows; the list cells hand it on to their inner lists.</summary>
    public interface ITooltipService
    {
    }
}
