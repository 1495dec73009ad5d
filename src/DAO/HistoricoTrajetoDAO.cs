/*
 * Reads the recorded positions, each a latitude and longitude with a timestamp, of one company
 * within a date range, either for a single user or for all of them. Both public methods hand their
 * WHERE clause to Listar, which appends the ordering and maps the rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torrinia.DataBase;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.DAO
{
    public class HistoricoTrajetoDAO
    {
        public List<HistoricoTrajetoDTO> RetornarHistorico(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // BETWEEN includes both ends, so points stamped exactly at @DataInicial or @DataFinal
            // are returned. listParams must also carry @CodEmpr and @CodUsu.
            return Listar("SELECT * FROM HistoricoTrajeto WHERE CodEmpr = @CodEmpr AND CodUsu = @CodUsu AND DtHrHistorico BETWEEN @DataInicial AND @DataFinal", listParams, configuracaoDTO);
        }

        public List<HistoricoTrajetoDTO> RetornarTrajetoPorFuncionarioEmpresa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // The same range query without the user condition, so @CodUsu is not needed.
            return Listar("SELECT * FROM HistoricoTrajeto WHERE CodEmpr = @CodEmpr AND DtHrHistorico BETWEEN @DataInicial AND @DataFinal", listParams, configuracaoDTO);
        }

        private List<HistoricoTrajetoDTO> Listar(string sql, List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            List<HistoricoTrajetoDTO> listHistorico = new List<HistoricoTrajetoDTO>();
            // Callers must pass SQL without an ORDER BY, since one is appended here. Sorting by
            // CodUsu and then by time keeps each user's points together and in order, e.g. all of
            // user 4's points before any of user 7's.
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable(sql + " ORDER BY CodUsu, DtHrHistorico", listParams, configuracaoDTO).Rows)
            {
                listHistorico.Add(new HistoricoTrajetoDTO
                {
                    CodEmpr = Convert.ToInt32(dr["CodEmpr"]),
                    CodUsu = Convert.ToInt32(dr["CodUsu"]),
                    DtHrHistorico = Convert.ToDateTime(dr["DtHrHistorico"]),
                    Latitude = Convert.ToDecimal(dr["Latitude"]),
                    Longitude = Convert.ToDecimal(dr["Longitude"])
                });
            }
            return listHistorico;
        }
    }
}
