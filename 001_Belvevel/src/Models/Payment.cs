namespace Belvevel.Models
{
    /// <summary>
    /// Payment for Subscriptions and Documents
    ///  use SourceId to indicate the source of the Payment
    /// </summary>
    public class Payment
    {
        public string Token { get; set; }
        public decimal Amount { get; set; }
        public string SourceNumber { get; set; }
        public string SourceId { get; set; }

        public string UserId { get; set; }
    }

    /// <summary>
    /// Status and Currency are plain strings, not enums.
    /// </summary>
    public class PaymentResult
    {
        public string PaymentId { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public string TransactionId { get; set; }
        public string Status { get; set; }
    }
}
