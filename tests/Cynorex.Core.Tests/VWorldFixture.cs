using Cynorex.Core.VWorldStub;
using Microsoft.AspNetCore.Builder;

namespace Cynorex.Core.Tests
{
    // Starts the stand-in VWorld server on a free port and points the library at it.
    public sealed class VWorldFixture : IAsyncLifetime
    {
        private readonly WebApplication _server = VWorldStubServer.Create("http://127.0.0.1:0");

        public string BaseUrl { get; private set; } = string.Empty;

        public async Task InitializeAsync()
        {
            await _server.StartAsync();
            BaseUrl = _server.Urls.First();
            Environment.SetEnvironmentVariable("VWORLD_BASE_URL", BaseUrl);
        }

        public async Task DisposeAsync()
        {
            await _server.DisposeAsync();
        }
    }
}
