/*
 * A marker attribute without members; LinkerPreserve in this namespace carries it.
 */
using System;

namespace Ralmevik
{
    public class PreserveAttribute : Attribute
    {
        public PreserveAttribute()
        {
        }
    }
}
