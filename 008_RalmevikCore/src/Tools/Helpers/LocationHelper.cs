/*
 * Holds location defaults: a MaxWaitTimeForGpsSeconds of 25, the fixed RalmevikHq coordinates and
 * postal code, and a DefaultRadiusInMiles of 75.
 */
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;

namespace Ralmevik.Core.Tools.Helpers;

public class LocationHelper
{
    private static float MaxWaitTimeForGpsSeconds = 25;

    public static readonly Location RalmevikHq = new Location(41.6149588, -83.5408519);

    public static readonly string RalmevikHQPostalCode = "43537";

    public static double DefaultRadiusInMiles = 75;
}
