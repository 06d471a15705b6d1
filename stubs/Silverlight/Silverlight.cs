// Stand-in for the Silverlight 2 runtime: what the project, the Telerik stand-in and the plug-in call, and a
// XAML reader for what App.xaml and Page.xaml hold.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public class StartupEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; init; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        public Application() => Current = this;
        public static Application Current { get; private set; }
        /// <summary>
        /// RootVisual can be set any number of times in this stub, unlike Silverlight, where it can
        /// be set only once.
        /// </summary>
        public UIElement RootVisual { get; set; }
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri uri)
        {
            var parts = uri.OriginalString.TrimStart('/').Split(";component/");
            using var xaml = Assembly.Load(parts[0]).GetManifestResourceStream(parts[0] + "." + parts[1].Replace('/', '.'));
            Xaml.Fill(component, XElement.Load(xaml), component, null);
        }

        // The plug-in's part: start (Startup, then the root visual's Loaded), close, and report an error.
        public void Start()
        {
            Startup?.Invoke(this, new StartupEventArgs());
            (RootVisual as FrameworkElement)?.RaiseLoaded();
        }

        public void Close() => Exit?.Invoke(this, EventArgs.Empty);

        public bool Report(Exception error)
        {
            var args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = error };
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; init; }
    }

    public class UIElement { }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new();
        public object DataContext { get; set; }
        public event RoutedEventHandler Loaded;
        public object FindName(string name) => Names.GetValueOrDefault(name);
        internal void RaiseLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());
    }

    public class DataTemplate
    {
        internal XElement Content;
        /// <summary>
        /// LoadContent takes the item's data here and resolves bindings from it at once, unlike
        /// Silverlight, whose LoadContent takes no argument.
        /// </summary>
        public UIElement LoadContent(object data) => (UIElement)Xaml.Create(Content, null, data);
    }

    static class Xaml
    {
        public static object Create(XElement element, object root, object data)
        {
            var ns = element.Name.NamespaceName;
            ns = ns.StartsWith("clr-namespace:") ? ns[14..ns.IndexOf(';')] : "System.Windows.Controls";
            var made = Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(ns + "." + element.Name.LocalName)).First(t => t != null));
            Fill(made, element, root, data);
            return made;
        }

        // An event hooks up the root's method; {Binding Path} gives a Binding or, in a template, Path's value.
        public static void Fill(object target, XElement element, object root, object data)
        {
            var type = target.GetType();
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName, value = attribute.Value;
                if (name == "Name")
                    ((FrameworkElement)root).Names[value] = target;
                else if (attribute.Name.Namespace != XNamespace.None)
                    continue;
                else if (type.GetEvent(name) is { } e)
                    e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, root, value));
                else
                {
                    var p = type.GetProperty(name);
                    var binding = value.StartsWith("{Binding ") ? new Binding(value[9..^1]) : null;
                    p.SetValue(target, binding == null ? (p.PropertyType == typeof(bool) ? bool.Parse(value) : value)
                        : p.PropertyType == typeof(Binding) ? binding : binding.ValueOf(data));
                }
            }
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName.Split('.') is [_, var property])
                {
                    if (child.Elements().FirstOrDefault() is { } value)
                        type.GetProperty(property).SetValue(target, Create(value, root, data));
                }
                else if (target is DataTemplate template)
                    template.Content = child;
                else if (target is Grid grid)
                    grid.Children.Add((UIElement)Create(child, root, data));
                else
                    ((UserControl)target).Content = (UIElement)Create(child, root, data);
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Grid : FrameworkElement
    {
        /// <summary>
        /// Background is a plain string in this stub, unlike Silverlight, where it is a Brush.
        /// </summary>
        public string Background { get; set; }
        public List<UIElement> Children { get; } = new();
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }
}

namespace System.Windows.Data
{
    public class Binding
    {
        public Binding(string path) => Path = path;
        public string Path { get; }
        public object ValueOf(object data) => data.GetType().GetProperty(Path).GetValue(data);
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly BlockingCollection<Action> queue = new();

        /// <summary>
        /// BeginInvoke returns nothing in this stub, unlike Silverlight, which returns a
        /// DispatcherOperation.
        /// </summary>
        public void BeginInvoke(Action operation) => queue.Add(operation);

        // The plug-in's part: runs the next operation, waiting at most the given time; false when none came.
        public bool RunNext(TimeSpan wait)
        {
            if (!queue.TryTake(out var operation, wait))
                return false;
            try
            {
                operation();
            }
            catch (Exception error) when (Application.Current.Report(error))
            {
            }
            return true;
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    // The browser window: its error console is standard error.
    public class HtmlWindow
    {
        /// <summary>
        /// Eval writes the script text to standard error instead of running it, and returns
        /// nothing, unlike Silverlight, which evaluates it in the browser and returns its result.
        /// </summary>
        public void Eval(string code) => Console.Error.WriteLine(code);
    }
}
