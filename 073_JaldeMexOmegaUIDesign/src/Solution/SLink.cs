/*
 * Converts a link into a JSON-serializable record holding its id as text, its type, name, map
 * position and one SMember per member. Each member keeps the member's function id, link id and
 * function type name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Solution
{
    public class SLink
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public LinkType Type { get; set; }

        public List<SMember> Members { get; set; }

        public double Y { get; set; }

        public double X { get; set; }

        [JsonConstructor]
        public SLink(Link link)
        {
            // Null arrives here from Json.NET deserialization; the properties are then set through
            // their setters.
            if (link != null)
            {
                Id = link.Id.ToString();
                Type = link.LinkType;
                Name = link.Name;
                X = link.Map.X;
                Y = link.Map.Y;

                if (Members == null) Members = new List<SMember>();

                foreach (AbstractLinkMember myAbstractMember in link.GetMembers())
                {
                    // FunctionType is stored as the enum's name text, not its numeric value.
                    SMember s = new SMember {
                            LinkFunctionId = myAbstractMember.FunctionId,
                            LinkId = myAbstractMember.LinkId,
                            FunctionType = myAbstractMember.Function.FunctionType.ToString()
                    };

                    Members.Add(s);
                }

            }
        }
    }
}
