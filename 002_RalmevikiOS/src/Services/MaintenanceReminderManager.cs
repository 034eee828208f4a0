/*
 * Schedules, reschedules and cancels local calendar notifications for maintenance reminders
 * through UNUserNotificationCenter. A reminder's main request uses its Id as identifier, and its
 * early "week before" requests use Id + "-1WEEKBEFORE" + the trigger's date-components string, so
 * cancelling means rebuilding those identifiers from dates. GetUserInfo packs the reminder and its
 * trigger components into each notification's payload. ProcessReminderNotification reads that
 * payload back when a notification is handled, re-saves the reminder and schedules the next round.
 * RemoveReminder and GetTriggerDateFromReminder work from the pending requests rather than from
 * any local record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Foundation;
using Ralmevik.Core.Models;
using UserNotifications;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Interfaces.NotificationServices;
using Ralmevik.SAL.Abstract;
using Ralmevik.Core;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.Core.ViewModels.Session.Navigation;
using Ralmevik.iOS.CustomControls;
using Microsoft.Extensions.DependencyInjection;
using Ralmevik.Core.ViewModels.Session.MaintenanceReminders;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.ViewControllers;
using Ralmevik.DTO;
using MvvmCross;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using MvvmCross.Commands;
using Ralmevik.SAL.SAL;

namespace Ralmevik.iOS.Services
{
    public static class MaintenanceReminderManager
    {
        /// <summary>
        /// Payload keys written by GetUserInfo and read by ProcessReminderNotification. Both
        /// methods also spell the notification_type key as a literal, so renaming this constant
        /// alone does not change those two places.
        /// </summary>
        public const string NOTIFICATION_TYPE_KEY = "notification_type";
        public const string REMINDER_KEY = "reminder";
        public const string TRIGGER_DATE_KEY = "trigger_date";

        /// <summary>
        /// Cancels the pending requests a reminder may own. LastServicedDateAndTime must have a
        /// value, or the nullable cast throws. Callers cannot await this method, so removal may
        /// still be running when they continue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async void RemoveReminder(MaintenanceReminder reminder)
        {
            // Worked offsets for a 6-month interval: serviced date +0, +6, +1, +7 and +6-1-1 = +4
            // months. ProcessReminderNotification rebuilds the same five offsets. A request
            // scheduled at any other date has an identifier this list cannot reach.
            var dateComp1 = ((DateTime)reminder.LastServicedDateAndTime).GetTriggerDateComponentsOfDateWithHour();
            var dateComp2 = ((DateTime)reminder.LastServicedDateAndTime).AddMonths((int)reminder.IntervalMonths).GetTriggerDateComponentsOfDateWithHour();
            var dateComp3 = ((DateTime)reminder.LastServicedDateAndTime).AddMonths(1).GetTriggerDateComponentsOfDateWithHour();
            var dateComp4 = ((DateTime)reminder.LastServicedDateAndTime).AddMonths((int)reminder.IntervalMonths + 1).GetTriggerDateComponentsOfDateWithHour();
            var dateComp5 = ((DateTime)reminder.LastServicedDateAndTime).AddMonths((int)reminder.IntervalMonths).AddMonths(-1).AddMonths(-1).GetTriggerDateComponentsOfDateWithHour();
            // Candidate identifiers cover the serviced date, +1 month, +interval, +interval+1
            // and +interval-2 months. Only those that are still pending are removed.
            List<string> identifiersToRemove = new()
            {
                reminder.Id,
                reminder.Id+"-1WEEKBEFORE"+dateComp1.ToNsDateComponentsString(),
                reminder.Id+"-1WEEKBEFORE"+dateComp2.ToNsDateComponentsString(),
                reminder.Id+"-1WEEKBEFORE"+dateComp3.ToNsDateComponentsString(),
                reminder.Id+"-1WEEKBEFORE"+dateComp4.ToNsDateComponentsString(),
                reminder.Id+"-1WEEKBEFORE"+dateComp5.ToNsDateComponentsString()
            };
            // The pending list is fetched once. Each candidate is looked up in that snapshot and
            // removed only if present, and a failure on one identifier is logged while the loop
            // goes on to the others.
            var pendingRequests = await UNUserNotificationCenter.Current.GetPendingNotificationRequestsAsync();
            foreach (var identifier in identifiersToRemove)
            {
                try
                {
                    var request = pendingRequests.FirstOrDefault(r => r.Identifier == identifier);
                    if (request != null)
                        UNUserNotificationCenter.Current.RemovePendingNotificationRequests(new[] { identifier });
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"error cancelling notification {identifier} ==> {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Returns the next fire time of the first pending week-before request that has a calendar
        /// trigger, or DateTime.MinValue when there is none or the lookup throws. Matching uses
        /// Contains on Id + "-1WEEKBEFORE", so the date suffix of the identifier is ignored, and
        /// any other identifier containing that text also matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<DateTime> GetTriggerDateFromReminder(MaintenanceReminder reminder)
        {
            try
            {
                string[] requestIds = {
                    reminder.Id,
                    reminder.Id+"-1WEEKBEFORE"
                };
                
                var unNotificationRequests = await UNUserNotificationCenter.Current.GetPendingNotificationRequestsAsync();
                foreach (var request in unNotificationRequests.Where(x => x.Identifier.Contains(requestIds[1])))
                {
                    if (request.Trigger is UNCalendarNotificationTrigger)
                    {
                        var trigger = request.Trigger as UNCalendarNotificationTrigger;
                        // A trigger with no further fire date gives null here; that request is
                        // skipped and the search moves on to the next one.
                        var triggerDate = trigger.NextTriggerDate;
                        if (triggerDate != null)
                            return (DateTime)triggerDate;
                    }
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine($"error processing maintenance reminder as notification ==> {ex.Message}");
            }
            
            
            return DateTime.MinValue;
        }

        /// <summary>
        /// Schedules the "Nice Work!" notification at dateComponents, repeating when repeat is
        /// true. The payload from GetUserInfo lets ProcessReminderNotification rebuild the reminder
        /// when this notification is handled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static async Task AddCalendarNotification(MaintenanceReminder reminder, DateTime date, NSDateComponents dateComponents, string requestId, bool repeat)
        {
            var content = new UNMutableNotificationContent()
            {
                Title = "Nice Work!",
                Body = $"You just completed maintenance on your {reminder.ContainerType}. Enter that in and get ready for your next reminder!",
                Sound = UNNotificationSound.GetSound("RALMEVIK_DEFAULT_NOTIFICATION.WAV"),
            };

            content.UserInfo = GetUserInfo(reminder, dateComponents);

            var trigger = UNCalendarNotificationTrigger.CreateTrigger(
                dateComponents: dateComponents,
                repeats: repeat);

            var request = UNNotificationRequest.FromIdentifier(
                identifier: requestId,
                content: content,
                trigger: trigger);
            // A request added with an identifier that is already pending replaces the earlier
            // request, so calling this again with the same requestId reschedules the notification
            // instead of adding a second one.
            await UNUserNotificationCenter.Current.AddNotificationRequestAsync(
                request: request);
        }

        /// <summary>
        /// Builds a payload with three entries: the notification type, the reminder as a nested
        /// dictionary and the trigger components as another nested dictionary. Each nested
        /// dictionary is rebuilt from the Values and Keys arrays of the converted source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static NSDictionary GetUserInfo(MaintenanceReminder reminder, NSDateComponents triggerDate)
        {
            var reminderDict = reminder.ToDictionary();
            var triggerDateDict = triggerDate.ToDictionary();
            NSMutableDictionary userInfo = new()
            {
                { new NSString("notification_type"), new NSString("reminder") },
                {
                    new NSString(MaintenanceReminderManager.REMINDER_KEY), NSDictionary.FromObjectsAndKeys(
                      reminderDict.Values.ToArray(),
                      reminderDict.Keys.ToArray()
          )
                },
                {
                    new NSString(MaintenanceReminderManager.TRIGGER_DATE_KEY), NSDictionary.FromObjectsAndKeys(
                      triggerDateDict.Values.ToArray(),
                      triggerDateDict.Keys.ToArray()
          )
                }
            };
            return userInfo;
        }

        /// <summary>
        /// Schedules like AddCalendarNotification, but with the "Don't Forget" text and the
        /// week-before sound. ProcessReminderNotification uses it for the early reminder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static async Task UpdateCalendarNotification(MaintenanceReminder reminder, DateTime date, NSDateComponents dateComponents, string requestId, bool repeat)
        {
            var content = new UNMutableNotificationContent()
            {
                Title = "Don't Forget",
                Body = "You've got an incomplete maintenance reminder that needs your attention.",
                Sound = UNNotificationSound.GetSound("RALMEVIK_WEEK_BEFORE_REMINDER.WAV"),
            };

            content.UserInfo = GetUserInfo(reminder, dateComponents);

            var request = UNNotificationRequest.FromIdentifier(
                identifier: requestId,
                content: content,
                trigger: UNCalendarNotificationTrigger.CreateTrigger(
                   dateComponents: dateComponents,
                   repeats: repeat));
            await UNUserNotificationCenter.Current.AddNotificationRequestAsync(
                request: request);
        }

        /// <summary>
        /// Handles a notification payload. It rebuilds the reminder from the REMINDER_KEY
        /// dictionary by way of JSON and stops when the stored user id is 0. With shouldDeepLink it
        /// only sets the named user and points the tab bar at the reminders screen. Otherwise it
        /// re-saves the reminder and, for local reminders whose payload holds a trigger date,
        /// schedules the next notifications.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async void ProcessReminderNotification(NSDictionary userInfo, bool shouldDeepLink)
        {
            Dictionary<string,object> dict = new Dictionary<string, object>();
            userInfo["notification_type"]?.SetStringValueInDictionary("notification_type", dict);
            userInfo[REMINDER_KEY]?.SetNSDictionaryValueInDictionary(REMINDER_KEY, dict);
            var reminderDict = dict.SafeValueForkey(REMINDER_KEY) as NSDictionary;
            var jsonString = reminderDict.ConvertToJsonString();
            var reminder = new MaintenanceReminder();
            reminder = JsonConvert.DeserializeObject<MaintenanceReminder>(jsonString);
            // The id comes from whichever ISecureStore is registered; 0 is treated as no signed-in
            // user, and then nothing further happens.
            var memberId = await Mvx.IoCProvider.Resolve<ISecureStore>().GetAsync<int>(Constants.Settings.UserId);
            if (memberId != 0)
            {
                if (shouldDeepLink)
                {
                    AppDelegate appdelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
                    appdelegate.SetReminderNamedUser(Convert.ToString(memberId));
                    NavigationRedirectCriteria criteria = new()
                    {
                        Page = userInfo.SafeValueForkey("notification_type").ToString(),
                        Reminder = reminder
                    };

                    // These static fields on TabBarViewController carry the target view model and
                    // its page parameter. Nothing is presented here, and the method returns before
                    // any rescheduling.
                    TabBarViewController.TargetViewModel = typeof(MaintenanceRemindersViewModel);
                    TabBarViewController.ParameterValuesObject = new { page = criteria.ToString() };
                    return;
                }
                var mtsRealmService = Mvx.IoCProvider.Resolve<IMTSRealmService>();
                // Deletes the stored reminder and then saves it again, in that order.
                await mtsRealmService.QueryDeleteObjectAsync(reminder);
                await mtsRealmService.QuerySaveObjectByIdAsync(reminder, false);
                if (reminder.IsLocalNotification())
                {
                    // Copies the trigger date into dict and goes on only when that copy reports
                    // success, so a payload without a trigger date ends the handling here.
                    if (userInfo[TRIGGER_DATE_KEY].SetNSDictionaryValueInDictionary(TRIGGER_DATE_KEY, dict))
                    {
                        var reminderId = reminder.Id;
                        var notificationType = dict.SafeValueForkey("notification_type").ToString();

                        // Only REMINDER payloads are rescheduled from the stored reminder. Every
                        // local payload with a trigger date then gets the month-ahead pair
                        // scheduled after this block.
                        if (notificationType == Constants.PostNotificationReminderIdentifiers.REMINDER)
                        {
                            MaintenanceReminder selectedReminder = new MaintenanceReminder
                            {
                                Id = reminderId,
                                HeatingCoolingType = Constants.MaintenanceRemindersTypes.HVAC
                            };
                            // The lookup object carries only Id and an HVAC HeatingCoolingType.
                            // The stored copy must have LastServicedDateAndTime set, because the
                            // .Value reads below throw otherwise.
                            var queriedReminder = await mtsRealmService.QueryObjectByIdAsync(selectedReminder);

                            // One month from now. It yields an identifier built the same way as
                            // the month-ahead request scheduled at the end of this method.
                            DateTime triggerDate = DateTime.Now.AddMonths(1);
                            DateTime? lastServicedDate = queriedReminder.LastServicedDateAndTime?.ToLocalTime();
                            var identifiersToRemove = new List<string>
                            {
                                reminder.Id,
                                reminder.Id+"-1WEEKBEFORE"+triggerDate.GetTriggerDateComponentsOfDateWithHour().ToNsDateComponentsString(),
                                reminder.Id+"-1WEEKBEFORE"+lastServicedDate.Value.AddMonths((int)reminder.IntervalMonths).GetTriggerDateComponentsOfDateWithHour().ToNsDateComponentsString(),
                                reminder.Id+"-1WEEKBEFORE"+lastServicedDate.Value.AddMonths(1).GetTriggerDateComponentsOfDateWithHour().ToNsDateComponentsString(),
                                reminder.Id+"-1WEEKBEFORE"+lastServicedDate.Value.AddMonths((int)reminder.IntervalMonths+1).GetTriggerDateComponentsOfDateWithHour().ToNsDateComponentsString(),
                                reminder.Id+"-1WEEKBEFORE"+lastServicedDate.Value.AddMonths((int)reminder.IntervalMonths).AddMonths(-1).AddMonths(-1).GetTriggerDateComponentsOfDateWithHour().ToNsDateComponentsString()
                            };

                            // The same snapshot-and-remove loop as in RemoveReminder, applied to
                            // the list above.
                            var pendingRequests = await UNUserNotificationCenter.Current.GetPendingNotificationRequestsAsync();
                            foreach (var identifier in identifiersToRemove)
                            {
                                try
                                {
                                    var request = pendingRequests.FirstOrDefault(r => r.Identifier == identifier);
                                    if (request != null)
                                        UNUserNotificationCenter.Current.RemovePendingNotificationRequests(new[] { identifier });
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine($"error cancelling notification {identifier} ==> {ex.Message}");
                                }
                            }   

                            // Only its Id is read below, to build the identifier of the early
                            // request.
                            MaintenanceReminder lookupReminder = new MaintenanceReminder
                            {
                                Id = reminderId,
                                LastServicedDateAndTime = queriedReminder.LastServicedDateAndTime,
                            };

                            // The main repeating notification fires at serviced date + interval.
                            // Its identifier is reminder.Id, so it replaces a main request that is
                            // still pending.
                            var updatedTrigger = lastServicedDate.Value.AddMonths((int)reminder.IntervalMonths).GetTriggerDateComponentsOfDateWithHour();
                            var notificationRequestId = reminder.Id;
                            await MaintenanceReminderManager.AddCalendarNotification(queriedReminder, lastServicedDate.Value.AddMonths((int)reminder.IntervalMonths), updatedTrigger, notificationRequestId, true);

                            // Two months before the due date. For example, with a 6-month interval
                            // the early request fires 4 months after servicing, which matches the
                            // fifth identifier removed above.
                            var proccessedLastServicedDate = lastServicedDate.Value.AddMonths((int)reminder.IntervalMonths).AddMonths(-1);
                            var beforeRepeatTrigger = proccessedLastServicedDate.AddMonths(-1);
                            var dateComp = beforeRepeatTrigger.GetTriggerDateComponentsOfDateWithHour();
                            var repeatReminderId = lookupReminder.Id+"-1WEEKBEFORE"+dateComp.ToNsDateComponentsString();
                            await MaintenanceReminderManager.UpdateCalendarNotification(queriedReminder, beforeRepeatTrigger, dateComp, repeatReminderId, true);
                        }

                        // The month-ahead pair: a "Nice Work!" request one month out, then a
                        // "Don't Forget" request at that date minus one month. The second date is
                        // usually today, but month arithmetic clamps the day: from the 31st, +1
                        // month lands on a shorter month's last day (say the 30th), and -1 month
                        // then gives the 30th, one day earlier.
                        var receivedTriggerDate = DateTime.Now.AddMonths(1).GetTriggerDateComponentsOfDateWithHour();
                        await MaintenanceReminderManager.AddCalendarNotification(reminder, DateTime.Now.AddMonths(1), receivedTriggerDate, reminder.Id + "-1WEEKBEFORE" + receivedTriggerDate.ToNsDateComponentsString(), true);
                        var receivedProcessedTrigger = DateTime.Now.AddMonths(1);
                        var receivedBeforeRepeatTrigger = receivedProcessedTrigger.AddMonths(-1);
                        var receivedDateComp = receivedBeforeRepeatTrigger.GetTriggerDateComponentsOfDateWithHour();
                        var receivedRepeatReminderId = reminder.Id + "-1WEEKBEFORE" + receivedDateComp.ToNsDateComponentsString();
                        await MaintenanceReminderManager.UpdateCalendarNotification(reminder, receivedBeforeRepeatTrigger, receivedDateComp, receivedRepeatReminderId, true);
                    }
                }
            }
        }

    }
}
