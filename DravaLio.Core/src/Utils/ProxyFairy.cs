/*
 * Asks a remote gateway for a token by posting the app bundle, the platform and device details as
 * a form, then reads Value from the JSON reply. Device details come from the IDeviceInformation
 * registered with the Mvx container, and Encode builds the body. Any exception is logged instead
 * of thrown. Callers can get the reply's Value (which may be null or empty), null when the body
 * deserializes to nothing, or an empty string after an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

using Galnolio.MvvmCross.Core;
using Galnolio.MvvmCross.Logger;

using MvvmCross.Platform;

using Newtonsoft.Json;

namespace DravaLio.Core.Utils
{
    public static class ProxyFairy
    {
        /// <summary>
        /// Sent by name, so the form carries 'iOS' or 'Droid', not the numbers.
        /// </summary>
        public enum PlatformEnum
        {
            iOS = 0x01,
            Droid = 0x02
        }

        public class ProxyFairyResponse
        {
            public string Name { get; set; }

            public string Value { get; set; }
        }

        public static async Task<string> GetToken(string bundle, PlatformEnum platformType)
        {
            try
            {
                var deviceInformation = Mvx.Resolve<IDeviceInformation>();

                // AppVersion joins two version fields, so release 2.1 and build 45 give '2.1(45)'.
                var parameters = new Dictionary<string, string>
                {
                    { "Bundle", bundle },
                    { "Platform", platformType.ToString() },
                    { "DeviceId", deviceInformation.ID },
                    { "SystemVersion", deviceInformation.SystemVersion },
                    { "AppVersion", $"{deviceInformation.ReleaseVersion}({deviceInformation.BuildVersion})" }
                };

                var content = new StringContent(Encode(parameters), Encoding.UTF8, "application/x-www-form-urlencoded");

                // The status code is not checked; an error body is parsed like a normal reply and
                // only logged when Value is empty.
                // DRAVALIO_GATEWAY_URL, when set, points the request at another gateway.
                var response = await new HttpClient().PostAsync(Environment.GetEnvironmentVariable("DRAVALIO_GATEWAY_URL") ?? "https://proxy.gateway.example/api/gateway", content);

                var responseString = await response.Content.ReadAsStringAsync();

                // Only the Name and Value fields are mapped. An empty or 'null' body deserializes
                // to null and takes the warning branch.
                var proxyFairyResponse = JsonConvert.DeserializeObject<ProxyFairyResponse>(responseString);

                if (proxyFairyResponse == null || string.IsNullOrEmpty(proxyFairyResponse.Value))
                {
                    Logger.Instance.Warning($"ProxyFairy.GetToken: {response.StatusCode} {responseString}");
                }

                return proxyFairyResponse?.Value;
            }
            catch(Exception exception)
            {
                // Network, container and JSON errors all end here, and the method then returns an
                // empty string.
                Logger.Instance.Error(exception.ToString());
            }

            return string.Empty;
        }

        /// <summary>
        /// Joins form escaped pairs as key=value with &amp;. Two entries {A:1,B:2} give
        /// "A=1&amp;B=2"; null or empty input gives "".
        /// </summary>
        private static string Encode(Dictionary<string,string> parameters)
        {
            if (parameters != null && parameters.Count > 0)
            {
                var paramArray = new string[parameters.Count];

                var index = 0;
                foreach (var parameter in parameters)
                {
                    // WebUtility.UrlEncode turns a space into '+' and escapes '&' and '=', so the
                    // value 'a b&c' is sent as 'a+b%26c'.
                    paramArray[index] = $"{WebUtility.UrlEncode(parameter.Key)}={WebUtility.UrlEncode(parameter.Value)}";
                    index++;
                }

                return string.Join("&", paramArray);
            }

            return string.Empty;
        }
    }
}
