/*
 * One question with its answer text, both settable strings.
 */
namespace Ralmevik.Core.Models
{
    public class FrequentlyAskedQuestion
    {
        public string Question { get; set; }
        public string Answer { get; set; }
    }
}
