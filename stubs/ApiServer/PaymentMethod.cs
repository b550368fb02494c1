// Stands in for the product's web API (billing side): a card on file, given only by a test's own call.
namespace ApiServer
{
    public class PaymentMethod
    {
        public string Brand { get; set; }
        public string Last4 { get; set; }
        public int ExpMonth { get; set; }
        public int ExpYear { get; set; }
        public string Summary => $"{Brand} ending in {Last4}, expires {ExpMonth:00}/{ExpYear}";
    }
}
