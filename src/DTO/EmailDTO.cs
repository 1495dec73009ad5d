/*
 * Bundles one outgoing message (recipients, Cc, subject, body, HTML switch, attachment list) with
 * the SMTP server, port, SSL switch and credentials used to send it.
 */
using System.Collections.Generic;

namespace Torrinia.DTO
{
    public class EmailDTO
    {
        public string Destinararios { get; set; }
        public string Cc { get; set; }
        public string Assunto { get; set; }
        public string CorpoEmail { get; set; }
        public bool EmailHtml { get; set; }
        public List<string> Anexos { get; set; }
        public string ServidorSmtp { get; set; }
        public int Porta { get; set; }
        public bool HabilitaSsl { get; set; }
        public string UsuarioAutenticacao { get; set; }
        public string SenhaAutenticacao { get; set; }
    }
}
