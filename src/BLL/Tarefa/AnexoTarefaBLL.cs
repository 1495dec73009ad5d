/*
 * Turns task attachment objects into '@'-named parameter lists and hands them to AnexoTarefaDAO
 * for insert, update and lookup. Insert and update build the list by reflection, so each public
 * property of the attachment object becomes a parameter named '@' plus the property name. Lookup
 * sends only the task and reimbursement codes. The Base64 helper reuses the lookup with a fixed
 * configuration and encodes the first attachment's binary content.
 */
using System;
using System.Collections.Generic;
using Torrinia.DataBase.DTO;

namespace BLL
{
    public class AnexoTarefaBLL
    {
        public void Inserir(DTO.AnexoTarefaDTO anexoTarefaDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            System.Collections.Generic.List<ParamDTO> paramentrosLista = new List<ParamDTO>();

            System.Reflection.PropertyInfo[] propertyInfos = anexoTarefaDTO.GetType().GetProperties();

            foreach (var prop in propertyInfos)
            {
                // The name is lower-cased and trimmed before comparing, so a property named
                // CodAnexo in any letter case is left out of the insert, while CodTarefa becomes
                // @CodTarefa.
                if (!prop.Name.ToLower().Trim().Equals("codanexo"))
                {
                    paramentrosLista.Add(new ParamDTO { NomeParametro = "@" + prop.Name, ValorParametro = prop.GetValue(anexoTarefaDTO, null) });
                }
            }

            new DAO.AnexoTarefaDAO().Inserir(paramentrosLista, configuracaoDTO);
        }

        public void Editar(DTO.AnexoTarefaDTO anexoTarefaDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            System.Collections.Generic.List<ParamDTO> paramentrosLista = new List<ParamDTO>();

            System.Reflection.PropertyInfo[] propertyInfos = anexoTarefaDTO.GetType().GetProperties();

            // Unlike Inserir, no property is skipped here, so a CodAnexo property is sent along
            // with the rest.
            foreach (var prop in propertyInfos)
            { paramentrosLista.Add(new ParamDTO { NomeParametro = "@" + prop.Name, ValorParametro = prop.GetValue(anexoTarefaDTO, null) }); }

            new DAO.AnexoTarefaDAO().Editar(paramentrosLista, configuracaoDTO);
        }

        public List<DTO.AnexoTarefaDTO> Listar(DTO.AnexoTarefaDTO anexoDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            System.Collections.Generic.List<ParamDTO> paramentrosLista = new List<ParamDTO>();

            paramentrosLista.Add(new ParamDTO() { NomeParametro = "@CodTarefa", ValorParametro = anexoDTO.CodTarefa });
            paramentrosLista.Add(new ParamDTO() { NomeParametro = "@CodReembolso", ValorParametro = anexoDTO.CodReembolso });

            return new DAO.AnexoTarefaDAO().Listar(paramentrosLista, configuracaoDTO);
        }

        public string GetImageBinaryFromBase64String(int codTarefa)
        {
            string anexoBase64 = string.Empty;

            // Only CodTarefa is set, so CodReembolso goes to the lookup with whatever default a
            // new object holds.
            System.Collections.Generic.List<DTO.AnexoTarefaDTO> listOfAnexos = this.Listar(new DTO.AnexoTarefaDTO { CodTarefa = codTarefa }, new Torrinia.DTO.ConfiguracaoDTO { TipoBanco = 1, TipoConexao = 2 });

            // With no attachment found the empty string is returned. When several are found, only
            // the first is encoded.
            if (listOfAnexos.Count > 0)
            {
                anexoBase64 = Convert.ToBase64String(listOfAnexos[0].DocBin, 0, listOfAnexos[0].DocBin.Length);
            }


            return anexoBase64;
        }
    }
}
