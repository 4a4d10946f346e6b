/*
 * Looks up system credentials by posting the encrypted JSON of a UserSystems filter object to
 * UserSystems/SelectSystemPassw; an OK body becomes a list, and any other status gives null.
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
    class UserSystemsDAO
    {
        public async Task<List<UserSystems>> SelectSystemPassw(UserSystems userSystems)
        {
            // The whole object is serialized, so all of its public properties are sent.
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(userSystems));

            var result = await new HttpClientIntegration().Post("UserSystems/SelectSystemPassw", hash);
            if (result.Key == HttpStatusCode.OK)
                return JsonSerializer.Deserialize<List<UserSystems>>(result.Value, new JsonSerializerOptions
                {
                    IgnoreNullValues = true,
                    PropertyNameCaseInsensitive = true
                });

            return null;
        }
    }
}
