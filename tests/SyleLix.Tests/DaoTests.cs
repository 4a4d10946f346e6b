using SyleLix.DAO;
using SyleLix.Mapping;
using SyleLix.Support;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SyleLix.Tests
{
    // Every job through the DAO classes, as the program calls them, against the back-end stand-in.
    public class DaoTests : IClassFixture<ApiFixture>
    {
        // Signs in as Login.Acesso does: the password goes encrypted, and the token is kept.
        private static async Task<Acess> Entrar(string usuario, string senha)
        {
            Acess acess = await new AcessDAO().SelectAcess(new Acess { UserName = usuario, Passw = Cryptography.Encrypt(senha) });
            // A failed sign-in gives null, which also clears the token, so later calls in the test
            // go without one.
            Variaveis.Token = acess?.Token;
            return acess;
        }

        [Fact]
        public async Task SignInGivesTheUserAndAToken()
        {
            Acess acess = await Entrar("ana", "ana12345");

            Assert.Equal(1, acess.ID);
            Assert.Equal("Ana Souza", acess.Name);
            Assert.False(string.IsNullOrEmpty(acess.Token));
            Assert.Null(acess.Passw);
            Assert.Null(await Entrar("ana", "errada"));
            // An empty username matches no account, so sign-in gives null even with the right
            // password.
            Assert.Null(await Entrar("", "ana12345"));
        }

        [Fact]
        public async Task ForcedPasswordChangeReplacesThePassword()
        {
            Acess acess = await Entrar("bruno", "bruno123");
            Assert.True(acess.ResetPassw);

            Assert.True(await new AcessDAO().UpdatePassw(new Acess { Passw = Cryptography.Encrypt("novaSenha1"), ID = acess.ID }));

            // The old password no longer matches, and the update has also turned ResetPassw off.
            Assert.Null(await Entrar("bruno", "bruno123"));
            Assert.False((await Entrar("bruno", "novaSenha1")).ResetPassw);
        }

        [Fact]
        public async Task LockIdHandOverAddsOrUpdatesTheUserAndSignsIn()
        {
            AcessDAO dao = new AcessDAO();
            // No token is needed here. Passw is stored as given, so signing in with the same text
            // "lock-1" matches.
            Assert.True(await dao.IntegracaoAcesso(new Acess { Name = "Carla Dias", CPF = "99988877766", UserName = "carla", Passw = "lock-1" }));
            Acess acess = await dao.SelectAcess(new Acess { UserName = "carla", Passw = "lock-1", LockID = true });
            Assert.Equal("Carla Dias", acess.Name);

            // The second call finds carla by UserName and overwrites Name, CPF and Passw while
            // keeping her ID, which is why the old password now fails.
            Assert.True(await dao.IntegracaoAcesso(new Acess { Name = "Carla Dias Reis", CPF = "99988877766", UserName = "carla", Passw = "lock-2" }));
            Assert.Null(await dao.SelectAcess(new Acess { UserName = "carla", Passw = "lock-1", LockID = true }));
            Acess atualizado = await dao.SelectAcess(new Acess { UserName = "carla", Passw = "lock-2", LockID = true });
            Assert.Equal(acess.ID, atualizado.ID);
            Assert.Equal("Carla Dias Reis", atualizado.Name);
        }

        [Fact]
        public async Task NotesAreSavedAndReadBack()
        {
            await Entrar("ana", "ana12345");
            AnotacoesDAO dao = new AnotacoesDAO();

            // Saving replaces any note with the same UserId, so reading it back gives exactly this
            // text and size.
            Assert.True(await dao.AtualizaAddNotas(new Anotacao { UserId = 1, Texto = "Ligar às 15h", FonteSize = 20 }));
            Anotacao nota = await dao.SelectNotas(1);
            Assert.Equal("Ligar às 15h", nota.Texto);
            Assert.Equal(20, nota.FonteSize);
            Assert.Null(await dao.SelectNotas(2));
        }

        [Fact]
        public async Task EachUserGetsOnlyTheirOwnRows()
        {
            await Entrar("ana", "ana12345");

            // Rows are filtered by IDAcess: account 1 gets systems 1 and 2, and account 2 gets
            // only system 3.
            Assert.Equal(new[] { 1, 2 }, (await new SystemsDAO().SelectSystems(1)).Select(s => s.ID));
            Assert.Equal(new[] { 3 }, (await new SystemsDAO().SelectSystems(2)).Select(s => s.ID));
            Assert.Equal(new[] { "Intranet" }, (await new WebSitesDAO().SelectWebSites(1)).Select(w => w.Name));
            Assert.Equal(new[] { "calc" }, (await new DesktopAppsDAO().SelectDesktopApps(2)).Select(d => d.ProcessName));
            Assert.Equal(new[] { "Manual do Portal RH" }, (await new MateriaisDAO().List(1)).Select(m => m.Name));
            // Parameters are filtered by the system IDs passed in, here only system 3.
            Assert.Equal(new[] { 3 }, (await new RequestsParamsDAO().ListRequestsParams(new List<int> { 3 })).Select(r => r.IDSystems));
            List<UserSystems> credenciais = await new UserSystemsDAO().SelectSystemPassw(new UserSystems { IDAcess = 1, IDSystems = 2 });
            // Assert.Single also fails if the filter on both IDs matched zero rows or several.
            Assert.Equal("ana.chamados", Assert.Single(credenciais).User);
        }

        [Fact]
        public async Task TitlesAndElementsNeedNoToken()
        {
            // The token is cleared to show that these two routes answer without one.
            Variaveis.Token = null;

            Assert.Equal(2, (await new DesktopAppsTitlesDAO().SelectDesktopAppsTitles()).Count);
            Assert.Contains(await new DesktopAppsElementsDAO().SelectDesktopAppsElements(), e => e.AppElement == "Igual a");
        }

        [Fact]
        public async Task LoginLogoutRecordIsSelectedBack()
        {
            await Entrar("ana", "ana12345");
            LoginLogoutDAO dao = new LoginLogoutDAO();
            // A fixed time with no fractions lets the round trip be compared exactly.
            DateTime data = new DateTime(2026, 12, 13, 9, 0, 0);

            Assert.True(await dao.InsertLoginLogout(new LoginLogout { IDAcess = 1, Type = "Login", Date = data }));
            // Only this test inserts LoginLogout rows for account 1, so exactly one record is
            // expected back.
            LoginLogout registro = Assert.Single(await dao.SelectLoginLogout(1));
            Assert.Equal("Login", registro.Type);
            Assert.Equal(data, registro.Date);
        }

        [Fact]
        public async Task InsertsNeedAValidToken()
        {
            await Entrar("ana", "ana12345");
            Evidences evidencia = new Evidences { IDAcess = 1, Description = "Tela", Image = Convert.ToBase64String(new byte[] { 1, 2, 3 }) };
            RequestsResults resultado = new RequestsResults { IDRequestsParams = 1, IDAcess = 1, Value = "ok" };

            Assert.True(await new EvidencesDAO().InsertEvidence(evidencia));
            Assert.True(await new RequestsResultsDAO().InsertRequestResult(resultado));

            Variaveis.Token = "token-inventado";
            Assert.False(await new EvidencesDAO().InsertEvidence(evidencia));
            Assert.False(await new RequestsResultsDAO().InsertRequestResult(resultado));
            Assert.Null(await new SystemsDAO().SelectSystems(1));
        }
    }
}
