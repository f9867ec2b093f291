/*
 * Fills one shop entry from a Unity IAP product with its title, description and price. The button
 * is disabled when the product is already owned or unavailable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour {
   
    public int ID;

    public Text title;

    public Text price;

    public Text description;

    public void UpdateDefinition(UnityEngine.Purchasing.Product product)
    {
        title.text = removeAppTitle(product.metadata.localizedTitle);

        description.text = product.metadata.localizedDescription;

        if(product.definition.type == UnityEngine.Purchasing.ProductType.NonConsumable && product.hasReceipt)
        {
            GetComponent<Button>().interactable = false;
            price.text = "Owned";
        }
        else if(!product.availableToPurchase)
        {
            GetComponent<Button>().interactable = false;
            price.text = "N/A";
        }
        else
        {
            price.text = product.metadata.localizedPriceString;
        }
    }

    private string removeAppTitle(string title)
    {
        // Cuts the title at its first bracket, e.g. Gems (My App) becomes Gems with its trailing
        // space. A bracket at index 0, or no bracket, leaves the title whole.
        var bracket = title.IndexOf("(");

        if (bracket > 0)
            title = title.Substring(0, bracket);

        return title;
    }
}
