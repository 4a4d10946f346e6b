using SyleLix.Mapping;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace SyleLix.Support
{
    /// <summary>
    /// Sends the DAOs' encrypted body to the setting UrlApi plus the route, with the token as a
    /// Bearer header when there is one, and hands back the status with the response body.
    /// </summary>
    class HttpClientIntegration
    {
        private static readonly HttpClient client = new HttpClient();

        public Task<KeyValuePair<HttpStatusCode, string>> Post(string rota, string hash)
        {
            return Post(rota, hash, Variaveis.Token);
        }

        public Task<KeyValuePair<HttpStatusCode, string>> Post(string rota, string hash, string token)
        {
            return Envia(HttpMethod.Post, rota, hash, token);
        }

        public Task<KeyValuePair<HttpStatusCode, string>> Put(string rota, string hash)
        {
            return Envia(HttpMethod.Put, rota, hash, Variaveis.Token);
        }

        private async Task<KeyValuePair<HttpStatusCode, string>> Envia(HttpMethod metodo, string rota, string hash, string token)
        {
            HttpRequestMessage request = new HttpRequestMessage(metodo, Properties.Settings.Default.UrlApi + rota);
            request.Content = new StringContent(hash ?? string.Empty, Encoding.UTF8, "text/plain");
            if (!string.IsNullOrEmpty(token))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            using (HttpResponseMessage response = await client.SendAsync(request))
                return new KeyValuePair<HttpStatusCode, string>(response.StatusCode, await response.Content.ReadAsStringAsync());
        }
    }
}
