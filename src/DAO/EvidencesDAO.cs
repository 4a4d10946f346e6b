/*
 * Records one evidence entry by posting its encrypted JSON to Evidences/InsertEvidence, returning
 * true only on an OK status and false on every other status.
 */
using SyleLix.Mapping;
using SyleLix.Support;
using System;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;

namespace SyleLix.DAO
{
    class EvidencesDAO
    {
        public async Task<Boolean> InsertEvidence(Evidences evidences)
        {
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(evidences));

            var result = await new HttpClientIntegration().Post("Evidences/InsertEvidence", hash);
            if (result.Key == HttpStatusCode.OK)
                return true;

            return false;
        }
    }
}
