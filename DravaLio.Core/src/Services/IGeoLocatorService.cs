/*
 * Contract resolving a latitude and longitude to a country string asynchronously.
 */
using System.Threading.Tasks;

namespace DravaLio.Core.Services
{
    public interface IGeoLocatorService
    {
        Task<string> GetCountryFromCurrentLocation(double latitude, double longitude);
    }
}
