/*
 * Stores one request result by posting its encrypted JSON to
 * RequestsResults/InsertRequestsResults. The boolean reports only whether the server answered OK,
 * and exceptions from encryption or the call reach the caller.
 */
using SyleLix.Mapping;
using SyleLix.Support;
using System;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;

namespace SyleLix.DAO
{
    class RequestsResultsDAO
    {
        public async Task<Boolean> InsertRequestResult(RequestsResults requestsResults)
        {
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(requestsResults));

            var result = await new HttpClientIntegration().Post("RequestsResults/InsertRequestsResults", hash);
            if (result.Key == HttpStatusCode.OK)            
                return true;
            
            return false;
        }
    }
}
