// Stand-in for the program's back end: see ApiStub.
SyleLix.Api.ApiStub.Build(args).Run();
