/*
 * Builds two HTML report tables, one of expense reimbursements and one of tasks, from rows a
 * RelatorioDAO returns. Each public method turns the filters in configuracaoDTO.Relatorio into a
 * list of named parameters, adding the optional ones only when their value is set. It then fetches
 * a DataTable and writes one table row per data row. When no rows come back, the method puts a
 * message in configuracaoDTO.Erro and returns an empty string. The private helpers format task
 * status, check-in and check-out times and the time between them for the task table.
 */
using System;
using System.Collections.Generic;
using Torrinia.DAO;
using Torrinia.DataBase.DTO;
using System.Data;
using Torrinia.DTO;
using System.Text;
using Torrinia.Utilitarios;

namespace Torrinia.BLL
{
    public class RelatorioBLL
    {
        /// <summary>
        /// Each report method overwrites this with a new RelatorioDAO just before its query, so the
        /// DAO used is the one created in that call.
        /// </summary>
        RelatorioDAO relatorioDAO;

        /// <summary>
        /// Requires configuracaoDTO.Relatorio and its Funcionario to be non-null, since both are
        /// read without checks. The result is either the whole table markup or an empty string.
        /// </summary>
        public string RetornarRelatorioReembolso(ConfiguracaoDTO configuracaoDTO) {
            // Running sum of the row amounts, printed in the closing Total row; rows with a null
            // ValorDespesa add 0.
            double total = 0.0;
            List<ParamDTO> listParams = new List<ParamDTO>();
            
            // Dates are sent as text with fixed times so the range covers whole days: a
            // DataInicial and DataFinal on the same day give 00:00:00 and 23:59:59 of that day.
            listParams.Add(new ParamDTO() { NomeParametro = "@DataInicial", ValorParametro = configuracaoDTO.Relatorio.DataInicial.ToString("yyyy-MM-dd") + " 00:00:00" });
            listParams.Add(new ParamDTO() { NomeParametro = "@DataFinal", ValorParametro = configuracaoDTO.Relatorio.DataFinal.ToString("yyyy-MM-dd") + " 23:59:59"});

            // A code of 0 means no filter, so the parameter is left out and the list carries only
            // the filters that were set.
            if (configuracaoDTO.Relatorio.CodEmpr != 0) {
                listParams.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = configuracaoDTO.Relatorio.CodEmpr });
            }

            if (configuracaoDTO.Relatorio.Funcionario.CodFunc != 0) {
                listParams.Add(new ParamDTO() { NomeParametro = "@CodFunc", ValorParametro = configuracaoDTO.Relatorio.Funcionario.CodFunc });
            }

            relatorioDAO = new RelatorioDAO();
            // An empty table goes to the else branch, which records the no-data message instead of
            // building markup.
            DataTable dtResultado = relatorioDAO.RetornarReembolsos(listParams, configuracaoDTO);
            if (dtResultado.Rows.Count > 0) {
                StringBuilder tabelaHtml = new StringBuilder();
                tabelaHtml.Append("<table class=\"table table-striped table-hover\">");
                tabelaHtml.Append("<thead>");
                tabelaHtml.Append("<th>Nome do Funcionário</th>");
                tabelaHtml.Append("<th>Data de Lançamento</th>");
                tabelaHtml.Append("<th>Despesa</th>");
                tabelaHtml.Append("<th>Status</th>"); 
                tabelaHtml.Append("<th>Valor</th>");
                tabelaHtml.Append("</thead>");
                tabelaHtml.Append("<tbody>");

                foreach (DataRow dr in dtResultado.Rows)
                {
                    tabelaHtml.Append("<tr>");
                    // Code and name are encoded separately and joined by a hyphen, so code 7 with
                    // name A&B becomes 7-A&amp;B.
                    tabelaHtml.Append("<td>" + System.Web.HttpUtility.HtmlEncode(dr["CodFunc"].ToString()) + "-" + System.Web.HttpUtility.HtmlEncode(dr["NomeFunc"].ToString()) + "</td>");
                    // Shows the date only, in day/month/year order. Convert.ToDateTime parses the
                    // row's text, so a null value, which becomes an empty string, throws here.
                    tabelaHtml.Append("<td>" + Convert.ToDateTime(dr["DtHrCadReembolsoDespesa"].ToString()).ToString("dd/MM/yyyy"));
                    tabelaHtml.Append("<td>" + System.Web.HttpUtility.HtmlEncode(dr["NomeDespesa"].ToString()) + "</td>");
                    // Only the text "0" reads as not authorized; any other value, including an
                    // empty one from a null column, shows Autorizado.
                    tabelaHtml.Append("<td>" + ((dr["FlagAutorizado"].ToString().Equals("0")) ? "Não Autorizado" : "Autorizado") + "</td>");
                    // A null amount counts as 0 both in its cell and in the total.
                    double valorDespesa = !dr["ValorDespesa"].Equals(DBNull.Value) ? Convert.ToDouble(dr["ValorDespesa"]) : 0;
                    // The "c" format takes the currency symbol and separators from the current
                    // culture.
                    tabelaHtml.Append("<td>" + valorDespesa.ToString("c"));
                    tabelaHtml.Append("</tr>");
                    total += valorDespesa;
                }

                // The label cell spans the first four columns so the total sits under the Valor
                // column.
                tabelaHtml.Append("<tr><td style=\"text-align: right\" colspan=\"4\"><strong>Total</strong></td><td>" + total.ToString("c") + "</td></tr>");
                tabelaHtml.Append("</tbody>");
                tabelaHtml.Append("</table>");

                return tabelaHtml.ToString();
            }
            else
            {
                // Callers read Erro to tell this empty result apart from a table.
                configuracaoDTO.Erro = "Não há dados para essa consulta.";
                return "";
            }
        }

        /// <summary>
        /// Follows the same flow as the reimbursement report, with two more optional filters:
        /// client and finished status. Relatorio's Funcionario, Cliente and Tarefa must be
        /// non-null, and reading the request address needs a current HTTP context.
        /// </summary>
        public string RetornarRelatorioTarefas(ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParams = new List<ParamDTO>();
            
            listParams.Add(new ParamDTO(){NomeParametro = "@DataInicial", ValorParametro = configuracaoDTO.Relatorio.DataInicial.ToString("yyyy-MM-dd") + " 00:00:00" });
            listParams.Add(new ParamDTO() { NomeParametro = "@DataFinal", ValorParametro = configuracaoDTO.Relatorio.DataFinal.ToString("yyyy-MM-dd") + " 23:59:59" });

            if (configuracaoDTO.Relatorio.CodEmpr != 0) {
                listParams.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = configuracaoDTO.Relatorio.CodEmpr });
            }

            if (configuracaoDTO.Relatorio.Funcionario.CodFunc != 0) {
                listParams.Add(new ParamDTO() { NomeParametro = "@CodFunc", ValorParametro = configuracaoDTO.Relatorio.Funcionario.CodFunc });
            }

            if (configuracaoDTO.Relatorio.Cliente.CodCli != 0) {
                listParams.Add(new ParamDTO() { NomeParametro = "@CodCli", ValorParametro = configuracaoDTO.Relatorio.Cliente.CodCli });
            }

            // -1 means any status. Any other value, such as 0 or 1, is passed on as a filter.
            if(configuracaoDTO.Relatorio.Tarefa.FlagFinalizadaTarefa != -1){
                listParams.Add(new ParamDTO(){NomeParametro = "@FlagFinalizadaTarefa", ValorParametro = configuracaoDTO.Relatorio.Tarefa.FlagFinalizadaTarefa});
            }

            relatorioDAO = new RelatorioDAO();
            DataTable dtResultado = relatorioDAO.RetornarTarefas(listParams, configuracaoDTO);
            if (dtResultado.Rows.Count > 0)
            {
                StringBuilder tabelaHtml = new StringBuilder();
                tabelaHtml.Append("<table class=\"table table-striped table-hover\">");
                tabelaHtml.Append("<thead>");
                tabelaHtml.Append("<th>Tarefa</th>");
                tabelaHtml.Append("<th>Descrição</th>");
                tabelaHtml.Append("<th>Status</th>");
                tabelaHtml.Append("<th>Funcionário</th>");
                tabelaHtml.Append("<th>Data de Lançamento</th>");
                tabelaHtml.Append("<th>Cliente</th>");
                tabelaHtml.Append("<th>Data/Hora Check-In</th>");
                tabelaHtml.Append("<th>Data/Hora Check-Out</th>");                
                tabelaHtml.Append("<th>Duração</th>");
                tabelaHtml.Append("<th>Distância (Metros)</th>");
                tabelaHtml.Append("</thead>");
                tabelaHtml.Append("<tbody>");

                foreach (DataRow dr in dtResultado.Rows)
                {
                    tabelaHtml.Append("<tr>");
                    // When the request comes from the IPv6 loopback address, the link is relative
                    // to the page; otherwise it uses an absolute path. Both open the task in a new
                    // tab.
                    if (System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"].Equals("::1"))
                    {
                        // The link carries the raw task code, while the visible text is padded to
                        // six digits: code 42 shows as 000042.
                        tabelaHtml.Append("<td><a href=\"../Tarefa_Action.aspx?id=" + dr["CodTarefa"].ToString() + "\" target=\"_blank\">" + dr["CodTarefa"].ToString().PadLeft(6, '0') + "</a></td>");
                    }
                    else
                    {
                        tabelaHtml.Append("<td><a href=\"/Torrinia/Tarefa_Action.aspx?id=" + dr["CodTarefa"].ToString() + "\" target=\"_blank\">" + dr["CodTarefa"].ToString().PadLeft(6, '0') + "</a></td>");
                    }
                    tabelaHtml.Append("<td>" + System.Web.HttpUtility.HtmlEncode(dr["DescricaoTarefa"].ToString()) + "</td>");
                    // Values other than 0 and 1 leave this cell empty.
                    tabelaHtml.Append("<td>" + RetornarNomeStatusTarefa(dr["FlagFinalizadaTarefa"].ToString()) + "</td>");
                    tabelaHtml.Append("<td>" + System.Web.HttpUtility.HtmlEncode(dr["NomeFunc"].ToString()) + "</td>");
                    // Unlike the other date cells, this one uses DateTime's default
                    // culture-dependent text rather than a fixed pattern.
                    tabelaHtml.Append("<td>" + Convert.ToDateTime(dr["DtHrCadTarefa"].ToString()) + "</td>");
                    tabelaHtml.Append("<td>" + System.Web.HttpUtility.HtmlEncode(dr["NReduzCli"].ToString()) + "</td>");
                    // An empty or minimum-value time shows as " - ".
                    tabelaHtml.Append("<td>" + VerificarData(dr["DtHrCheckIn"].ToString()) + "</td>");
                    tabelaHtml.Append("<td>" + VerificarData(dr["DtHrCheckOut"].ToString()) + "</td>");
                    // Computed from the same two raw texts, so it shows Indefinido whenever either
                    // cell shows " - ".
                    tabelaHtml.Append("<td>" + RetornarTempoDuracao(dr["DtHrCheckIn"].ToString(), dr["DtHrCheckOut"].ToString()) + "</td>");
                    // A null distance counts as 0. "n0" rounds to a whole number with group
                    // separators, so 1234.6 shows as 1,235 under an en-US culture.
                    tabelaHtml.Append("<td>" + ((!dr["Distancia"].Equals(DBNull.Value)) ? Convert.ToDouble(dr["Distancia"]) : 0).ToString("n0") + "</td>");
                    tabelaHtml.Append("</tr>");
                }

                tabelaHtml.Append("</tbody>");
                tabelaHtml.Append("</table>");

                return tabelaHtml.ToString();
            }
            else
            {
                configuracaoDTO.Erro = "Não há dados para essa consulta.";
                return "";
            }
        }

        /// <summary>
        /// Maps the status flag text to a label: "1" to Finalizada, "0" to Aberta, anything else to
        /// an empty string.
        /// </summary>
        private string RetornarNomeStatusTarefa(string status)
        {
            switch (status)
            {
                case "1":
                    return "Finalizada";
                case "0":
                    return "Aberta";
                default:
                    return "";
            }
        }

        /// <summary>
        /// A null column arrives as an empty string, and an unset DateTime as DateTime.MinValue's
        /// text in the current culture; both give " - ". Any other text must parse as a date, or
        /// Convert.ToDateTime throws.
        /// </summary>
        private string VerificarData(string data) {
            if (data.Equals("") || data.Equals(DateTime.MinValue.ToString()))
                return " - ";

            return Convert.ToDateTime(data).ToString("dd/MM/yyyy HH:mm:ss");
        }

        /// <summary>
        /// Returns check-out minus check-in as TimeSpan text. Both values pass through
        /// VerificarData first, so a non-empty value that cannot be parsed throws there before
        /// TryParse runs.
        /// </summary>
        private string RetornarTempoDuracao(string dataHoraCheckIn, string dataHoraCheckout) {
            if (VerificarData(dataHoraCheckIn).Equals(" - ") || VerificarData(dataHoraCheckout).Equals(" - ")) return "Indefinido";

            DateTime checkIn, checkOut;
            //Converte parametros para DateTime
            if (DateTime.TryParse(dataHoraCheckIn, out checkIn) && DateTime.TryParse(dataHoraCheckout, out checkOut)) {
                // TimeSpan text is [-][d.]hh:mm:ss. Check-in 08:00:00 and check-out 09:30:15 on
                // the same day give 01:30:15, and a check-out 26 hours later gives 1.02:00:00. A
                // check-out before the check-in gives a negative value.
                return checkOut.Subtract(checkIn).ToString();
            }
            else {
                return "Indefinido";
            }
        }
    }
}
