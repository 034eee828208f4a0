/*
 * Ties a pool profile id to that pool's water test history.
 */
namespace Ralmevik.DTO
{
    public class Pool
    {
        public string PoolProfileId { get; set; }

        public WaterTestHistory WaterTestHistory { get; set; }
    }
}
