/*
 * Test helpers that create uniquely named rows through the BLL classes and then read them back to
 * learn the codes they were stored under. Names built by Unico keep rows from different runs on
 * the same database apart, so the lookups by name can use Single. Executar bypasses the BLL and
 * runs raw SQL on a MySQL connection.
 */
using System;
using System.Linq;
using MySqlConnector;
using Torrinia.BLL;
using Torrinia.DataBase;
using Torrinia.DTO;

namespace Torrinia.Tests
{
    public static class Banco
    {
        public static ConfiguracaoDTO Config()
        {
            // A new instance on every call, so a test can change its fields without affecting
            // other calls.
            return new ConfiguracaoDTO { TipoBanco = 1, TipoConexao = 2 };
        }

        public static string Unico(string prefixo)
        {
            // Format N gives 32 hex digits without hyphens, and the first 10 are appended, for
            // example "Perfil " followed by ten hex characters.
            return prefixo + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        public static EmpresaDTO NovaEmpresa(int qtdUsers = 10, int codEmprMatriz = 0, int flagAtivo = 1)
        {
            EmpresaDTO empresa = new EmpresaDTO
            {
                RazaoEmpr = Unico("Empresa "), NReduzEmpr = "Torrinia", ComplEndEmpr = "Sala 1",
                BairroEndEmpr = "Centro", FlagAtivoEmpr = flagAtivo, CodEmprMatriz = codEmprMatriz, QtdUsers = qtdUsers,
                DtHrCadEmpr = DateTime.Now,
                Email = new EmailDTO { ServidorSmtp = "127.0.0.1", Porta = 2525, UsuarioAutenticacao = "envio@torrinia.test", SenhaAutenticacao = "s" }
            };
            new EmpresaBLL().InserirEmpresa(empresa, Config());
            // The inserted DTO carries no CodEmpr, so the row is found again by its unique
            // RazaoEmpr. Single throws if that name is found zero or several times.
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
                DtInclusaoUsu = DateTime.Now
            };
            // A caller may pass its own configuration for the insert, but the lookup uses a fresh
            // one. SingleOrDefault returns null when no user with that login is found.
            new UsuarioBLL().InserirUsuario(usuario, configuracaoDTO ?? Config());
            return new UsuarioBLL().RetornarUsuarios(usuario, Config()).SingleOrDefault(u => u.LoginUsu == usuario.LoginUsu);
        }

        public static FuncionarioDTO NovoFuncionario(int codEmpr, int codUsu = 0, int codGestor = 0)
        {
            FuncionarioDTO funcionario = new FuncionarioDTO
            {
                NomeFunc = Unico("Func "), Cargo = new CargoDTO(), CodGestorFunc = codGestor,
                Usuario = new UsuarioDTO { CodUsu = codUsu }, DtHrCadFunc = DateTime.Now, CodEmpr = codEmpr
            };
            new FuncionarioBLL().InserirFuncionario(funcionario, Config());
            // The listing is scoped to the company before matching the unique name.
            return new FuncionarioBLL().RetornarTodosFuncionarios(new FuncionarioDTO { CodEmpr = codEmpr }, Config())
                .Single(f => f.NomeFunc == funcionario.NomeFunc);
        }

        public static TarefaDTO NovaTarefa(int codEmpr, int codFunc, DateTime cadastro, int codCli = 0)
        {
            // Check-in is set to the registration time, and DtHrCheckOut keeps the DTO's default.
            TarefaDTO tarefa = new TarefaDTO { DescricaoTarefa = Unico("Tarefa "), CodCli = codCli, CodFunc = codFunc, CodEmpr = codEmpr, DtHrCadTarefa = cadastro, DtHrCheckIn = cadastro };
            new TarefaBLL().InserirTarefa(tarefa, Config());
            return new TarefaBLL().RetornarTodasTarefas(new TarefaDTO { CodEmpr = codEmpr }, Config()).Single(t => t.DescricaoTarefa == tarefa.DescricaoTarefa);
        }

        public static void NovaDespesa(int codEmpr, int codFunc, int codDespesa, decimal valor, int flagAutorizado, DateTime dia)
        {
            new ReembolsoDespesaBLL().InserirDespesa(new ReembolsoDespesaDTO
            {
                CodEmpr = codEmpr, Funcionario = new FuncionarioDTO { CodFunc = codFunc }, CodDespesa = codDespesa, ValorDespesa = valor,
                FlagAutorizado = flagAutorizado, DtHrCadReembolsoDespesa = dia
            }, Config());
        }

        public static void Executar(string sql)
        {
            // The connection string comes from the environment variable whose name is in
            // AcessoBanco.VariavelConexao. The using block closes the connection after the single
            // statement.
            using (MySqlConnection conexao = new MySqlConnection(Environment.GetEnvironmentVariable(AcessoBanco.VariavelConexao)))
            {
                conexao.Open();
                new MySqlCommand(sql, conexao).ExecuteNonQuery();
            }
        }
    }
}
