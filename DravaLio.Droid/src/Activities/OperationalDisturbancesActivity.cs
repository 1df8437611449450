/*
 * Displays the operational disturbances screen by inflating its layout for
 * OperationalDisturbancesViewModel; everything else is inherited.
 */
using DravaLio.Core.ViewModels;
using Android.App;

namespace DravaLio.Droid.Activities
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class OperationalDisturbancesActivity : DravaLioBaseActivity<OperationalDisturbancesViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_operational_disturbances);
        }
    }
}
