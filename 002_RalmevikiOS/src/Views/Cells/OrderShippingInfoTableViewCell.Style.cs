namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The corner size the address cell rounds its card by.
    /// </summary>
    public partial class OrderShippingInfoTableViewCell
    {
        static class Style
        {
            public const float ViewCornerRadMedium = 10;
        }
    }
}
