/// <summary>
/// App store choices: Google Play as 0, Amazon Appstore as 1.
/// </summary>
public enum UniRateMarketType
{
	GooglePlay = 0,
	AmazonAppstore = 1,
}
