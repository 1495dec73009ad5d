/*
 * Checks insert, read, update and delete of companies, including the SMTP data stored with each
 * one and the link from branches to their parent through CodEmprMatriz.
 */
using System.Linq;
using Torrinia.BLL;
using Torrinia.DTO;
using Xunit;
using static Torrinia.Tests.Banco;

namespace Torrinia.Tests
{
    public class EmpresaTests
    {
        [Fact]
        public void Empresa_InserirRetornarAlterarDeletar()
        {
            EmpresaBLL empresaBLL = new EmpresaBLL();
            // A parent first, then an active branch and an inactive branch with flag 0, all with
            // QtdUsers 5.
            EmpresaDTO matriz = NovaEmpresa(5);
            EmpresaDTO filial = NovaEmpresa(5, matriz.CodEmpr);
            EmpresaDTO inativa = NovaEmpresa(5, matriz.CodEmpr, 0);

            EmpresaDTO lida = empresaBLL.RetornarEmpresas(new EmpresaDTO { CodEmpr = matriz.CodEmpr }, Config()).Single();
            Assert.Equal(new[] { "Sala 1", "Centro" }, new[] { lida.ComplEndEmpr, lida.BairroEndEmpr });
            Assert.Equal(new object[] { "127.0.0.1", 2525, "envio@torrinia.test" }, new object[] { lida.Email.ServidorSmtp, lida.Email.Porta, lida.Email.UsuarioAutenticacao });
            // Filtering by CodEmprMatriz returns both branches, active or not, in the order they
            // were created.
            Assert.Equal(new[] { filial.CodEmpr, inativa.CodEmpr }, empresaBLL.RetornarEmpresas(new EmpresaDTO { CodEmprMatriz = matriz.CodEmpr }, Config()).Select(e => e.CodEmpr));
            // Adding FlagAtivoEmpr 1 drops the branch created with flag 0.
            Assert.Equal(new[] { filial.CodEmpr }, empresaBLL.RetornarEmpresas(new EmpresaDTO { CodEmprMatriz = matriz.CodEmpr, FlagAtivoEmpr = 1 }, Config()).Select(e => e.CodEmpr));

            lida.NReduzEmpr = "Nova";
            lida.QtdUsers = 7;
            lida.Email.Porta = 587;
            empresaBLL.AlterarEmpresa(lida, Config());
            EmpresaDTO alterada = empresaBLL.RetornarEmpresas(new EmpresaDTO { CodEmpr = matriz.CodEmpr }, Config()).Single();
            // The update stores the new short name, user quota and SMTP port, while untouched
            // fields such as BairroEndEmpr keep their values.
            Assert.Equal(new object[] { "Nova", 7, 587, "Centro" }, new object[] { alterada.NReduzEmpr, alterada.QtdUsers, alterada.Email.Porta, alterada.BairroEndEmpr });

            empresaBLL.DeletarEmpresa(alterada, Config());
            Assert.Empty(empresaBLL.RetornarEmpresas(new EmpresaDTO { CodEmpr = matriz.CodEmpr }, Config()));
        }
    }
}
