/*
 * Login tabs, with pin code at 0 and email at 1.
 */
namespace DravaLio.Core
{
    public enum LoginTabs
    {
        PincodeTab = 0,
        EmailTab = 1
    }
}
