// Stands in for MvvmCross 5's binding engine: binding contexts and fluent binding sets binding one way from a view model property path to a target property.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Android.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContextOwner
    {
        MvxBindingContext BindingContext { get; }
    }

    /// <summary>A view's bindings; setting DataContext (the view model) points every binding at it.</summary>
    public class MvxBindingContext
    {
        readonly List<MvxPathBinding> bindings = new List<MvxPathBinding>();
        object dataContext;

        public object DataContext
        {
            get => dataContext;
            set
            {
                dataContext = value;
                bindings.ForEach(b => b.SetSource(value));
            }
        }

        public void ClearAllBindings()
        {
            bindings.ForEach(b => b.Unhook());
            bindings.Clear();
        }

        internal void Add(MvxPathBinding binding)
        {
            bindings.Add(binding);
            binding.SetSource(dataContext);
        }
    }

    /// <summary>
    /// One way: the value at the path from the source goes to the target now and whenever a PropertyChanged
    /// along the path names the next step; the target is set on the main thread (through the registered dispatcher).
    /// </summary>
    internal class MvxPathBinding
    {
        readonly string[] path;
        readonly Action<object> apply;
        readonly List<(INotifyPropertyChanged source, PropertyChangedEventHandler handler)> hooks = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        object root;

        public MvxPathBinding(IEnumerable<string> path, Action<object> apply)
        {
            this.path = path.ToArray();
            this.apply = apply;
        }

        public void SetSource(object source)
        {
            object value;
            lock (hooks)
            {
                Unhook();
                root = value = source;
                foreach (var name in path.TakeWhile(n => value != null))
                {
                    if (value is INotifyPropertyChanged observed)
                    {
                        PropertyChangedEventHandler handler = (s, e) =>
                        {
                            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                            {
                                SetSource(root);
                            }
                        };
                        observed.PropertyChanged += handler;
                        hooks.Add((observed, handler));
                    }

                    value = value.GetType().GetProperties().FirstOrDefault(p => p.Name == name)?.GetValue(value);
                }
            }

            if (source != null)
            {
                if (Mvx.CanResolve<IMvxMainThreadDispatcher>())
                {
                    Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() => apply(value));
                }
                else
                {
                    apply(value);
                }
            }
        }

        public void Unhook()
        {
            lock (hooks)
            {
                hooks.ForEach(h => h.source.PropertyChanged -= h.handler);
                hooks.Clear();
            }
        }

        /// <summary>Sets the property to the value made to fit: null as the default, anything as text, a bool as Visible/Gone,
        /// convertible values converted; a value that cannot fit is not set.</summary>
        internal static void Set(object target, PropertyInfo property, object value)
        {
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (value == null || type.IsInstanceOfType(value) || type == typeof(string))
            {
                property.SetValue(target, value == null ? (property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null) : type == typeof(string) ? value.ToString() : value);
            }
            else if (type == typeof(ViewStates) && value is bool visible)
            {
                property.SetValue(target, visible ? ViewStates.Visible : ViewStates.Gone);
            }
            else if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
            {
                property.SetValue(target, Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
            }
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner) where TOwner : class, IMvxBindingContextOwner =>
            new MvxFluentBindingDescriptionSet<TOwner, TSource>(owner);
    }

    public class MvxFluentBindingDescriptionSet<TOwner, TSource> where TOwner : class, IMvxBindingContextOwner
    {
        readonly TOwner owner;
        readonly List<Func<MvxPathBinding>> descriptions = new List<Func<MvxPathBinding>>();

        internal MvxFluentBindingDescriptionSet(TOwner owner)
        {
            this.owner = owner;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target) where TTarget : class
        {
            var description = new MvxFluentBindingDescription<TTarget, TSource>(target);
            descriptions.Add(description.CreateBinding);
            return description;
        }

        /// <summary>Adds the described bindings to the owner's binding context, which sets their targets at once.</summary>
        public void Apply()
        {
            descriptions.ForEach(d => owner.BindingContext.Add(d()));
            descriptions.Clear();
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> where TTarget : class
    {
        readonly TTarget target;
        PropertyInfo targetProperty;
        IEnumerable<string> sourcePath;

        internal MvxFluentBindingDescription(TTarget target)
        {
            this.target = target;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
        {
            this.targetProperty = (PropertyInfo)Members(targetProperty.Body).Last();
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourcePropertyPath)
        {
            sourcePath = Members(sourcePropertyPath.Body).Select(m => m.Name).ToList();
            return this;
        }

        internal MvxPathBinding CreateBinding() => new MvxPathBinding(sourcePath, value => MvxPathBinding.Set(target, targetProperty, value));

        /// <summary>The members of x.A.B, outermost first (a boxing conversion around it is skipped).</summary>
        static List<MemberInfo> Members(Expression body)
        {
            var members = new List<MemberInfo>();
            for (var e = (body as UnaryExpression)?.Operand ?? body; e is MemberExpression member; e = member.Expression)
            {
                members.Insert(0, member.Member);
            }

            return members;
        }
    }
}
