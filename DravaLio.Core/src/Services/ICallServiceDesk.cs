/*
 * Contract for calling a phone number, with a translator handed to the implementation.
 */
using Galnolio.MvvmCross.TranslatePlugin;

namespace DravaLio.Core.Services
{
    public interface ICallServiceDesk
    {
        void CallServiceDesk(string phoneNumber, ITranslatePlugin translator);
    }
}
