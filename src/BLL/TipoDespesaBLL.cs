/*
 * Builds the named parameters for inserting, listing, deleting and updating expense types and
 * passes them, with the configuration, to a new TipoDespesaDAO. Insert and update send their full
 * set of values. List and delete include the company and expense type codes only when they are
 * nonzero. Only the list method records the filters it added as Has* flags on the configuration.
 */
using System.Collections.Generic;
using Torrinia.DAO;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;
using Torrinia.Utilitarios;

namespace Torrinia.BLL
{
    public class TipoDespesaBLL
    {
        /// <summary>
        /// Responsável por gravar o tipo de despesa
        /// </summary>
        /// <param name="tipoDespesaDTO"></param>
        public void InserirTipoDespesa(TipoDespesaDTO tipoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Used only to convert DtHrCadTipoDespesa before it is sent.
            UtilsBd utilitarios = new UtilsBd();
            List<ParamDTO> listParams = new List<ParamDTO>();
            
            // Values are sent as given, with no check for an empty name or a zero company code.
            listParams.Add(new ParamDTO(){NomeParametro = "@NomeDespesa", ValorParametro = tipoDespesaDTO.NomeDespesa});
            listParams.Add(new ParamDTO() { NomeParametro = "@FlagAtivoTipoDespesa", ValorParametro = tipoDespesaDTO.FlagAtivoTipoDespesa });
            listParams.Add(new ParamDTO() { NomeParametro = "@DtHrCadTipoDespesa", ValorParametro = utilitarios.ConverterParaFormatoDataBanco(tipoDespesaDTO.DtHrCadTipoDespesa) });
            listParams.Add(new ParamDTO(){NomeParametro = "@CodEmpr", ValorParametro = tipoDespesaDTO.CodEmpr});

            new TipoDespesaDAO().InserirTipoDespesa(listParams, configuracaoDTO);
        }
        /// <summary>
        /// Retorna lista de tipo de despesas
        /// </summary>
        /// <param name="tipoDespesaDTO"></param>
        /// <param name="configuracaoDTO"></param>
        /// <returns></returns>
        public List<TipoDespesaDTO> RetornarTodosTiposDespesas(TipoDespesaDTO tipoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParams = new List<ParamDTO>();

            // The company filter here comes from the DTO's own CodEmpr, while the client type
            // listing reads it from the configuration.
            if (tipoDespesaDTO.CodEmpr != 0)
            {
                // Flags are set to true when a filter is added but never reset to false, so a
                // reused configuration keeps earlier values.
                configuracaoDTO.HasCodEmpr = true;
                listParams.Add(new ParamDTO(){NomeParametro = "@CodEmpr", ValorParametro = tipoDespesaDTO.CodEmpr});
            }
            if (tipoDespesaDTO.CodTipoDespesa != 0) {
                configuracaoDTO.HasCodTipoDespesa = true;
                listParams.Add(new ParamDTO() { NomeParametro = "@CodTipoDespesa", ValorParametro = tipoDespesaDTO.CodTipoDespesa });
            }

            return new TipoDespesaDAO().SelecionarTodosTiposDespesas(listParams, configuracaoDTO);
        }

        /// <summary>
        /// Deleta um tipo de despesa
        /// </summary>
        /// <param name="tipoDespesaDTO"></param>
        /// <param name="configuracaoDTO"></param>
        public void DeletarDespesa(TipoDespesaDTO tipoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Deletion sets no Has* flags, and with both codes 0 the DAO receives an empty list.
            List<ParamDTO> listParams = new List<ParamDTO>();

            if (tipoDespesaDTO.CodEmpr != 0)
            {
                listParams.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = tipoDespesaDTO.CodEmpr });
            }
            if (tipoDespesaDTO.CodTipoDespesa != 0)
            {
                listParams.Add(new ParamDTO() { NomeParametro = "@CodTipoDespesa", ValorParametro = tipoDespesaDTO.CodTipoDespesa });
            }

            new TipoDespesaDAO().DeletarTipoDespesa(listParams, configuracaoDTO);
        }

        /// <summary>
        /// Atualiza um tipo de despesa
        /// </summary>
        /// <param name="tipoDespesaDTO"></param>
        /// <param name="configuracaoDTO"></param>
        public void AtualizarDespesa(TipoDespesaDTO tipoDespesaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Uses the insert's parameter names for name and active flag, and sends CodTipoDespesa
            // in place of the registration time and company code.
            List<ParamDTO> listParams = new List<ParamDTO>();

            listParams.Add(new ParamDTO() { NomeParametro = "@NomeDespesa", ValorParametro = tipoDespesaDTO.NomeDespesa });
            listParams.Add(new ParamDTO() { NomeParametro = "@FlagAtivoTipoDespesa", ValorParametro = tipoDespesaDTO.FlagAtivoTipoDespesa });
            listParams.Add(new ParamDTO() { NomeParametro = "@CodTipoDespesa", ValorParametro = tipoDespesaDTO.CodTipoDespesa });

            new TipoDespesaDAO().AtualizarTipoDespesa(listParams, configuracaoDTO);
        }
    }
}
