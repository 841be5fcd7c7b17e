// Stand-in of the app's Web API, run from the console:
//   dotnet run --project stubs/WebApi -- --urls http://127.0.0.1:5080
// then point the app's WebApiBaseUrl setting at http://127.0.0.1:5080/
namespace WebApiStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var i = Array.IndexOf(args, "--urls");
            var app = StandInServer.Start(i >= 0 && i + 1 < args.Length ? args[i + 1] : "http://127.0.0.1:5080");
            Console.WriteLine("Web API stand-in listening on " + string.Join(", ", app.Urls));
            app.WaitForShutdown();
        }
    }
}
