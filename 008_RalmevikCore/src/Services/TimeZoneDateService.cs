namespace Ralmevik.Core.Intefaces.ViewModel.Services
{
    /// <summary>Dates shown in the phone's own time zone (the manage-pool cells resolve it).</summary>
    public interface ITimeZoneDateService
    {
        DateTime ToLocalTime(DateTime utc);
    }

    public class TimeZoneDateService : ITimeZoneDateService
    {
        public DateTime ToLocalTime(DateTime utc) => TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utc, DateTimeKind.Unspecified), TimeZoneInfo.Local);
    }
}
