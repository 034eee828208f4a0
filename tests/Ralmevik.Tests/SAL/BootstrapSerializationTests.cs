/*
 * Checks that once Bootstrap.Run has run, Newtonsoft.Json's default serialization writes a
 * PoolProfile with snake_case names and leaves out both null members and its Id.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ralmevik.DTO;
using Ralmevik.SAL;
using Xunit;

namespace Ralmevik.Tests.SAL
{
    public class BootstrapSerializationTests
    {
        public BootstrapSerializationTests()
        {
            Bootstrap.Run();
        }

        [Fact]
        public void PoolProfileIsWrittenInSnakeCaseWithoutNullsAndWithoutItsId()
        {
            var json = JObject.Parse(JsonConvert.SerializeObject(new PoolProfile { Id = "pp-1", PoolName = "Backyard" }));

            Assert.Equal("Backyard", (string)json["pool_name"]);
            Assert.Null(json["PoolName"]);
            Assert.Null(json["id"]);
            Assert.Null(json["Id"]);
            // Every property written is checked, so any PoolProfile member left unset must be
            // skipped rather than written as an explicit null.
            foreach (var property in json.Properties())
            {
                Assert.NotEqual(JTokenType.Null, property.Value.Type);
            }
        }
    }
}
