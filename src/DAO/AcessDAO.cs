/*
 * Sends access records to the server's Acess endpoints. Each method serializes its argument to
 * JSON, passes the text through Cryptography.Encrypt and sends it with a new
 * HttpClientIntegration. Success is read only from an OK status.
 */
using SyleLix.Mapping;
using SyleLix.Support;
using System;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;

namespace SyleLix.DAO
{
    class AcessDAO
    {
        public async Task<Acess> SelectAcess(Acess acess)
        {
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(acess));
            // Clears the shared Variaveis.Token before authenticating, so that field holds no
            // earlier value when the request is made.
            Variaveis.Token = null;

            var result = await new HttpClientIntegration().Post("Acess/Authenticate", hash);
            if (result.Key == HttpStatusCode.OK)
            {
                // Case-insensitive matching lets a JSON key such as "id" fill a property named ID,
                // and null JSON values leave properties at their defaults.
                return JsonSerializer.Deserialize<Acess>(result.Value, new JsonSerializerOptions
                {
                    IgnoreNullValues = true,
                    PropertyNameCaseInsensitive = true
                });
            }

            return null;
        }

        public async Task<Boolean> UpdatePassw(Acess acess)
        {
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(acess));

            var result = await new HttpClientIntegration().Put("Acess/UpdatePassw", hash);
            if (result.Key == HttpStatusCode.OK)            
                return true;           

            return false;
        }

        public async Task<Boolean> IntegracaoAcesso(Acess acess)
        {
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(acess));

            var result = await new HttpClientIntegration().Post("Acess/IntegracaoAcesso", hash);
            if (result.Key == HttpStatusCode.OK)
                return true;

            return false;
        }
    }
}
