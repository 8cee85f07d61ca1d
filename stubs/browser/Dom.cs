// Stand-in for Internet Explorer's engine (see WebBrowser.cs): the document and its elements,
// each member call one round trip to the page. Members the forms don't reach throw.
using System;
using System.Collections;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    abstract class Node : INode
    {
        protected static string Quote(string text) => Chromium.Json.Serialize(text);

        public abstract IDocument Owner { get; }

        /// <summary>
        /// Tree edits, event wiring and moves between neighbouring nodes throw
        /// NotSupportedException in this stub, whereas a browser's DOM carries them out or returns
        /// the related node.
        /// </summary>
        public INode InsertBefore(INode newChild, INode refChild) => throw new NotSupportedException();
        public INode ReplaceChild(INode newChild, INode oldChild) => throw new NotSupportedException();
        public INode RemoveChild(INode child) => throw new NotSupportedException();
        public INode AppendChild(INode child) => throw new NotSupportedException();
        public void FireEvent(string eventName) => throw new NotSupportedException();
        public void AttachEventHandler(string eventName, EventHandler handler) => throw new NotSupportedException();
        public void DetachEventHandler(string eventName, EventHandler handler) => throw new NotSupportedException();
        public void AttachEventHandler(string eventName, Delegate handler) => throw new NotSupportedException();
        public void DetachEventHandler(string eventName, Delegate handler) => throw new NotSupportedException();
        public IAttributeCollection Attributes => throw new NotSupportedException();
        public INodeList ChildNodes => throw new NotSupportedException();
        public INode FirstChild => throw new NotSupportedException();
        public INode LastChild => throw new NotSupportedException();
        public string LocalName => throw new NotSupportedException();
        public INode Next => throw new NotSupportedException();
        public INode Parent => throw new NotSupportedException();
        public INode Previous => throw new NotSupportedException();
        public NodeType Type => throw new NotSupportedException();
        public string Value { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IntPtr AccessibleObject => throw new NotSupportedException();
#pragma warning disable 67
        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseOver, MouseUp, OnFocus, OnBlur;
#pragma warning restore 67
    }

    // The current page; as an element's Owner, a view of it bound to that element.
    class Document : Node, IDocument
    {
        internal readonly WebBrowser Browser;
        readonly Element scope;

        public Document(WebBrowser browser, string url, Element scope)
        {
            Browser = browser;
            Url = url;
            this.scope = scope;
        }

        public string Url { get; }
        public override IDocument Owner => this;
        public IElement GetElementById(string id) => Element.One(this, "document.getElementById(" + Quote(id) + ")");
        public IElementCollection GetElementsByTagName(string tagName) => Element.Many(this, "document.getElementsByTagName(" + Quote(tagName) + ")");
        public IElement DocumentElement => Element.One(this, "document.documentElement");

        // Mono's HtmlElement.InvokeMember("click") runs "eval ('click()');" on the element's Owner.
        public string InvokeScript(string script)
        {
            string code = "eval(" + Quote(script) + ")";
            if (scope != null)
            {
                code = "(function () { with (" + scope.Js + ") { return " + code + "; } })()";
            }
            return Convert.ToString(Browser.Evaluate("__w.str(" + code + ")"));
        }

        public IAttribute CreateAttribute(string name) => throw new NotSupportedException();
        public IElement CreateElement(string tagName) => throw new NotSupportedException();
        public IElement GetElement(int x, int y) => throw new NotSupportedException();
        public void Write(string text) => throw new NotSupportedException();
        public IElement Active => throw new NotSupportedException();
        /// <summary>
        /// Colours, title, charset, body and the document's element collections throw here, though
        /// a browser's document returns or sets them.
        /// </summary>
        public string ActiveLinkColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IElementCollection Anchors => throw new NotSupportedException();
        public IElementCollection Applets => throw new NotSupportedException();
        public string Background { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string BackColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IElement Body => throw new NotSupportedException();
        public string Charset { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// Reading or setting the cookie string throws in this stub, unlike a browser's
        /// document.cookie, which gives the page's cookies.
        /// </summary>
        public string Cookie { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IDocumentType DocType => throw new NotSupportedException();
        public string Domain => throw new NotSupportedException();
        public string ForeColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IElementCollection Forms => throw new NotSupportedException();
        public IElementCollection Images => throw new NotSupportedException();
        public IDOMImplementation Implementation => throw new NotSupportedException();
        public string LinkColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IElementCollection Links => throw new NotSupportedException();
        public IStylesheetList Stylesheets => throw new NotSupportedException();
        public string Title { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string VisitedLinkColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IWindow Window => throw new NotSupportedException();
#pragma warning disable 67
        public event EventHandler LoadStopped;
#pragma warning restore 67
    }

    class Element : Node, IElement
    {
        readonly Document document;
        readonly int id;

        Element(Document document, int id)
        {
            this.document = document;
            this.id = id;
        }

        internal string Js => "__w.a[" + id + "]";

        internal static Element One(Document document, string expression)
        {
            object id = document.Browser.Evaluate("__w.id(" + expression + ")");
            return id == null ? null : new Element(document, (int)id);
        }

        internal static ElementList Many(Document document, string expression)
        {
            var list = new ElementList();
            foreach (object id in (object[])document.Browser.Evaluate("__w.ids(" + expression + ")"))
            {
                list.Add(new Element(document, (int)id));
            }
            return list;
        }

        string Read(string expression) => Convert.ToString(document.Browser.Evaluate("__w.str(" + expression + ")"));

        /// <summary>
        /// Each call gives a new Document bound to this element, unlike a browser, where the owner
        /// is the one page document. InvokeScript on it runs the script inside a with block over
        /// the element.
        /// </summary>
        public override IDocument Owner => new Document(document.Browser, document.Url, this);
        public IElementCollection All => Many(document, Js + ".querySelectorAll('*')");
        public IElementCollection GetElementsByTagName(string tagName) => Many(document, Js + ".getElementsByTagName(" + Quote(tagName) + ")");

        // As Internet Explorer: the element's DOM property when it has one, else the attribute.
        public string GetAttribute(string name) => Read("__w.get(" + id + ", " + Quote(name) + ")");
        public void SetAttribute(string name, string value) => document.Browser.Evaluate("__w.set(" + id + ", " + Quote(name) + ", " + Quote(value) + ")");
        public bool HasAttribute(string name) => (bool)document.Browser.Evaluate(Js + ".hasAttribute(" + Quote(name) + ")");
        /// <summary>
        /// Style, OuterHTML and InnerText can be read, but setting any of them throws here, while a
        /// browser applies the new value.
        /// </summary>
        public string Style { get => Read(Js + ".style.cssText"); set => throw new NotSupportedException(); }
        public string OuterHTML { get => Read(Js + ".outerHTML"); set => throw new NotSupportedException(); }
        public string InnerText { get => Read("(" + Js + ".innerText ?? " + Js + ".textContent)"); set => throw new NotSupportedException(); }

        public override bool Equals(object obj) => obj is Element other && other.id == id && other.document == document;
        public override int GetHashCode() => id;

        public IElement AppendChild(IElement child) => throw new NotSupportedException();
        /// <summary>
        /// Focus, scrolling, sizes, offsets, TagName, InnerHTML and Disabled throw in this stub,
        /// unlike a browser element, which reports or changes them.
        /// </summary>
        public void Blur() => throw new NotSupportedException();
        public void Focus() => throw new NotSupportedException();
        public void ScrollIntoView(bool alignWithTop) => throw new NotSupportedException();
        public IElementCollection Children => throw new NotSupportedException();
        public int ClientWidth => throw new NotSupportedException();
        public int ClientHeight => throw new NotSupportedException();
        public int ScrollHeight => throw new NotSupportedException();
        public int ScrollWidth => throw new NotSupportedException();
        public int ScrollLeft { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int ScrollTop { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int OffsetHeight => throw new NotSupportedException();
        public int OffsetWidth => throw new NotSupportedException();
        public int OffsetLeft => throw new NotSupportedException();
        public int OffsetTop => throw new NotSupportedException();
        public IElement OffsetParent => throw new NotSupportedException();
        public string InnerHTML { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string OuterText { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int TabIndex { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string TagName => throw new NotSupportedException();
        public bool Disabled { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public System.IO.Stream ContentStream => throw new NotSupportedException();
    }

    class ElementList : ArrayList, IElementCollection
    {
        public new IElement this[int index] { get => (IElement)base[index]; set => base[index] = value; }
        INode INodeList.this[int index] { get => this[index]; set => base[index] = value; }
    }
}
