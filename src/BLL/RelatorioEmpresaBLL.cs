/*
 * Builds an HTML table that sets each company's contracted user count beside its current count,
 * from rows RelatorioEmpresaDAO returns. Every filter is optional: a nonzero company code and any
 * date bound other than DateTime.MinValue become parameters. The company filter also sets
 * HasCodEmpr on the configuration passed to the DAO. With no rows, it returns a message text in
 * place of the table rather than setting Erro.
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
    public class RelatorioEmpresaBLL
    {
        public string RetornarQuantidadeUsuarioEmpresa(RelatorioDTO relatorioDTO, ConfiguracaoDTO configuracaoDTO) { 
            List<ParamDTO> listParams = new List<ParamDTO>();
            
            //Validando parametros
            if(relatorioDTO.CodEmpr != 0){
                listParams.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = relatorioDTO.CodEmpr });
                // This method only sets the flag to true and never clears it, so a configuration
                // object reused from an earlier call keeps whatever value it had.
                configuracaoDTO.HasCodEmpr = true;
            }

            // Each bound is independent, and an unset one leaves that side of the range open. A
            // set bound is widened to the start or end of its day.
            if (relatorioDTO.DataInicial != DateTime.MinValue)
                listParams.Add(new ParamDTO() { NomeParametro = "@DataInicial", ValorParametro = relatorioDTO.DataInicial.ToString("yyyy-MM-dd") + " 00:00:00" });

            if (relatorioDTO.DataFinal != DateTime.MinValue)
                listParams.Add(new ParamDTO() { NomeParametro = "@DataFinal", ValorParametro = relatorioDTO.DataFinal.ToString("yyyy-MM-dd") + " 23:59:59" });


            DataTable dtResultado = new RelatoriosEmpresaDAO().RetornarQuantidadeUsuariosEmpresa(listParams, configuracaoDTO);
            if (dtResultado.Rows.Count > 0)
            {
                StringBuilder tabelaHtml = new StringBuilder();
                tabelaHtml.Append("<table class=\"table table-striped table-hover\">");
                tabelaHtml.Append("<thead>");
                tabelaHtml.Append("<th>Código da Empresa</th>");
                tabelaHtml.Append("<th>Empresa</th>");
                tabelaHtml.Append("<th>Qtd. Usuarios Contratado</th>");
                tabelaHtml.Append("<th>Qtd. Usuários Atual</th>");
                tabelaHtml.Append("</thead>");
                tabelaHtml.Append("<tbody>");

                foreach (DataRow dr in dtResultado.Rows)
                {
                    tabelaHtml.Append("<tr>");
                    // Code and counts are written without encoding. The current-count column is
                    // read by a name that contains a space.
                    tabelaHtml.Append("<td>" + dr["CodEmpr"].ToString() + "</td>");
                    tabelaHtml.Append("<td>" + System.Web.HttpUtility.HtmlEncode(dr["NReduzEmpr"].ToString()) + "</td>");
                    tabelaHtml.Append("<td>" + dr["QtdUsers"].ToString() + "</td>");
                    tabelaHtml.Append("<td>" + dr["Qtd Atual"].ToString() + "</td>");
                    tabelaHtml.Append("</tr>");
                }

                tabelaHtml.Append("</tbody>");
                tabelaHtml.Append("</table>");

                return tabelaHtml.ToString();
            }
            else
            {
                // The caller gets non-empty text in both cases, so an empty string cannot serve as
                // the no-data signal here.
                return "Nenhum dado foi encontrado para essa consulta.";
            }
 
        }
    }
}
