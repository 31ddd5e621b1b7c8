namespace TorlaRa
{
	/// <summary>
	/// Implemented by listeners told when the purchase of the given SKU succeeds.
	/// </summary>
	public interface IinAppPurchaseEvents
	{

		void PurchaseSuccessful (string SKU);


	}
}
