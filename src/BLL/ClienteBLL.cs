/*
 * Builds named parameter lists for inserting, selecting, updating and deleting clients, and passes
 * each list to ClienteDAO with the ConfiguracaoDTO. The company code always comes from the
 * configuration, never from ClienteDTO, and so does the client code for select, update and delete.
 * The caller must therefore fill ConfiguracaoDTO with the target codes before calling. Select
 * leaves out CodEmpr or CodCli when it is zero, and delete does so for CodEmpr only. The
 * clienteDAO field gets a new ClienteDAO on every call, so no DAO state carries over between
 * operations.
 */
using System.Collections.Generic;
using Torrinia.DAO;
using Torrinia.DataBase.DTO;
using Torrinia.Utilitarios;

namespace Torrinia.BLL
{
    public class ClienteBLL
    {
        /// <summary>
        /// Holds only the DAO created by the most recent call, and each public method overwrites it
        /// before use.
        /// </summary>
        private ClienteDAO clienteDAO;

        public void InserirCliente(Torrinia.DTO.ClienteDTO clienteDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTOList = new List<ParamDTO>();

            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CGCCPFCli", ValorParametro = clienteDTO.CgcCpfCli});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@RazaoCli", ValorParametro = clienteDTO.RazaoCli });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@NReduzCli", ValorParametro = clienteDTO.NReduzCli });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@IECli", ValorParametro = clienteDTO.IeCli });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@Tel1Cli", ValorParametro = clienteDTO.Tel1Cli });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@LogrEnd", ValorParametro = clienteDTO.LogrEnd });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@ComplEnd", ValorParametro = clienteDTO.ComplEnd });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@NumEnd", ValorParametro = clienteDTO.NumEnd });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@BairroEnd", ValorParametro = clienteDTO.BairroEnd });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CidadeEnd", ValorParametro = clienteDTO.CidadeEnd });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodUF", ValorParametro = clienteDTO.CodUf });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CEP", ValorParametro = clienteDTO.Cep });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@FlagAtivoCli", ValorParametro = clienteDTO.FlagAtivoCli });
            // DtHrCadCli is passed unconverted, unlike the cargo insert, which formats its
            // timestamp through UtilsBd.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@DtHrCadCli", ValorParametro = clienteDTO.DtHrCadCli});
            // The owning company comes from configuracaoDTO.CodEmpr, not from the client DTO.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = configuracaoDTO.CodEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@LatitudeEnd", ValorParametro = clienteDTO.LatitudeEnd });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@LongitudeEnd", ValorParametro = clienteDTO.LongitudeEnd });
            // Funcionario is dereferenced directly, so a ClienteDTO with a null Funcionario throws
            // NullReferenceException here, before anything reaches the DAO.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodFunc", ValorParametro = clienteDTO.Funcionario.CodFunc });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@Email", ValorParametro = clienteDTO.Email });
            clienteDAO = new ClienteDAO();
            clienteDAO.InserirCliente(paramDTOList, configuracaoDTO);
        }

        public List<Torrinia.DTO.ClienteDTO> RetornarTodosClientes(Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTOList = new List<ParamDTO>();
            // Zero means no filter. With CodEmpr 5 and CodCli 0 the list holds only @CodEmpr, and
            // with both at zero the DAO receives an empty list.
            if (configuracaoDTO.CodEmpr != 0)
            {
                paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = configuracaoDTO.CodEmpr });
            }
            if (configuracaoDTO.CodCli != 0)
            {
                paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodCli", ValorParametro = configuracaoDTO.CodCli });
            }
            clienteDAO = new ClienteDAO();
            return clienteDAO.RetornarTodosCliente(paramDTOList, configuracaoDTO);
        }

        public void AlterarCliente(Torrinia.DTO.ClienteDTO clienteDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTOList = new List<ParamDTO>();

            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CGCCPFCli", ValorParametro = clienteDTO.CgcCpfCli});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@RazaoCli", ValorParametro = clienteDTO.RazaoCli });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@NReduzCli", ValorParametro = clienteDTO.NReduzCli });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@IECli", ValorParametro = clienteDTO.IeCli });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@Tel1Cli", ValorParametro = clienteDTO.Tel1Cli });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@LogrEnd", ValorParametro = clienteDTO.LogrEnd });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@ComplEnd", ValorParametro = clienteDTO.ComplEnd });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@NumEnd", ValorParametro = clienteDTO.NumEnd });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@BairroEnd", ValorParametro = clienteDTO.BairroEnd });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CidadeEnd", ValorParametro = clienteDTO.CidadeEnd });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodUF", ValorParametro = clienteDTO.CodUf });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CEP", ValorParametro = clienteDTO.Cep });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@FlagAtivoCli", ValorParametro = clienteDTO.FlagAtivoCli });
            // The row to change is identified by CodEmpr and CodCli from configuracaoDTO, not from
            // clienteDTO. The update sends no registration timestamp.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = configuracaoDTO.CodEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodCli", ValorParametro = configuracaoDTO.CodCli });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@LatitudeEnd", ValorParametro = clienteDTO.LatitudeEnd });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@LongitudeEnd", ValorParametro = clienteDTO.LongitudeEnd });
            // As on insert, a null Funcionario throws here.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodFunc", ValorParametro = clienteDTO.Funcionario.CodFunc });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@Email", ValorParametro = clienteDTO.Email });
            clienteDAO = new ClienteDAO();
            clienteDAO.AlterarCliente(paramDTOList, configuracaoDTO);
        }

        public void DeletarCliente(Torrinia.DTO.ClienteDTO clienteDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTOList = new List<ParamDTO>();
            if (configuracaoDTO.CodEmpr != 0)
            {
                paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = configuracaoDTO.CodEmpr });
            }
            // @CodCli is always added, even when it is zero, while @CodEmpr is dropped when it is
            // zero. CodCli comes from configuracaoDTO, and the clienteDTO argument is never read.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodCli", ValorParametro = configuracaoDTO.CodCli });
            clienteDAO = new ClienteDAO();
            clienteDAO.DeletarCliente(paramDTOList, configuracaoDTO);
        }
    }
}
