/*
 * Holds the two analytics event id strings for purchase and shop-view events.
 */
namespace SDK.UMeng
{
    public class AnalysisEvent
    {
        public const string Purchase = "purchase";
        public const string ShowShop = "showshop";
    }
}
