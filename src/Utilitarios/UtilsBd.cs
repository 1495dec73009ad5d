using System;
using System.Globalization;

namespace Torrinia.Utilitarios
{
    public class UtilsBd
    {
        /// <summary>
        /// Converte a data para o texto que o banco de dados lê (yyyy-MM-dd HH:mm:ss).
        /// </summary>
        public string ConverterParaFormatoDataBanco(DateTime data)
        {
            return data.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
