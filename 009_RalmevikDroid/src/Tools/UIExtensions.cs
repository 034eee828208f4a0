/*
 * Android UI conversion helpers. They turn colour arrays into ARGB ints, convert units with the
 * context's display metrics, and look up drawable and colour resources through the application
 * context. They also estimate the map area visible on a Google map.
 */
using System;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Ralmevik.Core.Tools.Helpers;
using AndroidX.Core.Content.Resources;
using Google.Android.Material.Tabs;
using Java.Lang.Reflect;

namespace Ralmevik.Droid.Tools
{
    public static class UIExtensions
    {

        /// <summary>
        /// Each colour becomes its packed ARGB int in the same order, which is the form gradients
        /// expect. An empty array gives an empty array.
        /// </summary>
        public static int[] ToColorArray(this Android.Graphics.Color[] coreColorArray)
        {
            int[] intArray = new int[coreColorArray.Length];

            for (int x = 0; x < coreColorArray.Length; x++)
            {
                intArray[x] = coreColorArray[x].ToArgb();
            }
            return intArray;
        }

        /// <summary>
        /// ApplyDimension scales val by the unit's metric, e.g. 10 dp at density 2.0 gives 20 px.
        /// </summary>
        public static float ConvertToPx(this int val, Android.Content.Context context, Android.Util.ComplexUnitType convertFrom)
        {
            DisplayMetrics metrics = context.Resources.DisplayMetrics;
            return Android.Util.TypedValue.ApplyDimension(convertFrom, val, metrics);
        }

        public static int ConvertPxToDp(this int val, Android.Content.Context context)
        {
            // Divides by ScaledDensity, the sp factor that includes font scale, and rounds, e.g.
            // 300 px at 3.0 gives 100.
            return (int)Math.Round(val / context.Resources.DisplayMetrics.ScaledDensity);
        }

        /// <summary>
        /// GetIdentifier returns 0 when no drawable has that name, and exceptions also give 0, so 0
        /// means not found.
        /// </summary>
        public static int GetDrawableInt(this string drawableName)
        {
            try
            {
                return Android.App.Application.Context.Resources.GetIdentifier(drawableName, "drawable", Android.App.Application.Context.PackageName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Resolves the colour resource with no theme, so theme attributes are not applied.
        /// </summary>
        public static Android.Graphics.Color AsColor(this int colorResource)
        {
            return new
            (ResourcesCompat.GetColor(
                Android.App.Application.Context.Resources, colorResource,
                null));
        }

        /// <summary>
        /// Looks the id up by name, then loads the drawable. Any exception from the lookup or load
        /// reaches the caller.
        /// </summary>
        public static Android.Graphics.Drawables.Drawable GetDrawable(this string drawableName)
        {
            try
            {
                drawableName.GetDrawableInt();
                return ResourcesCompat.GetDrawable(Android.App.Application.Context.Resources, drawableName.GetDrawableInt(), null);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Takes the distance between the visible bounds' north-east and south-west corners in
        /// kilometres, halves it and converts to metres. For example, a 4 km diagonal gives 2000.
        /// </summary>
        public static double GetVisibleRadius(this Android.Gms.Maps.GoogleMap mapView)
        {
            var position = mapView.CameraPosition;

            var dist = mapView.Projection.VisibleRegion.LatLngBounds;

            return GeolocationHelpers.Distance(dist.Northeast.Latitude, dist.Northeast.Longitude, dist.Southwest.Latitude, dist.Southwest.Longitude, GeolocationHelpers.Unit.Kilometers) / 2 * 1000;

        }

    }
}
