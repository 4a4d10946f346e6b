/*
 * Reads and writes login/logout records through the LoginLogout endpoints. The select call sends
 * an encrypted access ID and returns a list, and the insert call sends one encrypted record and
 * reports success as a bool.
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
    class LoginLogoutDAO
    {
        public async Task<List<LoginLogout>> SelectLoginLogout(int idAcess)
        {
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(idAcess));

            var result = await new HttpClientIntegration().Post("LoginLogout/SelectLoginLogout", hash);
            if (result.Key == HttpStatusCode.OK)
                return JsonSerializer.Deserialize<List<LoginLogout>>(result.Value, new JsonSerializerOptions
                {
                    IgnoreNullValues = true,
                    PropertyNameCaseInsensitive = true
                });

            // Null here means a non-OK status, not an absence of records.
            return null;
        }

        public async Task<Boolean> InsertLoginLogout(LoginLogout loginLogout)
        {
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(loginLogout));

            var result = await new HttpClientIntegration().Post("LoginLogout/InsertLoginLogout", hash);
            // Only HttpStatusCode.OK counts as success, so a 201 or 204 would return false.
            if (result.Key == HttpStatusCode.OK)            
                return true;
            
            return false;
        }
    }
}
