using Galnolio.MvvmCross.TranslatePlugin;
using DravaLio.Core.Enumerations;

namespace DravaLio.Core.Models.Cells
{
    /// <summary>
    /// One menu entry: icon, title, target tab and description.
    /// </summary>
    public class MenuCell
    {
        public string IconName { get; set; }
        public string Title { get; set; }
        public MenuTab MenuTab { get; set; }
        public string MenuDescription { get; set; }
    }
}
