/*
 * Loads the systems linked to an access ID by posting the encrypted JSON of the ID to
 * Systems/SelectSystems and deserializing an OK body into a list.
 */
using SyleLix.Mapping;
using SyleLix.Support;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;

namespace SyleLix.DAO
{
    class SystemsDAO
    {
        public async Task<List<Systems>> SelectSystems(int idAcess)
        {
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(idAcess));

            var result = await new HttpClientIntegration().Post("Systems/SelectSystems", hash);
            if (result.Key == HttpStatusCode.OK)
                return JsonSerializer.Deserialize<List<Systems>>(result.Value, new JsonSerializerOptions
                {
                    IgnoreNullValues = true,
                    PropertyNameCaseInsensitive = true
                });

            // Non-OK statuses give null rather than an empty list.
            return null;
        }
    }
}
