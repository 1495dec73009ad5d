/*
 * Integration tests for clients, client types and expense types, each on a freshly created
 * company. The client and client-type tests pass the company and client codes through
 * ConfiguracaoDTO fields. The expense-type test filters through DTO fields instead. Each test
 * follows insert, read, change and delete.
 */
using System;
using System.Linq;
using Torrinia.BLL;
using Torrinia.DTO;
using Xunit;
using static Torrinia.Tests.Banco;

namespace Torrinia.Tests
{
    public class ClienteTests
    {
        [Fact]
        public void Cliente_InserirRetornarAlterarDeletar()
        {
            ClienteBLL clienteBLL = new ClienteBLL();
            ConfiguracaoDTO configuracaoDTO = Config();
            // Listing, update and delete of clients all read the company from this configuration.
            configuracaoDTO.CodEmpr = NovaEmpresa().CodEmpr;
            FuncionarioDTO responsavel = NovoFuncionario(configuracaoDTO.CodEmpr);
            clienteBLL.InserirCliente(new ClienteDTO { RazaoCli = "Padaria Central", NReduzCli = "Padaria", LatitudeEnd = -23.5m, Funcionario = responsavel }, configuracaoDTO);
            clienteBLL.InserirCliente(new ClienteDTO { RazaoCli = "Mercado", Funcionario = responsavel }, configuracaoDTO);

            Assert.Equal(2, clienteBLL.RetornarTodosClientes(configuracaoDTO).Count);
            // First is expected to be Padaria Central, the first inserted. Its decimal latitude
            // and the joined employee name come back with it.
            ClienteDTO cliente = clienteBLL.RetornarTodosClientes(configuracaoDTO).First();
            Assert.Equal(new object[] { "Padaria Central", -23.5m, responsavel.NomeFunc }, new object[] { cliente.RazaoCli, cliente.LatitudeEnd, cliente.Funcionario.NomeFunc });

            // Setting CodCli narrows the listing to this one client, so the Single and the later
            // Empty both refer only to it.
            configuracaoDTO.CodCli = cliente.CodCli;
            cliente.NReduzCli = "Padoca";
            clienteBLL.AlterarCliente(cliente, configuracaoDTO);
            Assert.Equal("Padoca", clienteBLL.RetornarTodosClientes(configuracaoDTO).Single().NReduzCli);

            clienteBLL.DeletarCliente(cliente, configuracaoDTO);
            Assert.Empty(clienteBLL.RetornarTodosClientes(configuracaoDTO));
            // Back at 0, CodCli no longer filters, and Mercado is the only client left in the
            // company.
            configuracaoDTO.CodCli = 0;
            Assert.Equal("Mercado", clienteBLL.RetornarTodosClientes(configuracaoDTO).Single().RazaoCli);
        }

        [Fact]
        public void TipoCliente_InserirRetornarAtualizarDeletar()
        {
            TipoClienteBLL tipoClienteBLL = new TipoClienteBLL();
            ConfiguracaoDTO configuracaoDTO = Config();
            configuracaoDTO.CodEmpr = NovaEmpresa().CodEmpr;
            tipoClienteBLL.InserirTipoCliente(new TipoClienteDTO { NomeTipoCliente = "Varejo", FlagAtivoTipoCliente = 1, DtHrCadTipoCliente = DateTime.Now, CodEmpr = configuracaoDTO.CodEmpr }, configuracaoDTO);
            // An empty DTO with the company in the configuration lists that company's types, and
            // there is only one.
            TipoClienteDTO tipo = tipoClienteBLL.RetornarTodosTiposClientes(new TipoClienteDTO(), configuracaoDTO).Single();
            Assert.Equal(new object[] { "Varejo", 1 }, new object[] { tipo.NomeTipoCliente, tipo.FlagAtivoTipoCliente });

            tipo.NomeTipoCliente = "Atacado";
            tipoClienteBLL.AtualizarCargo(tipo, configuracaoDTO);
            // The changed type itself is the filter for this read and for the check after the
            // delete.
            Assert.Equal("Atacado", tipoClienteBLL.RetornarTodosTiposClientes(tipo, configuracaoDTO).Single().NomeTipoCliente);

            tipoClienteBLL.DeletarCargo(tipo, configuracaoDTO);
            Assert.Empty(tipoClienteBLL.RetornarTodosTiposClientes(tipo, configuracaoDTO));
        }

        [Fact]
        public void TipoDespesa_InserirRetornarAtualizarDeletar()
        {
            TipoDespesaBLL tipoDespesaBLL = new TipoDespesaBLL();
            int codEmpr = NovaEmpresa().CodEmpr;
            tipoDespesaBLL.InserirTipoDespesa(new TipoDespesaDTO { NomeDespesa = "Pedágio", FlagAtivoTipoDespesa = 1, DtHrCadTipoDespesa = DateTime.Now, CodEmpr = codEmpr }, Config());
            tipoDespesaBLL.InserirTipoDespesa(new TipoDespesaDTO { NomeDespesa = "Almoço", FlagAtivoTipoDespesa = 1, DtHrCadTipoDespesa = DateTime.Now, CodEmpr = codEmpr }, Config());
            // First is the Pedágio type: once it is renamed and deleted, only Almoço is left, as
            // the last assertion checks.
            TipoDespesaDTO tipo = tipoDespesaBLL.RetornarTodosTiposDespesas(new TipoDespesaDTO { CodEmpr = codEmpr }, Config()).First();

            tipo.NomeDespesa = "Estacionamento";
            tipoDespesaBLL.AtualizarDespesa(tipo, Config());
            Assert.Equal("Estacionamento", tipoDespesaBLL.RetornarTodosTiposDespesas(new TipoDespesaDTO { CodTipoDespesa = tipo.CodTipoDespesa }, Config()).Single().NomeDespesa);

            tipoDespesaBLL.DeletarDespesa(tipo, Config());
            Assert.Equal(new[] { "Almoço" }, tipoDespesaBLL.RetornarTodosTiposDespesas(new TipoDespesaDTO { CodEmpr = codEmpr }, Config()).Select(t => t.NomeDespesa));
        }
    }
}
