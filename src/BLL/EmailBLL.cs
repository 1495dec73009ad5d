/*
 * Builds and sends one SMTP message from the e-mail settings held on an EmpresaDTO, and reports
 * the outcome as a string: empty on success, or a prefixed error message. Every exception raised
 * while building or sending is caught and turned into that text instead of propagating, including
 * a null Destinararios or Cc string that fails on Split.
 */
using System.Net.Mail;
using System.Net;
using Torrinia.DAO;
using Torrinia.DTO;
namespace Torrinia.BLL
{
    public class EmailBLL
    {

        public string EnviarEmail(EmpresaDTO empresaDTO)
        {
            try
            {
                MailMessage mensagem = new MailMessage();
                // Address lists are comma separated. A list that ends in a comma, or has two
                // commas in a row, produces empty entries, and those are skipped below. An empty
                // Cc string splits into a single empty entry and adds no copy.
                string[] emailTos = empresaDTO.Email.Destinararios.Split(',');
                string[] emailCcs = empresaDTO.Email.Cc.Split(',');

                if (emailTos.Length > 0)
                {
                    foreach (string emailTo in emailTos)
                    {
                        if (emailTo != "")
                        {
                            mensagem.To.Add(emailTo);
                        }
                    }
                }

                if (emailCcs.Length > 0)
                {
                    foreach (string emailCc in emailCcs)
                    {
                        if (emailCc != "")
                        {
                            mensagem.CC.Add(emailCc);
                        }
                    }
                }
                mensagem.Subject = empresaDTO.Email.Assunto;
                mensagem.IsBodyHtml = empresaDTO.Email.EmailHtml;
                mensagem.Body = empresaDTO.Email.CorpoEmail;
                // The sender is the authentication user lowercased and trimmed, while the
                // credentials below use the same value unchanged.
                mensagem.From = new MailAddress(empresaDTO.Email.UsuarioAutenticacao.ToLower().Trim());
                if (empresaDTO.Email.Anexos != null)
                {
                    if (empresaDTO.Email.Anexos.Count > 0)
                    {
                        for (int c = 0; c < empresaDTO.Email.Anexos.Count; c++)
                        {
                            // The Attachment constructor treats each Anexos entry as a file name.
                            mensagem.Attachments.Add(new Attachment(empresaDTO.Email.Anexos[c]));
                        }
                    }
                }

                SmtpClient smtp = new SmtpClient(empresaDTO.Email.ServidorSmtp, empresaDTO.Email.Porta);
                smtp.EnableSsl = empresaDTO.Email.HabilitaSsl;
                smtp.UseDefaultCredentials = false;
                smtp.Credentials = new NetworkCredential(empresaDTO.Email.UsuarioAutenticacao, empresaDTO.Email.SenhaAutenticacao);
                smtp.Send(mensagem);
                // An empty string tells the caller the message was handed to the SMTP server
                // without an exception.
                return "";
            }
            catch(System.Exception ex)
            {
                return "Erro ao enviar o e-mail: " + ex.Message;
            }
           
        }
    }
}
