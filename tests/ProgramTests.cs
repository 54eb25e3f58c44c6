/*
 * Runs Program.Main against a local HttpListener and compares what it prints to the console. The
 * listener answers each ticker request with JSON whose bid and ask encode the pair's index. One
 * test expects a row for each of the nine pairs. The other makes LTCUSD fail and expects only the
 * error and the two rows before it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace CryptoArbitrageDemo.Tests
{
    public class ProgramTests
    {
        static readonly string[] Pairs = new string[]
        {
            "BTCUSD", "ETHUSD", "LTCUSD", "XRPUSD", "GAMEUSD", "DASHUSD", "LSKUSD", "BTGUSD", "BCCUSD"
        };

        static string Row(int i)
        {
            // For i = 2 this gives "LTCUSDT 3792.45 3802 BITBAY".
            return Pairs[i] + "T 379" + i + ".45 380" + i + " BITBAY" + Environment.NewLine;
        }

        // Serves BitBay's ticker of pair i (bid 379i.45, ask 380i) on 127.0.0.1, 404 for the
        // missing pair, and returns what Program.Main printed.
        static string Run(string missing)
        {
            // Port 0 makes the OS pick a free port, and the listener is stopped so HttpListener
            // can take that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    // The base is url + "API/Public/", so segment 3 is the pair name with its
                    // trailing slash.
                    string pair = context.Request.Url.Segments[3].TrimEnd('/');
                    int i = Array.IndexOf(Pairs, pair);
                    byte[] body = Encoding.UTF8.GetBytes("{\"max\":3839.99,\"min\":3720,\"last\":3800,\"bid\":379" + i
                        + ".45,\"ask\":380" + i + ",\"vwap\":3783.48,\"average\":3800,\"volume\":42.86}");
                    // The missing pair still gets a body, but with status 404.
                    context.Response.StatusCode = pair == missing ? 404 : 200;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            var output = new StringWriter();
            Console.SetOut(output);
            // arrnum is static, so it is reset so that a previous run's count does not carry over.
            DataGet.arrnum = 0;
            Program.Main(new[] { url + "API/Public/" });
            listener.Stop();
            return output.ToString();
        }

        [Fact]
        public void PrintsBidAndAskOfEveryPair()
        {
            string expected = string.Empty;
            for (int i = 0; i < 9; i++)
            {
                expected += Row(i);
            }
            Assert.Equal(expected, Run(null));
        }

        [Fact]
        public void FailedRequestPrintsErrorAndRowsBeforeIt()
        {
            // LTCUSD is index 2, so only rows 0 and 1 follow the message.
            Assert.Equal("The remote server returned an error: (404) Not Found." + Environment.NewLine + Row(0) + Row(1),
                Run("LTCUSD"));
        }
    }
}
