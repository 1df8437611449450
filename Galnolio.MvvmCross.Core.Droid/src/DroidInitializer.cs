using MvvmCross.Platform;

namespace Galnolio.MvvmCross.Core.Droid
{
    public static class DroidInitializer
    {
		/// <summary>
		/// Pass false when the app registers its own INotificator.
		/// </summary>
		public static void RegisterTypes(bool withNotificator = true)
		{
            if (withNotificator)
            {
                Mvx.RegisterSingleton<INotificator>(new DroidNotificator());
            }
            // Registered unconditionally, so these are always replaced on each call; each resolve
            // of the timer gives a timer of its own.
            Mvx.RegisterType<ITimer>(() => new DroidTimer());
			Mvx.RegisterSingleton<IDeviceInformation>(new DroidDeviceInformation());
		}
	}
}
