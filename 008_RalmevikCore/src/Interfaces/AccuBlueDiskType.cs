/*
 * Lists the AccuBlue disk types; Disk203 carries the "203 series" description.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Ralmevik.Core.Interfaces
{
    public enum AccuBlueDiskType
    {
        [System.ComponentModel.Description("203 series")]
        Disk203 = 18
    }
}
