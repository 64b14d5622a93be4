/*
 * Keeps one configuration shared by all AvataxManager instances and uses it to ping the service
 * with Basic authentication; SetConfiguration must run first, or PingAvataxService throws
 * NullReferenceException.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace EPiServer.AvataxConnector.ServiceModel.V2
{
    public class AvataxManager
    {
        private static Models.AvataxConfiguration _configuration;

        public Models.AvataxConfiguration GetConfiguration() => _configuration;

        public void SetConfiguration(Models.AvataxConfiguration config) => _configuration = config;

        public Task<HttpResponseMessage> PingAvataxService()
        {
            var credentials = Encoding.UTF8.GetBytes(_configuration.AccountNumber + ":" + _configuration.LicenseKey);
            // ServiceUrl is joined directly to the path, so it needs a trailing slash.
            return new HttpClient { DefaultRequestHeaders = { { "Authorization", "Basic " + Convert.ToBase64String(credentials) } } }
                .GetAsync(_configuration.ServiceUrl + "api/v2/utilities/ping");
        }
    }
}
