/*
 * Wraps a toggle cell around a Notification, seeding the toggle's initial state from its IsEnabled
 * flag and keeping the object on the cell. A null notification throws while the base constructor
 * arguments are evaluated.
 */
using System;
using Ralmevik.DTO;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class NotificationToggleCellViewModel : ToggleCellViewModel
    {
        public Notification Notification { get; set; }

        public NotificationToggleCellViewModel(Notification notification, string title, string description, Action<ToggleCellViewModel> onToggled = null, TextStyleEnum textStyleEnum = TextStyleEnum.Bold) : base(title, description, notification.IsEnabled, onToggled, textStyleEnum)
        {
            Notification = notification;
        }
    }
}
