/*
 * Maps the Funcionario table to FuncionarioDTO. Left joins fill the nested Cargo with its name and
 * the nested Usuario with its login and profile code. Listing takes five optional filters driven
 * by Has flags on the ConfiguracaoDTO, while update and delete pick the row by @CodFunc.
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
    public class FuncionarioDAO
    {
        public void InserirFuncionario(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "INSERT INTO Funcionario (NomeFunc, Tel1Func, CpfFunc, CodCargo, CodGestorFunc, FlagAtivoFunc, CodUsu, DtHrCadFunc, CodEmpr)"
                + " VALUES (@NomeFunc, @Tel1Func, @CpfFunc, @CodCargo, @CodGestorFunc, @FlagAtivoFunc, @CodUsu, @DtHrCadFunc, @CodEmpr)";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        public List<FuncionarioDTO> SelecionarTodosFuncionarios(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // IFNULL turns the profile of an employee with no user into 0 so Convert.ToInt32 can
            // read it. LoginUsu and NomeCargo need no such guard, because DBNull.ToString() gives
            // an empty string.
            StringBuilder sql = new StringBuilder("SELECT f.*, c.NomeCargo, u.LoginUsu, IFNULL(u.CodPerfil, 0) AS CodPerfil FROM Funcionario f");
            sql.Append(" LEFT JOIN Cargo c ON c.CodCargo = f.CodCargo LEFT JOIN Usuario u ON u.CodUsu = f.CodUsu WHERE 1 = 1");
            if (configuracaoDTO.HasCodEmpr)
            {
                sql.Append(" AND f.CodEmpr = @CodEmpr");
            }
            if (configuracaoDTO.HasCodFunc)
            {
                sql.Append(" AND f.CodFunc = @CodFunc");
            }
            if (configuracaoDTO.HasCodUsu)
            {
                sql.Append(" AND f.CodUsu = @CodUsu");
            }
            // This condition is on the joined Usuario, so employees without a user, whose
            // u.CodPerfil is null, drop out whenever HasCodPerfil is set.
            if (configuracaoDTO.HasCodPerfil)
            {
                sql.Append(" AND u.CodPerfil = @CodPerfil");
            }
            if (configuracaoDTO.HasCodGestor)
            {
                // The parameter is named @CodGestor even though the column is CodGestorFunc, so
                // listParams must use @CodGestor.
                sql.Append(" AND f.CodGestorFunc = @CodGestor");
            }

            List<FuncionarioDTO> listFuncionarios = new List<FuncionarioDTO>();
            // CodUsu, CodCargo and CodGestorFunc come from the Funcionario row itself and must be
            // non-null there. Example: an employee whose CodCargo has no Cargo row is still
            // listed, with an empty NomeCargo.
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable(sql.ToString(), listParams, configuracaoDTO).Rows)
            {
                listFuncionarios.Add(new FuncionarioDTO
                {
                    CodFunc = Convert.ToInt32(dr["CodFunc"]),
                    CodEmpr = Convert.ToInt32(dr["CodEmpr"]),
                    NomeFunc = dr["NomeFunc"].ToString(),
                    Tel1Func = dr["Tel1Func"].ToString(),
                    CpfFunc = dr["CpfFunc"].ToString(),
                    Cargo = new CargoDTO { CodCargo = Convert.ToInt32(dr["CodCargo"]), NomeCargo = dr["NomeCargo"].ToString() },
                    CodGestorFunc = Convert.ToInt32(dr["CodGestorFunc"]),
                    FlagAtivoFunc = Convert.ToInt32(dr["FlagAtivoFunc"]),
                    Usuario = new UsuarioDTO
                    {
                        CodUsu = Convert.ToInt32(dr["CodUsu"]),
                        LoginUsu = dr["LoginUsu"].ToString(),
                        Perfil = new PerfilDTO { CodPerfil = Convert.ToInt32(dr["CodPerfil"]) }
                    },
                    DtHrCadFunc = Convert.ToDateTime(dr["DtHrCadFunc"])
                });
            }
            return listFuncionarios;
        }

        public void DeletarFuncioanario(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            new AcessoBanco().ExecutarComando("DELETE FROM Funcionario WHERE CodFunc = @CodFunc", listParams, configuracaoDTO);
        }

        public void AtualizarFuncionario(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // CodUsu, CodEmpr and DtHrCadFunc are not in the SET list, so the links to the user
            // and the company stay as inserted.
            string sql = "UPDATE Funcionario SET NomeFunc = @NomeFunc, Tel1Func = @Tel1Func, CpfFunc = @CpfFunc, CodCargo = @CodCargo, CodGestorFunc = @CodGestorFunc,"
                + " FlagAtivoFunc = @FlagAtivoFunc WHERE CodFunc = @CodFunc";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }
    }
}
