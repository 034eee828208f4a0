/*
 * One action a card offers: its ActionType, the value it acts on, and its label.
 */
using Ralmevik.DTO.Constants;

namespace Ralmevik.DTO
{
    public class CallToAction
    {
        public ActionType ActionType { get; set; }

        public string ActionValue { get; set; }

        public string CtaText { get; set; }
    }
}
