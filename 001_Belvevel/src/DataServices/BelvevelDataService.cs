using Belvevel.Interfaces;
using Belvevel.Services;

namespace Belvevel.DataServices
{
    /// <summary>
    /// One place the app reaches its data services through.
    /// </summary>
    public class BelvevelDataService
    {
        public static BelvevelDataService Instance { get; } = new BelvevelDataService();

        public IBelvevelRestService RestService => BelvevelRestService.Instance;
    }
}
