/*
 * Builds named ParamDTO lists from a reimbursement DTO for insert and filtered query, and passes
 * them with ConfiguracaoDTO to a new ReembolsoDAO. The query always sends the company code and
 * adds the reimbursement and employee codes only when nonzero, setting the matching Has* flag for
 * each one it adds.
 */
using System.Collections.Generic;
using Torrinia.DataBase.DTO;
using Torrinia.DAO;
using Torrinia.DTO;

namespace Torrinia.BLL
{
    public class ReembolsoBLL
    {

        /// <summary>
        /// Sends seven parameters. Company and employee codes are read from flat properties on the
        /// DTO, not from a nested Funcionario object.
        /// </summary>
        public void InserirReembolso(ReembolsoDTO reembolsoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodTarefa", ValorParametro = reembolsoDTO.CodTarefa });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodCliente", ValorParametro = reembolsoDTO.CodCliente });
            paramDTO.Add(new ParamDTO { NomeParametro = "@Kilometragem", ValorParametro = reembolsoDTO.Kilometragem });
            paramDTO.Add(new ParamDTO { NomeParametro = "@Situacao", ValorParametro = reembolsoDTO.Situacao });
            paramDTO.Add(new ParamDTO { NomeParametro = "@DtHrCadReembolso", ValorParametro = reembolsoDTO.DtHrCadReembolso });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = reembolsoDTO.CodEmpr });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDTO.CodFunc });

            ReembolsoDAO reembolsoDAO = new ReembolsoDAO();
            reembolsoDAO.InserirReembolso(paramDTO, configuracaoDTO);
        }

        public List<ReembolsoDTO> RetornarReembolsos(ReembolsoDTO reembolsoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = reembolsoDTO.CodEmpr });
            if (reembolsoDTO.CodReembolso != 0)
            {
                configuracaoDTO.HasCodReembolso = true;
                paramDTO.Add(new ParamDTO { NomeParametro = "@CodReembolso", ValorParametro = reembolsoDTO.CodReembolso });
            }

            if (reembolsoDTO.Funcionario.CodFunc != 0)
            {
                configuracaoDTO.HasCodFunc = true;
                paramDTO.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDTO.Funcionario.CodFunc });
            }

            ReembolsoDAO reembolsoDAO = new ReembolsoDAO();
            return reembolsoDAO.SelecionarTodosReembolsos(paramDTO, configuracaoDTO);
        }

    }
}
