// Stands in for MvvmCross 5's Location plugin: the watcher the platform implements and the values it reports.
using System;

namespace MvvmCross.Plugins.Location
{
    public interface IMvxLocationWatcher
    {
        void Start(MvxLocationOptions options, Action<MvxGeoLocation> success, Action<MvxLocationError> error);

        void Stop();
    }

    /// <summary>
    /// Holds only the movement threshold, whereas the plugin's options also set accuracy, tracking
    /// mode and the time between updates.
    /// </summary>
    public class MvxLocationOptions
    {
        public int MovementThresholdInM { get; set; }
    }

    public class MvxCoordinates
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    public class MvxGeoLocation
    {
        public MvxCoordinates Coordinates { get; set; } = new MvxCoordinates();
    }

    public enum MvxLocationErrorCode
    {
        ServiceUnavailable,
        PermissionDenied,
        PositionUnavailable,
        Timeout
    }

    public class MvxLocationError
    {
        public MvxLocationError(MvxLocationErrorCode code)
        {
            this.Code = code;
        }

        public MvxLocationErrorCode Code { get; private set; }

        public override string ToString() => this.Code.ToString();
    }
}
