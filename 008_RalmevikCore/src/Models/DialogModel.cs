/*
 * Plain data holder for a dialog's title and message, plus an IsAPIWorking flag.
 */
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.Models
{
    public class DialogModel
    {
        public DialogModel()
        {
        }

        public string Title { get; set; }
        public string Message { get; set; }
        public bool IsAPIWorking { get; set; }
    }
}
