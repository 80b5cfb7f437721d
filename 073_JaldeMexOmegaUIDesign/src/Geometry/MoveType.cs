/*
 * Lists four move directions, Up, Down, Left and Right, with the implicit values 0 to 3.
 */
namespace JaldeMex.Omega.UI.Design.Geometry
{
    public enum MoveType
    {
        Up,
        Down,
        Left,
        Right,
    }
}
