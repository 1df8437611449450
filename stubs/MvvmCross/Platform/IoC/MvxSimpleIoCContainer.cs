// Stands in for MvvmCross 5: the IoC container (factories, constructor injection) and the CreatableTypes registration helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Platform.IoC
{
    public class MvxSimpleIoCContainer
    {
        private readonly Dictionary<Type, Func<object>> resolvers = new Dictionary<Type, Func<object>>();

        /// <summary>A later registration of the same type replaces the earlier one.</summary>
        public void Register(Type type, Func<object> resolver)
        {
            lock (this.resolvers)
                this.resolvers[type] = resolver;
        }

        public bool CanResolve(Type type)
        {
            lock (this.resolvers)
                return this.resolvers.ContainsKey(type);
        }

        /// <summary>
        /// An unregistered type throws a plain MvxException here, whereas MvvmCross throws its
        /// MvxIoCResolveException subclass.
        /// </summary>
        public object Resolve(Type type)
        {
            Func<object> resolver;
            lock (this.resolvers)
                if (!this.resolvers.TryGetValue(type, out resolver))
                    throw new MvxException("Failed to resolve type " + type.FullName);
            return resolver();
        }

        /// <summary>Uses the public constructor with the most parameters that all resolve.</summary>
        public object IocConstruct(Type type)
        {
            var constructor = type.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => this.CanResolve(p.ParameterType)));
            if (constructor == null)
                throw new MvxException("No constructor of " + type.FullName + " has parameters that all resolve");
            return constructor.Invoke(constructor.GetParameters().Select(p => this.Resolve(p.ParameterType)).ToArray());
        }
    }

    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            this.ServiceTypes = serviceTypes;
            this.ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; private set; }

        public Type ImplementationType { get; private set; }
    }

    public static class MvxTypeExtensions
    {
        /// <summary>Non-abstract, non-generic classes with a public constructor.</summary>
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly) =>
            assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructors().Any());

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith) => types.Where(t => t.Name.EndsWith(endingWith));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types) =>
            types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));

        /// <summary>One instance per class, built on first Resolve and shared by all its interfaces.</summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            foreach (var pair in pairs)
            {
                var implementationType = pair.ImplementationType;
                var lazy = new Lazy<object>(() => Mvx.IocConstruct(implementationType));
                foreach (var serviceType in pair.ServiceTypes)
                    Mvx.Container.Register(serviceType, () => lazy.Value);
            }
        }
    }
}
