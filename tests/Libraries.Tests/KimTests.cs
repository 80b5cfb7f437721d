using System;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Vocabularies;
using Cyteza.Kim.Vocabularies.Predefined;
using Xunit;
using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Libraries.Tests
{
    public class KimTests
    {
        [Fact]
        public void Iri_IgnoresCaseOnlyUpToThePathOrFragment()
        {
            var iri = new Iri("HTTP://Schema.ORG/Thing");
            Assert.True(iri == new Iri("http://schema.org/Thing"));
            Assert.Equal(new Iri("http://schema.org/Thing").GetHashCode(), iri.GetHashCode());
            Assert.True(iri != new Iri("http://schema.org/thing"));
            Assert.True(new Iri("URN:X#Frag") != new Iri("urn:x#frag"));
            Assert.Equal("HTTP://Schema.ORG/Thing", iri.ToString());
            Assert.Throws<ArgumentNullException>(() => new Iri());
        }

        [Fact]
        public void Iri_OfATerm_JoinsTheVocabularyNamespaceAndTheTermText()
        {
            Assert.Equal("http://www.w3.org/2001/XMLSchema#anyURI", XSD.AnyURI.Iri().ToString());
            Assert.Equal("http://www.w3.org/2001/XMLSchema#NCName", XSD.NCName.Iri().ToString());
            Assert.Equal("http://schema.org/3DModel", SchemaOrg._3DModel.Iri().ToString());
            Assert.Equal("http://purl.org/dc/terms/ISO639-2", DCTerms.ISO639_2.Iri().ToString());
            Assert.Equal("xsd", GetPrefix<XSD>());
            Assert.Throws<ArgumentException>(() => GetNamespace<DayOfWeek>());
        }

        [Fact]
        public void DynamicVocabulary_KeepsItsTermsWhenTheBuilderGoesOn()
        {
            var builder = new DynamicVocabulary.DynamicVocabularyBuilder("ex", new Uri("http://example.org/"));
            builder.Add("first");
            var vocabulary = builder.Build();

            builder.Add("second");

            Assert.Equal(new[] { "first" }, vocabulary.Terms.Keys);
        }
    }
}
