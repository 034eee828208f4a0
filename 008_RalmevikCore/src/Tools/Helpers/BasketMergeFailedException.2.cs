/*
 * Wraps a basket merge failure with a fixed message, keeping the cause as the inner exception.
 */
using System;

namespace Ralmevik.Core.Tools.Helpers
{
    public class BasketMergeFailedException : Exception
    {

        public BasketMergeFailedException(Exception e) : base("Basket merge failed.", e)
        {
        }
    }
}
