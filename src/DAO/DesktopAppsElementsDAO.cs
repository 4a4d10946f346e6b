/*
 * Fetches the list of desktop app elements from DesktopAppsElements/SelectDesktopAppsElements; it
 * sends no input, calling the three-argument Post with two nulls.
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
    class DesktopAppsElementsDAO
    {
        public async Task<List<DesktopAppsElements>> SelectDesktopAppsElements()
        {
            var result = await new HttpClientIntegration().Post("DesktopAppsElements/SelectDesktopAppsElements", null, null);
            if (result.Key == HttpStatusCode.OK)
                return JsonSerializer.Deserialize<List<DesktopAppsElements>>(result.Value, new JsonSerializerOptions
                {
                    IgnoreNullValues = true,
                    PropertyNameCaseInsensitive = true
                });

            // Any non-OK status yields null rather than an empty list.
            return null;
        }
    }
}
