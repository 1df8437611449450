// Stands in for MvvmCross 5: the main (UI) thread dispatcher the platform registers.
using System;

namespace MvvmCross.Platform.Core
{
    public interface IMvxMainThreadDispatcher
    {
        void RequestMainThreadAction(Action action);
    }
}
