namespace InAppPurchases
{
	/// <summary>
	/// Server verification of a payment; None until the verifier answered.
	/// </summary>
	public enum VerifyStatus
	{
		None,
		Verified,
		NeedRetry,
		Unrecoverable
	}
}
