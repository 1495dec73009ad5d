/*
 * Builds the two period reports, expenses and tasks, and returns their rows as raw DataTables
 * instead of DTOs. Filters are chosen from values on configuracaoDTO.Relatorio rather than from
 * Has flags: 0 means no filter, and for the task status -1 does. The parameter values themselves
 * come in listParams.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using Torrinia.DataBase;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.DAO
{
    public class RelatorioDAO
    {
        /// <summary>
        /// As despesas do período, com os filtros de empresa e funcionário que o RelatorioBLL pôs no Relatorio.
        /// </summary>
        public DataTable RetornarReembolsos(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            StringBuilder sql = new StringBuilder("SELECT rd.CodFunc, f.NomeFunc, rd.DtHrCadReembolsoDespesa, td.NomeDespesa, rd.FlagAutorizado, rd.ValorDespesa FROM ReembolsoDespesa rd");
            sql.Append(" LEFT JOIN Funcionario f ON f.CodFunc = rd.CodFunc LEFT JOIN TipoDespesa td ON td.CodTipoDespesa = rd.CodDespesa");
            // BETWEEN is inclusive, so expenses stamped exactly at @DataInicial or @DataFinal are
            // counted.
            sql.Append(" WHERE rd.DtHrCadReembolsoDespesa BETWEEN @DataInicial AND @DataFinal");
            // Relatorio and its Funcionario are both dereferenced, so neither may be null. The
            // expense name comes from TipoDespesa joined on rd.CodDespesa and stays DBNull in the
            // table when nothing matches.
            if (configuracaoDTO.Relatorio.CodEmpr != 0)
            {
                sql.Append(" AND rd.CodEmpr = @CodEmpr");
            }
            if (configuracaoDTO.Relatorio.Funcionario.CodFunc != 0)
            {
                sql.Append(" AND rd.CodFunc = @CodFunc");
            }
            // Expenses with the same timestamp are ordered by CodReembolsoDespesa, so their order
            // does not change between runs.
            sql.Append(" ORDER BY rd.DtHrCadReembolsoDespesa, rd.CodReembolsoDespesa");
            return new AcessoBanco().RetornarDataTable(sql.ToString(), listParams, configuracaoDTO);
        }

        /// <summary>
        /// As tarefas do período, com os filtros de empresa, funcionário, cliente e situação que o RelatorioBLL pôs no Relatorio.
        /// </summary>
        public DataTable RetornarTarefas(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // Relatorio.Funcionario, Cliente and Tarefa are all dereferenced below, so each must
            // be non-null even when it is not used as a filter.
            StringBuilder sql = new StringBuilder("SELECT t.CodTarefa, t.DescricaoTarefa, t.FlagFinalizadaTarefa, f.NomeFunc, t.DtHrCadTarefa, c.NReduzCli, t.DtHrCheckIn, t.DtHrCheckOut, t.Distancia FROM Tarefa t");
            sql.Append(" LEFT JOIN Funcionario f ON f.CodFunc = t.CodFunc LEFT JOIN Cliente c ON c.CodCli = t.CodCli");
            sql.Append(" WHERE t.DtHrCadTarefa BETWEEN @DataInicial AND @DataFinal");
            if (configuracaoDTO.Relatorio.CodEmpr != 0)
            {
                sql.Append(" AND t.CodEmpr = @CodEmpr");
            }
            if (configuracaoDTO.Relatorio.Funcionario.CodFunc != 0)
            {
                sql.Append(" AND t.CodFunc = @CodFunc");
            }
            if (configuracaoDTO.Relatorio.Cliente.CodCli != 0)
            {
                sql.Append(" AND t.CodCli = @CodCli");
            }
            // Here -1 is the no-filter value, so 0 can be filtered on. Example:
            // FlagFinalizadaTarefa = 0 keeps only tasks that have 0 in that column.
            if (configuracaoDTO.Relatorio.Tarefa.FlagFinalizadaTarefa != -1)
            {
                sql.Append(" AND t.FlagFinalizadaTarefa = @FlagFinalizadaTarefa");
            }
            sql.Append(" ORDER BY t.CodTarefa");
            return new AcessoBanco().RetornarDataTable(sql.ToString(), listParams, configuracaoDTO);
        }
    }
}
