/*
 * Fetches the desktop applications for one access ID by posting the encrypted JSON of that ID to
 * DesktopApps/SelectDesktopApps and deserializing an OK response into a list.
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
    class DesktopAppsDAO
    {
        public async Task<List<DesktopApps>> SelectDesktopApps(int idAcess)
        {
            string hash = Cryptography.Encrypt(JsonSerializer.Serialize(idAcess));

            var result = await new HttpClientIntegration().Post("DesktopApps/SelectDesktopApps", hash);
            if (result.Key == HttpStatusCode.OK)
                return JsonSerializer.Deserialize<List<DesktopApps>>(result.Value, new JsonSerializerOptions
                {
                    IgnoreNullValues = true,
                    PropertyNameCaseInsensitive = true
                });

            // A non-OK status gives null, not an empty list, so callers must check for null.
            return null;
        }
    }
}
