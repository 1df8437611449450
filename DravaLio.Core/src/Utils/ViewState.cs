/*
 * Carries a profile, a push URL and a disturbance details model between screens; Clean sets all
 * three back to null.
 */
using DravaLio.Core.Models;

using IO.Swagger.Model;

namespace DravaLio.Core.Utils
{
    public class ViewState
    {
        public ProfileModel UserProfile { get; set; }

        public string PushUrl { get; set; }

        public DisturbanceDetailsModel DetailsModel { get; set; }

        public void Clean()
        {
            UserProfile = null;
            PushUrl = null;
            DetailsModel = null;
        }
    }
}
