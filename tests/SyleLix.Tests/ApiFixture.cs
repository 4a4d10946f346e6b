using Microsoft.AspNetCore.Builder;
using SyleLix.Api;
using SyleLix.Support;
using System.Threading.Tasks;
using Xunit;

namespace SyleLix.Tests
{
    // Starts the back-end stand-in on the UrlApi address, and gives Config the key, as Login does.
    public class ApiFixture : IAsyncLifetime
    {
        private WebApplication api;

        public async Task InitializeAsync()
        {
            api = ApiStub.Build(new[] { "--Logging:LogLevel:Default=Warning" });
            await api.StartAsync();
            new Config("00000000-0000-0000-0000-000000000000");
        }

        public Task DisposeAsync() => api.StopAsync();
    }
}
