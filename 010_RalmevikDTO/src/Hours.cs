namespace Ralmevik.DTO
{
    /// <summary>
    /// Day and Time are free text shown as given.
    /// </summary>
    public class Hours
    {
        public string Day { get; set; }

        public string Time { get; set; }
    }
}
