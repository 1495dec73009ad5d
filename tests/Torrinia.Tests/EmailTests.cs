using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torrinia.BLL;
using Torrinia.DTO;
using Xunit;

namespace Torrinia.Tests
{
    /// <summary>Needs the SMTP server that setup.sh starts on 127.0.0.1:2525, keeping mail in /tmp/torrinia-mail.</summary>
    public class EmailTests
    {
        [Fact]
        public void EnviarEmail_EntregaPeloSmtpDaEmpresa()
        {
            EmpresaDTO empresa = new EmpresaBLL().RetornarEmpresas(new EmpresaDTO { CodEmpr = Banco.NovaEmpresa().CodEmpr }, Banco.Config()).Single();
            string anexo = Path.GetTempFileName();
            File.WriteAllText(anexo, "relatorio");
            string assunto = Banco.Unico("Relatorio ");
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
        }

        [Fact]
        public void EnviarEmail_SemDestinatarioDevolveOErro()
        {
            EmpresaDTO empresa = Banco.NovaEmpresa();
            empresa.Email.Destinararios = "";
            empresa.Email.Cc = "";
            Assert.StartsWith("Erro ao enviar o e-mail: ", new EmailBLL().EnviarEmail(empresa));
        }
    }
}
