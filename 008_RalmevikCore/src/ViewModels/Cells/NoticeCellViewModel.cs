/*
 * Formats the notice body once from a localized HTML template filled with the link and its text;
 * the title always reads the localized notice string.
 */
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class NoticeCellViewModel : BaseCellViewModel
    {
        public string OnlyAvailableAt { get; }
        public string Title { get => Strings.Notice; }

        public NoticeCellViewModel(string link, string linkText)
        {
            OnlyAvailableAt = string.Format(Strings.OnlyAvailableAtHtml, link, linkText);
        }
    }
}
