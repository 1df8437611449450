// Stands in for MvvmCross 5: the language binder interface (only named by the app, never called).
namespace MvvmCross.Localization
{
    public interface IMvxLanguageBinder
    {
    }
}
