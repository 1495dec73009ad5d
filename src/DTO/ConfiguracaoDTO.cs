/*
 * Carries the per-call settings the DAOs read: connection choice, an error text, record codes and
 * Has* flags. Each flag decides whether a DAO appends one SQL condition. The values for those
 * conditions travel separately in listParams.
 */
using System.Collections.Generic;

namespace Torrinia.DTO
{
    public class ConfiguracaoDTO
    {
        public int TipoBanco { get; set; }
        public int TipoConexao { get; set; }
        public string Erro { get; set; }

        public int CodEmpr { get; set; }
        public int CodFunc { get; set; }
        public int CodUsu { get; set; }
        public int CodCli { get; set; }
        public int CodReembolsoDespesa { get; set; }

        public bool HasCodEmpr { get; set; }
        public bool HasCodFunc { get; set; }
        public bool HasCodUsu { get; set; }
        public bool HasCodPerfil { get; set; }
        public bool HasCodGestor { get; set; }
        public bool HasPopulatePerfil { get; set; }
        public bool HasCodReembolso { get; set; }
        /// <summary>
        /// ReembolsoDespesasDAO pairs this flag with ListParameters, whose parameter names it joins
        /// into an IN list. TarefaDAO uses only the count of ListCodFunc.
        /// </summary>
        public bool HasManyFunc { get; set; }
        public bool HasCargo { get; set; }
        public bool HasCodTipoDespesa { get; set; }
        public bool HasCodMatriz { get; set; }
        public bool HasFlagAtivoEmpr { get; set; }
        public bool HasCodTarefa { get; set; }
        public bool HasDtHrCadTarefa { get; set; }
        public bool HasCodTipoCliente { get; set; }

        public List<int> ListCodFunc { get; set; }
        public List<string> ListParameters { get; set; }

        public RelatorioDTO Relatorio { get; set; }
    }
}
