/*
 * Maps the TipoDespesa table to TipoDespesaDTO lists and runs its insert, update and delete. Each
 * method passes its SQL text, the caller's parameters and ConfiguracaoDTO to a fresh AcessoBanco.
 * The select's filters follow HasCodEmpr and HasCodTipoDespesa, not the parameters present, so the
 * list must hold @CodEmpr or @CodTipoDespesa whenever the matching switch is on. On a database
 * error the message goes to ConfiguracaoDTO.Erro instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torrinia.DataBase;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.DAO
{
    public class TipoDespesaDAO
    {
        public void InserirTipoDespesa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "INSERT INTO TipoDespesa (NomeDespesa, FlagAtivoTipoDespesa, DtHrCadTipoDespesa, CodEmpr) VALUES (@NomeDespesa, @FlagAtivoTipoDespesa, @DtHrCadTipoDespesa, @CodEmpr)";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        public List<TipoDespesaDTO> SelecionarTodosTiposDespesas(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // Starting with 1 = 1 means both filters can be added as AND clauses in any
            // combination; with neither switch on, rows of every company come back.
            string sql = "SELECT * FROM TipoDespesa WHERE 1 = 1";
            if (configuracaoDTO.HasCodEmpr)
            {
                sql += " AND CodEmpr = @CodEmpr";
            }
            if (configuracaoDTO.HasCodTipoDespesa)
            {
                sql += " AND CodTipoDespesa = @CodTipoDespesa";
            }

            List<TipoDespesaDTO> listTipos = new List<TipoDespesaDTO>();
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable(sql, listParams, configuracaoDTO).Rows)
            {
                listTipos.Add(new TipoDespesaDTO
                {
                    CodTipoDespesa = Convert.ToInt32(dr["CodTipoDespesa"]),
                    CodEmpr = Convert.ToInt32(dr["CodEmpr"]),
                    NomeDespesa = dr["NomeDespesa"].ToString(),
                    FlagAtivoTipoDespesa = Convert.ToInt32(dr["FlagAtivoTipoDespesa"]),
                    DtHrCadTipoDespesa = Convert.ToDateTime(dr["DtHrCadTipoDespesa"])
                });
            }
            return listTipos;
        }

        public void DeletarTipoDespesa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            new AcessoBanco().ExecutarComando("DELETE FROM TipoDespesa WHERE CodTipoDespesa = @CodTipoDespesa", listParams, configuracaoDTO);
        }

        /// <summary>
        /// Only the name and the active flag change; CodEmpr and the registration time keep their
        /// inserted values.
        /// </summary>
        public void AtualizarTipoDespesa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "UPDATE TipoDespesa SET NomeDespesa = @NomeDespesa, FlagAtivoTipoDespesa = @FlagAtivoTipoDespesa WHERE CodTipoDespesa = @CodTipoDespesa";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }
    }
}
