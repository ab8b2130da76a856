// Stand-in for the VWorld open API server: dotnet run --project stubs/VWorldStub [-- PORT]
using Cynorex.Core.VWorldStub;

var port = args.Length > 0 ? int.Parse(args[0]) : 8089;
var app = VWorldStubServer.Create($"http://127.0.0.1:{port}");
await app.StartAsync();
Console.WriteLine($"VWorld stand-in listening on {app.Urls.First()}");
await app.WaitForShutdownAsync();
