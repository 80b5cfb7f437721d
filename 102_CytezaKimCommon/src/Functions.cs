namespace Cyteza.Kim.Common
{
	public static class Functions
	{
		public static T Identity<T>(T value) => value;
	}
}
