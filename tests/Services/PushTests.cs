/*
 * Checks the push notification listeners. The GCM listener must register with the project id and
 * server URL taken from vg_interstitial, send the registration id it receives to a local HTTP
 * server, and log received notifications without throwing. The notification listener must open a
 * market page or a web link on a click, and nothing when the action or link is missing or the link
 * is not a web link. Note builds the payload dictionary these callbacks take, keyed by "title",
 * "action" and "actioninfo".
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PushTests : ServiceTest
{
    static Dictionary<string, string> Note(string action, string actionInfo)
    {
        return new Dictionary<string, string> { { "title", "News" }, { "action", action }, { "actioninfo", actionInfo } };
    }

    [Fact]
    public void TheListenerRegistersThroughNativeGcmAndPostsTheRegistrationIdToTheServer()
    {
        // Binding to port 0 makes the system pick a free port; the probe is stopped at once so the
        // HttpListener can take that same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using (HttpListener server = new HttpListener())
        {
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            // The wait for a request starts before the listener is built, so the request sent
            // after registration is caught.
            Task<HttpListenerContext> posted = server.GetContextAsync();
            // houseadslink doubles as the push server address, as the serverUrl assertion below
            // shows.
            vg_interstitial.houseadslink = "http://127.0.0.1:" + port;
            vg_interstitial.GAndroidPushNotId = "4711";
            vg_interstitial.GBundleId = "com.example.game";
            Host.Build(() => new GameObject("Push", typeof(NativeGCMListener)));
            Host.Step();

            Assert.Equal(new[] { "4711" }, NativeGCM.Instance().projectIds);
            Assert.Equal(vg_interstitial.houseadslink, NativeGCM.Instance().serverUrl);
            Assert.True(NativeGCM.Instance().deviceRegistrationRequested);
            // Stands in for the native callback; the id is expected back in the savedevicecode
            // query parameter.
            NativeGCMAgent.OnDeviceRegistered("reg-1");
            // Waits at most ten seconds; closing the response then ends the exchange before the
            // query string is read.
            Assert.True(posted.Wait(10000));
            HttpListenerContext request = posted.Result;
            request.Response.Close();

            Assert.Equal("/androidpush.php", request.Request.Url.AbsolutePath);
            Assert.Equal("reg-1", request.Request.QueryString["savedevicecode"]);
            Assert.Equal("com.example.game", request.Request.QueryString["bid"]);
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, request.Request.QueryString["deviceid"]);
        }
        // Arrives after the server is disposed; the listener must only log the actioninfo, with no
        // exception recorded.
        NativeGCMAgent.OnNotificationReceived(Note("openurl", "https://example.com/news"));
        Assert.Contains("notification[\"actioninfo\"] -> https://example.com/news", Host.Log);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AClickedNotificationOpensTheGamePageOrTheWebLink()
    {
        Host.Build(() => new GameObject("Notifications", typeof(NativeNotificationListener)));

        // The space in the package name must be percent-encoded as %20 in the market URL.
        NativeNotificationAgent.OnNotificationClicked(Note("opengame", "com.example.other game"));
        NativeNotificationAgent.OnNotificationClicked(Note("openurl", "https://example.com/news?id=1"));

        Assert.Equal(new[] { "market://details?id=com.example.other%20game", "https://example.com/news?id=1" }, Host.OpenedUrls);
    }

    [Fact]
    public void ANotificationWithoutAWebLinkOpensNothing()
    {
        Host.Build(() => new GameObject("Notifications", typeof(NativeNotificationListener)));

        // The three clicks carry no action, an openurl with no link, and a link with a non-web
        // scheme; none may open a URL.
        NativeNotificationAgent.OnNotificationClicked(Note(null, null));
        NativeNotificationAgent.OnNotificationClicked(Note("openurl", null));
        NativeNotificationAgent.OnNotificationClicked(Note("openurl", "javascript:alert(1)"));

        Assert.Empty(Host.OpenedUrls);
    }
}
