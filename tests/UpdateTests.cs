/*
 * Runs a one-shot HTTP proxy on a loopback port and points the Wizard at it, so MainForm's update
 * check reaches Serve, which records the request and replies with a version. Each case checks the
 * version label: a newer version adds an update notice, the program's own version adds nothing,
 * and a stopped listener leaves the label plain.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class UpdateTests
{
    [Theory]
    [InlineData("9.9", " - Update available: 9.9 >")]
    [InlineData("", "")]
    [InlineData(null, "")]
    public void UpdateCheckShowsADifferentVersion(string answer, string shown)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        string request = null;
        Thread server = new Thread(() => request = Serve(listener, answer)) { IsBackground = true };
        // A null answer stops the listener before the form starts, so the check cannot connect and
        // no server thread runs.
        if (answer == null)
        {
            listener.Stop();
        }
        else
        {
            // An empty answer becomes the program's own version, so the reply matches and no
            // notice is expected.
            answer = (answer.Length == 0) ? Wizard.Version : answer;
            server.Start();
        }
        using (Wizard wizard = new Wizard(proxyPort: port))
        {
            wizard.Until(() => wizard.Get<Label>("lblVersion").Text == "Version " + Wizard.Version + shown);
        }
        listener.Stop();
        if (answer != null)
        {
            server.Join();
            // Through a proxy, the request line carries the full URL, and the headers must name
            // the program version and the operating system.
            Assert.StartsWith("GET http://", request);
            Assert.Contains("/version.txt HTTP/1.1", request);
            Assert.Contains(" / " + Wizard.Version + " / " + Environment.OSVersion, request);
        }
    }

    private static string Serve(TcpListener listener, string answer)
    {
        using (TcpClient client = listener.AcceptTcpClient())
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream);
            StringBuilder request = new StringBuilder();
            // Stops at the blank line that ends the headers, or at end of stream.
            for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
            {
                request.AppendLine(line);
            }
            byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n" + answer);
            stream.Write(reply, 0, reply.Length);
            return request.ToString();
        }
    }
}
