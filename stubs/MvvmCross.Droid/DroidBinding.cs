// Stands in for MvvmCross 5's Android bindings: BindingInflate (the layout's MvxBind attributes bound to the view model) and the bindable grid view.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;

namespace MvvmCross.Binding.Droid.BindingContext
{
    public static class MvxBindingInflateExtensions
    {
        /// <summary>The inflater an Mvx fragment gets in OnCreateView binds the layout to the fragment's view model.</summary>
        public static View BindingInflate(this LayoutInflater inflater, int resourceId, ViewGroup viewGroup) => inflater.Inflate(resourceId, viewGroup);

        internal static View BindingInflate(Context context, MvxBindingContext bindingContext, int resourceId, ViewGroup viewGroup) =>
            LayoutInflater.From(context).Binding(bindingContext).Inflate(resourceId, viewGroup);

        /// <summary>
        /// From now on the inflater binds, in the context, each element's MvxBind attribute: clauses
        /// "Target Path[, Converter=Name][, ConverterParameter=Value]" separated by ';'. Target is a property of the view
        /// (Visible: Visibility from a bool) or an event that runs the command at the path; a converter Name is the
        /// loaded class NameValueConverter or NameConverter. A clause whose target or converter is not found binds nothing.
        /// </summary>
        internal static LayoutInflater Binding(this LayoutInflater inflater, MvxBindingContext bindingContext)
        {
            inflater.Factory = new Factory(inflater, bindingContext);
            return inflater;
        }

        class Factory : LayoutInflater.IFactory
        {
            readonly LayoutInflater inflater;
            readonly MvxBindingContext bindingContext;

            public Factory(LayoutInflater inflater, MvxBindingContext bindingContext)
            {
                this.inflater = inflater;
                this.bindingContext = bindingContext;
            }

            public View OnCreateView(string name, Context context, IAttributeSet attrs)
            {
                var view = inflater.CreateView(name, context, attrs);
                foreach (var clause in (attrs.GetAttributeValue(null, "MvxBind") ?? "").Split(';').Where(c => c.Trim() != ""))
                {
                    Bind(view, clause.Trim());
                }

                return view;
            }

            void Bind(View view, string clause)
            {
                var parts = clause.Split(',');
                var head = parts[0].Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                var options = parts.Skip(1).Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => p[1].Trim().Trim('\'', '"'));
                IMvxValueConverter converter = null;
                if (options.TryGetValue("Converter", out var converterName))
                {
                    var type = MvxAndroidViewPresenter.LoadedTypes().FirstOrDefault(t => (t.Name == converterName + "ValueConverter" || t.Name == converterName + "Converter") && typeof(IMvxValueConverter).IsAssignableFrom(t) && !t.IsAbstract);
                    if (type == null)
                    {
                        return;
                    }

                    converter = (IMvxValueConverter)Mvx.IocConstruct(type);
                }

                options.TryGetValue("ConverterParameter", out var parameter);
                var target = head[0] == "Visible" ? "Visibility" : head[0];
                var property = view.GetType().GetProperties().FirstOrDefault(p => p.Name == target && p.CanWrite);
                var e = view.GetType().GetEvent(target);
                var path = head.Length > 1 ? head[1].Split('.').Where(s => s != "") : Enumerable.Empty<string>();
                if (property != null)
                {
                    bindingContext.Add(new MvxPathBinding(path, value => MvxPathBinding.Set(view, property, converter == null ? value : converter.Convert(value, property.PropertyType, parameter, CultureInfo.CurrentUICulture))));
                }
                else if (e != null)
                {
                    var handler = new CommandHandler();
                    e.AddEventHandler(view, Delegate.CreateDelegate(e.EventHandlerType, handler, typeof(CommandHandler).GetMethod(nameof(CommandHandler.Run))));
                    bindingContext.Add(new MvxPathBinding(path, value => handler.Command = value as ICommand));
                }
            }
        }

        class CommandHandler
        {
            public ICommand Command;

            public void Run(object sender, EventArgs e)
            {
                if (Command?.CanExecute(null) == true)
                {
                    Command.Execute(null);
                }
            }
        }
    }
}

namespace MvvmCross.Binding.Droid.Views
{
    /// <summary>A grid over ItemsSource; a tap on an item runs the ItemClick command with that item.</summary>
    public class MvxGridView : GridView
    {
        public MvxGridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            base.ItemClick += (s, e) =>
            {
                var item = ItemsSource?.Cast<object>().ElementAtOrDefault(e.Position);
                if (ItemClick?.CanExecute(item) == true)
                {
                    ItemClick.Execute(item);
                }
            };
        }

        public IEnumerable ItemsSource { get; set; }

        public new ICommand ItemClick { get; set; }
    }
}
