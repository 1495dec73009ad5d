/*
 * Drives the BLL classes in a fixed order, because each step needs something the previous one
 * produced: the new company's CodEmpr and the new profile object feed the user insert, and that
 * user's login is then validated and listed. Rows are found again by a name stamped with this
 * run's time. Each call gets its own ConfiguracaoDTO, on which results such as Erro come back.
 */
using System;
using System.Linq;
using Torrinia.BLL;
using Torrinia.DTO;

namespace Torrinia.Exemplo
{
    /// <summary>
    /// Uses the library as its callers do: registers a company, a profile and a user of that company,
    /// validates the user's login and lists the company's users. The database comes from TORRINIA_CONEXAO.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            // Fourteen digits of local time, down to the second. Appending them to names keeps
            // each run's rows distinct, so the Last lookups below find the rows just inserted,
            // unless two runs start in the same second.
            string marca = DateTime.Now.ToString("yyyyMMddHHmmss");

            EmpresaBLL empresaBLL = new EmpresaBLL();
            empresaBLL.InserirEmpresa(new EmpresaDTO
            {
                CnpjEmpr = "11222333000181", RazaoEmpr = "Exemplo Serviços " + marca, NReduzEmpr = "Exemplo", FlagAtivoEmpr = 1,
                QtdUsers = 5, DtHrCadEmpr = DateTime.Now, Email = new EmailDTO()
            }, NovaConfiguracao());
            // Last throws InvalidOperationException when no row has the stamped name, so a failed
            // insert surfaces here.
            EmpresaDTO empresa = empresaBLL.RetornarEmpresas(new EmpresaDTO(), NovaConfiguracao()).Last(e => e.RazaoEmpr == "Exemplo Serviços " + marca);
            Console.WriteLine("Empresa " + empresa.CodEmpr + ": " + empresa.RazaoEmpr + ", " + empresa.QtdUsers + " usuários contratados");

            PerfilBLL perfilBLL = new PerfilBLL();
            perfilBLL.InserirPerfil(new PerfilDTO { NomPerfil = "Técnico " + marca, FlagAtivoPerfil = 1, DtHrCadPerfil = DateTime.Now }, NovaConfiguracao());
            PerfilDTO perfil = perfilBLL.RetornarTodosPerfils(new PerfilDTO(), NovaConfiguracao()).Last(p => p.NomPerfil == "Técnico " + marca);
            Console.WriteLine("Perfil " + perfil.CodPerfil + ": " + perfil.NomPerfil);

            UsuarioBLL usuarioBLL = new UsuarioBLL();
            // Kept in a variable, unlike the other configurations, so Erro can be read once the
            // insert returns.
            ConfiguracaoDTO configuracaoDTO = NovaConfiguracao();
            usuarioBLL.InserirUsuario(new UsuarioDTO
            {
                CodEmpr = empresa.CodEmpr, Perfil = perfil, LoginUsu = "tecnico" + marca, SenhaUsu = "senha", DtInclusaoUsu = DateTime.Now,
                FlagAtivoUsu = 1, LogradouroIni = "Rua das Flores, 10", LatitudeLogIni = -23.5505199m, LongitudeLogIni = -46.6333094m
            }, configuracaoDTO);
            Console.WriteLine("Usuário tecnico" + marca + " inserido" + (configuracaoDTO.Erro == null ? "" : ": " + configuracaoDTO.Erro));

            ConfiguracaoDTO login = NovaConfiguracao();
            // The outcome comes back on the ConfiguracaoDTO passed in: Erro is set on failure,
            // otherwise CodUsu and CodEmpr are, which the next line prints.
            usuarioBLL.ValidarLoginUsuario(new UsuarioDTO { LoginUsu = "tecnico" + marca, SenhaUsu = "senha" }, login);
            Console.WriteLine(login.Erro ?? "Login válido: CodUsu " + login.CodUsu + ", CodEmpr " + login.CodEmpr);

            foreach (UsuarioDTO usuario in usuarioBLL.RetornarUsuarios(new UsuarioDTO { CodEmpr = empresa.CodEmpr }, NovaConfiguracao()))
            {
                // Perfil is dereferenced for each listed user, so the listing must return users
                // with Perfil filled.
                Console.WriteLine("  " + usuario.CodUsu + " " + usuario.LoginUsu + " (" + usuario.Perfil.NomPerfil + ") em " + usuario.LogradouroIni);
            }
        }

        private static ConfiguracaoDTO NovaConfiguracao()
        {
            return new ConfiguracaoDTO { TipoBanco = 1, TipoConexao = 2 };
        }
    }
}
