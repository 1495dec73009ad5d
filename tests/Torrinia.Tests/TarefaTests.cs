/*
 * Runs each task-related BLL against a freshly created company, so filters by company, employee or
 * day see only the rows the test itself inserted. It covers task insert, update, delete and
 * listing filters, attachments with their Base64 form, and route history points. The alias binds
 * AnexoTarefaDTO to the type in the DTO namespace, which is the type passed to AnexoTarefaBLL
 * here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using Torrinia.BLL;
using Torrinia.DTO;
using Xunit;
using static Torrinia.Tests.Banco;
using AnexoTarefaDTO = DTO.AnexoTarefaDTO;

namespace Torrinia.Tests
{
    public class TarefaTests
    {
        private static readonly DateTime Dia = new DateTime(2026, 5, 4, 9, 30, 0);

        [Fact]
        public void Tarefa_InserirRetornarAtualizarDeletar()
        {
            TarefaBLL tarefaBLL = new TarefaBLL();
            int codEmpr = NovaEmpresa().CodEmpr;
            FuncionarioDTO funcionario = NovoFuncionario(codEmpr);
            TarefaDTO tarefa = NovaTarefa(codEmpr, funcionario.CodFunc, Dia);
            // A second task for another employee of the same company; the CodFunc filter must
            // exclude it, or Single throws.
            NovaTarefa(codEmpr, NovoFuncionario(codEmpr).CodFunc, Dia);
            Assert.Equal(tarefa.CodTarefa, tarefaBLL.RetornarTodasTarefas(new TarefaDTO { CodFunc = funcionario.CodFunc }, Config()).Single().CodTarefa);

            tarefa.DtHrCheckIn = Dia.AddHours(1);
            tarefa.DtHrCheckOut = Dia.AddHours(3);
            tarefa.FlagFinalizadaTarefa = 1;
            tarefaBLL.AtualizarTarefa(tarefa, Config());
            TarefaDTO lida = tarefaBLL.RetornarTodasTarefas(new TarefaDTO { CodTarefa = tarefa.CodTarefa }, Config()).Single();
            // Packing the three values into object arrays lets one Equal compare check-in,
            // check-out and the finished flag together.
            Assert.Equal(new object[] { Dia.AddHours(1), Dia.AddHours(3), 1 }, new object[] { lida.DtHrCheckIn, lida.DtHrCheckOut, lida.FlagFinalizadaTarefa });

            tarefaBLL.DeletarTarefa(tarefa, Config());
            // After the delete only the task from the other employee is left for the company.
            Assert.Single(tarefaBLL.RetornarTodasTarefas(new TarefaDTO { CodEmpr = codEmpr }, Config()));
        }

        [Fact]
        public void RetornarTodasTarefas_NaoListaTarefaDeOutroDia()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            int codFunc = NovoFuncionario(codEmpr).CodFunc;
            // 23:59 on the same day must be listed and midnight of the next day must not. The
            // filter DtHrCadTarefa = Dia (09:30) therefore matches the whole date, not the exact
            // time.
            TarefaDTO doDia = NovaTarefa(codEmpr, codFunc, Dia.Date.AddHours(23).AddMinutes(59));
            NovaTarefa(codEmpr, codFunc, Dia.Date.AddDays(1));
            Assert.Equal(new[] { doDia.CodTarefa }, new TarefaBLL().RetornarTodasTarefas(new TarefaDTO { CodEmpr = codEmpr, DtHrCadTarefa = Dia }, Config()).Select(t => t.CodTarefa));
        }

        [Fact]
        public void Tarefas_PorPerfilEPorGestor()
        {
            TarefaBLL tarefaBLL = new TarefaBLL();
            int codEmpr = NovaEmpresa().CodEmpr;
            PerfilDTO perfil = NovoPerfil();
            FuncionarioDTO comPerfil = NovoFuncionario(codEmpr, NovoUsuario(codEmpr, perfil.CodPerfil).CodUsu);
            FuncionarioDTO outro = NovoFuncionario(codEmpr, NovoUsuario(codEmpr, NovoPerfil().CodPerfil).CodUsu);
            TarefaDTO daEquipe = NovaTarefa(codEmpr, comPerfil.CodFunc, Dia);
            TarefaDTO deOutro = NovaTarefa(codEmpr, outro.CodFunc, Dia);
            NovaTarefa(codEmpr, NovoFuncionario(codEmpr).CodFunc, Dia);

            // The filter sets only the company and the user's profile. A task whose employee has
            // another profile, or no user at all, is expected to be left out.
            FuncionarioDTO filtro = new FuncionarioDTO { CodEmpr = codEmpr, Usuario = new UsuarioDTO { Perfil = perfil } };
            Assert.Equal(new[] { daEquipe.CodTarefa }, tarefaBLL.RetornarTarefasPorCodigoPerfil(filtro, Config()).Select(t => t.CodTarefa));
            ConfiguracaoDTO configuracaoDTO = Config();
            configuracaoDTO.ListCodFunc = new List<int> { comPerfil.CodFunc, outro.CodFunc };
            // Equal on sequences also checks order, so the tasks must come back in insertion
            // order.
            Assert.Equal(new[] { daEquipe.CodTarefa, deOutro.CodTarefa }, tarefaBLL.RetornarTarefasFuncionarioPorGestor(codEmpr, configuracaoDTO).Select(t => t.CodTarefa));
            configuracaoDTO.ListCodFunc = new List<int>();
            // An empty employee list gives an empty result, not an error; Erro stays null.
            Assert.Empty(tarefaBLL.RetornarTarefasFuncionarioPorGestor(codEmpr, configuracaoDTO));
            Assert.Null(configuracaoDTO.Erro);
        }

        [Fact]
        public void AnexoTarefa_InserirEditarListarEBase64()
        {
            AnexoTarefaBLL anexoTarefaBLL = new AnexoTarefaBLL();
            int codEmpr = NovaEmpresa().CodEmpr;
            int codTarefa = NovaTarefa(codEmpr, NovoFuncionario(codEmpr).CodFunc, Dia).CodTarefa;
            anexoTarefaBLL.Inserir(new AnexoTarefaDTO { CodTarefa = codTarefa, DocBin = new byte[] { 1, 2, 3 } }, Config());
            anexoTarefaBLL.Inserir(new AnexoTarefaDTO { CodTarefa = codTarefa, DocBin = new byte[] { 9 } }, Config());
            List<AnexoTarefaDTO> anexos = anexoTarefaBLL.Listar(new AnexoTarefaDTO { CodTarefa = codTarefa }, Config());
            Assert.Equal(2, anexos.Count);
            // "AQID" is the Base64 of bytes {1, 2, 3}, the first attachment inserted, not the
            // second one.
            Assert.Equal("AQID", anexoTarefaBLL.GetImageBinaryFromBase64String(codTarefa));

            anexos[0].DocBin = new byte[] { 255, 0 };
            // Editing the first listed attachment changes what the Base64 method returns, so that
            // method reads the same attachment that Listar puts first.
            anexoTarefaBLL.Editar(anexos[0], Config());
            Assert.Equal(Convert.ToBase64String(new byte[] { 255, 0 }), anexoTarefaBLL.GetImageBinaryFromBase64String(codTarefa));
        }

        [Fact]
        public void GetImageBinaryFromBase64String_SemAnexoDevolveVazio()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            // With no attachment the method returns an empty string rather than null.
            Assert.Equal("", new AnexoTarefaBLL().GetImageBinaryFromBase64String(NovaTarefa(codEmpr, NovoFuncionario(codEmpr).CodFunc, Dia).CodTarefa));
        }

        [Fact]
        public void HistoricoTrajeto_PontosDoUsuarioEDaEmpresaNoDia()
        {
            int codEmpr = NovaEmpresa().CodEmpr;
            // Four points: two for user 7 on the test day, one for user 8 on the same day, and one
            // for user 7 on the next day, which must be excluded.
            Executar("INSERT INTO HistoricoTrajeto (CodEmpr, CodUsu, DtHrHistorico, Latitude, Longitude) VALUES (" + codEmpr + ", 7, '2026-05-04 08:00:00', -23.5505199, -46.6333094), ("
                + codEmpr + ", 7, '2026-05-04 18:00:00', -23.56, -46.64), (" + codEmpr + ", 8, '2026-05-04 09:00:00', -22.9, -43.2), (" + codEmpr + ", 7, '2026-05-05 08:00:00', 0, 0)");
            HistoricoTrajetoBLL historicoTrajetoBLL = new HistoricoTrajetoBLL();

            List<HistoricoTrajetoDTO> doUsuario = historicoTrajetoBLL.RetornarHistorico(new HistoricoTrajetoDTO { CodEmpr = codEmpr, CodUsu = 7, DtHrHistorico = Dia }, Config());
            // Only user 7's points for the day, ordered by time: 08:00, then 18:00.
            Assert.Equal(new[] { Dia.Date.AddHours(8), Dia.Date.AddHours(18) }, doUsuario.Select(h => h.DtHrHistorico));
            // Both coordinates must keep all seven decimal places through the round trip.
            Assert.Equal(new[] { -23.5505199m, -46.6333094m }, new[] { doUsuario[0].Latitude, doUsuario[0].Longitude });
            // The company query returns every user's points for the day, 7, 7 and 8, still without
            // the next-day point.
            Assert.Equal(new[] { 7, 7, 8 }, historicoTrajetoBLL.RetornarTrajetoPorFuncionarioEmpresa(new HistoricoTrajetoDTO { CodEmpr = codEmpr, DtHrHistorico = Dia }, Config()).Select(h => h.CodUsu));
        }
    }
}
