/*
 * Groups question-and-answer entries into thirteen separate lists, one per short key such as PH,
 * Fac or Tds; every list is an auto-property with no initializer, so each stays null until
 * assigned.
 */
using System.Collections.Generic;

namespace Ralmevik.Core.Models
{
    public class FrequentlyAskedQuestions
    {
        public List<FrequentlyAskedQuestion> Tc { get; set; }
        public List<FrequentlyAskedQuestion> Fac { get; set; }
        public List<FrequentlyAskedQuestion> PH { get; set; }
        public List<FrequentlyAskedQuestion> Ta { get; set; }
        public List<FrequentlyAskedQuestion> Cu { get; set; }
        public List<FrequentlyAskedQuestion> Fe { get; set; }
        public List<FrequentlyAskedQuestion> Po { get; set; }
        public List<FrequentlyAskedQuestion> Tds { get; set; }
        public List<FrequentlyAskedQuestion> Ca { get; set; }
        public List<FrequentlyAskedQuestion> Cya { get; set; }
        public List<FrequentlyAskedQuestion> Na { get; set; }
        public List<FrequentlyAskedQuestion> Br { get; set; }
        public List<FrequentlyAskedQuestion> Big { get; set; }
    }
}
