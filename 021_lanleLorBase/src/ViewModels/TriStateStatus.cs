namespace lanleLor.Base.ViewModels
{
	public enum TriStateStatus
	{
		Ok,
		Warning,
		Error
	}
}
