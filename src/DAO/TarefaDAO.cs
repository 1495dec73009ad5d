/*
 * Stores and lists rows of the Tarefa table. Selects and deletes take their WHERE clause from
 * Filtro, which adds company and task conditions from ConfiguracaoDTO flags, so callers can append
 * further AND conditions after it. Every listing goes through Listar, which adds the ORDER BY and
 * maps each row to a TarefaDTO, so SQL handed to it must not carry its own ORDER BY.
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
    public class TarefaDAO
    {
        public void InserirTarefa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "INSERT INTO Tarefa (DescricaoTarefa, CodCli, FlagFinalizadaTarefa, DtHrCadTarefa, DtHrCheckIn, DtHrCheckOut, DescricaoServico, CodFunc, Observacoes, CodEmpr)"
                + " VALUES (@DescricaoTarefa, @CodCli, @FlagFinalizadaTarefa, @DtHrCadTarefa, @DtHrCheckIn, @DtHrCheckOut, @DescricaoServico, @CodFunc, @Observacoes, @CodEmpr)";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        public List<TarefaDTO> SelecionarTodasTarefas(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // Filtro comes first so the AND conditions below attach to its WHERE. No ORDER BY is
            // added here, because Listar adds one.
            StringBuilder sql = new StringBuilder("SELECT * FROM Tarefa" + Filtro(configuracaoDTO));
            if (configuracaoDTO.HasCodFunc)
            {
                sql.Append(" AND CodFunc = @CodFunc");
            }
            if (configuracaoDTO.HasDtHrCadTarefa)
            {
                // Needs both @DataInicial and @DataFinal in listParams; BETWEEN includes both
                // ends.
                sql.Append(" AND DtHrCadTarefa BETWEEN @DataInicial AND @DataFinal");
            }
            return Listar(sql.ToString(), listParams, configuracaoDTO);
        }

        public void DeletarTarefa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // With HasCodEmpr and HasCodTarefa both false, the statement is DELETE FROM Tarefa
            // WHERE 1 = 1, which removes every row of the table.
            new AcessoBanco().ExecutarComando("DELETE FROM Tarefa" + Filtro(configuracaoDTO), listParams, configuracaoDTO);
        }

        public void AtualizarTarefa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // CodEmpr is not in the SET list, so a task stays with its company. Only @CodTarefa
            // picks the row.
            string sql = "UPDATE Tarefa SET DescricaoTarefa = @DescricaoTarefa, CodCli = @CodCli, FlagFinalizadaTarefa = @FlagFinalizadaTarefa, DtHrCadTarefa = @DtHrCadTarefa, DtHrCheckIn = @DtHrCheckIn,"
                + " DtHrCheckOut = @DtHrCheckOut, DescricaoServico = @DescricaoServico, CodFunc = @CodFunc, Observacoes = @Observacoes WHERE CodTarefa = @CodTarefa";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        /// <summary>
        /// As tarefas da empresa cujo funcionário tem um usuário com esse perfil.
        /// </summary>
        public List<TarefaDTO> RetornarTarefasPorPerfil(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // The inner joins drop tasks whose CodFunc has no Funcionario row or whose employee
            // has no matching Usuario.
            string sql = "SELECT t.* FROM Tarefa t JOIN Funcionario f ON f.CodFunc = t.CodFunc JOIN Usuario u ON u.CodUsu = f.CodUsu WHERE t.CodEmpr = @CodEmpr AND u.CodPerfil = @CodPerfil";
            return Listar(sql, listParams, configuracaoDTO);
        }

        /// <summary>
        /// As tarefas da empresa dos funcionários de ListCodFunc, que chegam como @CodFunc0..N-1; sem funcionários, nenhuma.
        /// </summary>
        public List<TarefaDTO> ListarTarefasPorGestor(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            List<string> listCodFunc = new List<string>();
            for (int i = 0; i < configuracaoDTO.ListCodFunc.Count; i++)
            {
                // Only the count of ListCodFunc is used here. For three codes the clause is IN
                // (@CodFunc0, @CodFunc1, @CodFunc2), and the values must come in listParams under
                // those names.
                listCodFunc.Add("@CodFunc" + i);
            }
            // An empty list yields IN (NULL), which is valid SQL and matches nothing.
            string sql = "SELECT * FROM Tarefa WHERE CodEmpr = @CodEmpr AND CodFunc IN (" + (listCodFunc.Count > 0 ? string.Join(", ", listCodFunc) : "NULL") + ")";
            return Listar(sql, listParams, configuracaoDTO);
        }

        private List<TarefaDTO> Listar(string sql, List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            List<TarefaDTO> listTarefas = new List<TarefaDTO>();
            // CodCli, CodFunc and the three date columns must be non-NULL in every returned row,
            // since Convert throws on DBNull. The text columns read DBNull as empty.
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable(sql + " ORDER BY CodTarefa", listParams, configuracaoDTO).Rows)
            {
                listTarefas.Add(new TarefaDTO
                {
                    CodTarefa = Convert.ToInt32(dr["CodTarefa"]),
                    CodCli = Convert.ToInt32(dr["CodCli"]),
                    CodFunc = Convert.ToInt32(dr["CodFunc"]),
                    CodEmpr = Convert.ToInt32(dr["CodEmpr"]),
                    FlagFinalizadaTarefa = Convert.ToInt32(dr["FlagFinalizadaTarefa"]),
                    DescricaoTarefa = dr["DescricaoTarefa"].ToString(),
                    DescricaoServico = dr["DescricaoServico"].ToString(),
                    Observacoes = dr["Observacoes"].ToString(),
                    DtHrCadTarefa = Convert.ToDateTime(dr["DtHrCadTarefa"]),
                    DtHrCheckIn = Convert.ToDateTime(dr["DtHrCheckIn"]),
                    DtHrCheckOut = Convert.ToDateTime(dr["DtHrCheckOut"])
                });
            }
            return listTarefas;
        }

        private string Filtro(ConfiguracaoDTO configuracaoDTO)
        {
            // 1 = 1 lets every optional condition start with AND whether or not another came
            // before it.
            StringBuilder filtro = new StringBuilder(" WHERE 1 = 1");
            if (configuracaoDTO.HasCodEmpr)
            {
                filtro.Append(" AND CodEmpr = @CodEmpr");
            }
            if (configuracaoDTO.HasCodTarefa)
            {
                filtro.Append(" AND CodTarefa = @CodTarefa");
            }
            return filtro.ToString();
        }
    }
}
