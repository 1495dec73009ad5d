/*
 * Maps the Empresa table to EmpresaDTO, including the company's SMTP settings, which come back as
 * a nested EmailDTO. Listing adds one condition for each of HasCodEmpr, HasCodMatriz and
 * HasFlagAtivoEmpr, and the matching @CodEmpr, @CodEmprMatriz and @FlagAtivoEmpr parameters must
 * be in listParams. Insert and update name every column, so callers pass a parameter for each one.
 * Update and delete select the row by @CodEmpr.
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
    public class EmpresaDAO
    {
        public List<EmpresaDTO> SelecionarEmpresas(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            StringBuilder sql = new StringBuilder("SELECT * FROM Empresa WHERE 1 = 1");
            // Example: with only HasFlagAtivoEmpr set and @FlagAtivoEmpr = 1, every active company
            // is listed. With no flag set, all companies come back, in no specified order since
            // the query has no ORDER BY.
            if (configuracaoDTO.HasCodEmpr)
            {
                sql.Append(" AND CodEmpr = @CodEmpr");
            }
            if (configuracaoDTO.HasCodMatriz)
            {
                sql.Append(" AND CodEmprMatriz = @CodEmprMatriz");
            }
            if (configuracaoDTO.HasFlagAtivoEmpr)
            {
                sql.Append(" AND FlagAtivoEmpr = @FlagAtivoEmpr");
            }

            List<EmpresaDTO> listEmpresas = new List<EmpresaDTO>();
            // Every numeric and date column read here must be non-null, because Convert throws
            // InvalidCastException on DBNull. Text columns turn DBNull into an empty string.
            foreach (DataRow dr in new AcessoBanco().RetornarDataTable(sql.ToString(), listParams, configuracaoDTO).Rows)
            {
                // HabilitaSsl is stored as a number and reads as true only when it equals 1, so 0,
                // 2 or any other value gives false. FlagMatriz is written by insert and update but
                // is not read back into the DTO.
                listEmpresas.Add(new EmpresaDTO
                {
                    CodEmpr = Convert.ToInt32(dr["CodEmpr"]),
                    CnpjEmpr = dr["CNPJEmpr"].ToString(),
                    RazaoEmpr = dr["RazaoEmpr"].ToString(),
                    NReduzEmpr = dr["NReduzEmpr"].ToString(),
                    Tel1Empr = dr["Tel1Empr"].ToString(),
                    LogrEndEmpr = dr["LogrEndEmpr"].ToString(),
                    NumEndEmpr = dr["NumEndEmpr"].ToString(),
                    ComplEndEmpr = dr["ComplEndEmpr"].ToString(),
                    BairroEndEmpr = dr["BairroEndEmpr"].ToString(),
                    CidadeEndEmpr = dr["CidadeEndEmpr"].ToString(),
                    CodUFEmpr = dr["CodUFEmpr"].ToString(),
                    CEPEmpr = dr["CEPEmpr"].ToString(),
                    EmailEmpr = dr["EmailEmpr"].ToString(),
                    FlagAtivoEmpr = Convert.ToInt32(dr["FlagAtivoEmpr"]),
                    CodEmprMatriz = Convert.ToInt32(dr["CodEmprMatriz"]),
                    QtdUsers = Convert.ToInt32(dr["QtdUsers"]),
                    DtHrCadEmpr = Convert.ToDateTime(dr["DtHrCadEmpr"]),
                    PrecoPadraoKm = Convert.ToDecimal(dr["PrecoPadraoKm"]),
                    Email = new EmailDTO
                    {
                        ServidorSmtp = dr["ServidorSmtp"].ToString(),
                        Porta = Convert.ToInt32(dr["Porta"]),
                        HabilitaSsl = Convert.ToInt32(dr["HabilitaSsl"]) == 1,
                        UsuarioAutenticacao = dr["UsuarioAutenticacao"].ToString(),
                        SenhaAutenticacao = dr["SenhaAutenticacao"].ToString()
                    }
                });
            }
            return listEmpresas;
        }

        public void InserirEmpresa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // CodEmpr is not in the column list. FlagMatriz and all the SMTP columns are required
            // parameters too, even for a company without mail settings.
            string sql = "INSERT INTO Empresa (CNPJEmpr, RazaoEmpr, NReduzEmpr, Tel1Empr, LogrEndEmpr, NumEndEmpr, ComplEndEmpr, BairroEndEmpr, CidadeEndEmpr, CodUFEmpr, CEPEmpr, EmailEmpr, FlagAtivoEmpr, FlagMatriz, CodEmprMatriz, QtdUsers, DtHrCadEmpr, PrecoPadraoKm, ServidorSmtp, Porta, HabilitaSsl, UsuarioAutenticacao, SenhaAutenticacao)"
                + " VALUES (@CNPJEmpr, @RazaoEmpr, @NReduzEmpr, @Tel1Empr, @LogrEndEmpr, @NumEndEmpr, @ComplEndEmpr, @BairroEndEmpr, @CidadeEndEmpr, @CodUFEmpr, @CEPEmpr, @EmailEmpr, @FlagAtivoEmpr, @FlagMatriz, @CodEmprMatriz, @QtdUsers, @DtHrCadEmpr, @PrecoPadraoKm, @ServidorSmtp, @Porta, @HabilitaSsl, @UsuarioAutenticacao, @SenhaAutenticacao)";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        public void AlterarEmpresa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            // DtHrCadEmpr is not in the SET list, so the registration time stays as inserted while
            // every other column is overwritten.
            string sql = "UPDATE Empresa SET CNPJEmpr = @CNPJEmpr, RazaoEmpr = @RazaoEmpr, NReduzEmpr = @NReduzEmpr, Tel1Empr = @Tel1Empr, LogrEndEmpr = @LogrEndEmpr, NumEndEmpr = @NumEndEmpr,"
                + " ComplEndEmpr = @ComplEndEmpr, BairroEndEmpr = @BairroEndEmpr, CidadeEndEmpr = @CidadeEndEmpr, CodUFEmpr = @CodUFEmpr, CEPEmpr = @CEPEmpr, EmailEmpr = @EmailEmpr,"
                + " FlagAtivoEmpr = @FlagAtivoEmpr, FlagMatriz = @FlagMatriz, CodEmprMatriz = @CodEmprMatriz, QtdUsers = @QtdUsers, PrecoPadraoKm = @PrecoPadraoKm, ServidorSmtp = @ServidorSmtp,"
                + " Porta = @Porta, HabilitaSsl = @HabilitaSsl, UsuarioAutenticacao = @UsuarioAutenticacao, SenhaAutenticacao = @SenhaAutenticacao WHERE CodEmpr = @CodEmpr";
            new AcessoBanco().ExecutarComando(sql, listParams, configuracaoDTO);
        }

        public void DeletarEmpresa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            new AcessoBanco().ExecutarComando("DELETE FROM Empresa WHERE CodEmpr = @CodEmpr", listParams, configuracaoDTO);
        }
    }
}
