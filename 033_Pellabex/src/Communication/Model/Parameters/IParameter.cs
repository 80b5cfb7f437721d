namespace Pellabex.Communication.Model.Parameters
{
	public interface IParameter
	{
		ushort Index { get; }

		/// <summary>
		/// Value of the parameter.
		/// </summary>
		object Value { get; }
	}
}
