/*
 * Maps profile DTO fields to named ParamDTO lists and hands them, with ConfiguracaoDTO, to a new
 * PerfilDAO for insert, query, delete and update. Optional filters are added only when their code
 * is nonzero, and the query also sets HasPopulatePerfil on the configuration object when it
 * filters.
 */
using System.Collections.Generic;
using Torrinia.DataBase.DTO;
using Torrinia.DAO;
using Torrinia.DTO;

namespace Torrinia.BLL
{
    public class PerfilBLL
    {
        /// <summary>
        /// Sends name, active flag and registration timestamp; no profile code is sent.
        /// </summary>
        public void InserirPerfil(PerfilDTO perfilDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();
            paramDTO.Add(new ParamDTO { NomeParametro = "@NomPerfil", ValorParametro = perfilDTO.NomPerfil });
            paramDTO.Add(new ParamDTO { NomeParametro = "@FlagAtivoPerfil", ValorParametro = perfilDTO.FlagAtivoPerfil });
            paramDTO.Add(new ParamDTO { NomeParametro = "@DtHrCadPerfil", ValorParametro = perfilDTO.DtHrCadPerfil });

            PerfilDAO perfilDAO = new PerfilDAO();
            perfilDAO.InserirPerfil(paramDTO, configuracaoDTO);
        }

        public List<PerfilDTO> RetornarTodosPerfils(PerfilDTO perfilDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();

            if (perfilDTO.CodPerfil != 0)
            {

                paramDTO.Add(new ParamDTO { NomeParametro = "@CodPerfil", ValorParametro = perfilDTO.CodPerfil });
                configuracaoDTO.HasPopulatePerfil = true;
            }

            PerfilDAO perfilDAO = new PerfilDAO();
            return perfilDAO.RetornarTodosPerfils(paramDTO, configuracaoDTO);
        }

        /// <summary>
        /// Both filters are optional: the company code comes from configuracaoDTO and the profile
        /// code from perfilDTO. If both are zero, DeletarPerfil is called with an empty parameter
        /// list.
        /// </summary>
        public void DeletarPerfil(PerfilDTO perfilDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();
            if (configuracaoDTO.CodEmpr != 0)
            {
                paramDTO.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = configuracaoDTO.CodEmpr });
            }
            if (perfilDTO.CodPerfil != 0)
            {
                paramDTO.Add(new ParamDTO { NomeParametro = "@CodPerfil", ValorParametro = perfilDTO.CodPerfil });
            }
            PerfilDAO perfilDAO = new PerfilDAO();
            perfilDAO.DeletarPerfil(paramDTO, configuracaoDTO);
        }

        public void AtualizarPerfil(PerfilDTO perfilDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();
            paramDTO.Add(new ParamDTO { NomeParametro = "@NomPerfil", ValorParametro = perfilDTO.NomPerfil });
            paramDTO.Add(new ParamDTO { NomeParametro = "@FlagAtivoPerfil", ValorParametro = perfilDTO.FlagAtivoPerfil });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodPerfil", ValorParametro = perfilDTO.CodPerfil });

            PerfilDAO perfilDAO = new PerfilDAO();
            perfilDAO.AtualizarPerfil(paramDTO, configuracaoDTO);
        }

    }
}
