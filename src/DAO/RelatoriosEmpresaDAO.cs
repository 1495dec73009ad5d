using System.Collections.Generic;
using System.Data;
using System.Text;
using Torrinia.DataBase;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.DAO
{
    public class RelatoriosEmpresaDAO
    {
        /// <summary>
        /// Cada empresa com a quantidade de usuários contratada (QtdUsers) e a atual (Qtd Atual); o período,
        /// quando vem, é o do cadastro da empresa.
        /// </summary>
        public DataTable RetornarQuantidadeUsuariosEmpresa(List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            StringBuilder sql = new StringBuilder("SELECT e.CodEmpr, e.NReduzEmpr, e.QtdUsers, (SELECT COUNT(*) FROM Usuario u WHERE u.CodEmpr = e.CodEmpr) AS `Qtd Atual` FROM Empresa e WHERE 1 = 1");
            if (configuracaoDTO.HasCodEmpr)
            {
                sql.Append(" AND e.CodEmpr = @CodEmpr");
            }
            if (listParams.Exists(p => p.NomeParametro == "@DataInicial"))
            {
                sql.Append(" AND e.DtHrCadEmpr >= @DataInicial");
            }
            if (listParams.Exists(p => p.NomeParametro == "@DataFinal"))
            {
                sql.Append(" AND e.DtHrCadEmpr <= @DataFinal");
            }
            sql.Append(" ORDER BY e.CodEmpr");
            return new AcessoBanco().RetornarDataTable(sql.ToString(), listParams, configuracaoDTO);
        }
    }
}
