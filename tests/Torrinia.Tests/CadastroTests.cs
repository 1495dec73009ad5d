using System;
using System.Linq;
using Torrinia.BLL;
using Torrinia.DTO;
using Xunit;

namespace Torrinia.Tests
{
    public class CadastroTests
    {
        [Fact]
        public void Perfil_InserirRetornarAtualizarDeletar()
        {
            PerfilBLL perfilBLL = new PerfilBLL();
            PerfilDTO perfil = Banco.NovoPerfil();
            Assert.True(perfilBLL.RetornarTodosPerfils(new PerfilDTO(), Banco.Config()).Count > 1);

            perfil.NomPerfil = Banco.Unico("Gestor ");
            perfil.FlagAtivoPerfil = 0;
            perfilBLL.AtualizarPerfil(perfil, Banco.Config());
            PerfilDTO lido = perfilBLL.RetornarTodosPerfils(new PerfilDTO { CodPerfil = perfil.CodPerfil }, Banco.Config()).Single();
            Assert.Equal(new object[] { perfil.NomPerfil, 0 }, new object[] { lido.NomPerfil, lido.FlagAtivoPerfil });

            perfilBLL.DeletarPerfil(perfil, Banco.Config());
            Assert.Empty(perfilBLL.RetornarTodosPerfils(new PerfilDTO { CodPerfil = perfil.CodPerfil }, Banco.Config()));
        }

        [Fact]
        public void Cargo_InserirRetornarAtualizarDeletar()
        {
            CargoBLL cargoBLL = new CargoBLL();
            int codEmpr = Banco.NovaEmpresa().CodEmpr;
            cargoBLL.InserirCargo(new CargoDTO { NomeCargo = "Técnico", DtHrCadCargo = new DateTime(2026, 3, 4, 5, 6, 7), CargoAtivo = 1, CodEmpr = codEmpr }, Banco.Config());
            cargoBLL.InserirCargo(new CargoDTO { NomeCargo = "Supervisor", DtHrCadCargo = DateTime.Now, CargoAtivo = 1, PossuiSupervisor = 1, CodEmpr = codEmpr }, Banco.Config());
            ConfiguracaoDTO porEmpresa = new ConfiguracaoDTO { TipoBanco = 1, HasCodEmpr = true };
            CargoDTO tecnico = cargoBLL.RetornarTodosCargos(new CargoDTO { CodEmpr = codEmpr }, porEmpresa).First();
            Assert.Equal(2, cargoBLL.RetornarTodosCargos(new CargoDTO { CodEmpr = codEmpr }, porEmpresa).Count);
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), tecnico.DtHrCadCargo);

            tecnico.NomeCargo = "Técnico II";
            tecnico.CargoAtivo = 0;
            cargoBLL.AtualizarCargo(tecnico, Banco.Config());
            ConfiguracaoDTO porCargo = new ConfiguracaoDTO { TipoBanco = 1, HasCargo = true };
            CargoDTO lido = cargoBLL.RetornarTodosCargos(tecnico, porCargo).Single();
            Assert.Equal(new object[] { "Técnico II", 0 }, new object[] { lido.NomeCargo, lido.CargoAtivo });

            cargoBLL.DeletarCargo(tecnico, porCargo);
            Assert.Equal(new[] { "Supervisor" }, cargoBLL.RetornarTodosCargos(new CargoDTO { CodEmpr = codEmpr }, porEmpresa).Select(c => c.NomeCargo));
        }

        [Fact]
        public void Funcionario_InserirRetornarAlterarDeletar()
        {
            FuncionarioBLL funcionarioBLL = new FuncionarioBLL();
            int codEmpr = Banco.NovaEmpresa().CodEmpr;
            PerfilDTO perfil = Banco.NovoPerfil();
            UsuarioDTO usuario = Banco.NovoUsuario(codEmpr, perfil.CodPerfil);
            FuncionarioDTO gestor = Banco.NovoFuncionario(codEmpr, usuario.CodUsu);
            FuncionarioDTO tecnico = Banco.NovoFuncionario(codEmpr, 0, gestor.CodFunc);

            Assert.Equal(2, funcionarioBLL.RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr }, Banco.Config()).Count);
            Assert.Equal(tecnico.NomeFunc, funcionarioBLL.RetornarTodosFuncionarios(new FuncionarioDTO { CodFunc = tecnico.CodFunc }, Banco.Config()).Single().NomeFunc);
            Assert.Equal(gestor.CodFunc, funcionarioBLL.RetornarTodosFuncionarios(new FuncionarioDTO { Usuario = usuario }, Banco.Config()).Single().CodFunc);
            Assert.Equal(tecnico.CodFunc, funcionarioBLL.RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr, CodGestorFunc = gestor.CodFunc }, Banco.Config()).Single().CodFunc);

            tecnico.NomeFunc = "Renomeado";
            funcionarioBLL.AlterarFuncionario(tecnico, Banco.Config());
            Assert.Equal("Renomeado", funcionarioBLL.RetornarTodosFuncionarios(new FuncionarioDTO { CodFunc = tecnico.CodFunc }, Banco.Config()).Single().NomeFunc);

            ConfiguracaoDTO configuracaoDTO = Banco.Config();
            configuracaoDTO.CodFunc = tecnico.CodFunc;
            funcionarioBLL.DeletarFuncionario(new FuncionarioDTO(), configuracaoDTO);
            Assert.Equal(new[] { gestor.CodFunc }, funcionarioBLL.RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr }, Banco.Config()).Select(f => f.CodFunc));
        }

        [Fact]
        public void RetornarTodosFuncionarios_FiltraPorPerfilMenosOPerfil1()
        {
            FuncionarioBLL funcionarioBLL = new FuncionarioBLL();
            int codEmpr = Banco.NovaEmpresa().CodEmpr;
            PerfilDTO perfil = Banco.NovoPerfil();
            FuncionarioDTO comPerfil = Banco.NovoFuncionario(codEmpr, Banco.NovoUsuario(codEmpr, perfil.CodPerfil).CodUsu);
            Banco.NovoFuncionario(codEmpr, Banco.NovoUsuario(codEmpr, Banco.NovoPerfil().CodPerfil).CodUsu);

            FuncionarioDTO filtro = new FuncionarioDTO { CodEmpr = codEmpr, Usuario = new UsuarioDTO { Perfil = perfil } };
            Assert.Equal(new[] { comPerfil.CodFunc }, funcionarioBLL.RetornarTodosFuncionarios(filtro, Banco.Config()).Select(f => f.CodFunc));
            filtro.Usuario.Perfil = new PerfilDTO { CodPerfil = 1 };
            Assert.Equal(2, funcionarioBLL.RetornarTodosFuncionarios(filtro, Banco.Config()).Count);
        }
    }
}
