/*
 * Maps the Perfil table to PerfilDTO. None of these statements filter on or write a company code,
 * so listing returns the profiles of all companies unless HasPopulatePerfil narrows it to
 * @CodPerfil.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torrinia.DataBase;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.DAO
{
    public class PerfilDAO
    {
        public void InserirPerfil(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "INSERT INTO Perfil (NomPerfil, FlagAtivoPerfil, DtHrCadPerfil) VALUES (@NomPerfil, @FlagAtivoPerfil, @DtHrCadPerfil)";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        public List<PerfilDTO> RetornarTodosPerfils(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "SELECT * FROM Perfil";
            // Example: with HasPopulatePerfil set and @CodPerfil = 2, the list holds at most one
            // profile.
            if (configuracaoDTO.HasPopulatePerfil)
            {
                sql += " WHERE CodPerfil = @CodPerfil";
            }

            List<PerfilDTO> listPerfis = new List<PerfilDTO>();
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable(sql, listParams, configuracaoDTO).Rows)
            {
                listPerfis.Add(new PerfilDTO
                {
                    CodPerfil = Convert.ToInt32(dr["CodPerfil"]),
                    NomPerfil = dr["NomPerfil"].ToString(),
                    FlagAtivoPerfil = Convert.ToInt32(dr["FlagAtivoPerfil"]),
                    DtHrCadPerfil = Convert.ToDateTime(dr["DtHrCadPerfil"])
                });
            }
            return listPerfis;
        }

        public void DeletarPerfil(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            new AcessoBanco().ExecutarComando("DELETE FROM Perfil WHERE CodPerfil = @CodPerfil", listParams, configuracaoDTO);
        }

        public void AtualizarPerfil(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // DtHrCadPerfil stays as inserted; only the name and the active flag change.
            string sql = "UPDATE Perfil SET NomPerfil = @NomPerfil, FlagAtivoPerfil = @FlagAtivoPerfil WHERE CodPerfil = @CodPerfil";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }
    }
}
