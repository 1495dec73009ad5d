/*
 * Converts reimbursement-expense DTOs into named ParamDTO lists for a new ReembolsoDespesasDAO,
 * covering insert, filtered query, delete, update and two per-day lookups for a given expense
 * type. The query always sends the company code, adds optional single filters with Has* flags, and
 * can expand a caller-supplied list of employee codes into numbered parameters whose names it
 * writes back onto ConfiguracaoDTO. The two per-day lookups turn the record timestamp into a
 * whole-day window as text bounds. Each method replaces the reembolsoDespesaDAO field with a new
 * DAO before calling it, so no DAO state carries over between calls.
 */
using System.Collections.Generic;
using Torrinia.DataBase.DTO;
using Torrinia.DAO;
using Torrinia.DTO;

namespace Torrinia.BLL
{
    public class ReembolsoDespesaBLL
    {
        /// <summary>
        /// Reassigned with a new instance by every method, so it only ever holds the DAO from the
        /// latest call.
        /// </summary>
        private ReembolsoDespesasDAO reembolsoDespesaDAO;

        public void InserirDespesa(ReembolsoDespesaDTO reembolsoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodReembolso", ValorParametro = reembolsoDespesaDTO.CodReembolso });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodDespesa", ValorParametro = reembolsoDespesaDTO.CodDespesa });
            paramDTO.Add(new ParamDTO { NomeParametro = "@DtHrCadRembolsoDespesa", ValorParametro = reembolsoDespesaDTO.DtHrCadReembolsoDespesa });
            paramDTO.Add(new ParamDTO { NomeParametro = "@ValorDespesa", ValorParametro = reembolsoDespesaDTO.ValorDespesa });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = reembolsoDespesaDTO.CodEmpr });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDespesaDTO.Funcionario.CodFunc });
            paramDTO.Add(new ParamDTO { NomeParametro = "@Observacao", ValorParametro = reembolsoDespesaDTO.Observacao });
            paramDTO.Add(new ParamDTO { NomeParametro = "@FlagAutorizado", ValorParametro = reembolsoDespesaDTO.FlagAutorizado });
            paramDTO.Add(new ParamDTO { NomeParametro = "@QtdKm", ValorParametro = reembolsoDespesaDTO.QtdKm });
            paramDTO.Add(new ParamDTO { NomeParametro = "@Pago", ValorParametro = reembolsoDespesaDTO.Pago });
            paramDTO.Add(new ParamDTO { NomeParametro = "@LogsAcoes", ValorParametro = reembolsoDespesaDTO.LogAcoes });

            reembolsoDespesaDAO = new ReembolsoDespesasDAO();
            reembolsoDespesaDAO.InserirReembolsoDespesa(paramDTO, configuracaoDTO);
        }

        public List<ReembolsoDespesaDTO> RetornarReembolsoDespesas(ReembolsoDespesaDTO reembolsoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();

            paramDTO.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = reembolsoDespesaDTO.CodEmpr });

            if (reembolsoDespesaDTO.Funcionario != null && reembolsoDespesaDTO.Funcionario.CodFunc != 0)
            {
                configuracaoDTO.HasCodFunc = true;
                paramDTO.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDespesaDTO.Funcionario.CodFunc });
            }

            // The reimbursement-expense code is sent under @CodReembolso and sets HasCodReembolso,
            // the same flag name ReembolsoBLL uses.
            if (reembolsoDespesaDTO.CodReembolsoDespesa != 0)
            {
                configuracaoDTO.HasCodReembolso = true;
                paramDTO.Add(new ParamDTO { NomeParametro = "@CodReembolso", ValorParametro = reembolsoDespesaDTO.CodReembolsoDespesa });
            }


            // Each code in ListCodFunc gets a numbered parameter starting at 1. For example, [7,
            // 12] gives @CodFunc1 = 7 and @CodFunc2 = 12, and ListParameters becomes ["@CodFunc1",
            // "@CodFunc2"]. ListCodFunc must be non-null whenever HasManyFunc is true. These names
            // cannot clash with a single @CodFunc added above.
            if (configuracaoDTO.HasManyFunc)
            {
                int i = 1;
                // The list is replaced on each call, so names from an earlier query are not
                // carried into this one.
                configuracaoDTO.ListParameters = new List<string> ();

                foreach (int codFunc in configuracaoDTO.ListCodFunc)
                {
                    paramDTO.Add(new ParamDTO { NomeParametro = "@CodFunc" + i, ValorParametro = codFunc });
                    configuracaoDTO.ListParameters.Add("@CodFunc" + i);
                    i++;
                }
            }

            reembolsoDespesaDAO = new ReembolsoDespesasDAO();
            return reembolsoDespesaDAO.RetornarReembolsoDespesas(paramDTO, configuracaoDTO);
        }

        /// <summary>
        /// The key comes from configuracaoDTO.CodReembolsoDespesa, and the DTO argument is not
        /// read.
        /// </summary>
        public void DeletarReembolsoDespesa(ReembolsoDespesaDTO reembolsoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodReembolsoDespesa", ValorParametro = configuracaoDTO.CodReembolsoDespesa });
            reembolsoDespesaDAO = new ReembolsoDespesasDAO();
            reembolsoDespesaDAO.DeletarReembolsoDespesa(paramDTO,configuracaoDTO);
        }

        public void AtualizarDespesa(ReembolsoDespesaDTO reembolsoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodReembolsoDespesa", ValorParametro = reembolsoDespesaDTO.CodReembolsoDespesa });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodDespesa", ValorParametro = reembolsoDespesaDTO.CodDespesa });
            paramDTO.Add(new ParamDTO { NomeParametro = "@DtHrCadRembolsoDespesa", ValorParametro = reembolsoDespesaDTO.DtHrCadReembolsoDespesa });
            paramDTO.Add(new ParamDTO { NomeParametro = "@ValorDespesa", ValorParametro = reembolsoDespesaDTO.ValorDespesa });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodEmpr", ValorParametro = reembolsoDespesaDTO.CodEmpr });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDespesaDTO.Funcionario.CodFunc });
            paramDTO.Add(new ParamDTO { NomeParametro = "@Observacao", ValorParametro = reembolsoDespesaDTO.Observacao });
            paramDTO.Add(new ParamDTO { NomeParametro = "@FlagAutorizado", ValorParametro = reembolsoDespesaDTO.FlagAutorizado });
            paramDTO.Add(new ParamDTO { NomeParametro = "@QtdKm", ValorParametro = reembolsoDespesaDTO.QtdKm });
            paramDTO.Add(new ParamDTO { NomeParametro = "@Pago", ValorParametro = reembolsoDespesaDTO.Pago });
            paramDTO.Add(new ParamDTO { NomeParametro = "@LogsAcoes", ValorParametro = reembolsoDespesaDTO.LogAcoes });
            
            reembolsoDespesaDAO = new ReembolsoDespesasDAO();
            reembolsoDespesaDAO.AtualizarReembolsoDespesa(paramDTO, configuracaoDTO);
        }

        /// <summary>
        /// Checks if there is already a register of type Quilometragem by the day of the above date.
        /// </summary>
        public int RetornarQtdDespesaQuilometragem(ReembolsoDespesaDTO reembolsoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // The record's date is formatted yyyy-MM-dd and padded into text bounds covering the
            // whole day, so a timestamp at 14:30 on any day gives "<that day> 00:00:00" to "<that
            // day> 23:59:59". Only the date part of DtHrCadReembolsoDespesa is used, and
            // Funcionario must be non-null.
            List<ParamDTO> paramDTO = new List<ParamDTO>();
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodDespesa", ValorParametro = reembolsoDespesaDTO.CodDespesa });
            paramDTO.Add(new ParamDTO { NomeParametro = "@DataInicial", ValorParametro = reembolsoDespesaDTO.DtHrCadReembolsoDespesa.ToString("yyyy-MM-dd") + " 00:00:00" });
            paramDTO.Add(new ParamDTO { NomeParametro = "@DataFinal", ValorParametro = reembolsoDespesaDTO.DtHrCadReembolsoDespesa.ToString("yyyy-MM-dd") + " 23:59:59" });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDespesaDTO.Funcionario.CodFunc });
            reembolsoDespesaDAO = new ReembolsoDespesasDAO();
            return reembolsoDespesaDAO.RetornarQtdDespesaQuilometragem(paramDTO, configuracaoDTO);
        }

        /// <summary>
        /// Builds the same four parameters and day window as RetornarQtdDespesaQuilometragem, but
        /// passes them to RetornarCodigoDespesaQuilometragemDia on the DAO and returns its int
        /// result.
        /// </summary>
        public int RetornarCodigoDespesaQuilometragemDia(ReembolsoDespesaDTO reembolsoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTO = new List<ParamDTO>();
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodDespesa", ValorParametro = reembolsoDespesaDTO.CodDespesa });
            paramDTO.Add(new ParamDTO { NomeParametro = "@DataInicial", ValorParametro = reembolsoDespesaDTO.DtHrCadReembolsoDespesa.ToString("yyyy-MM-dd") + " 00:00:00" });
            paramDTO.Add(new ParamDTO { NomeParametro = "@DataFinal", ValorParametro = reembolsoDespesaDTO.DtHrCadReembolsoDespesa.ToString("yyyy-MM-dd") + " 23:59:59" });
            paramDTO.Add(new ParamDTO { NomeParametro = "@CodFunc", ValorParametro = reembolsoDespesaDTO.Funcionario.CodFunc });
            reembolsoDespesaDAO = new ReembolsoDespesasDAO();
            return reembolsoDespesaDAO.RetornarCodigoDespesaQuilometragemDia(paramDTO, configuracaoDTO);
        }


    }
}
