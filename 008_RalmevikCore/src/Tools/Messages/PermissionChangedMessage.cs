using MvvmCross.Plugin.Messenger;
using System;
using Xamarin.Essentials;
using static Xamarin.Essentials.Permissions;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Permission changed message.
    /// </summary>
    public class PermissionChangedMessage : MvxMessageBase<Tuple<BasePermission, PermissionStatus>> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.PermissionChangedMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="permission">Permission.</param>
        public PermissionChangedMessage(object sender, Tuple<BasePermission, PermissionStatus> permission) : base(sender, permission) { }
    }
}
