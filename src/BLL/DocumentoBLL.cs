/*
 * Builds parameter lists for reimbursement attachments and passes them to DocumentoDAO, which
 * lives in the root DAO namespace and is therefore written with global::. Select and delete add a
 * filter only when its code is non-zero. They also switch on flags in the caller's
 * ConfiguracaoDTO, which the DAO receives along with the list.
 */
using System.Collections.Generic;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;
using DAO;

namespace Torrinia.BLL
{
    public class DocumentoBLL
    {

        public void InserirAnexoReemBolso(Torrinia.DTO.DocumentoDTO documentoDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTOList = new List<ParamDTO>();

            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodReembolso", ValorParametro = documentoDTO.CodReembolso});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@NomeAnexo", ValorParametro = documentoDTO.NomeAnexo });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@UrlAnexo", ValorParametro = documentoDTO.UrlAnexo});
            // The binary content travels in the same list as the attachment name and URL, taken as
            // it stands on the DTO.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@AnexoBin", ValorParametro = documentoDTO.AnexoBin });

            global::DAO.DocumentoDAO documentoDAO = new global::DAO.DocumentoDAO();
            documentoDAO.InserirDocumentoReembolso(paramDTOList, configuracaoDTO);
        }

        public List<DocumentoDTO> RetornarAnexosReembolso(Torrinia.DTO.DocumentoDTO documentoDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTOList = new List<ParamDTO>();
            // Flags are only ever set to true here, never reset, so they stay on the caller's
            // configuracaoDTO after the call. A non-zero AnexoReembolso sets HasCodTipoDespesa.
            if (documentoDTO.CodReembolso != 0)
            {
                configuracaoDTO.HasCodReembolso = true;
                paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodReembolso", ValorParametro = documentoDTO.CodReembolso });
            }

            if (documentoDTO.AnexoReembolso != 0)
            {
                configuracaoDTO.HasCodTipoDespesa = true;
                paramDTOList.Add(new ParamDTO() { NomeParametro = "@AnexoReembolso", ValorParametro = documentoDTO.AnexoReembolso });
            }
            global::DAO.DocumentoDAO documentoDAO = new global::DAO.DocumentoDAO();
            return documentoDAO.RetornarAnexosReembolso(paramDTOList, configuracaoDTO);
        }

        public void DeletarAnexoReembolso(Torrinia.DTO.DocumentoDTO documentoDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTOList = new List<ParamDTO>();
            // When AnexoReembolso is 0, neither the parameter nor the flag is added, and
            // DocumentoDAO.DeletarAnexoReembolso receives an empty list.
            if (documentoDTO.AnexoReembolso != 0)
            {
                configuracaoDTO.HasCodTipoDespesa = true;
                paramDTOList.Add(new ParamDTO() { NomeParametro = "@AnexoReembolso", ValorParametro = documentoDTO.AnexoReembolso });
            }
            global::DAO.DocumentoDAO documentoDAO = new global::DAO.DocumentoDAO();
            documentoDAO.DeletarAnexoReembolso(paramDTOList, configuracaoDTO);
        }
    }
}
