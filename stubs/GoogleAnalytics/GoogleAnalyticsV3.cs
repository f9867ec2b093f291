// Stand-in for the Google Analytics for Unity plugin: a component that sends nothing, and the hit
// builders that the game fills.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen(string title) {}
	public void LogEvent(string category, string action, string label, long value) {}
	public void LogItem(ItemHitBuilder builder) {}
	public void LogTransaction(TransactionHitBuilder builder) {}
}

/// <summary>
/// These setters ignore their values and only return the builder for chaining; the plugin's
/// builders keep each value for the hit.
/// </summary>
public class ItemHitBuilder {
	public ItemHitBuilder SetTransactionID(string id) { return this; }
	public ItemHitBuilder SetName(string name) { return this; }
	public ItemHitBuilder SetSKU(string sku) { return this; }
	public ItemHitBuilder SetCategory(string category) { return this; }
	public ItemHitBuilder SetPrice(double price) { return this; }
	public ItemHitBuilder SetQuantity(long quantity) { return this; }
	public ItemHitBuilder SetCurrencyCode(string code) { return this; }
}

public class TransactionHitBuilder {
	public TransactionHitBuilder SetTransactionID(string id) { return this; }
	public TransactionHitBuilder SetAffiliation(string affiliation) { return this; }
	public TransactionHitBuilder SetRevenue(double revenue) { return this; }
	public TransactionHitBuilder SetCurrencyCode(string code) { return this; }
}
