// Stand-in for the Stripe billing client: no payment service is reached, so no card is ever
// tokenised and every card reads as unpaid (null token).
using System.Threading.Tasks;

namespace Belvevel.Services
{
    public class StripeRestService
    {
        public StripeRestService(string publishableKey)
        {
        }

        /// Always null: no token.
        public Task<string> CreateStripeToken(object card) => Task.FromResult<string>(null);
    }
}
