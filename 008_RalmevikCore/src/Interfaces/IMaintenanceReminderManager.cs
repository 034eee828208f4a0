/*
 * Declares asynchronous scheduling, updating, removal and lookup of maintenance reminders, either
 * for a given customer or for reminders passed in directly.
 */
namespace Ralmevik.Core.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Ralmevik.Core.Models;
    using Ralmevik.DTO.Salesforce;

    public interface IMaintenanceReminderManager
    {
        Task RescheduleMaintenanceReminders(Customer customer);

        /// <summary>
        /// Being params, it accepts a single reminder, several reminders, an array or none at all.
        /// </summary>
        Task ScheduleMaintenanceReminders(params MaintenanceReminder[] reminders);

        Task UpdateMaintenanceReminders(params MaintenanceReminder[] reminders);

        Task RemoveMaintenanceReminders(params MaintenanceReminder[] reminders);

        Task<IEnumerable<MaintenanceReminder>> GetScheduledReminders(Customer customer);
    }
}
