namespace InAppPurchases
{
	/// <summary>
	/// Asks for a recovery run; afterDelay waits the recovery interval first.
	/// </summary>
	public delegate void RequestingRecoveryDelegate(bool afterDelay);
}
