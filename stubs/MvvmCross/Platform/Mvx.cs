// Stands in for MvvmCross 5: the static Mvx service locator over the IoC container.
using System;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        /// <summary>
        /// The container exists from the first use of Mvx, with no setup step, whereas in MvvmCross
        /// it is created only when the app's setup initializes IoC.
        /// </summary>
        internal static readonly MvxSimpleIoCContainer Container = new MvxSimpleIoCContainer();

        public static T Resolve<T>() where T : class => (T)Container.Resolve(typeof(T));

        public static bool CanResolve<T>() where T : class => Container.CanResolve(typeof(T));

        public static void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class => Container.Register(typeof(TInterface), () => theObject);

        public static void RegisterSingleton(Type tInterface, object theObject) => Container.Register(tInterface, () => theObject);

        /// <summary>The factory runs once, on the first Resolve.</summary>
        public static void RegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class
        {
            var lazy = new Lazy<TInterface>(constructor);
            Container.Register(typeof(TInterface), () => lazy.Value);
        }

        /// <summary>The factory runs on every Resolve.</summary>
        public static void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class => Container.Register(typeof(TInterface), () => constructor());

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface => RegisterSingleton<TInterface>(() => IocConstruct<TType>());

        public static T IocConstruct<T>() where T : class => (T)Container.IocConstruct(typeof(T));

        public static object IocConstruct(Type type) => Container.IocConstruct(type);
    }
}
