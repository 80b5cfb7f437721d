/*
 * Reports which product field a search string matched, with None at zero so an unset hit means no
 * match.
 */
namespace JaldeMex.Omega.UI.Design.OmegaProduct
{
    public enum ProductSearchHit
    {
	/// <summary>
	/// no hit found
	/// </summary>
	None = 0,
	/// <summary>
	/// The search string matches product name
	/// </summary>
	Name = 1,
	/// <summary>
	/// The search string matches product reference
	/// </summary>
	Reference = 2,
	/// <summary>
	/// The search string matches an IA
	/// </summary>
	IA = 3
    }
}
