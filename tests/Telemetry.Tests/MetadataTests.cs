using System;
using System.Collections.Generic;
using Cyteza.Ets.Telemetry.Abstractions;
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Xunit;

namespace Telemetry.Tests
{
    public class MetadataTests
    {
        [Fact]
        public void EqualCollectionsAndContainers_HashAlike_SoAHashSetKeepsOne()
        {
            var collections = new HashSet<MetadataCollection>
            {
                new MetadataCollection().Set("host", "pc1").Set("port", 80),
                new MetadataCollection().Set("port", 80).Set("host", "pc1"),
            };
            var id = Guid.NewGuid();
            var users = new HashSet<UserData> { new UserData(id, "de-DE"), new UserData(id, "de-DE") };

            Assert.Single(collections);
            Assert.Single(users);
        }

        [Fact]
        public void ATagWhoseValueIsMetadata_IsKeptAsThatMetadata()
        {
            var tag = new Metadata<string>("host", "pc1");

            var collection = new[] { ("host", (object)tag) }.ToMetadataEnumerable().ToMetadataCollection();

            Assert.Same(tag, ("host", (object)tag).ToMetadata());
            Assert.Equal("pc1", collection["host"]);
        }
    }
}
