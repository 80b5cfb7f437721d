/*
 * Pairs a project schema's namespace string with its integer version number.
 */
using System;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Interfaces {
    internal interface ICytezaProjSchemaVersion {
        string Namespace { get; set; }
        int Version { get; set; }
    }
}
