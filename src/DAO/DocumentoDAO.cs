/*
 * Stores and reads the documents attached to a refund. Each row is keyed by AnexoReembolso and
 * holds a name, a URL and optional binary content. Listing narrows by refund and by document code
 * through the HasCodReembolso and HasCodTipoDespesa flags, and deleting removes one document by
 * its code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torrinia.DataBase;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace DAO
{
    public class DocumentoDAO
    {
        public void InserirDocumentoReembolso(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // AnexoReembolso is absent from the column list; listParams must hold @CodReembolso,
            // @NomeAnexo, @UrlAnexo and @AnexoBin.
            string sql = "INSERT INTO DocumentoReembolso (CodReembolso, NomeAnexo, UrlAnexo, AnexoBin) VALUES (@CodReembolso, @NomeAnexo, @UrlAnexo, @AnexoBin)";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        /// <summary>
        /// Os documentos do reembolso; o DocumentoBLL marca o filtro pelo código do documento com HasCodTipoDespesa.
        /// </summary>
        public List<DocumentoDTO> RetornarAnexosReembolso(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "SELECT * FROM DocumentoReembolso WHERE 1 = 1";
            if (configuracaoDTO.HasCodReembolso)
            {
                sql += " AND CodReembolso = @CodReembolso";
            }
            if (configuracaoDTO.HasCodTipoDespesa)
            {
                sql += " AND AnexoReembolso = @AnexoReembolso";
            }

            List<DocumentoDTO> listDocumentos = new List<DocumentoDTO>();
            // ORDER BY is appended after the optional conditions so it always ends the statement.
            // With no flag set, every document of every refund is returned.
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable(sql + " ORDER BY AnexoReembolso", listParams, configuracaoDTO).Rows)
            {
                // A DBNull AnexoBin becomes a null array through the as cast; both codes must be
                // non-null.
                listDocumentos.Add(new DocumentoDTO
                {
                    AnexoReembolso = Convert.ToInt32(dr["AnexoReembolso"]),
                    CodReembolso = Convert.ToInt32(dr["CodReembolso"]),
                    NomeAnexo = dr["NomeAnexo"].ToString(),
                    UrlAnexo = dr["UrlAnexo"].ToString(),
                    AnexoBin = dr["AnexoBin"] as byte[]
                });
            }
            return listDocumentos;
        }

        public void DeletarAnexoReembolso(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            new AcessoBanco().ExecutarComando("DELETE FROM DocumentoReembolso WHERE AnexoReembolso = @AnexoReembolso", listParams, configuracaoDTO);
        }
    }
}
