/*
 * Checks BaseRemotingRegistration.Register by activating a MarshalByRefObject over TCP from a
 * second AppDomain. The test finds a free loopback port, registers Echo on it, and passes the port
 * to a client domain as domain data. It then runs Client there with DoCallBack and reads the reply
 * back through the same domain data.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using DevExpress.EasyTest.Framework.Utils;
using Xunit;

public class RemotingTests {
    public class Echo : MarshalByRefObject {
        /// <summary>
        /// Appending the domain name shows which domain ran the call; the test expects the
        /// registering domain, not the client.
        /// </summary>
        public string Say(string text) { return text + " from " + AppDomain.CurrentDomain.FriendlyName; }
    }
    // The client runs in a domain of its own, as it would in the process of a test application.
    static void Client() {
        ChannelServices.RegisterChannel(new TcpClientChannel(), false);
        AppDomain domain = AppDomain.CurrentDomain;
        // UrlAttribute requests client activation at the remote endpoint, so Say runs in the
        // domain that registered Echo.
        Echo echo = (Echo)Activator.CreateInstance(typeof(Echo), null, new object[] { new UrlAttribute("tcp://127.0.0.1:" + domain.GetData("port")) });
        domain.SetData("answer", echo.Say("hi"));
    }
    [Fact]
    public void ClientActivatesTheRegisteredTypeOverTcp() {
        // Binding to port 0 lets the system choose a free port; the listener is stopped at once so
        // Register can bind that port.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        BaseRemotingRegistration.Register(port, typeof(Echo));
        // The client uses the current setup information so it can load this test assembly and the
        // Echo type.
        AppDomain client = AppDomain.CreateDomain("client", null, AppDomain.CurrentDomain.SetupInformation);
        client.SetData("port", port);
        client.DoCallBack(Client);
        Assert.Equal("hi from " + AppDomain.CurrentDomain.FriendlyName, client.GetData("answer"));
        AppDomain.Unload(client);
    }
}
