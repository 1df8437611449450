/*
 * Names the two size units, Dp and Px.
 */
namespace DravaLio.Droid
{
    public enum SizeUnits
    {
        Dp,
        Px
    }
}
