/*
 * Reads and writes rows of the ReembolsoDespesa table, one SQL statement per method, each run
 * through a new AcessoBanco with the caller's parameter list and configuration. Parameter values
 * arrive already built in listParams. The ConfiguracaoDTO flags only decide which conditions the
 * select appends. The two per-day methods share the DespesaDoDia suffix, so both apply the same
 * expense type, employee and date window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Torrinia.DataBase;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.DAO
{
    public class ReembolsoDespesasDAO
    {
        private const string DespesaDoDia = " FROM ReembolsoDespesa WHERE CodDespesa = @CodDespesa AND CodFunc = @CodFunc AND DtHrCadReembolsoDespesa BETWEEN @DataInicial AND @DataFinal";

        public void InserirReembolsoDespesa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // Placeholder names must match the caller's listParams exactly as written here,
            // including @DtHrCadRembolsoDespesa and @LogsAcoes, which differ from their column
            // names. CodReembolsoDespesa is not in the column list.
            string sql = "INSERT INTO ReembolsoDespesa (CodReembolso, CodDespesa, DtHrCadReembolsoDespesa, ValorDespesa, CodEmpr, CodFunc, Observacao, FlagAutorizado, QtdKm, Pago, LogAcoes)"
                + " VALUES (@CodReembolso, @CodDespesa, @DtHrCadRembolsoDespesa, @ValorDespesa, @CodEmpr, @CodFunc, @Observacao, @FlagAutorizado, @QtdKm, @Pago, @LogsAcoes)";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        /// <summary>
        /// As despesas da empresa; o ReembolsoDespesaBLL manda o código da despesa como @CodReembolso e, com
        /// HasManyFunc, os funcionários como os parâmetros nomeados em ListParameters; sem funcionários, nenhuma.
        /// </summary>
        public List<ReembolsoDespesaDTO> RetornarReembolsoDespesas(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // The LEFT JOIN keeps expenses whose CodFunc matches no Funcionario, and their
            // NomeFunc comes back as DBNull. The @CodEmpr condition is always applied, and each
            // flag below appends one more AND.
            StringBuilder sql = new StringBuilder("SELECT rd.*, f.NomeFunc FROM ReembolsoDespesa rd LEFT JOIN Funcionario f ON f.CodFunc = rd.CodFunc WHERE rd.CodEmpr = @CodEmpr");
            if (configuracaoDTO.HasCodFunc)
            {
                sql.Append(" AND rd.CodFunc = @CodFunc");
            }
            if (configuracaoDTO.HasCodReembolso)
            {
                sql.Append(" AND rd.CodReembolsoDespesa = @CodReembolso");
            }
            if (configuracaoDTO.HasManyFunc)
            {
                // ListParameters holds parameter names, not values, and they are joined as text
                // into the IN list, so two names give IN (first, second) and their values must be
                // in listParams. An empty list becomes IN (NULL), which is valid SQL and matches
                // no row, where IN () would be a syntax error.
                sql.Append(" AND rd.CodFunc IN (" + (configuracaoDTO.ListParameters.Count > 0 ? string.Join(", ", configuracaoDTO.ListParameters) : "NULL") + ")");
            }
            // Ordering by expense code gives a repeatable sequence, which callers comparing lists
            // in order depend on.
            sql.Append(" ORDER BY rd.CodReembolsoDespesa");

            List<ReembolsoDespesaDTO> listDespesas = new List<ReembolsoDespesaDTO>();
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable(sql.ToString(), listParams, configuracaoDTO).Rows)
            {
                // Every numeric and date column read here must hold a value, because Convert
                // throws InvalidCastException on DBNull. The ToString calls turn DBNull into an
                // empty string.
                listDespesas.Add(new ReembolsoDespesaDTO
                {
                    CodReembolsoDespesa = Convert.ToInt32(dr["CodReembolsoDespesa"]),
                    CodReembolso = Convert.ToInt32(dr["CodReembolso"]),
                    CodDespesa = Convert.ToInt32(dr["CodDespesa"]),
                    CodEmpr = Convert.ToInt32(dr["CodEmpr"]),
                    DtHrCadReembolsoDespesa = Convert.ToDateTime(dr["DtHrCadReembolsoDespesa"]),
                    ValorDespesa = Convert.ToDecimal(dr["ValorDespesa"]),
                    Funcionario = new FuncionarioDTO { CodFunc = Convert.ToInt32(dr["CodFunc"]), NomeFunc = dr["NomeFunc"].ToString() },
                    Observacao = dr["Observacao"].ToString(),
                    LogAcoes = dr["LogAcoes"].ToString(),
                    FlagAutorizado = Convert.ToInt32(dr["FlagAutorizado"]),
                    QtdKm = Convert.ToDecimal(dr["QtdKm"]),
                    Pago = Convert.ToInt32(dr["Pago"])
                });
            }
            return listDespesas;
        }

        public void DeletarReembolsoDespesa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            new AcessoBanco().ExecutarComando("DELETE FROM ReembolsoDespesa WHERE CodReembolsoDespesa = @CodReembolsoDespesa", listParams, configuracaoDTO);
        }

        public void AtualizarReembolsoDespesa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // CodReembolso is not in the SET list, so an update never moves an expense to another
            // reimbursement. Only @CodReembolsoDespesa picks the row.
            string sql = "UPDATE ReembolsoDespesa SET CodDespesa = @CodDespesa, DtHrCadReembolsoDespesa = @DtHrCadRembolsoDespesa, ValorDespesa = @ValorDespesa, CodEmpr = @CodEmpr, CodFunc = @CodFunc,"
                + " Observacao = @Observacao, FlagAutorizado = @FlagAutorizado, QtdKm = @QtdKm, Pago = @Pago, LogAcoes = @LogsAcoes WHERE CodReembolsoDespesa = @CodReembolsoDespesa";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        /// <summary>
        /// Quantas despesas desse tipo o funcionário tem no dia.
        /// </summary>
        public int RetornarQtdDespesaQuilometragem(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            DataTable dtResultado = new AcessoBanco().RetornarDataTable("SELECT COUNT(*)" + DespesaDoDia, listParams, configuracaoDTO);
            // COUNT(*) without GROUP BY returns one row even for zero matches; the Rows.Count
            // check only guards an empty result table.
            return dtResultado.Rows.Count > 0 ? Convert.ToInt32(dtResultado.Rows[0][0]) : 0;
        }

        /// <summary>
        /// O código da despesa desse tipo do funcionário no dia; 0 quando não há.
        /// </summary>
        public int RetornarCodigoDespesaQuilometragemDia(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // With the ascending order and LIMIT 1, two matches coded 15 and 18 on the same day
            // return 15.
            DataTable dtResultado = new AcessoBanco().RetornarDataTable("SELECT CodReembolsoDespesa" + DespesaDoDia + " ORDER BY CodReembolsoDespesa LIMIT 1", listParams, configuracaoDTO);
            return dtResultado.Rows.Count > 0 ? Convert.ToInt32(dtResultado.Rows[0][0]) : 0;
        }
    }
}
