// Stands in for the device SDK's Android.Views (views, view groups, window, input method) and its LayoutInflater, which builds view trees from the app's own embedded layout files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public interface IViewParent : Runtime.IJavaObject { }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        static readonly IBinder windowToken = new OS.Binder();

        public View(Context context, IAttributeSet attrs = null, int defStyleAttr = 0)
        {
            Context = context;
        }

        public Context Context { get; }

        public int Id { get; set; } = NoId;

        public IViewParent Parent { get; internal set; }

        public ViewStates Visibility { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        /// <summary>
        /// Every view shares one token here, whether attached or not; on a device a view that is
        /// not attached to a window returns null.
        /// </summary>
        public IBinder WindowToken => windowToken;

        public event EventHandler Click;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        /// <summary>A tap: runs the Click handlers; false when there are none.</summary>
        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        /// <summary>
        /// Ignored here; on a device it sets the view's background to that color.
        /// </summary>
        public void SetBackgroundColor(Color color) { }

        public virtual View FindViewById(int id) => Id == id ? this : null;

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }
    }

    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public void AddView(View child)
        {
            // Adds the child even when it already has a parent; on a device this throws until the
            // child is removed from its old parent.
            children.Add(child);
            child.Parent = this;
        }

        public void RemoveView(View view)
        {
            if (children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public void RemoveAllViews()
        {
            children.ForEach(c => c.Parent = null);
            children.Clear();
        }

        public override View FindViewById(int id) => base.FindViewById(id) ?? children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }
    }

    public class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            DecorView = new Widget.FrameLayout(context);
        }

        public View DecorView { get; }

        internal ViewGroup Content => (ViewGroup)DecorView;
    }

    public class Display : Java.Lang.Object
    {
        public void GetRealMetrics(DisplayMetrics outMetrics)
        {
            // Copies only width, height and density; the device also fills fields such as
            // DensityDpi, ScaledDensity, Xdpi and Ydpi.
            var device = DisplayMetrics.Device();
            outMetrics.WidthPixels = device.WidthPixels;
            outMetrics.HeightPixels = device.HeightPixels;
            outMetrics.Density = device.Density;
        }
    }

    public interface IWindowManager : Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class InflateException : Exception
    {
        public InflateException(string message) : base(message) { }
    }

    /// <summary>
    /// Builds a view tree from the app's layout XML. Layout id: the constant of that value in a nested class Layout of a
    /// type named Resource in a loaded assembly; its file: the resource of that assembly named *.layout.&lt;name&gt;.xml.
    /// Element names: a bare name is Android.Widget/.Views/.Webkit.&lt;name&gt; of the stand-in; a dotted name is the type of
    /// that full name in a loaded assembly, compared without case (so android.support.v7.widget.Toolbar finds
    /// Android.Support.V7.Widget.Toolbar); an unknown lower-case or bare name becomes a plain View (ViewGroup if it has
    /// children), an unknown upper-case dotted name throws. Views are built with (Context, IAttributeSet) or (Context);
    /// android:id "@+id/x" is the Resource.Id.x constant; &lt;include layout="@layout/x"/&gt; inflates x in place.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";

        public LayoutInflater(Context context)
        {
            Context = context;
        }

        public interface IFactory
        {
            View OnCreateView(string name, Context context, IAttributeSet attrs);
        }

        public Context Context { get; }

        /// <summary>Asked first for every element, e.g. by a binding layer that reads the attributes.</summary>
        public IFactory Factory { get; set; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var resources = AppResources.ForLayout(resource, out var name);
            var view = Build(resources.LayoutXml(name), resources);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }

            return view;
        }

        View Build(XElement element, AppResources resources)
        {
            if (element.Name.LocalName == "include")
            {
                var layout = element.Attribute("layout")?.Value ?? "";
                // The include element's own attributes are dropped here; on a device its
                // android:id and layout_ attributes override those of the included root.
                return Build(resources.LayoutXml(layout.Substring(layout.IndexOf('/') + 1)), resources);
            }

            var attrs = new XmlAttributeSet(element, resources);
            var name = element.Name.LocalName;
            var view = Factory?.OnCreateView(name, Context, attrs) ?? CreateView(name, Context, attrs);
            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements())
                {
                    group.AddView(Build(child, resources));
                }
            }

            return view;
        }

        /// <summary>The inflater's own way to build one element's view, with its id, size, visibility and literal text.</summary>
        public View CreateView(string name, Context context, IAttributeSet attrs)
        {
            var type = ViewType(name);
            // An element whose class cannot be found becomes a plain View or ViewGroup here; on a
            // device inflation throws.
            var view = type != null ? Construct(type, context, attrs)
                : (attrs as XmlAttributeSet)?.HasChildren == true ? new ViewGroup(context, attrs) : new View(context, attrs);
            var id = attrs.GetAttributeValue(AndroidNs, "id");
            if (id != null && attrs is XmlAttributeSet xml)
            {
                view.Id = xml.Resources.Id(id.Substring(id.IndexOf('/') + 1));
            }

            // Sizes are set from the attributes even when inflating with no root; on a device a
            // root-less inflate leaves the top view's LayoutParameters null.
            view.LayoutParameters = new ViewGroup.LayoutParams(Size(attrs.GetAttributeValue(AndroidNs, "layout_width")), Size(attrs.GetAttributeValue(AndroidNs, "layout_height")));
            var visibility = attrs.GetAttributeValue(AndroidNs, "visibility");
            view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            var text = attrs.GetAttributeValue(AndroidNs, "text");
            // Text that refers to a resource, such as @string/x, is left unset here; a device
            // resolves it.
            if (view is Widget.TextView textView && text != null && !text.StartsWith("@"))
            {
                textView.Text = text;
            }

            return view;
        }

        static Type ViewType(string name)
        {
            if (!name.Contains('.'))
            {
                return new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(p => typeof(View).Assembly.GetType(p + name)).FirstOrDefault(t => t != null);
            }

            var type = AppResources.TypeNamed(name);
            if (type == null && char.IsUpper(name[0]))
            {
                throw new InflateException("No view class " + name);
            }

            return type;
        }

        static View Construct(Type type, Context context, IAttributeSet attrs)
        {
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var p = ctor.GetParameters();
                if (p.Length > 0 && p[0].ParameterType.IsAssignableFrom(context.GetType())
                    && (p.Length == 1 || p[1].ParameterType == typeof(IAttributeSet) || p[1].IsOptional) && p.Skip(2).All(x => x.IsOptional))
                {
                    var args = p.Select((x, i) => i == 0 ? context : i == 1 && x.ParameterType == typeof(IAttributeSet) ? attrs : x.DefaultValue).ToArray();
                    return (View)ctor.Invoke(args);
                }
            }

            throw new InflateException("No (Context, IAttributeSet) or (Context) constructor on " + type.FullName);
        }

        /// <summary>match_parent -1, wrap_content (and what cannot be read) -2, "Ndp"/"Nsp" N times the density, "Npx" N.</summary>
        static int Size(string value)
        {
            if (value == "match_parent" || value == "fill_parent")
            {
                return ViewGroup.LayoutParams.MatchParent;
            }

            var unit = value?.TrimStart("0123456789.".ToCharArray());
            // Truncates toward zero and scales sp by Density; a device rounds to the nearest pixel
            // and scales sp by ScaledDensity, which includes the font scale, so 3dp at density 1.5
            // gives 4 here and 5 on a device.
            return value != null && float.TryParse(value.Substring(0, value.Length - unit.Length), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var n)
                ? (int)(unit == "px" ? n : n * DisplayMetrics.Device().Density) : ViewGroup.LayoutParams.WrapContent;
        }

        class XmlAttributeSet : Java.Lang.Object, IAttributeSet
        {
            readonly XAttribute[] attributes;

            public XmlAttributeSet(XElement element, AppResources resources)
            {
                attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
                HasChildren = element.HasElements;
                Resources = resources;
            }

            public bool HasChildren { get; }

            public AppResources Resources { get; }

            public int AttributeCount => attributes.Length;

            public string GetAttributeName(int index) => attributes[index].Name.LocalName;

            public string GetAttributeValue(int index) => attributes[index].Value;

            public string GetAttributeValue(string namespaceUri, string name) =>
                attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
        }
    }

    /// <summary>The app's Resource class (found by name in the loaded assemblies) and the layout files embedded beside it.</summary>
    class AppResources
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        readonly Type resource;

        AppResources(Type resource)
        {
            this.resource = resource;
        }

        internal static IEnumerable<Type> LoadedTypes() => AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        });

        static List<Type> ResourceTypes(bool reindex = false)
        {
            lock (types)
            {
                if (reindex || types.Count == 0)
                {
                    Index();
                }

                return types.Values.Where(t => t.Name == "Resource" && t.GetNestedType("Layout") != null).ToList();
            }
        }

        static void Index()
        {
            foreach (var t in LoadedTypes().Where(t => t.FullName != null))
            {
                types[t.FullName] = t;
            }
        }

        /// <summary>The loaded type of this full name (compared without case), or null.</summary>
        internal static Type TypeNamed(string fullName)
        {
            lock (types)
            {
                if (!types.TryGetValue(fullName, out var type))
                {
                    Index();
                    types.TryGetValue(fullName, out type);
                }

                return type;
            }
        }

        static int? ConstantOf(Type resource, string kind, string name) => resource.GetNestedType(kind)?.GetField(name)?.GetValue(null) as int?;

        internal static AppResources ForLayout(int layoutId, out string name)
        {
            foreach (var r in new[] { false, true }.SelectMany(reindex => ResourceTypes(reindex)))
            {
                var field = r.GetNestedType("Layout").GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == layoutId);
                if (field != null)
                {
                    name = field.Name;
                    return new AppResources(r);
                }
            }

            throw new InflateException("No Resource.Layout constant " + layoutId);
        }

        internal XElement LayoutXml(string name)
        {
            var asm = resource.Assembly;
            var file = asm.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(".layout." + name + ".xml", StringComparison.OrdinalIgnoreCase))
                ?? throw new InflateException($"No embedded layout file {name}.xml in {asm.GetName().Name}");
            using (var stream = asm.GetManifestResourceStream(file))
            {
                return XElement.Load(stream);
            }
        }

        /// <summary>Resource.Id.name; a name the class lacks gets an id made from the name.</summary>
        internal int Id(string name) => ConstantOf(resource, "Id", name) ?? 0x00ff0000 | StringComparer.Ordinal.GetHashCode(name) & 0xffff;
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2
    }

    /// <summary>The stand-in device shows no soft keyboard; hiding it always succeeds.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(OS.IBinder windowToken, HideSoftInputFlags flags) => true;
    }
}
