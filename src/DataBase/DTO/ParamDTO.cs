/*
 * Holds one named value to bind to a SQL command; a null value becomes DBNull.
 */
namespace Torrinia.DataBase.DTO
{
    public class ParamDTO
    {
        public string NomeParametro { get; set; }
        public object ValorParametro { get; set; }
    }
}
