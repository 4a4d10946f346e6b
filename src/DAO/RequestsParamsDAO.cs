/*
 * Fetches request parameters for several systems at once by posting the encrypted JSON array of
 * system IDs to RequestsParams/ListRequestsParams; a list holding 3 and 7 is sent as [3,7].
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
    class RequestsParamsDAO
    {
        public async Task<List<RequestsParams>> ListRequestsParams(List<int> idsSystems)
        {
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(idsSystems));

            var result = await new HttpClientIntegration().Post("RequestsParams/ListRequestsParams", hash);
            if (result.Key == HttpStatusCode.OK)
                return JsonSerializer.Deserialize<List<RequestsParams>>(result.Value, new JsonSerializerOptions
                {
                    IgnoreNullValues = true,
                    PropertyNameCaseInsensitive = true
                });

            // Null on a non-OK status; an empty ID list is still sent, as [].
            return null;
        }
    }
}
