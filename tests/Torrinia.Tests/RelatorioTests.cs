/*
 * Checks the HTML strings built by the report BLL classes against rows inserted through the
 * statically imported Banco helpers, matching exact fragments of markup. The constructor fixes the
 * culture to pt-BR, so currency, dates and thousands separators come out as "R$ 12,50",
 * "10/06/2026" and "1.234". Relatorio wraps a one-day RelatorioDTO in a fresh ConfiguracaoDTO for
 * a given company and task-finished flag. The task report test installs a fake HttpContext first,
 * because the link prefix it expects depends on the remote address of the current request.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using Torrinia.BLL;
using Torrinia.DTO;
using Xunit;
using static Torrinia.Tests.Banco;

namespace Torrinia.Tests
{
    public class RelatorioTests
    {
        /// <summary>
        /// Used as both DataInicial and DataFinal, so the period covers this single day only; a row
        /// dated Dia.AddDays(1) falls outside it.
        /// </summary>
        private static readonly DateTime Dia = new DateTime(2026, 6, 10, 14, 0, 0);

        public RelatorioTests()
        {
            // xUnit builds a new instance for every test, so this runs before each one and sets
            // the culture of the running thread.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
        }

        /// <summary>
        /// Smallest request object that lets an HttpContext exist outside a web server: app path
        /// "/", the temp folder as physical path, an empty query and discarded output. Only the
        /// remote address is overridden.
        /// </summary>
        private class Requisicao : SimpleWorkerRequest
        {
            private readonly string endereco;

            public Requisicao(string endereco) : base("/", Path.GetTempPath(), "Relatorio.aspx", "", TextWriter.Null)
            {
                this.endereco = endereco;
            }

            public override string GetRemoteAddress()
            {
                return endereco;
            }
        }

        /// <summary>
        /// A flag of -1 is passed unless a caller picks a status; the second test passes 0 to get
        /// open tasks only. Funcionario and Cliente are empty objects with no fields set.
        /// </summary>
        private static ConfiguracaoDTO Relatorio(int codEmpr, int flagFinalizadaTarefa = -1)
        {
            ConfiguracaoDTO configuracaoDTO = Config();
            configuracaoDTO.Relatorio = new RelatorioDTO
            {
                DataInicial = Dia, DataFinal = Dia, CodEmpr = codEmpr, Funcionario = new FuncionarioDTO(), Cliente = new ClienteDTO(),
                Tarefa = new TarefaDTO { FlagFinalizadaTarefa = flagFinalizadaTarefa }
            };
            return configuracaoDTO;
        }

        [Fact]
        public void RelatorioReembolso_DespesasDoPeriodoComTotal()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            FuncionarioDTO funcionario = NovoFuncionario(codEmpr);
            new TipoDespesaBLL().InserirTipoDespesa(new TipoDespesaDTO { NomeDespesa = "Pedagio", CodEmpr = codEmpr, DtHrCadTipoDespesa = Dia }, Config());
            int codTipo = new TipoDespesaBLL().RetornarTodosTiposDespesas(new TipoDespesaDTO { CodEmpr = codEmpr }, Config()).Single().CodTipoDespesa;
            // The fifth argument decides the status column: 1 is expected as "Autorizado" and 0 as
            // "Não Autorizado". The 100m expense is dated the next day, so the total is 12.50 +
            // 7.25 = 19.75.
            NovaDespesa(codEmpr, funcionario.CodFunc, codTipo, 12.5m, 1, Dia);
            NovaDespesa(codEmpr, funcionario.CodFunc, codTipo, 7.25m, 0, Dia);
            NovaDespesa(codEmpr, funcionario.CodFunc, codTipo, 100m, 1, Dia.AddDays(1));

            string html = new RelatorioBLL().RetornarRelatorioReembolso(Relatorio(codEmpr));
            // Matched character for character, so any change to the emitted markup or date format
            // makes this assertion fail.
            Assert.Contains("<td>" + funcionario.CodFunc + "-" + funcionario.NomeFunc + "</td><td>10/06/2026<td>Pedagio</td><td>Autorizado</td><td>R$ 12,50</tr>", html);
            Assert.Contains("<td>Não Autorizado</td><td>R$ 7,25</tr>", html);
            Assert.Contains("<strong>Total</strong></td><td>R$ 19,75</td>", html);
        }

        [Fact]
        public void RelatorioTarefas_LinkSituacaoDuracaoEDistancia()
        {
            ConfiguracaoDTO configuracaoDTO = Config();
            configuracaoDTO.CodEmpr = NovaEmpresa().CodEmpr;
            FuncionarioDTO funcionario = NovoFuncionario(configuracaoDTO.CodEmpr);
            new ClienteBLL().InserirCliente(new ClienteDTO { NReduzCli = "Padaria", Funcionario = funcionario }, configuracaoDTO);
            int codCli = new ClienteBLL().RetornarTodosClientes(configuracaoDTO).Single().CodCli;
            TarefaDTO feita = NovaTarefa(configuracaoDTO.CodEmpr, funcionario.CodFunc, Dia, codCli);
            feita.DtHrCheckOut = Dia.AddHours(1).AddMinutes(30);
            feita.FlagFinalizadaTarefa = 1;
            new TarefaBLL().AtualizarTarefa(feita, configuracaoDTO);
            // Distancia is written with raw SQL; 1234.4 is expected as "1.234", with no decimals
            // and the pt-BR thousands separator.
            Executar("UPDATE Tarefa SET Distancia = 1234.4 WHERE CodTarefa = " + feita.CodTarefa);
            TarefaDTO aberta = NovaTarefa(configuracaoDTO.CodEmpr, funcionario.CodFunc, Dia, codCli);

            // With remote address "::1" the links are expected to use the relative prefix "../".
            HttpContext.Current = new HttpContext(new Requisicao("::1"));
            string html = new RelatorioBLL().RetornarRelatorioTarefas(Relatorio(configuracaoDTO.CodEmpr));
            Assert.Contains("<tr><td><a href=\"../Tarefa_Action.aspx?id=" + feita.CodTarefa + "\" target=\"_blank\">" + feita.CodTarefa.ToString("000000") + "</a></td>", html);
            Assert.Contains("<td>Finalizada</td><td>" + funcionario.NomeFunc + "</td><td>10/06/2026 14:00:00</td><td>Padaria</td>", html);
            // Check-in 14:00 and check-out 15:30 give a duration of 01:30:00. The open task has no
            // check-out, so it shows " - ", "Indefinido" and distance 0.
            Assert.Contains("<td>10/06/2026 14:00:00</td><td>10/06/2026 15:30:00</td><td>01:30:00</td><td>1.234</td>", html);
            Assert.Contains("<td>Aberta</td>", html);
            Assert.Contains("<td>10/06/2026 14:00:00</td><td> - </td><td>Indefinido</td><td>0</td>", html);

            HttpContext.Current = new HttpContext(new Requisicao("127.0.0.1"));
            // Flag 0 limits the report to open tasks, so the finished task and its "Finalizada"
            // label must be absent.
            html = new RelatorioBLL().RetornarRelatorioTarefas(Relatorio(configuracaoDTO.CodEmpr, 0));
            Assert.Contains("<a href=\"/Torrinia/Tarefa_Action.aspx?id=" + aberta.CodTarefa + "\"", html);
            Assert.DoesNotContain("Finalizada", html);
        }

        [Fact]
        public void QuantidadeUsuarioEmpresa_ContratadaEAtual()
        {
            // The argument 3 is expected in the contracted column and the single inserted user in
            // the current column.
            EmpresaDTO empresa = NovaEmpresa(3);
            NovoUsuario(empresa.CodEmpr, NovoPerfil().CodPerfil);
            RelatorioDTO relatorio = new RelatorioDTO { CodEmpr = empresa.CodEmpr, DataInicial = DateTime.Today, DataFinal = DateTime.Today };
            Assert.Contains("<tr><td>" + empresa.CodEmpr + "</td><td>Torrinia</td><td>3</td><td>1</td></tr>", new RelatorioEmpresaBLL().RetornarQuantidadeUsuarioEmpresa(relatorio, Config()));
        }

        [Fact]
        public void Relatorios_SemDados()
        {
            // The company has no expenses, so the refund report returns an empty string and
            // reports through configuracaoDTO.Erro. The company report instead returns its message
            // as the result; it gets a start date of tomorrow and no end date.
            ConfiguracaoDTO configuracaoDTO = Relatorio(NovaEmpresa().CodEmpr);
            Assert.Equal("", new RelatorioBLL().RetornarRelatorioReembolso(configuracaoDTO));
            Assert.Equal("Não há dados para essa consulta.", configuracaoDTO.Erro);
            RelatorioDTO depois = new RelatorioDTO { CodEmpr = configuracaoDTO.Relatorio.CodEmpr, DataInicial = DateTime.Today.AddDays(1) };
            Assert.Equal("Nenhum dado foi encontrado para essa consulta.", new RelatorioEmpresaBLL().RetornarQuantidadeUsuarioEmpresa(depois, Config()));
        }
    }
}
