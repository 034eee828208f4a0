namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>What a row's button shows.</summary>
    public class ButtonContent
    {
        public ButtonContent(string title)
        {
            Title = title;
        }

        public string Title { get; }
    }
}
