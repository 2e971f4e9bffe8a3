/*
 * A purchase result exposes its product ID and a way to finish the purchase.
 */
namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseResult
    {
        void FinishPurchase();

        string ProductId
        {
            get;
        }
    }

}
