namespace DravaLio.Droid.Utils
{
    /// <summary>
    /// Height of a grid of square cells, three to a row across the screen width.
    /// </summary>
    public static class GridDimensions
    {
        /// <summary>
        /// For example 2 rows on a 1080 px wide screen at density 3 give 720 px or 240 dp.
        /// </summary>
        public static int SetHeight(SizeUnits units, int rows)
        {
            var metrics = Android.App.Application.Context.Resources.DisplayMetrics;
            var cell = metrics.WidthPixels / 3f;
            return (int)(units == SizeUnits.Px ? rows * cell : rows * cell / metrics.Density);
        }
    }
}
