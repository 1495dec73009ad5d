/*
 * Integration tests for profiles, job titles and employees. Each inserts through the BLL, reads
 * back with different filters, updates and deletes, checking every step against the database. Each
 * test makes its own company or uniquely named rows through the Banco helpers, so counts such as 2
 * see only rows created in that test.
 */
using System;
using System.Linq;
using Torrinia.BLL;
using Torrinia.DTO;
using Xunit;
using static Torrinia.Tests.Banco;

namespace Torrinia.Tests
{
    public class CadastroTests
    {
        [Fact]
        public void Perfil_InserirRetornarAtualizarDeletar()
        {
            PerfilBLL perfilBLL = new PerfilBLL();
            PerfilDTO perfil = NovoPerfil();

            perfil.NomPerfil = Unico("Gestor ");
            perfil.FlagAtivoPerfil = 0;
            perfilBLL.AtualizarPerfil(perfil, Config());
            // Reads back by CodPerfil to confirm both the new unique name and the flag 0 were
            // stored.
            PerfilDTO lido = perfilBLL.RetornarTodosPerfils(new PerfilDTO { CodPerfil = perfil.CodPerfil }, Config()).Single();
            Assert.Equal(new object[] { perfil.NomPerfil, 0 }, new object[] { lido.NomPerfil, lido.FlagAtivoPerfil });

            perfilBLL.DeletarPerfil(perfil, Config());
            Assert.Empty(perfilBLL.RetornarTodosPerfils(new PerfilDTO { CodPerfil = perfil.CodPerfil }, Config()));
        }

        [Fact]
        public void Cargo_InserirRetornarAtualizarDeletar()
        {
            CargoBLL cargoBLL = new CargoBLL();
            int codEmpr = NovaEmpresa().CodEmpr;
            // A fixed date with seconds checks that DtHrCadCargo survives the round trip to the
            // second.
            cargoBLL.InserirCargo(new CargoDTO { NomeCargo = "Técnico", DtHrCadCargo = new DateTime(2026, 3, 4, 5, 6, 7), CargoAtivo = 1, CodEmpr = codEmpr }, Config());
            cargoBLL.InserirCargo(new CargoDTO { NomeCargo = "Supervisor", DtHrCadCargo = DateTime.Now, CargoAtivo = 1, PossuiSupervisor = 1, CodEmpr = codEmpr }, Config());
            // HasCodEmpr limits the listing to the new company, which has exactly the two titles
            // just inserted.
            ConfiguracaoDTO porEmpresa = new ConfiguracaoDTO { TipoBanco = 1, HasCodEmpr = true };
            // First is expected to be Técnico, the first inserted, as the date assertion below
            // confirms.
            CargoDTO tecnico = cargoBLL.RetornarTodosCargos(new CargoDTO { CodEmpr = codEmpr }, porEmpresa).First();
            Assert.Equal(2, cargoBLL.RetornarTodosCargos(new CargoDTO { CodEmpr = codEmpr }, porEmpresa).Count);
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), tecnico.DtHrCadCargo);

            tecnico.NomeCargo = "Técnico II";
            tecnico.CargoAtivo = 0;
            cargoBLL.AtualizarCargo(tecnico, Config());
            // HasCargo switches the filter to the title passed in, so Single finds just the
            // updated one.
            ConfiguracaoDTO porCargo = new ConfiguracaoDTO { TipoBanco = 1, HasCargo = true };
            CargoDTO lido = cargoBLL.RetornarTodosCargos(tecnico, porCargo).Single();
            Assert.Equal(new object[] { "Técnico II", 0 }, new object[] { lido.NomeCargo, lido.CargoAtivo });

            // The delete uses the same per-title configuration, which leaves only Supervisor in
            // the company.
            cargoBLL.DeletarCargo(tecnico, porCargo);
            Assert.Equal(new[] { "Supervisor" }, cargoBLL.RetornarTodosCargos(new CargoDTO { CodEmpr = codEmpr }, porEmpresa).Select(c => c.NomeCargo));
        }

        [Fact]
        public void Funcionario_InserirRetornarAlterarDeletar()
        {
            FuncionarioBLL funcionarioBLL = new FuncionarioBLL();
            int codEmpr = NovaEmpresa().CodEmpr;
            PerfilDTO perfil = NovoPerfil();
            UsuarioDTO usuario = NovoUsuario(codEmpr, perfil.CodPerfil);
            FuncionarioDTO gestor = NovoFuncionario(codEmpr, usuario.CodUsu);
            // The technician has no user and points to the manager through CodGestorFunc.
            FuncionarioDTO tecnico = NovoFuncionario(codEmpr, 0, gestor.CodFunc);

            Assert.Equal(2, funcionarioBLL.RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr }, Config()).Count);
            Assert.Equal(tecnico.NomeFunc, funcionarioBLL.RetornarTodosFuncionarios(new FuncionarioDTO { CodFunc = tecnico.CodFunc }, Config()).Single().NomeFunc);
            // Filtering by Usuario matches only the manager, who holds that user. Filtering by
            // CodGestorFunc finds only the technician.
            Assert.Equal(gestor.CodFunc, funcionarioBLL.RetornarTodosFuncionarios(new FuncionarioDTO { Usuario = usuario }, Config()).Single().CodFunc);
            Assert.Equal(tecnico.CodFunc, funcionarioBLL.RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr, CodGestorFunc = gestor.CodFunc }, Config()).Single().CodFunc);

            tecnico.NomeFunc = "Renomeado";
            funcionarioBLL.AlterarFuncionario(tecnico, Config());
            Assert.Equal("Renomeado", funcionarioBLL.RetornarTodosFuncionarios(new FuncionarioDTO { CodFunc = tecnico.CodFunc }, Config()).Single().NomeFunc);

            // The delete takes its target from configuracaoDTO.CodFunc, not from the empty DTO
            // passed with it.
            ConfiguracaoDTO configuracaoDTO = Config();
            configuracaoDTO.CodFunc = tecnico.CodFunc;
            funcionarioBLL.DeletarFuncionario(new FuncionarioDTO(), configuracaoDTO);
            Assert.Equal(new[] { gestor.CodFunc }, funcionarioBLL.RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr }, Config()).Select(f => f.CodFunc));
        }

        [Fact]
        public void RetornarTodosFuncionarios_FiltraPorPerfilMenosOPerfil1()
        {
            FuncionarioBLL funcionarioBLL = new FuncionarioBLL();
            int codEmpr = NovaEmpresa().CodEmpr;
            PerfilDTO perfil = NovoPerfil();
            FuncionarioDTO comPerfil = NovoFuncionario(codEmpr, NovoUsuario(codEmpr, perfil.CodPerfil).CodUsu);
            NovoFuncionario(codEmpr, NovoUsuario(codEmpr, NovoPerfil().CodPerfil).CodUsu);

            FuncionarioDTO filtro = new FuncionarioDTO { CodEmpr = codEmpr, Usuario = new UsuarioDTO { Perfil = perfil } };
            Assert.Equal(new[] { comPerfil.CodFunc }, funcionarioBLL.RetornarTodosFuncionarios(filtro, Config()).Select(f => f.CodFunc));
            // With CodPerfil 1 the expected result is both employees, so that profile code does
            // not narrow the list.
            filtro.Usuario.Perfil = new PerfilDTO { CodPerfil = 1 };
            Assert.Equal(2, funcionarioBLL.RetornarTodosFuncionarios(filtro, Config()).Count);
        }
    }
}
