/*
 * Loads and saves a user's notes through the Anotacoes endpoints, encrypting the JSON of each
 * argument before sending it; nothing here catches exceptions from encryption, the request or
 * deserialization.
 */
using SyleLix.Mapping;
using SyleLix.Support;
using System;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;

namespace SyleLix.DAO
{
    class AnotacoesDAO
    {
        public async Task<Anotacao> SelectNotas(int userId)
        {
            // The bare int serializes to a JSON number, so 42 becomes the text "42" before
            // encryption.
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(userId));

            var result = await new HttpClientIntegration().Post("Anotacoes/SelectNotas", hash);
            if (result.Key == HttpStatusCode.OK)
                return JsonSerializer.Deserialize<Anotacao>(result.Value, new JsonSerializerOptions
                {
                    IgnoreNullValues = true,
                    PropertyNameCaseInsensitive = true
                });

            return null;
        }

        public async Task<Boolean> AtualizaAddNotas(Anotacao nota)
        {
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(nota));

            var result = await new HttpClientIntegration().Put("Anotacoes/AtualizaAddNotas", hash);
            // Any status other than OK, including other 2xx codes, returns false.
            if (result.Key == HttpStatusCode.OK)
                return true;

            return false;
        }
    }
}
