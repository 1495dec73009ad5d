/*
 * Tests users through UsuarioBLL, with each test on its own company so counts stay exact. The
 * ConfiguracaoDTO passed in serves as input and output: HasCodUsu with CodUsu narrows a query or
 * delete to one user, while Erro and the logged-in CodUsu and CodEmpr are written back by the BLL.
 */
using System.Collections.Generic;
using System.Linq;
using Torrinia.BLL;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;
using Xunit;
using static Torrinia.Tests.Banco;

namespace Torrinia.Tests
{
    public class UsuarioTests
    {
        [Fact]
        public void Usuario_InserirRetornarAlterarDeletar()
        {
            UsuarioBLL usuarioBLL = new UsuarioBLL();
            EmpresaDTO empresa = NovaEmpresa();
            PerfilDTO perfil = NovoPerfil();
            UsuarioDTO usuario = NovoUsuario(empresa.CodEmpr, perfil.CodPerfil);
            UsuarioDTO outro = NovoUsuario(empresa.CodEmpr, perfil.CodPerfil);
            Assert.Equal(2, usuarioBLL.RetornarUsuarios(new UsuarioDTO { CodEmpr = empresa.CodEmpr }, Config()).Count);
            Assert.Equal(perfil.NomPerfil, usuario.Perfil.NomPerfil);

            usuario.LatitudeLogIni = -23.5505199m;
            usuario.LogradouroFim = "Rua C, 10";
            usuarioBLL.AlterarDadosUsuario(usuario, Config());
            ConfiguracaoDTO porCodigo = Config();
            // With HasCodUsu set, RetornarUsuarios returns only the user with this CodUsu; the
            // same object later chooses which user DeletarUsuario removes.
            porCodigo.HasCodUsu = true;
            porCodigo.CodUsu = usuario.CodUsu;
            UsuarioDTO alterado = usuarioBLL.RetornarUsuarios(new UsuarioDTO { CodEmpr = empresa.CodEmpr }, porCodigo).Single();
            Assert.Equal(-23.5505199m, alterado.LatitudeLogIni);
            Assert.Equal("Rua C, 10", alterado.LogradouroFim);

            // The parameter list is empty, so the user to delete comes from porCodigo; afterwards
            // only the other user is left.
            usuarioBLL.DeletarUsuario(new List<ParamDTO>(), porCodigo);
            Assert.Equal(new[] { outro.CodUsu }, usuarioBLL.RetornarUsuarios(new UsuarioDTO { CodEmpr = empresa.CodEmpr }, Config()).Select(u => u.CodUsu));
        }

        [Fact]
        public void InserirUsuario_RecusaQuandoUsuariosExcedemOContratado()
        {
            // With 1 contracted user the first two inserts are expected to succeed and the third
            // to be refused.
            EmpresaDTO empresa = NovaEmpresa(1);
            int codPerfil = NovoPerfil().CodPerfil;
            Assert.NotNull(NovoUsuario(empresa.CodEmpr, codPerfil));
            Assert.NotNull(NovoUsuario(empresa.CodEmpr, codPerfil));

            ConfiguracaoDTO configuracaoDTO = Config();
            // On refusal the helper returns null and the reason lands in the configuration passed
            // in; the user count stays at 2.
            Assert.Null(NovoUsuario(empresa.CodEmpr, codPerfil, configuracaoDTO));
            Assert.StartsWith("A quantidade de usuário foi execedido. A quantidade de usuários contratada foi 1.", configuracaoDTO.Erro);
            Assert.Equal(2, new UsuarioBLL().RetornarUsuarios(new UsuarioDTO { CodEmpr = empresa.CodEmpr }, Config()).Count);
        }

        [Fact]
        public void ValidarLoginUsuario_PreencheQuemEntrou()
        {
            UsuarioDTO usuario = NovoUsuario(NovaEmpresa().CodEmpr, NovoPerfil().CodPerfil);
            ConfiguracaoDTO configuracaoDTO = Config();
            // The test passes only if "senha" is the password the helper gives new users; on
            // success CodUsu and CodEmpr of the user are written into configuracaoDTO.
            new UsuarioBLL().ValidarLoginUsuario(new UsuarioDTO { LoginUsu = usuario.LoginUsu, SenhaUsu = "senha" }, configuracaoDTO);
            Assert.Equal(new[] { usuario.CodUsu, usuario.CodEmpr }, new[] { configuracaoDTO.CodUsu, configuracaoDTO.CodEmpr });
            Assert.Null(configuracaoDTO.Erro);
        }

        [Fact]
        public void ValidarLoginUsuario_RecusaSenhaErrada()
        {
            UsuarioDTO usuario = NovoUsuario(NovaEmpresa().CodEmpr, NovoPerfil().CodPerfil);
            ConfiguracaoDTO configuracaoDTO = Config();
            new UsuarioBLL().ValidarLoginUsuario(new UsuarioDTO { LoginUsu = usuario.LoginUsu, SenhaUsu = "errada" }, configuracaoDTO);
            // A wrong password leaves CodUsu at its default 0 and sets the generic login error.
            Assert.Equal(0, configuracaoDTO.CodUsu);
            Assert.Equal("Login ou senha inválidos.", configuracaoDTO.Erro);
        }
    }
}
