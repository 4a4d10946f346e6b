// Stand-in for the program's back end, which can't be had here: the routes that the DAO classes
// call, on the data of dados.json, with writes kept in memory while it runs. Request bodies come
// encrypted by the program's own Cryptography; answers are plain JSON.
using SyleLix.Support;
using System.Text.Json.Nodes;

namespace SyleLix.Api
{
    public static class ApiStub
    {
        // The key that Login gives Config.
        private const string Chave = "00000000-0000-0000-0000-000000000000";

        public static WebApplication Build(string[] args)
        {
            new Config(Chave);
            JsonObject dados = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "dados.json"))).AsObject();
            HashSet<string> tokens = new HashSet<string>();

            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.WebHost.UseUrls("http://localhost:5080");
            WebApplication app = builder.Build();

            JsonArray Tabela(string nome) => dados[nome].AsArray();
            IEnumerable<JsonObject> Linhas(string nome) => Tabela(nome).Select(l => l.AsObject());
            IResult Json(JsonNode node) => Results.Text(node.ToJsonString(), "application/json");
            IResult Lista(IEnumerable<JsonObject> linhas) => Json(new JsonArray(linhas.Select(l => l.DeepClone()).ToArray()));

            // Each route decrypts its body, if any, and runs under one lock over the data.
            void Rota(string metodo, string rota, bool comToken, Func<JsonNode, IResult> acao)
            {
                app.MapMethods("/" + rota, new[] { metodo }, async (HttpRequest request) =>
                {
                    string autorizacao = request.Headers.Authorization.ToString();
                    if (comToken && !(autorizacao.StartsWith("Bearer ") && tokens.Contains(autorizacao.Substring(7))))
                        return Results.Unauthorized();

                    string hash = await new StreamReader(request.Body).ReadToEndAsync();
                    JsonNode corpo = hash == string.Empty ? null : JsonNode.Parse(Cryptography.Decrypt(hash));
                    lock (dados)
                        return acao(corpo);
                });
            }

            Rota("POST", "Acess/Authenticate", false, acess =>
            {
                JsonObject usuario = Linhas("Acess").FirstOrDefault(l => (string)l["UserName"] == (string)acess["UserName"] && (string)l["Passw"] == (string)acess["Passw"]);
                if (usuario == null)
                    return Results.Unauthorized();

                JsonObject resposta = usuario.DeepClone().AsObject();
                resposta.Remove("Passw");
                resposta["Token"] = Guid.NewGuid().ToString();
                tokens.Add((string)resposta["Token"]);
                return Json(resposta);
            });

            Rota("PUT", "Acess/UpdatePassw", true, acess =>
            {
                JsonObject usuario = Linhas("Acess").FirstOrDefault(l => (int)l["ID"] == (int)acess["ID"]);
                if (usuario == null)
                    return Results.NotFound();

                usuario["Passw"] = (string)acess["Passw"];
                usuario["ResetPassw"] = false;
                return Results.Ok();
            });

            Rota("POST", "Acess/IntegracaoAcesso", false, acess =>
            {
                JsonObject usuario = Linhas("Acess").FirstOrDefault(l => (string)l["UserName"] == (string)acess["UserName"]);
                if (usuario == null)
                {
                    usuario = new JsonObject { ["ID"] = Linhas("Acess").Max(l => (int)l["ID"]) + 1, ["UserName"] = (string)acess["UserName"], ["ResetPassw"] = false };
                    Tabela("Acess").Add(usuario);
                }
                foreach (string campo in new[] { "Name", "CPF", "Passw" })
                    usuario[campo] = (string)acess[campo];
                return Results.Ok();
            });

            Rota("POST", "Anotacoes/SelectNotas", true, userId =>
            {
                JsonObject nota = Linhas("Anotacoes").FirstOrDefault(l => (int)l["UserId"] == (int)userId);
                return nota == null ? Results.NotFound() : Json(nota);
            });

            Rota("PUT", "Anotacoes/AtualizaAddNotas", true, nota =>
            {
                Tabela("Anotacoes").Remove(Linhas("Anotacoes").FirstOrDefault(l => (int)l["UserId"] == (int)nota["UserId"]));
                Tabela("Anotacoes").Add(nota);
                return Results.Ok();
            });

            foreach (string tabela in new[] { "Systems", "WebSites", "DesktopApps", "Materiais", "LoginLogout" })
                Rota("POST", $"{tabela}/Select{tabela}", true, idAcess => Lista(Linhas(tabela).Where(l => (int)l["IDAcess"] == (int)idAcess)));

            foreach (string tabela in new[] { "DesktopAppsTitles", "DesktopAppsElements" })
                Rota("POST", $"{tabela}/Select{tabela}", false, _ => Lista(Linhas(tabela)));

            Rota("POST", "RequestsParams/ListRequestsParams", true, idsSystems =>
            {
                List<int> ids = idsSystems.AsArray().Select(id => (int)id).ToList();
                return Lista(Linhas("RequestsParams").Where(l => ids.Contains((int)l["IDSystems"])));
            });

            Rota("POST", "UserSystems/SelectSystemPassw", true, filtro =>
                Lista(Linhas("UserSystems").Where(l => (int)l["IDAcess"] == (int)filtro["IDAcess"] && (int)l["IDSystems"] == (int)filtro["IDSystems"])));

            foreach ((string tabela, string rota) in new[] { ("LoginLogout", "LoginLogout/InsertLoginLogout"), ("Evidences", "Evidences/InsertEvidence"), ("RequestsResults", "RequestsResults/InsertRequestsResults") })
                Rota("POST", rota, true, linha =>
                {
                    Tabela(tabela).Add(linha);
                    return Results.Ok();
                });

            return app;
        }
    }
}
