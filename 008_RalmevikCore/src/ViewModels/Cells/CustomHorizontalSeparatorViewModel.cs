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
