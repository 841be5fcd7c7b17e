using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DeviceStandIn;
using Microsoft.AspNetCore.Builder;
using Plugin.Settings;
using WebApiStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belvevel.Tests
{
    /// <summary>
    /// The program as the README starts it: the Web API stand-in on a loopback port with fresh seed data,
    /// then the app on the device stand-in, with the WebApiBaseUrl setting pointing at it.
    /// </summary>
    public sealed class RunningApp : IDisposable
    {
        public WebApplication Api { get; }
        public Store Store { get; }
        public Phone Phone { get; }

        public RunningApp()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Api = StandInServer.Start($"http://127.0.0.1:{port}");
            Store = Api.Store();
            CrossSettings.FilePath = Path.Combine(Path.GetTempPath(), $"belvevel-settings-{Guid.NewGuid():N}.json");
            Phone = Phone.Start(new Dictionary<string, string> { ["WebApiBaseUrl"] = $"http://127.0.0.1:{port}/" });
        }

        /// <summary>Types into the shown item whose line holds <paramref name="label"/>.</summary>
        public void Type(string label, string text) => Phone.Type(Number(label), text);

        /// <summary>Taps the shown item whose line holds <paramref name="label"/>.</summary>
        public void Tap(string label) => Phone.Tap(Number(label));

        public void LogIn(string email, string password)
        {
            Type("[Email]", email);
            Type("[Password]", password);
            Tap("<LOG IN>");
        }

        public bool Shows(string text) => Phone.Find(text) > 0;

        int Number(string label)
        {
            int n = Phone.Find(label);
            Assert.True(n > 0, $"'{label}' is not on the screen:\n{Phone.Screen()}");
            return n;
        }

        public void Dispose()
        {
            Phone.Dispose();
            Api.StopAsync().Wait();
            File.Delete(CrossSettings.FilePath);
        }
    }
}
