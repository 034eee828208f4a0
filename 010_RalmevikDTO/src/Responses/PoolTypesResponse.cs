/*
 * Envelope for the list of pool types under PoolTypes.
 */
using Ralmevik.DTO.Constants;
using System.Collections.Generic;


namespace Ralmevik.DTO.Responses
{
    public class PoolTypesResponse
    {
        public List<PoolType> PoolTypes { get; set; }
    }
}
