/*
 * Reads and writes task attachment rows, each tying a task code and a refund code to a binary
 * document. Every method opens its own AcessoBanco and passes the caller's named parameters and
 * ConfiguracaoDTO straight through.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torrinia.DataBase;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace DAO
{
    public class AnexoTarefaDAO
    {
        public void Inserir(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // CodAnexo is left out of the column list; listParams must hold @CodTarefa,
            // @CodReembolso and @DocBin.
            string sql = "INSERT INTO AnexoTarefa (CodTarefa, CodReembolso, DocBin) VALUES (@CodTarefa, @CodReembolso, @DocBin)";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        public void Editar(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // Rewrites all three data columns of the row chosen by @CodAnexo, so all four
            // parameters are needed, even for values that stay the same.
            string sql = "UPDATE AnexoTarefa SET CodTarefa = @CodTarefa, CodReembolso = @CodReembolso, DocBin = @DocBin WHERE CodAnexo = @CodAnexo";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        /// <summary>
        /// Os anexos da tarefa e do reembolso, na ordem em que foram inseridos; código 0 quer dizer qualquer um.
        /// </summary>
        public List<DTO.AnexoTarefaDTO> Listar(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // The query always refers to both parameters, so both must be in listParams. Example:
            // @CodTarefa = 5 and @CodReembolso = 0 gives every attachment of task 5, whatever its
            // refund.
            string sql = "SELECT * FROM AnexoTarefa WHERE (@CodTarefa = 0 OR CodTarefa = @CodTarefa) AND (@CodReembolso = 0 OR CodReembolso = @CodReembolso) ORDER BY CodAnexo";

            List<DTO.AnexoTarefaDTO> listAnexos = new List<DTO.AnexoTarefaDTO>();
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable(sql, listParams, configuracaoDTO).Rows)
            {
                // The as cast turns a DBNull DocBin into a null array instead of throwing. The
                // three codes must be non-null, or Convert.ToInt32 throws.
                listAnexos.Add(new DTO.AnexoTarefaDTO
                {
                    CodAnexo = Convert.ToInt32(dr["CodAnexo"]),
                    CodTarefa = Convert.ToInt32(dr["CodTarefa"]),
                    CodReembolso = Convert.ToInt32(dr["CodReembolso"]),
                    DocBin = dr["DocBin"] as byte[]
                });
            }
            return listAnexos;
        }
    }
}
