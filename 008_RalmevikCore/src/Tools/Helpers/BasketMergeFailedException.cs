/*
 * Wraps the exception from a failed basket merge as its InnerException.
 */
using System;

namespace Ralmevik.Core.Tools.Helpers
{
    public class BasketMergeFailedException: Exception
    {
        public BasketMergeFailedException(Exception e)
           : base("Basket merge failed.", e)
        {
        }
    }
}
