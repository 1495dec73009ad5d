/*
 * Builds the named parameters for inserting, listing, deleting and updating client types and hands
 * them, with the configuration, to a new TipoClienteDAO. Insert and update send fixed sets of
 * values. List and delete add company and type codes only when they are nonzero, and the list
 * method also marks those filters in Has* flags on the configuration.
 */
using System.Collections.Generic;
using Torrinia.DAO;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;
using Torrinia.Utilitarios;

namespace Torrinia.BLL
{
    public class TipoClienteBLL
    {
        /// <summary>
        /// Insere um Tipo de Cliente na base de dados
        /// </summary>
        /// <param name="tipoClienteDTO"></param>
        public void InserirTipoCliente(TipoClienteDTO tipoClienteDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParams = new List<ParamDTO>();
            // Used only to convert the registration time before it is added.
            UtilsBd utilitarios = new UtilsBd();
            
            // Values are sent as given, with no check for an empty name or a zero company code.
            listParams.Add(new ParamDTO(){NomeParametro = "@NomeDespesa", ValorParametro = tipoClienteDTO.NomeTipoCliente});
            listParams.Add(new ParamDTO() { NomeParametro = "@FlagAtivoTipoDespesa", ValorParametro = tipoClienteDTO.FlagAtivoTipoCliente });
            listParams.Add(new ParamDTO() { NomeParametro = "@DtHrCadTipoDespesa", ValorParametro = utilitarios.ConverterParaFormatoDataBanco(tipoClienteDTO.DtHrCadTipoCliente) });
            listParams.Add(new ParamDTO(){NomeParametro = "@CodEmpr", ValorParametro = tipoClienteDTO.CodEmpr});

            new TipoClienteDAO().InserirTipoCliente(listParams, configuracaoDTO);
        }
        /// <summary>
        /// Método responsável por retornar todos os tipos de clientes
        /// </summary>
        /// <param name="tipoClienteDTO"></param>
        /// <param name="configuracaoDTO"></param>
        /// <returns></returns>
        public List<TipoClienteDTO> RetornarTodosTiposClientes(TipoClienteDTO tipoClienteDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParams = new List<ParamDTO>();

            // The company filter comes from configuracaoDTO.CodEmpr, not from
            // tipoClienteDTO.CodEmpr, so callers must set it on the configuration.
            if (configuracaoDTO.CodEmpr != 0)
            {
                configuracaoDTO.HasCodEmpr = true;
                listParams.Add(new ParamDTO(){NomeParametro = "@CodEmpr", ValorParametro = configuracaoDTO.CodEmpr});
            }
            // A nonzero type code narrows the list and sets its flag. Like HasCodEmpr, the flag is
            // never reset to false here.
            if (tipoClienteDTO.CodTipoCliente != 0) {
                configuracaoDTO.HasCodTipoCliente = true;
                listParams.Add(new ParamDTO() { NomeParametro = "@CodTipoCliente", ValorParametro = tipoClienteDTO.CodTipoCliente });
            }

            return new TipoClienteDAO().SelecionarTodosTiposClientes(listParams, configuracaoDTO);
        }

        /// <summary>
        /// Método responsável por deletar um Tipo de Cliente
        /// </summary>
        /// <param name="tipoClienteDTO"></param>
        /// <param name="configuracaoDTO"></param>
        public void DeletarCargo(TipoClienteDTO tipoClienteDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Unlike the list method, this sets no Has* flags. Zero codes are left out, and with
            // both codes 0 the list is empty.
            List<ParamDTO> listParams = new List<ParamDTO>();

            if (tipoClienteDTO.CodEmpr != 0)
            {
                listParams.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = tipoClienteDTO.CodEmpr });
            }
            if (tipoClienteDTO.CodTipoCliente != 0)
            {
                listParams.Add(new ParamDTO() { NomeParametro = "@CodTipoCliente", ValorParametro = tipoClienteDTO.CodTipoCliente });
            }
            new TipoClienteDAO().DeletarTipoCliente(listParams, configuracaoDTO);
        }

        /// <summary>
        /// Método responsável por atualizar um Tipo de Cliente
        /// </summary>
        /// <param name="tipoClienteDTO"></param>
        /// <param name="configuracaoDTO"></param>
        public void AtualizarCargo(TipoClienteDTO tipoClienteDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Sends only name, active flag and type code; the registration time and company code
            // are not part of this call.
            List<ParamDTO> listParams = new List<ParamDTO>();

            listParams.Add(new ParamDTO() { NomeParametro = "@NomeTipoCliente", ValorParametro = tipoClienteDTO.NomeTipoCliente });
            listParams.Add(new ParamDTO() { NomeParametro = "@FlagAtivoTipoCliente", ValorParametro = tipoClienteDTO.FlagAtivoTipoCliente });
            listParams.Add(new ParamDTO() { NomeParametro = "@CodTipoCliente", ValorParametro = tipoClienteDTO.CodTipoCliente });

            new TipoClienteDAO().AlterarTipoCliente(listParams, configuracaoDTO);
        }

    }
}
