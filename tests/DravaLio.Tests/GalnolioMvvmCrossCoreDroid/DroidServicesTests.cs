/*
 * Tests the Android services that DroidInitializer registers in the Mvx container. Two resolved
 * timers are separate, so setting and disposing one leaves the other ticking, and a stopped timer
 * ticks no more. DroidDeviceInformation gives the version, device and platform values.
 */
using System.Threading;
using Galnolio.MvvmCross.Core;
using Galnolio.MvvmCross.Core.Droid;
using MvvmCross.Platform;
using Xunit;

namespace DravaLio.Tests.GalnolioMvvmCrossCoreDroid
{
    [Collection("Mvx")]
    public class DroidServicesTests
    {
        [Fact]
        public void TimerTicksUntilStoppedWhateverAnotherResolvedTimerIsSetTo()
        {
            DroidInitializer.RegisterTypes(false);
            var ticks = 0;
            var timer = Mvx.Resolve<Galnolio.MvvmCross.Core.ITimer>();
            timer.Interval = 10;
            // Ticks can arrive on another thread, so the count uses Interlocked increments and
            // Volatile reads.
            timer.OnTick = () => Interlocked.Increment(ref ticks);
            var other = Mvx.Resolve<Galnolio.MvvmCross.Core.ITimer>();
            other.Interval = 1000;
            other.OnTick = () => { };
            other.Dispose();

            timer.Start();
            // Waits up to 5 seconds for at least two ticks at the 10 ms interval.
            Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref ticks) >= 2, 5000));
            timer.Stop();
            var stopped = Volatile.Read(ref ticks);
            // 50 ms spans five intervals, so an unchanged count shows that no tick came after
            // Stop.
            Thread.Sleep(50);

            Assert.Equal(stopped, Volatile.Read(ref ticks));
        }

        [Fact]
        public void DeviceInformationGivesTheValuesTheLoggerSessionReads()
        {
            var device = new DroidDeviceInformation();

            // Release and build versions combine as release(build), the same form the logger tests
            // pass as AppVersion.
            Assert.Equal("1.0(1)", string.Format("{0}({1})", device.ReleaseVersion, device.BuildVersion));
            Assert.Equal(("5a4d2c9e1f3b7a60", "StandIn Phone", "Android", "8.0.0"), (device.ID, device.Model, device.System, device.SystemVersion));
            Assert.Equal((PlatformType.Droid, IdiomType.Phone), (device.Platform, device.Idiom));
        }
    }
}
