namespace ZalraNor.Driver.Enums
{
	/// <summary>
	/// Value set for supported TLV methods.
	/// </summary>
	public enum TlvMethods
	{
		/// <summary>
		/// TLV method PairSetup.
		/// </summary>
		PairSetup = 0x01,

		/// <summary>
		/// TLV method PairVerify.
		/// </summary>
		PairVerify = 0x02,

		/// <summary>
		/// TLV method PairAdd.
		/// </summary>
		AddPairing = 0x03,

		/// <summary>
		/// TLV method PairRemove.
		/// </summary>
		RemovePairing = 4,

		/// <summary>
		/// TLV method List pairings.
		/// </summary>
		ListPairings = 5
	}
	/// <summary>
	/// Contains enums for TLV types.
	/// </summary>
	public enum TlvType
	{
		/// <summary>
		/// TLV type Method.
		/// </summary>
		Method = 0x00,
		/// <summary>
		/// TLV type Identifier.
		/// </summary>
		Identifier = 0x01,

		/// <summary>
		/// TLV type Salt.
		/// </summary>
		Salt = 0x02,

		/// <summary>
		/// TLV type Public key.
		/// </summary>
		PublicKey = 0x03,

		/// <summary>
		/// TLV type proof.
		/// </summary>
		Proof = 0x04,

		/// <summary>
		/// TLV type encrypted data.
		/// </summary>
		EncryptedData = 0x05,

		/// <summary>
		/// TLV type state machine value.
		/// </summary>
		State = 0x06,

		/// <summary>
		/// TLV type error.
		/// </summary>
		Error = 0x07,

		/// <summary>
		/// TLV type retry delay.
		/// </summary>
		RetryDelay = 0x08,

		/// <summary>
		/// TLV type certificate.
		/// </summary>
		Certificate = 0x09,

		/// <summary>
		/// TLV type signature.
		/// </summary>
		Signature = 0x0A,

		/// <summary>
		/// TLV type permissions.
		/// </summary>
		Permissions = 0x0B,

		/// <summary>
		/// TLV type fragment data.
		/// </summary>
		FragmentData = 0x0C,

		/// <summary>
		/// TLV type fragment last.
		/// </summary>
		FragmentLast = 0x0D,

		/// <summary>
		/// TLV type separator.
		/// </summary>
		Separator = 0xFF
	}
}
