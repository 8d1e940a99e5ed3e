using UnityEngine;
using System.Globalization;

/// <summary>
/// Purchases are stubbed: buying does nothing and prices come back empty.
/// </summary>
public class UnityIAPManeger : MonoBehaviour  
{
    public static UnityIAPManeger instance;

    public static bool initializationComplete;

    private static bool unityPurchasingInitialized;

    public Callback OnInitializedCallback;

    private CultureInfo culture = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // The static flag persists across scene loads, so a new instance does not repeat
            // initialization.
            if (!unityPurchasingInitialized)
            {
                InitializePurchasing();
            }
        }
    }

    void InitializePurchasing()
    {
        unityPurchasingInitialized = true;
    }

    public void BuyProduct(string productID, Callback payCallback)
    {
    }

    public string GetPriceString(string productID, decimal multiply = 1)
    {
        return string.Empty;
    }

    /// <summary>
    /// Returns the first specific culture whose region uses the ISO currency code, or null when
    /// none matches.
    /// </summary>
    public static CultureInfo GetCultureInfoFromISOCurrencyCode(string code)
    {
        CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
        CultureInfo culture = null;
        for (int i = 0; i < cultures.Length; i++)
        {
            // Creating a region from each culture's LCID walks every installed culture, so calls
            // are costly.
            RegionInfo region = new RegionInfo(cultures[i].LCID);
            if (region.ISOCurrencySymbol == code)
            {
                culture = cultures[i];
                break;
            }
        }
        return culture;
    }
}
