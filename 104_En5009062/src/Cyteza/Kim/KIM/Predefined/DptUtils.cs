/*
 * Converts a runtime datapoint type definition into the ontology DatapointType model object. It
 * copies the IRI, description, title and numbering, and leaves the extra properties and fields
 * empty.
 */
using System;
using System.Collections.Generic;
using Cyteza.Kim.Runtime.Dpt;
using Ontology.Cyteza;

namespace Cyteza.Kim.Kim.Predefined;

public static class DptUtils
{
    public static Ontology.Cyteza.DatapointType From(Cyteza.Kim.Runtime.Dpt.DatapointType dpt)
    {
        // Throws at once on null, before any property is read.
        if (dpt is null) {
            throw new ArgumentNullException(nameof(dpt));
        }

        var additionalProperties = new List<(string, VDS.RDF.INode)>();
        var instanceUri = dpt.Iri.ToString();

        var description = dpt.Description;
        var bitSize = dpt.BitSize;
        var majorNumber = dpt.MajorNumber;
        // A null minor number stays null; any other value is converted to ulong?, so for example 1
        // becomes 1UL.
        var minorNumber = dpt.MinorNumber is {} minorNumberNotNull
            ? (ulong?) minorNumberNotNull
            : null;

        var name = dpt.Title;
        var fields = new List<IDatapointTypeField>();

        // The target-typed new builds the declared return type, and the fields and additional
        // properties are always empty lists.
        return new (
            _additionalproperties: additionalProperties,
            _iri: instanceUri,
            description: description,
            bitSize: (ulong) bitSize,
            majorNumber: (ulong) majorNumber,
            minorNumber: minorNumber,
            title: name,
            field: fields
        );
    }
}
