// Stand-in for the Adjust SDK: the event holds its values; nothing is sent.
namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        readonly string eventToken;
        double revenue;
        string currency;

        public AdjustEvent(string eventToken) { this.eventToken = eventToken; }

        public void setRevenue(double amount, string currency)
        {
            revenue = amount;
            this.currency = currency;
        }
    }

    public static class Adjust
    {
        public static void trackEvent(AdjustEvent adjustEvent) { }
    }
}
