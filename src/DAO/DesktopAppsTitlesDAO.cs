/*
 * Retrieves all desktop app titles from DesktopAppsTitles/SelectDesktopAppsTitles, posting with
 * two null arguments since no input is sent, and deserializes an OK body into a list.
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
    class DesktopAppsTitlesDAO
    {
        public async Task<List<DesktopAppsTitles>> SelectDesktopAppsTitles()
        {
            var result = await new HttpClientIntegration().Post("DesktopAppsTitles/SelectDesktopAppsTitles", null, null);
            if (result.Key == HttpStatusCode.OK)
                return JsonSerializer.Deserialize<List<DesktopAppsTitles>>(result.Value, new JsonSerializerOptions
                {
                    IgnoreNullValues = true,
                    PropertyNameCaseInsensitive = true
                });

            // Non-OK statuses return null, which callers must tell apart from an empty list.
            return null;
        }
    }
}
