/*
 * Declares a payment helper class that has no members.
 */
using Ralmevik.Core.Constants;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Models;
using Ralmevik.iOS.Views;
using MvvmCross;

namespace Ralmevik.iOS.Tools.Helpers
{
    public class DevicePaymentHelper
    {

    }
}
