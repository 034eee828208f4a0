/*
 * Base exception for AccuBlue service failures and its concrete subclasses, each carrying a Title
 * alongside the exception message and an OpenSettings flag fixed by the subclass.
 */
using System;

namespace Ralmevik.Core.Interfaces
{
    public abstract class AccuBlueServiceException : Exception
    {
        public readonly string Title;

        /// <summary>
        /// True for LocationPermissionException, BluetoothPermissionException and
        /// BluetoothOffException; false for BluetoothNotAvailableException, DeviceNotFoundException
        /// and UnsupportedTestException.
        /// </summary>
        public readonly bool OpenSettings;

        /// <summary>What went wrong, when the error names it.</summary>
        public AccountProfileError? Error { get; init; }

        /// <summary>
        /// Protected, so only subclasses construct it; message becomes Exception.Message while
        /// title is kept separately, and Error stays null unless set in an object initializer.
        /// </summary>
        protected AccuBlueServiceException(string title, string message, bool openSettings) : base(message)
        {
            Title = title;
            OpenSettings = openSettings;
        }
    }

    public class LocationPermissionException : AccuBlueServiceException
    {
        public LocationPermissionException(string title, string message) : base(title, message, true)
        {
        }
    }

    public class BluetoothPermissionException : AccuBlueServiceException
    {
        public BluetoothPermissionException(string title, string message) : base(title, message, true)
        {
        }
    }

    public class BluetoothOffException : AccuBlueServiceException
    {
        public BluetoothOffException(string title, string message) : base(title, message, true)
        {
        }
    }

    public class BluetoothNotAvailableException : AccuBlueServiceException
    {
        public BluetoothNotAvailableException(string title, string message) : base(title, message, false)
        {
        }
    }

    public class DeviceNotFoundException : AccuBlueServiceException
    {
        public DeviceNotFoundException(string title, string message) : base(title, message, false)
        {
        }
    }
}
