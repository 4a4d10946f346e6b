/*
 * Lists materials for an access ID: the ID is serialized to JSON, encrypted and posted to
 * Materiais/SelectMateriais, and an OK body is deserialized into a list with case-insensitive
 * property matching.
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
    class MateriaisDAO
    {
        public async Task<List<Materiais>> List(int idAcess)
        {
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(idAcess));

            var result = await new HttpClientIntegration().Post("Materiais/SelectMateriais", hash);
            if (result.Key == HttpStatusCode.OK)
                return JsonSerializer.Deserialize<List<Materiais>>(result.Value, new JsonSerializerOptions
                {
                    IgnoreNullValues = true,
                    PropertyNameCaseInsensitive = true
                });

            // Returned on any non-OK status.
            return null;
        }
    }
}
