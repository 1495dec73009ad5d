/*
 * Maps the Cliente table to ClienteDTO and back. Unlike the flag-driven DAOs, listing and deleting
 * choose their filters from the CodEmpr and CodCli values on the ConfiguracaoDTO, where 0 means no
 * filter. The values themselves travel as @CodEmpr and @CodCli in listParams. Each listed client
 * also carries its assigned employee's code and name, taken from a left join on Funcionario.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torrinia.DataBase;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.DAO
{
    public class ClienteDAO
    {
        public void InserirCliente(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // Every listed column needs a parameter of the same name; CodCli is not in the list.
            string sql = "INSERT INTO Cliente (CGCCPFCli, RazaoCli, NReduzCli, IECli, Tel1Cli, LogrEnd, ComplEnd, NumEnd, BairroEnd, CidadeEnd, CodUF, CEP, FlagAtivoCli, DtHrCadCli, CodEmpr, LatitudeEnd, LongitudeEnd, CodFunc, Email)"
                + " VALUES (@CGCCPFCli, @RazaoCli, @NReduzCli, @IECli, @Tel1Cli, @LogrEnd, @ComplEnd, @NumEnd, @BairroEnd, @CidadeEnd, @CodUF, @CEP, @FlagAtivoCli, @DtHrCadCli, @CodEmpr, @LatitudeEnd, @LongitudeEnd, @CodFunc, @Email)";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        public List<ClienteDTO> RetornarTodosCliente(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "SELECT c.*, f.NomeFunc FROM Cliente c LEFT JOIN Funcionario f ON f.CodFunc = c.CodFunc WHERE 1 = 1";
            // Example: CodEmpr = 3 and CodCli = 0 gives all clients of company 3. With both at 0,
            // every client of every company is returned.
            if (configuracaoDTO.CodEmpr != 0)
            {
                sql += " AND c.CodEmpr = @CodEmpr";
            }
            if (configuracaoDTO.CodCli != 0)
            {
                sql += " AND c.CodCli = @CodCli";
            }

            List<ClienteDTO> listClientes = new List<ClienteDTO>();
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable(sql, listParams, configuracaoDTO).Rows)
            {
                // CodFunc is read from the client row, so it must be non-null for Convert.ToInt32,
                // and so must the dates and coordinates. NomeFunc becomes an empty string when no
                // employee matches, because DBNull.ToString() returns empty.
                listClientes.Add(new ClienteDTO
                {
                    CodCli = Convert.ToInt32(dr["CodCli"]),
                    CgcCpfCli = dr["CGCCPFCli"].ToString(),
                    RazaoCli = dr["RazaoCli"].ToString(),
                    NReduzCli = dr["NReduzCli"].ToString(),
                    IeCli = dr["IECli"].ToString(),
                    Tel1Cli = dr["Tel1Cli"].ToString(),
                    LogrEnd = dr["LogrEnd"].ToString(),
                    ComplEnd = dr["ComplEnd"].ToString(),
                    NumEnd = dr["NumEnd"].ToString(),
                    BairroEnd = dr["BairroEnd"].ToString(),
                    CidadeEnd = dr["CidadeEnd"].ToString(),
                    CodUf = dr["CodUF"].ToString(),
                    Cep = dr["CEP"].ToString(),
                    Email = dr["Email"].ToString(),
                    FlagAtivoCli = Convert.ToInt32(dr["FlagAtivoCli"]),
                    DtHrCadCli = Convert.ToDateTime(dr["DtHrCadCli"]),
                    LatitudeEnd = Convert.ToDecimal(dr["LatitudeEnd"]),
                    LongitudeEnd = Convert.ToDecimal(dr["LongitudeEnd"]),
                    Funcionario = new FuncionarioDTO { CodFunc = Convert.ToInt32(dr["CodFunc"]), NomeFunc = dr["NomeFunc"].ToString() }
                });
            }
            return listClientes;
        }

        public void AlterarCliente(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // The WHERE needs both @CodCli and @CodEmpr, so a client can only be changed through
            // its own company. DtHrCadCli is not rewritten.
            string sql = "UPDATE Cliente SET CGCCPFCli = @CGCCPFCli, RazaoCli = @RazaoCli, NReduzCli = @NReduzCli, IECli = @IECli, Tel1Cli = @Tel1Cli, LogrEnd = @LogrEnd, ComplEnd = @ComplEnd, NumEnd = @NumEnd,"
                + " BairroEnd = @BairroEnd, CidadeEnd = @CidadeEnd, CodUF = @CodUF, CEP = @CEP, FlagAtivoCli = @FlagAtivoCli, LatitudeEnd = @LatitudeEnd, LongitudeEnd = @LongitudeEnd, CodFunc = @CodFunc,"
                + " Email = @Email WHERE CodCli = @CodCli AND CodEmpr = @CodEmpr";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        public void DeletarCliente(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "DELETE FROM Cliente WHERE CodCli = @CodCli";
            // A CodEmpr of 0 drops the company check, and the row is then deleted by @CodCli
            // alone.
            if (configuracaoDTO.CodEmpr != 0)
            {
                sql += " AND CodEmpr = @CodEmpr";
            }
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }
    }
}
