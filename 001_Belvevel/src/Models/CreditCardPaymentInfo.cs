/*
 * Card details and billing address for a payment. Validate submits the card through the Stripe
 * service and returns the string that the token request yields.
 */
using System.Threading.Tasks;
using Belvevel.Services;

namespace Belvevel.Models
{

    public class CreditCardPaymentInfo : BaseModel
    {
        public string CardHolderName { get; set; }
        public string CreditCardNumber { get; set; }

        public int ExpiryMonth { get; set; } = 1;
        public int ExpiryYear { get; set; } = 2019;
        public string CvvNumber { get; set; }

        public Address BillingAddress { get; set; }

        public bool IsActive { get; set; } = true;

        /// <summary>
        /// Each call builds a new service with the publishable key from Settings and passes this
        /// object, so the card's current field values are what get sent.
        /// </summary>
        public async Task<string> Validate()
        {
            var stripService = new StripeRestService(Settings.StripePublishableKey);
            var result = await stripService.CreateStripeToken(this);

            return result;
        }
    }
}
