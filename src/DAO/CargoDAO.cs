/*
 * Maps the Cargo table to CargoDTO. Listing and deleting share one WHERE builder, Filtro, which
 * picks its conditions from the HasCodEmpr and HasCargo flags on the ConfiguracaoDTO. Those flags
 * must agree with the @CodEmpr and @CodCargo entries put in listParams.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Torrinia.DataBase;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.DAO
{
    public class CargoDAO
    {
        public void InserirCargo(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "INSERT INTO Cargo (NomeCargo, DtHrCadCargo, CargoAtivo, PossuiSupervisor, CodEmpr) VALUES (@NomeCargo, @DtHrCadCargo, @CargoAtivo, @PossuiSupervisor, @CodEmpr)";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        public List<CargoDTO> SelecionarTodosCargos(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            List<CargoDTO> listCargos = new List<CargoDTO>();
            // Example: with only HasCodEmpr set the query is SELECT * FROM Cargo WHERE 1 = 1 AND
            // CodEmpr = @CodEmpr, which returns every role of that company.
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable("SELECT * FROM Cargo" + Filtro(configuracaoDTO), listParams, configuracaoDTO).Rows)
            {
                listCargos.Add(new CargoDTO
                {
                    CodCargo = Convert.ToInt32(dr["CodCargo"]),
                    CodEmpr = Convert.ToInt32(dr["CodEmpr"]),
                    NomeCargo = dr["NomeCargo"].ToString(),
                    DtHrCadCargo = Convert.ToDateTime(dr["DtHrCadCargo"]),
                    CargoAtivo = Convert.ToInt32(dr["CargoAtivo"]),
                    PossuiSupervisor = Convert.ToInt32(dr["PossuiSupervisor"])
                });
            }
            return listCargos;
        }

        public void DeletarCargo(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // With neither flag set, Filtro yields only WHERE 1 = 1, and that matches every Cargo
            // row.
            new AcessoBanco().ExecutarComando("DELETE FROM Cargo" + Filtro(configuracaoDTO), listParams, configuracaoDTO);
        }

        public void AtualizarCargo(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // CargoAtivo is filled from a parameter named @FlagAtivoCargo, not @CargoAtivo as in
            // the insert. CodEmpr and DtHrCadCargo are not rewritten.
            string sql = "UPDATE Cargo SET NomeCargo = @NomeCargo, CargoAtivo = @FlagAtivoCargo, PossuiSupervisor = @PossuiSupervisor WHERE CodCargo = @CodCargo";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        private string Filtro(ConfiguracaoDTO configuracaoDTO)
        {
            // The always-true 1 = 1 lets each optional condition start with AND, whichever ones
            // are added.
            StringBuilder filtro = new StringBuilder(" WHERE 1 = 1");
            if (configuracaoDTO.HasCodEmpr)
            {
                filtro.Append(" AND CodEmpr = @CodEmpr");
            }
            if (configuracaoDTO.HasCargo)
            {
                filtro.Append(" AND CodCargo = @CodCargo");
            }
            return filtro.ToString();
        }
    }
}
