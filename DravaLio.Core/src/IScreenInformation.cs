/*
 * Read-only contract exposing the screen width as an integer.
 */
namespace DravaLio.Core
{
    public interface IScreenInformation
    {
       int ScreenWidth { get; }
    }
}
