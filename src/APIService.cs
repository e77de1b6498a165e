/*
 * Sends JSON GET requests through an HttpClient based at API_ROOT and returns each response as an
 * APIResult<T>. Get appends any parameters as a query string and sends the request. It then passes
 * the response to ResolveResponse, which deserializes the body with title-case property names, and
 * finally records the endpoint on the result. Any exception along that path makes Get return null.
 * Each instance owns its own HttpClient.
 */
using Seldatro.Contracts;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Seldatro
{
    public class APIService
    {
        /// <summary>
        /// Uses the SELDATRO_API_ROOT environment variable if set, otherwise the default. Relative
        /// endpoints such as "notifications/0" resolve against this base address.
        /// </summary>
        private static readonly string API_ROOT = Environment.GetEnvironmentVariable("SELDATRO_API_ROOT") ?? "https://portal.example/app/wp-json/mobile-app/v1/";
        
        public static string WEB_ROOT
        {
            get
            {
                // Drops an "/api/" segment. The default root contains none, so in that case this
                // equals API_ROOT.
                return API_ROOT.Replace("/api/", "/");
            }
        }
        protected HttpClient HttpClient = new HttpClient();

        public APIService()
        {
            HttpClient.BaseAddress = new Uri(API_ROOT);
            HttpClient.DefaultRequestHeaders.Accept.Clear();
            HttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        public async Task<APIResult<T>> Get<T>(string endPoint, Dictionary<string, string> parameters = null)
        {
            string QueryString = null;
            //generating query string
            if (parameters != null && parameters.Count > 0)
            {
                foreach (var item in parameters)
                {
                    // For example, {a:1, b:2} builds "&a=1&b=2", which is trimmed to "a=1&b=2" and
                    // then prefixed to give "?a=1&b=2".
                    QueryString += $"&{item.Key}={item.Value}";
                }
                QueryString = QueryString.Trim('&');
                QueryString = $"?{QueryString}";
                endPoint += QueryString;
            }
            try
            {
                var response = await HttpClient.GetAsync(endPoint);
                var result = await ResolveResponse<T>(response);
                result.EndPoint = endPoint;
                return result;
            }
            catch (Exception)
            {
                // discard exceptions
            }
            // Reached only after an exception, so callers must check for null.
            return null;
        }

        protected async Task<APIResult<T>> ResolveResponse<T>(HttpResponseMessage message)
        {
            // Dates in responses are parsed with this fixed day-first format.
            JsonSerializerSettings Serializer = new JsonSerializerSettings
            {

                ContractResolver = new TitleCaseContractResolver(),
                DateFormatString = "dd/MM/yyyy HH:mm t"
            };
            var resultString = await message.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<APIResult<T>>(resultString, Serializer);
            // Keeps the raw body alongside the parsed result.
            result.ResponseString = resultString;
            return result;
        }
    }
}
