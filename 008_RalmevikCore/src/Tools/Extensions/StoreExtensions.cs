/*
 * Keeps a private static array, DSTExemptTimeZones, of four IANA time zone identifiers written as
 * region/city strings such as America/Detroit.
 */
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.DTO;
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using System.Web;
using RalmevikStore = Ralmevik.DTO.RalmevikStore;

namespace Ralmevik.Core.Tools.Extensions;

public static class StoreExtensions
{
    #region private fields
    private static string[] DSTExemptTimeZones = { "America/Detroit", "America/New_York", "America/Indiana/Marengo", "America/Toronto" };
    #endregion
}
