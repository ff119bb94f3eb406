// Stand-in for FairyGUI: views built from the plain view package in Assets/Resources, windows on GRoot, events called directly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);

    public class EventContext
    {
        public object sender;
        public object data;
    }

    public class EventListener
    {
        readonly object _owner;
        EventCallback0 _callback0;
        EventCallback1 _callback1;

        public EventListener(object owner) { _owner = owner; }

        public void Add(EventCallback0 callback) { _callback0 -= callback; _callback0 += callback; }
        public void Add(EventCallback1 callback) { _callback1 -= callback; _callback1 += callback; }
        public void Set(EventCallback0 callback) { _callback1 = null; _callback0 = callback; }
        public void Remove(EventCallback1 callback) { _callback1 -= callback; }
        public bool isEmpty => _callback0 == null && _callback1 == null;
        public void Call() { Call(null); }

        public void Call(object data)
        {
            EventContext context = new EventContext { sender = _owner, data = data };
            _callback1?.Invoke(context);
            _callback0?.Invoke();
        }
    }

    public class GObject
    {
        public string name = "";
        public float alpha = 1;
        public bool enabled = true;
        public float x, y, width, height;
        public GComponent parent { get; internal set; }
        public EventListener onClick { get; }

        public GObject() { onClick = new EventListener(this); }

        public virtual string text { get { return null; } set { } }
        public GComponent asCom => this as GComponent;
        public GButton asButton => this as GButton;
        public GList asList => this as GList;
        public GTextField asTextField => this as GTextField;
        public GRichTextField asRichTextField => this as GRichTextField;
        public GTextInput asTextInput => this as GTextInput;
        public GLoader asLoader => this as GLoader;
        public GImage asImage => this as GImage;
        public GMovieClip asMovieClip => this as GMovieClip;

        public void SetXY(float xv, float yv) { x = xv; y = yv; }
        public void SetSize(float wv, float hv) { width = wv; height = hv; }
        public void MakeFullScreen() { SetSize(GRoot.inst.width, GRoot.inst.height); }

        public void Center()
        {
            GComponent r = parent ?? GRoot.inst;
            SetXY((int)((r.width - width) / 2), (int)((r.height - height) / 2));
        }

        public virtual void Dispose() { parent?.RemoveChild(this); }
    }

    public class GComponent : GObject
    {
        readonly List<GObject> _children = new List<GObject>();
        internal readonly List<Controller> controllers = new List<Controller>();

        public int numChildren => _children.Count;
        public GObject GetChild(string childName) => _children.FirstOrDefault(c => c.name == childName);
        public GObject GetChildAt(int index) => _children[index];
        public int GetChildIndex(GObject child) => _children.IndexOf(child);
        public Controller GetController(string controllerName) => controllers.FirstOrDefault(c => c.name == controllerName);
        public GObject AddChild(GObject child) => AddChildAt(child, _children.Count);

        public virtual GObject AddChildAt(GObject child, int index)
        {
            if (index < 0 || index > _children.Count)
                throw new ArgumentOutOfRangeException(nameof(index), "Invalid child index: " + index + ">" + _children.Count);
            if (child.parent == this)
            {
                _children.Remove(child);
                _children.Insert(Math.Min(index, _children.Count), child);
                return child;
            }
            child.parent?.RemoveChild(child);
            child.parent = this;
            _children.Insert(index, child);
            return child;
        }

        public GObject RemoveChild(GObject child)
        {
            int index = _children.IndexOf(child);
            if (index != -1)
                RemoveChildAt(index);
            return child;
        }

        public virtual GObject RemoveChildAt(int index)
        {
            GObject child = _children[index];
            _children.RemoveAt(index);
            child.parent = null;
            return child;
        }
    }

    public class GButton : GComponent
    {
        string _title = "";
        /// <summary>
        /// The text is only stored here. In FairyGUI a button's text is its title, which is also
        /// written to its title child.
        /// </summary>
        public override string text { get { return _title; } set { _title = value; } }
    }

    public class ScrollPane
    {
        /// <summary>
        /// Does nothing in this stub. FairyGUI scrolls the pane back to its top.
        /// </summary>
        public void ScrollTop(bool ani = false) { }
    }

    public class GList : GComponent
    {
        public EventListener onClickItem { get; }
        public ScrollPane scrollPane { get; } = new ScrollPane();

        public GList() { onClickItem = new EventListener(this); }

        void ClickItem(EventContext context) { onClickItem.Call(context.sender); }

        public override GObject AddChildAt(GObject child, int index)
        {
            base.AddChildAt(child, index);
            child.onClick.Add(ClickItem);
            return child;
        }

        public override GObject RemoveChildAt(int index)
        {
            GObject child = base.RemoveChildAt(index);
            child.onClick.Remove(ClickItem);
            return child;
        }

        /// <summary>
        /// Only removes the children in this stub. FairyGUI also returns them to the list's pool
        /// for reuse.
        /// </summary>
        public void RemoveChildrenToPool()
        {
            while (numChildren > 0)
                RemoveChildAt(numChildren - 1);
        }
    }

    public class GTextField : GObject
    {
        string _text = "";
        public override string text { get { return _text; } set { _text = value; } }
        public Color color { get; set; }
    }

    public class GRichTextField : GTextField { }
    public class GTextInput : GTextField { }
    public class GImage : GObject { }

    public class GLoader : GObject
    {
        public string url { get; set; }
    }

    public class GMovieClip : GObject
    {
        bool _playing = true;
        int _times;
        public EventListener onPlayEnd { get; }

        public GMovieClip() { onPlayEnd = new EventListener(this); }

        public bool playing
        {
            get { return _playing; }
            set
            {
                _playing = value;
                // In this stub, setting playing to true after SetPlaySettings with times above
                // zero fires onPlayEnd at once. FairyGUI fires it only when those plays have
                // finished.
                if (value && _times > 0)
                {
                    _times = 0;
                    onPlayEnd.Call();
                }
            }
        }

        /// <summary>
        /// Keeps only times and ignores start, end and endAt. FairyGUI plays that frame range and
        /// stops on endAt.
        /// </summary>
        public void SetPlaySettings(int start, int end, int times, int endAt) { _times = times; }
    }

    public class Controller
    {
        public readonly string name;
        readonly int _pageCount;
        int _selectedIndex;

        internal Controller(string name, int pageCount) { this.name = name; _pageCount = pageCount; }

        public int selectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (value < -1 || value >= _pageCount)
                    throw new IndexOutOfRangeException("" + value);
                _selectedIndex = value;
            }
        }
    }

    public class Window : GComponent
    {
        GComponent _contentPane;
        bool _inited;
        /// <summary>
        /// Only stored in this stub. In FairyGUI, showing a modal window puts a modal layer beneath
        /// it on GRoot.
        /// </summary>
        public bool modal { get; set; }
        public bool isShowing => parent != null;

        public GComponent contentPane
        {
            get { return _contentPane; }
            set
            {
                if (_contentPane == value)
                    return;
                if (_contentPane != null)
                    RemoveChild(_contentPane);
                _contentPane = value;
                if (value != null)
                {
                    AddChild(value);
                    SetSize(value.width, value.height);
                }
            }
        }

        public void Show()
        {
            bool wasShowing = parent == GRoot.inst;
            GRoot.inst.AddChild(this);
            if (wasShowing)
                return;
            if (!_inited)
            {
                _inited = true;
                OnInit();
                if (!isShowing)
                    return;
            }
            OnShown();
        }

        public void Hide()
        {
            if (parent is GRoot r)
                r.RemoveChild(this);
        }

        internal void Hidden() { OnHide(); }
        protected virtual void OnInit() { }
        protected virtual void OnShown() { }
        protected virtual void OnHide() { }
    }

    public class GRoot : GComponent
    {
        static GRoot _inst;
        public static GRoot inst => _inst ??= new GRoot();
        public static void Reset() { _inst = new GRoot(); }

        public bool soundEnabled = true;

        /// <summary>
        /// Fixed at 720 by 1280 in this stub. In FairyGUI the root size follows the screen and the
        /// content scale factor.
        /// </summary>
        GRoot() { SetSize(720, 1280); }

        /// <summary>
        /// Ignored in this stub. FairyGUI scales the UI to this design resolution.
        /// </summary>
        public void SetContentScaleFactor(int designResolutionX, int designResolutionY) { }
        public void EnableSound() { soundEnabled = true; }
        public void DisableSound() { soundEnabled = false; }

        public void CloseAllWindows()
        {
            foreach (GObject child in Enumerable.Range(0, numChildren).Select(GetChildAt).ToArray())
                (child as Window)?.Hide();
        }

        public override GObject RemoveChildAt(int index)
        {
            GObject child = base.RemoveChildAt(index);
            (child as Window)?.Hidden();
            return child;
        }
    }

    public class UIPackage
    {
        static readonly Dictionary<string, UIPackage> _packages = new Dictionary<string, UIPackage>();
        readonly Dictionary<string, List<string>> _components = new Dictionary<string, List<string>>();

        public static UIPackage AddPackage(string assetPath)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", assetPath + ".txt");
            UIPackage pkg = new UIPackage();
            List<string> block = null;
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim().Length == 0)
                    continue;
                if (!char.IsWhiteSpace(line[0]))
                    pkg._components[line.Split(' ', StringSplitOptions.RemoveEmptyEntries)[0]] = block = new List<string> { line.Trim() };
                else if (block != null)
                    block.Add(line.Trim());
                else
                    throw new InvalidDataException(file + ": indented line outside a component: " + line);
            }
            _packages[Path.GetFileName(assetPath)] = pkg;
            return pkg;
        }

        public static GObject CreateObject(string pkgName, string resName)
        {
            return _packages.TryGetValue(pkgName, out UIPackage pkg) ? pkg.Create(resName) : null;
        }

        GObject Create(string resName)
        {
            if (!_components.TryGetValue(resName, out List<string> block))
                return null;
            string[] head = block[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string rootType = head.Length > 1 ? head[1] : "com";
            GObject root = rootType switch
            {
                "com" => new GComponent(),
                "button" => new GButton(),
                "image" => new GImage(),
                _ => throw new InvalidDataException("Unknown root type of " + resName + ": " + rootType),
            };
            root.name = resName;
            if (root is GComponent com)
                Fill(com, resName);
            return root;
        }

        void Fill(GComponent com, string resName)
        {
            if (!_components.TryGetValue(resName, out List<string> block))
                throw new InvalidDataException("Unknown component named in the view package: " + resName);
            foreach (string line in block.Skip(1))
            {
                string[] t = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (t.Length < 2)
                    throw new InvalidDataException("Bad line in " + resName + ": " + line);
                string component = t.Skip(2).FirstOrDefault(s => !s.All(char.IsDigit));
                string countText = t.Skip(2).FirstOrDefault(s => s.All(char.IsDigit));
                int count = countText == null ? -1 : int.Parse(countText);
                if (t[1] == "controller")
                {
                    com.controllers.Add(new Controller(t[0], count < 0 ? 2 : count));
                    continue;
                }
                GObject child = t[1] switch
                {
                    "text" => new GTextField(),
                    "richtext" => new GRichTextField(),
                    "input" => new GTextInput(),
                    "loader" => new GLoader(),
                    "image" => new GImage(),
                    "movieclip" => new GMovieClip(),
                    "com" => new GComponent(),
                    "button" => new GButton(),
                    "list" => new GList(),
                    _ => throw new InvalidDataException("Unknown type in " + resName + ": " + line),
                };
                child.name = t[0];
                if (child is GList list)
                {
                    for (int i = 0; component != null && i < count; i++)
                    {
                        GObject item = Create(component) ?? throw new InvalidDataException("Unknown component named in " + resName + ": " + component);
                        item.name = i.ToString();
                        list.AddChild(item);
                    }
                }
                else if (component != null && child is GComponent sub)
                    Fill(sub, component);
                com.AddChild(child);
            }
        }
    }
}
