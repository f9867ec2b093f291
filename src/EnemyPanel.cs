using UnityEngine;
using UnityEngine.UI;

public class EnemyPanel : MonoBehaviour
{
    public Image icon;
    public int power;
    public GameObject[] blasts;

    public void SetCount(int currentPower)
    {
        // Lit count is the power gap plus one, at least one and at most all blasts; power 5
        // against 3 lights 3.
        int stars = System.Math.Min(System.Math.Max(power - currentPower + 1, 1), blasts.Length);
        for (int i = 0; i < stars; i++)
        {
            blasts[i].SetActive(true);
        }
        // Hides the rest.
        for (int i = stars; i < blasts.Length; i++)
        {
            blasts[i].SetActive(false);
        }
    }
}
