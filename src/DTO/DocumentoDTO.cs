/*
 * Describes a reimbursement attachment, with its name, its URL and, optionally, its bytes in
 * AnexoBin.
 */
namespace Torrinia.DTO
{
    public class DocumentoDTO
    {
        /// <summary>O código do documento.</summary>
        public int AnexoReembolso { get; set; }
        public int CodReembolso { get; set; }
        public string NomeAnexo { get; set; }
        public string UrlAnexo { get; set; }
        public byte[] AnexoBin { get; set; }
    }
}
