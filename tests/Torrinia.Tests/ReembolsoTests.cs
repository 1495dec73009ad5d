/*
 * Integration tests for reimbursements, their expenses and their attached documents, each on a new
 * company with new employees. The expense tests cover every filter of ReembolsoDespesasDAO: by
 * company, one employee, a list of employees and expense code, plus the per-day count and code for
 * one expense type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torrinia.BLL;
using Torrinia.DTO;
using Xunit;
using static Torrinia.Tests.Banco;

namespace Torrinia.Tests
{
    public class ReembolsoTests
    {
        /// <summary>
        /// Fixed at 14:00, so AddDays(1) lands on the next calendar day and Dia.Date gives midnight
        /// of the same day.
        /// </summary>
        private static readonly DateTime Dia = new DateTime(2026, 6, 10, 14, 0, 0);

        [Fact]
        public void Reembolso_InserirRetornar()
        {
            ReembolsoBLL reembolsoBLL = new ReembolsoBLL();
            int codEmpr = NovaEmpresa().CodEmpr;
            FuncionarioDTO funcionario = NovoFuncionario(codEmpr);
            reembolsoBLL.InserirReembolso(new ReembolsoDTO { CodEmpr = codEmpr, CodFunc = funcionario.CodFunc, Kilometragem = 42.5m, DtHrCadReembolso = Dia }, Config());
            reembolsoBLL.InserirReembolso(new ReembolsoDTO { CodEmpr = codEmpr, CodFunc = NovoFuncionario(codEmpr).CodFunc, DtHrCadReembolso = Dia }, Config());

            // A Funcionario with CodFunc 0 is expected not to filter, so both of the company's
            // reimbursements come back.
            List<ReembolsoDTO> reembolsos = reembolsoBLL.RetornarReembolsos(new ReembolsoDTO { CodEmpr = codEmpr, Funcionario = new FuncionarioDTO() }, Config());
            Assert.Equal(2, reembolsos.Count);
            ReembolsoDTO doFuncionario = reembolsoBLL.RetornarReembolsos(new ReembolsoDTO { CodEmpr = codEmpr, Funcionario = funcionario }, Config()).Single();
            Assert.Equal(new object[] { 42.5m, funcionario.NomeFunc }, new object[] { doFuncionario.Kilometragem, doFuncionario.Funcionario.NomeFunc });
            // Uses the second listed reimbursement, so the code filter has to pick it over the
            // first.
            ReembolsoDTO porCodigo = new ReembolsoDTO { CodEmpr = codEmpr, CodReembolso = reembolsos[1].CodReembolso, Funcionario = new FuncionarioDTO() };
            Assert.Equal(reembolsos[1].CodFunc, reembolsoBLL.RetornarReembolsos(porCodigo, Config()).Single().CodFunc);
        }

        [Fact]
        public void Despesa_InserirRetornarAtualizarDeletar()
        {
            ReembolsoDespesaBLL despesaBLL = new ReembolsoDespesaBLL();
            int codEmpr = NovaEmpresa().CodEmpr;
            int[] codFuncs = Enumerable.Range(0, 3).Select(i => NovoFuncionario(codEmpr).CodFunc).ToArray();
            foreach (int codFunc in codFuncs)
            {
                // Each employee gets one expense of type 1, value 10 and flag 1, all on Dia.
                NovaDespesa(codEmpr, codFunc, 1, 10m, 1, Dia);
            }
            Assert.Equal(3, despesaBLL.RetornarReembolsoDespesas(new ReembolsoDespesaDTO { CodEmpr = codEmpr }, Config()).Count);
            ConfiguracaoDTO varios = Config();
            varios.HasManyFunc = true;
            // Two of the three employees are listed. The result must equal this list in order,
            // since the DAO orders by expense code and the expenses were inserted in codFuncs
            // order.
            varios.ListCodFunc = new List<int> { codFuncs[0], codFuncs[2] };
            Assert.Equal(varios.ListCodFunc, despesaBLL.RetornarReembolsoDespesas(new ReembolsoDespesaDTO { CodEmpr = codEmpr }, varios).Select(d => d.Funcionario.CodFunc));
            // An empty list with HasManyFunc still set becomes IN (NULL) in the DAO, so no rows
            // come back, and the test expects Erro to stay null.
            varios.ListCodFunc = new List<int>();
            Assert.Empty(despesaBLL.RetornarReembolsoDespesas(new ReembolsoDespesaDTO { CodEmpr = codEmpr }, varios));
            Assert.Null(varios.Erro);

            ReembolsoDespesaDTO despesa = despesaBLL.RetornarReembolsoDespesas(new ReembolsoDespesaDTO { CodEmpr = codEmpr, Funcionario = new FuncionarioDTO { CodFunc = codFuncs[1] } }, Config()).Single();
            despesa.ValorDespesa = 99.9m;
            despesa.LogAcoes = "autorizada";
            despesaBLL.AtualizarDespesa(despesa, Config());
            ReembolsoDespesaDTO lida = despesaBLL.RetornarReembolsoDespesas(new ReembolsoDespesaDTO { CodEmpr = codEmpr, CodReembolsoDespesa = despesa.CodReembolsoDespesa }, Config()).Single();
            // Value and log are changed, while the registration date read back is still Dia.
            Assert.Equal(new object[] { 99.9m, "autorizada", Dia }, new object[] { lida.ValorDespesa, lida.LogAcoes, lida.DtHrCadReembolsoDespesa });

            ConfiguracaoDTO configuracaoDTO = Config();
            // The delete gets the expense code through the configuration as well as through the
            // DTO.
            configuracaoDTO.CodReembolsoDespesa = despesa.CodReembolsoDespesa;
            despesaBLL.DeletarReembolsoDespesa(despesa, configuracaoDTO);
            Assert.Equal(2, despesaBLL.RetornarReembolsoDespesas(new ReembolsoDespesaDTO { CodEmpr = codEmpr }, Config()).Count);
        }

        [Fact]
        public void Quilometragem_QuantidadeECodigoDoDia()
        {
            ReembolsoDespesaBLL despesaBLL = new ReembolsoDespesaBLL();
            int codEmpr = NovaEmpresa().CodEmpr;
            int codFunc = NovoFuncionario(codEmpr).CodFunc;
            NovaDespesa(codEmpr, codFunc, 8, 5m, 1, Dia);
            NovaDespesa(codEmpr, codFunc, 7, 30m, 1, Dia);
            NovaDespesa(codEmpr, codFunc, 7, 40m, 1, Dia.AddDays(1));
            // Only one expense matches: the value-5 one is type 8, and the value-40 one is on the
            // next day. The count is therefore 1, and the code found belongs to the value-30
            // expense.
            ReembolsoDespesaDTO filtro = new ReembolsoDespesaDTO { CodDespesa = 7, DtHrCadReembolsoDespesa = Dia.Date, Funcionario = new FuncionarioDTO { CodFunc = codFunc } };

            Assert.Equal(1, despesaBLL.RetornarQtdDespesaQuilometragem(filtro, Config()));
            int codigo = despesaBLL.RetornarCodigoDespesaQuilometragemDia(filtro, Config());
            Assert.Equal(30m, despesaBLL.RetornarReembolsoDespesas(new ReembolsoDespesaDTO { CodEmpr = codEmpr, CodReembolsoDespesa = codigo }, Config()).Single().ValorDespesa);
        }

        [Fact]
        public void Documento_InserirRetornarDeletar()
        {
            DocumentoBLL documentoBLL = new DocumentoBLL();
            // A random reimbursement code from 1000000 up to int.MaxValue minus one keeps this
            // test's documents apart from other rows.
            int codReembolso = new Random().Next(1000000, int.MaxValue);
            documentoBLL.InserirAnexoReemBolso(new DocumentoDTO { CodReembolso = codReembolso, NomeAnexo = "nota.pdf", UrlAnexo = "/docs/nota.pdf", AnexoBin = new byte[] { 1, 2 } }, Config());
            documentoBLL.InserirAnexoReemBolso(new DocumentoDTO { CodReembolso = codReembolso, NomeAnexo = "recibo.pdf" }, Config());
            List<DocumentoDTO> documentos = documentoBLL.RetornarAnexosReembolso(new DocumentoDTO { CodReembolso = codReembolso }, Config());
            Assert.Equal(new[] { "nota.pdf", "recibo.pdf" }, documentos.Select(d => d.NomeAnexo));
            // Looking up by AnexoReembolso alone returns the first document with its bytes. The
            // second document was inserted without AnexoBin.
            Assert.Equal(new byte[] { 1, 2 }, documentoBLL.RetornarAnexosReembolso(new DocumentoDTO { AnexoReembolso = documentos[0].AnexoReembolso }, Config()).Single().AnexoBin);

            documentoBLL.DeletarAnexoReembolso(documentos[0], Config());
            Assert.Equal(new[] { "recibo.pdf" }, documentoBLL.RetornarAnexosReembolso(new DocumentoDTO { CodReembolso = codReembolso }, Config()).Select(d => d.NomeAnexo));
        }
    }
}
