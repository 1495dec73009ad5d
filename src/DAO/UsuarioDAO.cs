/*
 * Stores and reads Usuario rows, and checks a login by looking for a row whose login and password
 * both equal the supplied parameters. Each call goes through its own AcessoBanco with the caller's
 * parameter list. Errors come back through ConfiguracaoDTO, which the login check also fills with
 * the signed-in user's CodUsu and CodEmpr. Listing is always limited to one company and joins
 * Perfil to give each user a PerfilDTO.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torrinia.DataBase;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.DAO
{
    public class UsuarioDAO
    {
        public void InserirUsuario(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "INSERT INTO Usuario (CodPerfil, LoginUsu, SenhaUsu, DtInclusaoUsu, FlagAtivoUsu, CodEmpr, LogradouroPadraoIni, LatitudeLogIni, LongitudeLogIni, LogradouroPadraoFim, LatitudeLogFim, LongitudeLogFim)"
                + " VALUES (@CodPerfil, @LoginUsu, @SenhaUsu, @DtInclusaoUsu, @FlagAtivoUsu, @CodEmpr, @LogradouroPadraoIni, @LatitudeLogIni, @LongitudeLogIni, @LogradouroPadraoFim, @LatitudeLogFim, @LongitudeLogFim)";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        /// <summary>
        /// Com login e senha certos, preenche CodUsu e CodEmpr de quem entrou; senão deixa a mensagem em Erro.
        /// </summary>
        public void ValidarLoginUsuario(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // The database compares SenhaUsu exactly as stored, so the caller must pass the
            // password in the same form it was saved with.
            string sql = "SELECT CodUsu, CodEmpr FROM Usuario WHERE LoginUsu = @LoginUsu AND SenhaUsu = @SenhaUsu";
            DataTable dtResultado = new AcessoBanco().RetornarDataTable(sql, listParams, configuracaoDTO);
            // When several rows match, the first row returned is used.
            if (dtResultado.Rows.Count > 0)
            {
                configuracaoDTO.CodUsu = Convert.ToInt32(dtResultado.Rows[0]["CodUsu"]);
                configuracaoDTO.CodEmpr = Convert.ToInt32(dtResultado.Rows[0]["CodEmpr"]);
            }
            else if (string.IsNullOrEmpty(configuracaoDTO.Erro))
            {
                // A message left by a failed query is kept, so a connection error is not reported
                // as a wrong password.
                configuracaoDTO.Erro = "Login ou senha inválidos.";
            }
        }

        public List<UsuarioDTO> SelecionarTodosUsuarios(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // @CodEmpr is needed in every call because the company filter is fixed. The LEFT JOIN
            // keeps users with no matching profile, and for them NomPerfil becomes an empty string
            // through ToString.
            string sql = "SELECT u.*, p.NomPerfil FROM Usuario u LEFT JOIN Perfil p ON p.CodPerfil = u.CodPerfil WHERE u.CodEmpr = @CodEmpr";
            if (configuracaoDTO.HasCodUsu)
            {
                sql += " AND u.CodUsu = @CodUsu";
            }

            List<UsuarioDTO> listUsuarios = new List<UsuarioDTO>();
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable(sql, listParams, configuracaoDTO).Rows)
            {
                // SenhaUsu is not read, so returned users carry a null password; a NULL in any
                // numeric or date column makes its Convert call throw.
                listUsuarios.Add(new UsuarioDTO
                {
                    CodUsu = Convert.ToInt32(dr["CodUsu"]),
                    CodEmpr = Convert.ToInt32(dr["CodEmpr"]),
                    Perfil = new PerfilDTO { CodPerfil = Convert.ToInt32(dr["CodPerfil"]), NomPerfil = dr["NomPerfil"].ToString() },
                    LoginUsu = dr["LoginUsu"].ToString(),
                    DtInclusaoUsu = Convert.ToDateTime(dr["DtInclusaoUsu"]),
                    FlagAtivoUsu = Convert.ToInt32(dr["FlagAtivoUsu"]),
                    LogradouroIni = dr["LogradouroPadraoIni"].ToString(),
                    LatitudeLogIni = Convert.ToDecimal(dr["LatitudeLogIni"]),
                    LongitudeLogIni = Convert.ToDecimal(dr["LongitudeLogIni"]),
                    LogradouroFim = dr["LogradouroPadraoFim"].ToString(),
                    LatitudeLogFim = Convert.ToDecimal(dr["LatitudeLogFim"]),
                    LongitudeLogFim = Convert.ToDecimal(dr["LongitudeLogFim"])
                });
            }
            return listUsuarios;
        }

        public void DeletarUsuario(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            new AcessoBanco().ExecutarComando("DELETE FROM Usuario WHERE CodUsu = @CodUsu", listParams, configuracaoDTO);
        }

        public void AtualizarUsuario(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // Password, active flag, inclusion date and company stay untouched; only the profile,
            // the login and both default addresses with their coordinates are rewritten.
            string sql = "UPDATE Usuario SET CodPerfil = @CodPerfil, LoginUsu = @LoginUsu, LogradouroPadraoIni = @LogradouroPadraoIni, LatitudeLogIni = @LatitudeLogIni, LongitudeLogIni = @LongitudeLogIni,"
                + " LogradouroPadraoFim = @LogradouroPadraoFim, LatitudeLogFim = @LatitudeLogFim, LongitudeLogFim = @LongitudeLogFim WHERE CodUsu = @CodUsu";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }
    }
}
