// Stand-in, not the real services: see StubServer.cs.
// 启动: dotnet run --project stubs/ServerStub -- --urls http://127.0.0.1:5000 [--points 100] [--indexed "url1 url2"]
ServerStub.StubServer.Create(args).Run();
