/*
 * Contract for handling a finished in-app purchase, supplying an Android public key and checking
 * SKUs.
 */
namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        string AndroidPublicKey
        {
            get;
        }

        bool IsValidPurchase(string sku);
    }

}
