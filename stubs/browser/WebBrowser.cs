// Stand-in for Internet Explorer's engine behind System.Windows.Forms.WebBrowser, which Mono can't
// give here (its own engine needs libgluezilla, no longer shipped). With MONO_BROWSER_ENGINE=webkit,
// Mono.WebBrowser.Manager loads this assembly (mono-webkit) and creates Mono.WebKit.WebBrowser.
// The work goes to Debian's headless Chromium over the DevTools protocol; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        // Page side: elements are numbers, kept in a Map from element to number.
        const string PageHelper = @"window.__w = { m: new Map(), a: [],
  id: function (e) { if (!e) return null; var i = this.m.get(e); if (i === undefined) { i = this.a.length; this.a.push(e); this.m.set(e, i); } return i; },
  ids: function (l) { var r = []; for (var i = 0; i < l.length; i++) r.push(this.id(l[i])); return r; },
  str: function (v) { return v == null ? '' : String(v); },
  get: function (i, n) { var e = this.a[i]; return this.str(n in e ? e[n] : e.getAttribute(n)); },
  set: function (i, n, v) { var e = this.a[i]; if (n in e) e[n] = v; else e.setAttribute(n, v); } };";

        Tab tab;
        SynchronizationContext ui;
        Document document;

        /// <summary>
        /// The handle, width and height are ignored here, where an engine would render into that
        /// window; only a headless Chromium tab is opened.
        /// </summary>
        public bool Load(IntPtr handle, int width, int height)
        {
            ui = SynchronizationContext.Current;
            tab = Chromium.OpenTab();
            tab.Event += OnEvent;
            tab.Call("Page.enable");
            tab.Call("Page.addScriptToEvaluateOnNewDocument", new Dictionary<string, object> { { "source", PageHelper } });
            return true;
        }

        public void Shutdown()
        {
            if (tab != null)
            {
                Chromium.CloseTab(tab);
                tab = null;
            }
        }

        // Every main-frame navigation, also those the page starts itself, raised on the UI thread.
        void OnEvent(string method, Dictionary<string, object> parameters)
        {
            if (method == "Page.frameNavigated")
            {
                var frame = (Dictionary<string, object>)parameters["frame"];
                if (frame.ContainsKey("parentId"))
                {
                    return;
                }
                string url = (string)frame["url"];
                ui.Post(_ =>
                {
                    document = new Document(this, url, null);
                    LoadStarted?.Invoke(this, new LoadStartedEventArgs(url, ""));
                    LoadCommited?.Invoke(this, new LoadCommitedEventArgs(url));
                }, null);
            }
            else if (method == "Page.loadEventFired")
            {
                ui.Post(_ =>
                {
                    if (document == null || tab == null)
                    {
                        return;
                    }
                    WriteCookies();
                    LoadFinished?.Invoke(this, new LoadFinishedEventArgs(document.Url));
                }, null);
            }
        }

        // The cookie file that stubs/wininet reads, as WinINet shares IE's cookies.
        void WriteCookies()
        {
            string file = Environment.GetEnvironmentVariable("WININET_COOKIE_FILE");
            if (string.IsNullOrEmpty(file))
            {
                file = "/tmp/wininet-cookies.txt";
            }
            var text = new StringBuilder();
            foreach (Dictionary<string, object> cookie in (object[])tab.Call("Network.getAllCookies")["cookies"])
            {
                text.Append(cookie["domain"]).Append('\t').Append(cookie["path"]).Append('\t')
                    .Append(cookie["name"]).Append('\t').Append(cookie["value"]).Append('\n');
            }
            File.WriteAllText(file + ".tmp", text.ToString());
            File.Copy(file + ".tmp", file, true);
            File.Delete(file + ".tmp");
        }

        // One round trip: evaluates a script in the page and returns its value.
        internal object Evaluate(string expression)
        {
            var reply = tab.Call("Runtime.evaluate", new Dictionary<string, object> { { "expression", expression }, { "returnByValue", true } });
            if (reply.ContainsKey("exceptionDetails"))
            {
                throw new InvalidOperationException(Chromium.Json.Serialize(reply["exceptionDetails"]));
            }
            object value;
            ((Dictionary<string, object>)reply["result"]).TryGetValue("value", out value);
            return value;
        }

        public IDocument Document => document;
        public INavigation Navigation => this;
        public bool Initialized => tab != null;

        public void Go(string url)
        {
            tab.Call("Page.navigate", new Dictionary<string, object> { { "url", url } });
        }

        /// <summary>
        /// Load flags, and the reload option below, are ignored, so these calls act just as Go(url)
        /// and Reload().
        /// </summary>
        public void Go(string url, LoadFlags flags) => Go(url);
        public void Reload() => tab.Call("Page.reload");
        public void Reload(ReloadOption option) => Reload();

        // Nothing is drawn into the control.
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }

        /// <summary>
        /// Rendering given HTML, running scripts, stopping, going home and moving through history
        /// throw in this stub, while a browser engine performs them.
        /// </summary>
        public void Render(byte[] data) => throw new NotSupportedException();
        public void Render(string html) => throw new NotSupportedException();
        public void Render(string html, string uri, string contentType) => throw new NotSupportedException();
        public void ExecuteScript(string script) => throw new NotSupportedException();
        public IWindow Window => throw new NotSupportedException();
        /// <summary>
        /// Offline always reads false and cannot be set here.
        /// </summary>
        public bool Offline { get => false; set => throw new NotSupportedException(); }
        public bool Back() => throw new NotSupportedException();
        public bool Forward() => throw new NotSupportedException();
        public void Home() => throw new NotSupportedException();
        public void Stop() => throw new NotSupportedException();
        public void Go(int index) => throw new NotSupportedException();
        public void Go(int index, bool relative) => throw new NotSupportedException();
        public bool CanGoBack => throw new NotSupportedException();
        public bool CanGoForward => throw new NotSupportedException();
        public int HistoryCount => throw new NotSupportedException();

#pragma warning disable 67
        /// <summary>
        /// Apart from LoadStarted, LoadCommited and LoadFinished, these events are never raised in
        /// this stub, whereas a browser raises them on input, alerts, progress and new windows.
        /// </summary>
        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;
#pragma warning restore 67
    }
}
