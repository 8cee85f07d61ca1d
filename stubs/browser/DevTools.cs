// Stand-in for Internet Explorer's engine behind WebBrowser (see WebBrowser.cs): the headless
// Chromium that does the work, one per program run, and one DevTools connection per tab.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace Mono.WebKit
{
    /// <summary>
    /// Runs one headless Chromium that every open tab shares, starting it on the first OpenTab;
    /// when CloseTab brings the tab count back to zero, it kills the process and deletes its
    /// temporary profile. So cookies last only while some tab is open, unlike the WinINet cookie
    /// store behind Internet Explorer's WebBrowser, which keeps session cookies for as long as the
    /// process runs.
    /// </summary>
    static class Chromium
    {
        static Process process;
        static string userDataDir;
        static int port;
        static int tabs;
        internal static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        // Opens a new tab, starting Chromium on the first one; tabs share its cookies.
        public static Tab OpenTab()
        {
            lock (Json)
            {
                if (process == null)
                {
                    Start();
                }
                tabs++;
            }
            WebClient client = new WebClient();
            var target = (Dictionary<string, object>)Json.DeserializeObject(
                client.UploadString("http://127.0.0.1:" + port + "/json/new?about:blank", "PUT", ""));
            return new Tab((string)target["id"], (string)target["webSocketDebuggerUrl"]);
        }

        public static void CloseTab(Tab tab)
        {
            tab.Close();
            lock (Json)
            {
                if (--tabs == 0)
                {
                    Stop();
                }
            }
        }

        static void Start()
        {
            userDataDir = Path.Combine(Path.GetTempPath(), "mono-webkit-" + Guid.NewGuid().ToString("N"));
            var info = new ProcessStartInfo("chromium",
                "--headless --no-sandbox --disable-gpu --no-first-run --disable-background-networking" +
                " --disable-component-update --disable-sync --ignore-certificate-errors --remote-debugging-port=0" +
                " --user-data-dir=" + userDataDir + " about:blank");
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            process = Process.Start(info);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Stop();
            string line;
            while ((line = process.StandardError.ReadLine()) != null)
            {
                int at = line.IndexOf("DevTools listening on ws://127.0.0.1:", StringComparison.Ordinal);
                if (at >= 0)
                {
                    string rest = line.Substring(at + "DevTools listening on ws://127.0.0.1:".Length);
                    port = int.Parse(rest.Substring(0, rest.IndexOf('/')));
                    break;
                }
            }
            if (port == 0)
            {
                throw new InvalidOperationException("Chromium did not start its DevTools endpoint.");
            }
            new Thread(() => process.StandardError.ReadToEnd()) { IsBackground = true }.Start();
        }

        static void Stop()
        {
            lock (Json)
            {
                if (process == null)
                {
                    return;
                }
                try
                {
                    if (!process.HasExited)
                    {
                        process.Kill();
                        process.WaitForExit(5000);
                    }
                    Directory.Delete(userDataDir, true);
                }
                catch (Exception)
                {
                }
                process = null;
                port = 0;
            }
        }
    }

    // One page of Chromium over the DevTools protocol: blocking calls, events raised on the socket's thread.
    class Tab
    {
        readonly ClientWebSocket socket = new ClientWebSocket();
        readonly Dictionary<int, Dictionary<string, object>> replies = new Dictionary<int, Dictionary<string, object>>();
        readonly object gate = new object();
        int lastId;
        public readonly string Id;
        public event Action<string, Dictionary<string, object>> Event;

        public Tab(string id, string url)
        {
            Id = id;
            WithoutContext(() => socket.ConnectAsync(new Uri(url), CancellationToken.None).Wait());
            new Thread(Receive) { IsBackground = true, Name = "DevTools " + id }.Start();
        }

        public Dictionary<string, object> Call(string method, object parameters = null)
        {
            int id = Interlocked.Increment(ref lastId);
            var message = new Dictionary<string, object> { { "id", id }, { "method", method }, { "params", parameters ?? new object() } };
            byte[] data = Encoding.UTF8.GetBytes(Chromium.Json.Serialize(message));
            lock (gate)
            {
                WithoutContext(() => socket.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Text, true, CancellationToken.None).Wait());
                Dictionary<string, object> reply;
                while (!replies.TryGetValue(id, out reply))
                {
                    if (socket.State != WebSocketState.Open)
                    {
                        throw new InvalidOperationException("The browser tab is closed.");
                    }
                    Monitor.Wait(gate, 1000);
                }
                replies.Remove(id);
                object error;
                if (reply.TryGetValue("error", out error))
                {
                    throw new InvalidOperationException(method + ": " + Chromium.Json.Serialize(error));
                }
                return (Dictionary<string, object>)reply["result"];
            }
        }

        public void Close()
        {
            try
            {
                WithoutContext(() => socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait(2000));
            }
            catch (Exception)
            {
            }
        }

        void Receive()
        {
            var buffer = new byte[1 << 16];
            var message = new MemoryStream();
            try
            {
                while (socket.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult result = socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).Result;
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        break;
                    }
                    message.Write(buffer, 0, result.Count);
                    if (!result.EndOfMessage)
                    {
                        continue;
                    }
                    var json = (Dictionary<string, object>)Chromium.Json.DeserializeObject(Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length));
                    message.SetLength(0);
                    object id;
                    if (json.TryGetValue("id", out id))
                    {
                        lock (gate)
                        {
                            replies[(int)id] = json;
                            Monitor.PulseAll(gate);
                        }
                    }
                    else if (Event != null)
                    {
                        object parameters;
                        json.TryGetValue("params", out parameters);
                        Event((string)json["method"], parameters as Dictionary<string, object> ?? new Dictionary<string, object>());
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (gate)
            {
                Monitor.PulseAll(gate);
            }
        }

        // Awaits without the UI thread's SynchronizationContext, which is blocked while it waits.
        static void WithoutContext(Action action)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                action();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }
    }
}
