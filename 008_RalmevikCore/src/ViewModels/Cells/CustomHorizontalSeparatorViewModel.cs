namespace Ralmevik.Core.ViewModels.Cells
{
    public class CustomHorizontalSeparatorViewModel : BaseCellViewModel
    {
        float _separatorHeight;
        public float SeparatorHeight
        {
            get => _separatorHeight;
            set => SetProperty(ref _separatorHeight, value);
        }

        /// <summary>The separator's colour; an empty one keeps the colour the layout gives.</summary>
        public System.Drawing.Color BackgroundColor { get; set; }

        /// <summary>True leaves only the gap: the coloured background is hidden.</summary>
        public bool BackgroundTransparent { get; set; }

        /// <summary>1 rounds the two bottom corners and insets the sides (the end of a card).</summary>
        public int RoundBottom { get; set; }

        /// <summary>True insets the sides, as under a table's footer.</summary>
        public bool IsTableFooter { get; set; }

        /// <summary>
        /// Heights are 1, 7 and 15. An unlisted value leaves the height at 0.
        /// </summary>
        public CustomHorizontalSeparatorViewModel(SeparatorThickness separatorThickness = SeparatorThickness.Thin)
        {
            switch (separatorThickness)
            {
                case SeparatorThickness.Thin:
                    SeparatorHeight = 1;
                    break;
                case SeparatorThickness.Medium:
                    SeparatorHeight = 7;
                    break;
                case SeparatorThickness.Thick:
                    SeparatorHeight = 15;
                    break;
            }
        }
    }
}
