/*
 * Records and lists refund requests. Listing is always scoped to one company through @CodEmpr, and
 * the HasCodReembolso and HasCodFunc flags can narrow it to one refund or one employee. Each
 * result also carries the employee's name from a left join.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torrinia.DataBase;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.DAO
{
    public class ReembolsoDAO
    {
        public void InserirReembolso(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // CodReembolso is not in the column list; listParams must hold the other seven
            // parameters.
            string sql = "INSERT INTO Reembolso (CodTarefa, CodCliente, Kilometragem, Situacao, DtHrCadReembolso, CodEmpr, CodFunc)"
                + " VALUES (@CodTarefa, @CodCliente, @Kilometragem, @Situacao, @DtHrCadReembolso, @CodEmpr, @CodFunc)";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        public List<ReembolsoDTO> SelecionarTodosReembolsos(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // The company condition is fixed rather than optional, so @CodEmpr is required on
            // every call.
            string sql = "SELECT r.*, f.NomeFunc FROM Reembolso r LEFT JOIN Funcionario f ON f.CodFunc = r.CodFunc WHERE r.CodEmpr = @CodEmpr";
            if (configuracaoDTO.HasCodReembolso)
            {
                sql += " AND r.CodReembolso = @CodReembolso";
            }
            if (configuracaoDTO.HasCodFunc)
            {
                sql += " AND r.CodFunc = @CodFunc";
            }

            List<ReembolsoDTO> listReembolsos = new List<ReembolsoDTO>();
            // Example: with HasCodFunc set and @CodFunc = 12, that employee's refunds within the
            // company are listed, lowest CodReembolso first.
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable(sql + " ORDER BY r.CodReembolso", listParams, configuracaoDTO).Rows)
            {
                // CodFunc is read from the refund row into both the refund and its Funcionario, so
                // the two always agree. NomeFunc is empty when no employee matches.
                listReembolsos.Add(new ReembolsoDTO
                {
                    CodReembolso = Convert.ToInt32(dr["CodReembolso"]),
                    CodTarefa = Convert.ToInt32(dr["CodTarefa"]),
                    CodCliente = Convert.ToInt32(dr["CodCliente"]),
                    CodEmpr = Convert.ToInt32(dr["CodEmpr"]),
                    CodFunc = Convert.ToInt32(dr["CodFunc"]),
                    Kilometragem = Convert.ToDecimal(dr["Kilometragem"]),
                    Situacao = Convert.ToInt32(dr["Situacao"]),
                    DtHrCadReembolso = Convert.ToDateTime(dr["DtHrCadReembolso"]),
                    Funcionario = new FuncionarioDTO { CodFunc = Convert.ToInt32(dr["CodFunc"]), NomeFunc = dr["NomeFunc"].ToString() }
                });
            }
            return listReembolsos;
        }
    }
}
