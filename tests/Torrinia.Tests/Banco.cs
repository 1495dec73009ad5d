using System;
using System.Linq;
using MySqlConnector;
using Torrinia.BLL;
using Torrinia.DataBase;
using Torrinia.DTO;

namespace Torrinia.Tests
{
    /// <summary>
    /// What the tests share: a ConfiguracaoDTO for the database, unique names, and records made through the BLL.
    /// </summary>
    public static class Banco
    {
        public static ConfiguracaoDTO Config()
        {
            return new ConfiguracaoDTO { TipoBanco = 1, TipoConexao = 2 };
        }

        public static string Unico(string prefixo)
        {
            return prefixo + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        public static EmpresaDTO NovaEmpresa(int qtdUsers = 10, int codEmprMatriz = 0, int flagAtivo = 1)
        {
            EmpresaDTO empresa = new EmpresaDTO
            {
                CnpjEmpr = "11222333000181", RazaoEmpr = Unico("Empresa "), NReduzEmpr = "Torrinia", ComplEndEmpr = "Sala 1",
                BairroEndEmpr = "Centro", FlagAtivoEmpr = flagAtivo, CodEmprMatriz = codEmprMatriz, QtdUsers = qtdUsers,
                DtHrCadEmpr = DateTime.Now, PrecoPadraoKm = 0.85m,
                Email = new EmailDTO { ServidorSmtp = "127.0.0.1", Porta = 2525, UsuarioAutenticacao = "envio@torrinia.test", SenhaAutenticacao = "s" }
            };
            new EmpresaBLL().InserirEmpresa(empresa, Config());
            return new EmpresaBLL().RetornarEmpresas(new EmpresaDTO(), Config()).Single(e => e.RazaoEmpr == empresa.RazaoEmpr);
        }

        public static PerfilDTO NovoPerfil()
        {
            PerfilDTO perfil = new PerfilDTO { NomPerfil = Unico("Perfil "), FlagAtivoPerfil = 1, DtHrCadPerfil = DateTime.Now };
            new PerfilBLL().InserirPerfil(perfil, Config());
            return new PerfilBLL().RetornarTodosPerfils(new PerfilDTO(), Config()).Single(p => p.NomPerfil == perfil.NomPerfil);
        }

        public static UsuarioDTO NovoUsuario(int codEmpr, int codPerfil, ConfiguracaoDTO configuracaoDTO = null)
        {
            UsuarioDTO usuario = new UsuarioDTO
            {
                CodEmpr = codEmpr, Perfil = new PerfilDTO { CodPerfil = codPerfil }, LoginUsu = Unico("login"), SenhaUsu = "senha",
                DtInclusaoUsu = DateTime.Now, FlagAtivoUsu = 1, LogradouroIni = "Rua A", LogradouroFim = "Rua B"
            };
            new UsuarioBLL().InserirUsuario(usuario, configuracaoDTO ?? Config());
            return new UsuarioBLL().RetornarUsuarios(usuario, Config()).SingleOrDefault(u => u.LoginUsu == usuario.LoginUsu);
        }

        public static FuncionarioDTO NovoFuncionario(int codEmpr, int codUsu = 0, int codGestor = 0)
        {
            FuncionarioDTO funcionario = new FuncionarioDTO
            {
                NomeFunc = Unico("Func "), CpfFunc = "12345678909", Cargo = new CargoDTO(), CodGestorFunc = codGestor, FlagAtivoFunc = 1,
                Usuario = new UsuarioDTO { CodUsu = codUsu }, DtHrCadFunc = DateTime.Now, CodEmpr = codEmpr
            };
            new FuncionarioBLL().InserirFuncionario(funcionario, Config());
            return new FuncionarioBLL().RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr }, Config())
                .Single(f => f.NomeFunc == funcionario.NomeFunc);
        }

        public static TarefaDTO NovaTarefa(int codEmpr, int codFunc, DateTime cadastro, int codCli = 0)
        {
            TarefaDTO tarefa = new TarefaDTO { DescricaoTarefa = Unico("Tarefa "), CodCli = codCli, CodFunc = codFunc, CodEmpr = codEmpr, DtHrCadTarefa = cadastro };
            new TarefaBLL().InserirTarefa(tarefa, Config());
            return new TarefaBLL().RetornarTodasTarefas(new TarefaDTO { CodEmpr = codEmpr }, Config()).Single(t => t.DescricaoTarefa == tarefa.DescricaoTarefa);
        }

        /// <summary>Runs SQL of the test's own, for what nothing in the BLL writes.</summary>
        public static void Executar(string sql)
        {
            using (MySqlConnection conexao = new MySqlConnection(Environment.GetEnvironmentVariable(AcessoBanco.VariavelConexao)))
            {
                conexao.Open();
                new MySqlCommand(sql, conexao).ExecuteNonQuery();
            }
        }
    }
}
