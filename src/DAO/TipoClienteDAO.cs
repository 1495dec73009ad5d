/*
 * Reads and writes rows of the TipoCliente table. Each method builds one SQL statement and hands
 * it, with the caller's parameter list and ConfiguracaoDTO, to a new AcessoBanco. The select adds
 * its filters according to the HasCodEmpr and HasCodTipoCliente switches, so the parameter list
 * must carry the matching values. Database failures do not throw here; they leave a message in
 * ConfiguracaoDTO.Erro, and a failed select returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torrinia.DataBase;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.DAO
{
    public class TipoClienteDAO
    {
        /// <summary>
        /// O TipoClienteBLL manda o nome, a flag e a data como @NomeDespesa, @FlagAtivoTipoDespesa e @DtHrCadTipoDespesa.
        /// </summary>
        public void InserirTipoCliente(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "INSERT INTO TipoCliente (NomeTipoCliente, FlagAtivoTipoCliente, DtHrCadTipoCliente, CodEmpr) VALUES (@NomeDespesa, @FlagAtivoTipoDespesa, @DtHrCadTipoDespesa, @CodEmpr)";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        public List<TipoClienteDTO> SelecionarTodosTiposClientes(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // The always-true condition lets each optional filter below be appended with a leading
            // AND, whichever of them are switched on.
            string sql = "SELECT * FROM TipoCliente WHERE 1 = 1";
            if (configuracaoDTO.HasCodEmpr)
            {
                sql += " AND CodEmpr = @CodEmpr";
            }
            if (configuracaoDTO.HasCodTipoCliente)
            {
                sql += " AND CodTipoCliente = @CodTipoCliente";
            }

            List<TipoClienteDTO> listTipos = new List<TipoClienteDTO>();
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable(sql, listParams, configuracaoDTO).Rows)
            {
                // Convert.ToInt32 and Convert.ToDateTime throw on a NULL column, while ToString
                // turns a NULL name into an empty string.
                listTipos.Add(new TipoClienteDTO
                {
                    CodTipoCliente = Convert.ToInt32(dr["CodTipoCliente"]),
                    CodEmpr = Convert.ToInt32(dr["CodEmpr"]),
                    NomeTipoCliente = dr["NomeTipoCliente"].ToString(),
                    FlagAtivoTipoCliente = Convert.ToInt32(dr["FlagAtivoTipoCliente"]),
                    DtHrCadTipoCliente = Convert.ToDateTime(dr["DtHrCadTipoCliente"])
                });
            }
            return listTipos;
        }

        /// <summary>
        /// The row count from ExecutarComando is dropped, so a code that matches no row deletes
        /// nothing and reports nothing.
        /// </summary>
        public void DeletarTipoCliente(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            new AcessoBanco().ExecutarComando("DELETE FROM TipoCliente WHERE CodTipoCliente = @CodTipoCliente", listParams, configuracaoDTO);
        }

        public void AlterarTipoCliente(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "UPDATE TipoCliente SET NomeTipoCliente = @NomeTipoCliente, FlagAtivoTipoCliente = @FlagAtivoTipoCliente WHERE CodTipoCliente = @CodTipoCliente";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }
    }
}
