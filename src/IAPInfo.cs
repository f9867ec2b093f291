/// <summary>
/// Holds one in-app purchase product: its ID, amount, general name, Unity IAP product type and its
/// names on Google Play and Apple. IDs above 100000 mark bundles, so 100001 is a bundle and 100000
/// is not.
/// </summary>
public class IAPInfo
{
    public IAPInfo(int id, int amount, string generalName, UnityEngine.Purchasing.ProductType productType, string prodNameGP, string prodNameApple)
    {
        ID = id;
        this.amount = amount;
        isBundle = id > 100000;
        this.generalName = generalName;
        this.productType = productType;
        this.productNameGooglePlay = prodNameGP;
        this.productNameApple = prodNameApple;
    }

    public int ID;

    public bool isBundle;

    public int amount;

    public string generalName;

    public UnityEngine.Purchasing.ProductType productType;

    public string productNameGooglePlay;

    public string productNameApple;

    public override string ToString()
    {
        return string.Format("IAP Info: ID: '{0}' Is Bundle: '{1}' General Name: '{2}' ProductType: '{3}'", ID, isBundle, generalName, productType);
    }
}
