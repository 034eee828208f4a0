/*
 * A state's display name and its code.
 */
namespace Ralmevik.DTO
{
    public class State
    {
        public string StateName { get; set; }

        public string StateCode { get; set; }
    }
}
