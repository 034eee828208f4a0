/*
 * Re-registers saved reminder alarms after the device boots. Android drops alarms on reboot, so
 * each stored reminder is scheduled again at its next trigger time, converted to local time.
 */
using System;
using Android.App;
using Android.Content;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Droid.Services;
using Ralmevik.Droid.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using static Android.Manifest;

namespace Ralmevik.Droid
{
    [IntentFilter(new[] { "android.intent.action.BOOT_COMPLETED" })]
    [BroadcastReceiver(Enabled = false)]
    public class AlarmBootReceiver : BroadcastReceiver
    {
        public override async void OnReceive(Context context, Intent intent)
        {
            var saved = await NotificationReminderManager.RetrieveReminders();
            // ForEach starts each async SetAlarm call and does not wait for it to finish.
            saved.ForEach(async (saved) => await NotificationReminderManager.SetAlarm(context, saved, saved.NextTriggerDate.ToLocalTime()));
        }
    }
}
