namespace Pellabex.Communication
{
	/// <summary>
	/// Startup guide 6.1.7 Table 164
	/// </summary>
	public enum StateServiceIdentifier
	{
		ReadValue_OC = 0x01,
		WriteValue_OC = 0x81,
		ReadValue_FL = 0x02,
		WriteValue_FL = 0x82,
		ReadValue_OI = 0x03,
	}
}
