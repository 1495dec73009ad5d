/*
 * Builds named query parameters from a HistoricoTrajetoDTO and passes them, with the
 * ConfiguracaoDTO, to matching HistoricoTrajetoDAO methods that return lists of
 * HistoricoTrajetoDTO. Both methods turn DtHrHistorico into a whole-day range, so its time of day
 * is ignored. One filters by company and user, the other by company only.
 */
using System.Collections.Generic;
using Torrinia.DAO;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.BLL
{
    public class HistoricoTrajetoBLL
    {

        /// <summary>
        /// Returns one user's entries within one company for the calendar day of DtHrHistorico.
        /// </summary>
        public List<HistoricoTrajetoDTO> RetornarHistorico(HistoricoTrajetoDTO historicoTrajetoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            HistoricoTrajetoDAO historicoTrajetoDAO = new HistoricoTrajetoDAO();

            List<ParamDTO> paramDTO = new List<ParamDTO>();

            paramDTO.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = historicoTrajetoDTO.CodEmpr });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodUsu", ValorParametro = historicoTrajetoDTO.CodUsu });
            // The date is sent as formatted text: a value at 14:30 still gives a range from
            // 00:00:00 to 23:59:59 of that same day.
            paramDTO.Add(new ParamDTO { NomeParametro = "@DataInicial", ValorParametro = historicoTrajetoDTO.DtHrHistorico.ToString("yyyy-MM-dd 00:00:00") });
            paramDTO.Add(new ParamDTO { NomeParametro = "@DataFinal", ValorParametro = historicoTrajetoDTO.DtHrHistorico.ToString("yyyy-MM-dd 23:59:59") });

            return historicoTrajetoDAO.RetornarHistorico(paramDTO, configuracaoDTO);
        }

        /// <summary>
        /// Lists all locations of the all funcionaries by a day and by a company.
        /// </summary>
        public List<HistoricoTrajetoDTO> RetornarTrajetoPorFuncionarioEmpresa(HistoricoTrajetoDTO historicoTrajetoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            HistoricoTrajetoDAO historicoTrajetoDAO = new HistoricoTrajetoDAO();

            List<ParamDTO> paramDTO = new List<ParamDTO>();

            // No @CodUsu is added here, so results cover every user of the company.
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = historicoTrajetoDTO.CodEmpr });
            paramDTO.Add(new ParamDTO { NomeParametro = "@DataInicial", ValorParametro = historicoTrajetoDTO.DtHrHistorico.ToString("yyyy-MM-dd 00:00:00") });
            paramDTO.Add(new ParamDTO { NomeParametro = "@DataFinal", ValorParametro = historicoTrajetoDTO.DtHrHistorico.ToString("yyyy-MM-dd 23:59:59") });

            return historicoTrajetoDAO.RetornarTrajetoPorFuncionarioEmpresa(paramDTO, configuracaoDTO);
        }
    }

}
