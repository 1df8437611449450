// Stands in for MvvmCross 5's PictureChooser plugin: the task the platform implements.
using System.IO;
using System.Threading.Tasks;

namespace MvvmCross.Plugins.PictureChooser
{
    public interface IMvxPictureChooserTask
    {
        Task<Stream> TakePicture(int maxPixelDimension, int percentQuality);

        Task<Stream> ChoosePictureFromLibraryAsync(int maxPixelDimension, int percentQuality);
    }
}
