/*
 * Sends GET or POST requests through one HttpClient that asks for JSON, appends the API key to
 * every URL and deserializes the body with Newtonsoft into the caller's type. Any exception in
 * sending, reading or parsing returns default(T), which is null for reference types, and the body
 * is parsed whatever the HTTP status. The instance owns the client and disposes it in Dispose.
 */
using Newtonsoft.Json;

using System.Net.Http.Headers;
using System.Text;

namespace Cynorex.Core.Services.VWorld
{
    public class VWorldApiService : IDisposable
    {
        private readonly HttpClient _client;
        private readonly string _apiKey;

        public VWorldApiService(string apiKey)
        {
            if (string.IsNullOrWhiteSpace(apiKey))
                throw new ArgumentException("API Key is missing. Please provide a valid API key.");

            _apiKey = apiKey;

            _client = new HttpClient();
            _client.DefaultRequestHeaders.Accept.Clear();
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        public async Task<T> CallApiAsync<T>(string baseUrl, string endpoint, string query)
        {
            return await ExecuteRequestAsync<T>(BuildUrl(baseUrl, endpoint, query), HttpMethod.Get);
        }

        public async Task<T> CallApiPostAsync<T>(string baseUrl, string endpoint, string query, object body)
        {
            // The body is serialized with JsonConvert's default settings and sent as UTF-8
            // application/json.
            return await ExecuteRequestAsync<T>(BuildUrl(baseUrl, endpoint, query), HttpMethod.Post, JsonConvert.SerializeObject(body));
        }

        private async Task<T> ExecuteRequestAsync<T>(string url, HttpMethod method, string? jsonBody = null)
        {
            try
            {
                using (var request = new HttpRequestMessage(method, url))
                {
                    if (method == HttpMethod.Post && jsonBody != null)
                    {
                        request.Content = new StringContent(jsonBody, Encoding.UTF8, "application/json");
                    }

                    var response = await _client.SendAsync(request);
                    var responseString = await response.Content.ReadAsStringAsync();

                    return JsonConvert.DeserializeObject<T>(responseString);
                }
            }
            catch (Exception)
            {
                return default;
            }
        }

        private string BuildUrl(string baseUrl, string endpoint, string query)
        {
            // Slashes at the join are trimmed, so a base ending "ned/" and the endpoint
            // "/wfs/getAreaSpceWFS" join as "ned/wfs/getAreaSpceWFS". The query is used verbatim
            // with the key appended last, so it must not start with '?'.
            return $"{baseUrl.TrimEnd('/')}/{endpoint.TrimStart('/')}?{query}&key={_apiKey}";
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
