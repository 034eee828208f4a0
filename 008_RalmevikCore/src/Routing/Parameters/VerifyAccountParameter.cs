namespace Ralmevik.Core.Routing.Parameters
{
    public class VerifyAccountParameter
    {
        /// <summary>
        /// Optional, and may be null when no address is passed.
        /// </summary>
        public string? Email { get; set; }
    }
}
