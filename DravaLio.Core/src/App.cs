/*
 * Sets up the app's dependency container at startup and names the first screen. Initialize first
 * registers every creatable type whose name ends in "Service" by its interfaces as a lazy
 * singleton. It then registers AppStart and runs the private setup steps in order: a ViewState
 * singleton, the repositories over one shared database connection, the translator and, last, the
 * logger. Logger setup may fail silently, so Logger.Instance can still be null when Initialize
 * reports it has finished.
 */
using System;
using System.Reflection;
using System.IO;
using Mvx = MvvmCross.Platform.Mvx;
using MvvmCross.Platform.IoC;
using IMvxLanguageBinder = MvvmCross.Localization.IMvxLanguageBinder;
using IMvxNavigationService = MvvmCross.Core.Navigation.IMvxNavigationService;
using Logger = Galnolio.MvvmCross.Logger.Logger;

using DravaLio.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using DravaLio.Core.Utils;
using Galnolio.MvvmCross.TranslatePlugin;
using Galnolio.DataAccess;
using Galnolio.MvvmCross.Logger;
using DravaLio.DataAccess;
using Galnolio.MvvmCross.Core;

namespace DravaLio.Core
{
	public class App : MvxApplication
	{
		public override void Initialize ()
		{
			// Register all services
			CreatableTypes ()
				.EndingWith ("Service")
				.AsInterfaces()
				.RegisterAsLazySingleton();

			RegisterAppStart (new AppStart ());

			RegisterSingletons ();
			RegisterRepositories ();
			InitializeTranslator ();
			InitializeLogger ();

			// InitializeLogger swallows every exception, so the logger may not exist; this check
			// keeps a failed logger setup from breaking startup.
			if (Logger.Instance != null)
				Logger.Instance.Info ("MvxApplication initialization finished.");
		}
			
		private void RegisterSingletons ()
		{
			Mvx.RegisterSingleton (typeof(ViewState), new ViewState ());
		}
			
		private void RegisterRepositories ()
		{
            // Every factory below captures this one connection, named "dravalio", so all
            // repositories share it, and the schema is created before any of them can be resolved.
            var connection = Mvx.Resolve<IDatabase>().GetConnection("dravalio");
			DatabaseBootstrapper.CreateDatabase (connection);

			// A factory registration builds a new repository on each resolve.
			Mvx.RegisterType<IAccountRepository>(() => new AccountRepository (connection));
			Mvx.RegisterType<INewsRepository> (() => new NewsRepository (connection));
			Mvx.RegisterType<IProfileRepository>(() => new ProfileRepository (connection));
			Mvx.RegisterType<IImageRepository> (() => new ImageRepository (connection));
            Mvx.RegisterType<IDisturbanceRepository> (() => new DisturbanceRepository (connection));
            Mvx.RegisterType<IAppCatalogRepository> (() => new AppCatalogRepository (connection));
		    Mvx.RegisterType<IReceiptsRepository> (() => new ReceiptsRepository (connection));
            Mvx.RegisterType<IMeetingRepository> (() => new MeetingRepository (connection));
		}

		private void InitializeTranslator ()
		{
			// Make sure the assembly is loaded
			var assemblyName = new AssemblyName("DravaLio.Core");
			Assembly.Load(assemblyName);

			// Initializes the Translator plugin
			const string defaultLanguage = "en";

			// One translator, built from the assembly name with "en" as its default language, is
			// shared by everything that resolves ITranslatePlugin.
			Mvx.RegisterSingleton<ITranslatePlugin> (new TranslatePlugin (assemblyName, defaultLanguage));
		}

		private void InitializeLogger ()
		{
			// A missing IDeviceInformation or IPathHelper, or a malformed DRAVALIO_LOG_URL that
			// makes new Uri throw, lands in the catch, so SessionStart is never reached.
			try {
				var deviceInformation = Mvx.Resolve<IDeviceInformation> ();

				// AppVersion joins both versions, e.g. "2.1" and "45" become "2.1(45)".
				var parameters = new RequiredLogParameters {
					AppId = Constants.AppId,
					AppVersion = String.Format ("{0}({1})", deviceInformation.ReleaseVersion, deviceInformation.BuildVersion),
					DeviceId = deviceInformation.ID,
					DeviceType = deviceInformation.Model,
					SessionId = Logger.NewSessionId (),
					System = deviceInformation.System,
					SystemVersion = deviceInformation.SystemVersion
				};
			    parameters.LogLevel = LogLevel.Info;

				var pathHelper = Mvx.Resolve<IPathHelper> ();
				var logFolder = Path.Combine (pathHelper.DatabaseDirectory, "Logs");

				var logReader = new LogReader (logFolder);

				var fileHandler = new FileHandler (logFolder);
				// DRAVALIO_LOG_URL, when set, points the web handler at another log service.
				var webHandler = new WebHandler (new Uri (Environment.GetEnvironmentVariable ("DRAVALIO_LOG_URL") ?? "https://logger.example/api/webapi/postlog"), "application/xml");
				var combinedHandler = new CombinedHandler (webHandler, fileHandler, logReader);

				Logger.SessionStart (parameters, new XmlFormatter (), combinedHandler);
			} catch (Exception)
			{
				// do nothing - logging is optional
			}
		}
	}
}
