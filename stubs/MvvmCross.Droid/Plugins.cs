// Stands in for the Android parts of MvvmCross 5's Location and PictureChooser plugins: the device's position and picked picture come from the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace MvvmCross.Plugins.Location.Droid
{
    /// <summary>A started watcher reports the position the host last set, at once and on every SetPosition, until stopped.</summary>
    public class MvxAndroidLocationWatcher : IMvxLocationWatcher
    {
        static readonly List<MvxAndroidLocationWatcher> started = new List<MvxAndroidLocationWatcher>();
        static MvxGeoLocation position;
        Action<MvxGeoLocation> success;

        public void Start(MvxLocationOptions options, Action<MvxGeoLocation> success, Action<MvxLocationError> error)
        {
            this.success = success;
            lock (started)
            {
                started.Remove(this);
                started.Add(this);
            }

            if (position != null)
            {
                success(position);
            }
        }

        public void Stop()
        {
            lock (started)
            {
                started.Remove(this);
            }
        }

        /// <summary>The device moves: every started watcher's success callback gets the position, on this thread.</summary>
        public static void SetPosition(double latitude, double longitude)
        {
            position = new MvxGeoLocation { Coordinates = { Latitude = latitude, Longitude = longitude } };
            List<MvxAndroidLocationWatcher> watchers;
            lock (started)
            {
                watchers = new List<MvxAndroidLocationWatcher>(started);
            }

            watchers.ForEach(w => w.success(position));
        }
    }
}

namespace MvvmCross.Plugins.PictureChooser.Droid
{
    /// <summary>Taking or choosing a picture gives a stream of the file the host picked (as it is, not scaled), or null when PickedFile is null (the user cancels).</summary>
    public class MvxPictureChooserTask : IMvxPictureChooserTask
    {
        public static string PickedFile { get; set; }

        public Task<Stream> TakePicture(int maxPixelDimension, int percentQuality) => Pick();

        public Task<Stream> ChoosePictureFromLibraryAsync(int maxPixelDimension, int percentQuality) => Pick();

        static Task<Stream> Pick() => Task.FromResult<Stream>(PickedFile == null ? null : File.OpenRead(PickedFile));
    }
}
