/*
 * Hierarchy levels of a CYTEZA topology, from Area down to Segment.
 */
namespace JaldeMex.Omega.Services.CytezaTopology.Models
{
    public enum CytezaLevel
    {
        Area,
        Line,
        Segment
    }
}
