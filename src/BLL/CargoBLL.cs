/*
 * Translates cargo operations into lists of named ParamDTO values and hands each list, with the
 * ConfiguracaoDTO, to a new CargoDAO. Inserts and updates always send a fixed set of parameters.
 * Selects and deletes add @CodEmpr and @CodCargo only when the caller has set HasCodEmpr and
 * HasCargo on the configuration, so those flags must be set before the call. Nothing is kept
 * between calls.
 */
using System.Collections.Generic;
using Torrinia.DAO;
using Torrinia.DataBase.DTO;
using Torrinia.Utilitarios;

namespace Torrinia.BLL
{
    public class CargoBLL
    {
        public void InserirCargo(Torrinia.DTO.CargoDTO cargoDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            UtilsBd utilsBd = new UtilsBd();
            List<ParamDTO> paramDTOList = new List<ParamDTO>();

            paramDTOList.Add(new ParamDTO() { NomeParametro = "@NomeCargo", ValorParametro = cargoDTO.NomeCargo});
            // The registration timestamp goes through UtilsBd.ConverterParaFormatoDataBanco, while
            // every other field is sent exactly as it is on the DTO.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@DtHrCadCargo", ValorParametro = utilsBd.ConverterParaFormatoDataBanco(cargoDTO.DtHrCadCargo) });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CargoAtivo", ValorParametro = cargoDTO.CargoAtivo });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@PossuiSupervisor", ValorParametro = cargoDTO.PossuiSupervisor });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = cargoDTO.CodEmpr });
            CargoDAO cargoDAO = new CargoDAO();
            cargoDAO.InserirCargo(paramDTOList, configuracaoDTO);
        }

        public List<Torrinia.DTO.CargoDTO> RetornarTodosCargos(Torrinia.DTO.CargoDTO cargoDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTOList = new List<ParamDTO>();

            // The filters follow the configuration flags, not the DTO values. With both flags
            // false the DAO receives an empty list, even when CodCargo is set.
            if (configuracaoDTO.HasCodEmpr)
            {
                paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = cargoDTO.CodEmpr });
            }
            if (configuracaoDTO.HasCargo)
            {
                paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodCargo", ValorParametro = cargoDTO.CodCargo });
            }

            CargoDAO cargoDAO = new CargoDAO();
            return cargoDAO.SelecionarTodosCargos(paramDTOList, configuracaoDTO);
        }

        public void DeletarCargo(Torrinia.DTO.CargoDTO cargoDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTOList = new List<ParamDTO>();
            // Filtering works the same way as in RetornarTodosCargos. With both flags off, an
            // empty parameter list reaches CargoDAO.DeletarCargo.
            if (configuracaoDTO.HasCodEmpr)
            {
                paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = cargoDTO.CodEmpr });
            }
            if (configuracaoDTO.HasCargo)
            {
                paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodCargo", ValorParametro = cargoDTO.CodCargo });
            }

            CargoDAO cargoDAO = new CargoDAO();
            cargoDAO.DeletarCargo(paramDTOList, configuracaoDTO);
        }

        public void AtualizarCargo(Torrinia.DTO.CargoDTO cargoDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTOList = new List<ParamDTO>();
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@NomeCargo", ValorParametro = cargoDTO.NomeCargo });
            // The active flag is sent here as @FlagAtivoCargo, while InserirCargo sends the same
            // property as @CargoAtivo, and each name must match what its DAO call expects. An
            // update sends no @CodEmpr and no timestamp, and it always includes @CodCargo.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@FlagAtivoCargo", ValorParametro = cargoDTO.CargoAtivo });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@PossuiSupervisor", ValorParametro = cargoDTO.PossuiSupervisor });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodCargo", ValorParametro = cargoDTO.CodCargo });

            CargoDAO cargoDAO = new CargoDAO();
            cargoDAO.AtualizarCargo(paramDTOList, configuracaoDTO);
        }
    }
}
