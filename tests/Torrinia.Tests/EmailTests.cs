/*
 * Sends a message through the SMTP settings stored with a new company, then checks the delivered
 * content. It also checks the error text returned when there are no recipients. EnviarEmail is
 * expected to return an empty string on success and a message starting with the shown prefix on
 * failure.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torrinia.BLL;
using Torrinia.DTO;
using Xunit;
using static Torrinia.Tests.Banco;

namespace Torrinia.Tests
{
    public class EmailTests
    {
        [Fact]
        public void EnviarEmail_EntregaPeloSmtpDaEmpresaEDevolveOErroSemDestinatario()
        {
            EmpresaDTO empresa = new EmpresaBLL().RetornarEmpresas(new EmpresaDTO { CodEmpr = NovaEmpresa().CodEmpr }, Config()).Single();
            string anexo = Path.GetTempFileName();
            File.WriteAllText(anexo, "relatorio");
            string assunto = Unico("Relatorio ");
            empresa.Email.Destinararios = "a@cliente.test,b@cliente.test";
            empresa.Email.Cc = "gestor@torrinia.test";
            empresa.Email.Assunto = assunto;
            empresa.Email.CorpoEmail = "<b>Olá</b>";
            empresa.Email.EmailHtml = true;
            empresa.Email.Anexos = new List<string> { anexo };

            Assert.Equal("", new EmailBLL().EnviarEmail(empresa));
            string mensagem = Directory.GetFiles("/tmp/torrinia-mail/new").Select(File.ReadAllText).Single(m => m.Contains(assunto));
            Assert.Contains("b@cliente.test", mensagem);
            Assert.Contains("Cc: gestor@torrinia.test", mensagem);
            Assert.Contains("text/html", mensagem);
            Assert.Contains(Path.GetFileName(anexo), mensagem);

            empresa.Email.Destinararios = "";
            empresa.Email.Cc = "";
            Assert.StartsWith("Erro ao enviar o e-mail: ", new EmailBLL().EnviarEmail(empresa));
        }
    }
}
