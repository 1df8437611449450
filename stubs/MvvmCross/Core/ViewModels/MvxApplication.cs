// Stands in for MvvmCross 5: the application object and its start.
using System;
using System.Collections.Generic;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    public class MvxApplication
    {
        public virtual void Initialize()
        {
        }

        /// <summary>The creatable classes of the application's own assembly (that of the subclass).</summary>
        protected IEnumerable<Type> CreatableTypes() => this.GetType().Assembly.CreatableTypes();

        /// <summary>The platform starts the app with Mvx.Resolve&lt;IMvxAppStart&gt;().Start().</summary>
        protected void RegisterAppStart(IMvxAppStart appStart) => Mvx.RegisterSingleton(appStart);
    }
}
