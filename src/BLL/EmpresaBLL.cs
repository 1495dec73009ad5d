/*
 * Turns company DTOs into named parameter lists and passes them, with the ConfiguracaoDTO, to
 * EmpresaDAO for select, insert, update and delete. The select path adds optional filters and
 * records which ones are present by setting flags on the caller's ConfiguracaoDTO, which the DAO
 * receives with the list. Insert and update send the full set of company and SMTP fields,
 * converting some values on the way. Update and delete locate the row by CodEmpr. The empresaDAO
 * field is reassigned by every method except InserirEmpresa, which uses a local instance.
 */
using System.Collections.Generic;
using System.Web;
using Torrinia.DAO;
using Torrinia.DataBase.DTO;

namespace Torrinia.BLL
{
    public class EmpresaBLL
    {
        /// <summary>
        /// Replaced by a new EmpresaDAO in each method that uses it, so it carries no data between
        /// calls.
        /// </summary>
        private EmpresaDAO empresaDAO;

        public List<Torrinia.DTO.EmpresaDTO> RetornarEmpresas(Torrinia.DTO.EmpresaDTO empresaDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTOList = new List<ParamDTO>();
            // CodEmpr and CodEmprMatriz each set their flag to true or false on every call, so a
            // reused configuracaoDTO matches this request. For example, CodEmpr 7 with
            // CodEmprMatriz 0 yields only @CodEmpr, with HasCodEmpr true and HasCodMatriz false.
            if (empresaDTO.CodEmpr != 0)
            {
                configuracaoDTO.HasCodEmpr = true;
                paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = empresaDTO.CodEmpr });
            }
            else
            {
                configuracaoDTO.HasCodEmpr = false;
            }

            if (empresaDTO.CodEmprMatriz != 0)
            {
                paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodEmprMatriz", ValorParametro = empresaDTO.CodEmprMatriz });
                configuracaoDTO.HasCodMatriz = true;
            }
            else
            {
                configuracaoDTO.HasCodMatriz = false;
            }
            // Only a FlagAtivoEmpr of exactly 1 adds the filter. HasFlagAtivoEmpr is set to true
            // here but never set to false, so for any other value it keeps whatever the caller's
            // configuracaoDTO already held.
            if (empresaDTO.FlagAtivoEmpr == 1)
            {
                paramDTOList.Add(new ParamDTO() { NomeParametro = "@FlagAtivoEmpr", ValorParametro = empresaDTO.FlagAtivoEmpr });
                configuracaoDTO.HasFlagAtivoEmpr = true;
            }

            empresaDAO = new EmpresaDAO();
            return empresaDAO.SelecionarEmpresas(paramDTOList, configuracaoDTO);
        }

        public void InserirEmpresa(Torrinia.DTO.EmpresaDTO empresaDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTOList = new List<ParamDTO>();

            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CNPJEmpr", ValorParametro = empresaDTO.CnpjEmpr});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@RazaoEmpr", ValorParametro = empresaDTO.RazaoEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@NReduzEmpr", ValorParametro = empresaDTO.NReduzEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@Tel1Empr", ValorParametro = empresaDTO.Tel1Empr});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@LogrEndEmpr", ValorParametro = empresaDTO.LogrEndEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@NumEndEmpr", ValorParametro = empresaDTO.NumEndEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@ComplEndEmpr", ValorParametro = empresaDTO.ComplEndEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@BairroEndEmpr", ValorParametro = empresaDTO.BairroEndEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CidadeEndEmpr", ValorParametro = empresaDTO.CidadeEndEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodUFEmpr", ValorParametro = empresaDTO.CodUFEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CEPEmpr", ValorParametro = empresaDTO.CEPEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@EmailEmpr", ValorParametro = empresaDTO.EmailEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@FlagAtivoEmpr", ValorParametro = empresaDTO.FlagAtivoEmpr});
            // FlagMatriz is always sent as 0, whatever the DTO holds, while CodEmprMatriz is taken
            // from the DTO.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@FlagMatriz", ValorParametro = 0});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodEmprMatriz", ValorParametro = empresaDTO.CodEmprMatriz });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@QtdUsers", ValorParametro = empresaDTO.QtdUsers });
            // The registration time is sent as a string in year-month-day order, with a four-digit
            // year, a 24-hour clock and seconds, rather than as a DateTime.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@DtHrCadEmpr", ValorParametro = empresaDTO.DtHrCadEmpr.ToString("yyyy-MM-dd HH:mm:ss") });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@PrecoPadraoKm", ValorParametro = empresaDTO.PrecoPadraoKm });
            // Email must be non-null, because its SMTP fields are read directly.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@ServidorSmtp", ValorParametro = empresaDTO.Email.ServidorSmtp });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@Porta", ValorParametro = empresaDTO.Email.Porta});
            // The bool SSL setting is sent as 1 or 0.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@HabilitaSsl", ValorParametro = empresaDTO.Email.HabilitaSsl ? 1 : 0 });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@UsuarioAutenticacao", ValorParametro = empresaDTO.Email.UsuarioAutenticacao });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@SenhaAutenticacao", ValorParametro = empresaDTO.Email.SenhaAutenticacao });
            // This method uses a local EmpresaDAO instead of the empresaDAO field.
            EmpresaDAO empresaDAO = new EmpresaDAO();
            empresaDAO.InserirEmpresa(paramDTOList, configuracaoDTO);
        }

        public void AlterarEmpresa(Torrinia.DTO.EmpresaDTO empresaDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> paramDTOList = new List<ParamDTO>();

            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CNPJEmpr", ValorParametro = empresaDTO.CnpjEmpr});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@RazaoEmpr", ValorParametro = empresaDTO.RazaoEmpr});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@NReduzEmpr", ValorParametro = empresaDTO.NReduzEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@Tel1Empr", ValorParametro = empresaDTO.Tel1Empr});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@LogrEndEmpr", ValorParametro = empresaDTO.LogrEndEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@NumEndEmpr", ValorParametro = empresaDTO.NumEndEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@ComplEndEmpr", ValorParametro = empresaDTO.ComplEndEmpr});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@BairroEndEmpr", ValorParametro = empresaDTO.BairroEndEmpr});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CidadeEndEmpr", ValorParametro = empresaDTO.CidadeEndEmpr});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodUFEmpr", ValorParametro = empresaDTO.CodUFEmpr});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CEPEmpr", ValorParametro = empresaDTO.CEPEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@EmailEmpr", ValorParametro = empresaDTO.EmailEmpr });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@FlagAtivoEmpr", ValorParametro = empresaDTO.FlagAtivoEmpr});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@FlagMatriz", ValorParametro = 0});
            // On update, FlagMatriz and CodEmprMatriz are both fixed at 0, so any matriz code on
            // the DTO is not written. No registration time is sent.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodEmprMatriz", ValorParametro = 0 });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@QtdUsers", ValorParametro = empresaDTO.QtdUsers });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@PrecoPadraoKm", ValorParametro = empresaDTO.PrecoPadraoKm });
            // CodEmpr, which the insert list does not include, identifies the company to change.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = empresaDTO.CodEmpr});
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@ServidorSmtp", ValorParametro = empresaDTO.Email.ServidorSmtp });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@Porta", ValorParametro = empresaDTO.Email.Porta });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@HabilitaSsl", ValorParametro = empresaDTO.Email.HabilitaSsl ? 1 : 0 });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@UsuarioAutenticacao", ValorParametro = empresaDTO.Email.UsuarioAutenticacao });
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@SenhaAutenticacao", ValorParametro = empresaDTO.Email.SenhaAutenticacao });
            empresaDAO = new EmpresaDAO();
            empresaDAO.AlterarEmpresa(paramDTOList, configuracaoDTO);
        }

        public void DeletarEmpresa(Torrinia.DTO.EmpresaDTO empresaDTO, Torrinia.DTO.ConfiguracaoDTO configuracaoDTO)
        {
            empresaDAO = new EmpresaDAO();
            List<ParamDTO> paramDTOList = new List<ParamDTO>();
            // Only CodEmpr is sent, and a DTO with CodEmpr 0 still passes 0 to the DAO.
            paramDTOList.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = empresaDTO.CodEmpr});
            empresaDAO.DeletarEmpresa(paramDTOList, configuracaoDTO);
        }

    }
}
