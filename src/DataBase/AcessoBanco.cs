/*
 * Runs SQL text through MySqlConnector, opening a new connection for each call and closing it when
 * the call ends. RetornarDataTable copies a query result into a DataTable, and ExecutarComando
 * runs a statement and returns the affected row count. Both bind the ParamDTO list through
 * CriarComando and turn any DbException into ConfiguracaoDTO.Erro. The exceptions AbrirConexao
 * raises itself are not DbException, so they reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using MySqlConnector;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.DataBase
{
    /// <summary>
    /// Acesso ao banco de dados que todos os DAOs usam. TipoBanco 1 é o MySQL/MariaDB; a string de conexão
    /// vem da variável de ambiente TORRINIA_CONEXAO. Um erro do banco fica em ConfiguracaoDTO.Erro.
    /// </summary>
    public class AcessoBanco
    {
        public const string VariavelConexao = "TORRINIA_CONEXAO";

        public DataTable RetornarDataTable(string sql, List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            DataTable dataTable = new DataTable();
            try
            {
                using (DbConnection conexao = AbrirConexao(configuracaoDTO))
                using (DbDataReader reader = CriarComando(conexao, sql, listParams).ExecuteReader())
                {
                    // Columns take the reader's names and .NET types, so a duplicate column name
                    // in a result makes Columns.Add throw.
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        dataTable.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                    }
                    // The same array is reused for every row; Rows.Add copies its values into a
                    // new row, so earlier rows are not overwritten.
                    object[] valores = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        reader.GetValues(valores);
                        dataTable.Rows.Add(valores);
                    }
                }
            }
            catch (DbException ex)
            {
                configuracaoDTO.Erro = ex.Message;
            }
            // After a DbException the table holds only the rows read before it, possibly none;
            // callers learn of the failure through Erro.
            return dataTable;
        }

        public int ExecutarComando(string sql, List<ParamDTO> listParams, ConfiguracaoDTO configuracaoDTO)
        {
            try
            {
                using (DbConnection conexao = AbrirConexao(configuracaoDTO))
                {
                    return CriarComando(conexao, sql, listParams).ExecuteNonQuery();
                }
            }
            catch (DbException ex)
            {
                configuracaoDTO.Erro = ex.Message;
                // A failure returns 0, the same as a statement that matched no rows, so only Erro
                // tells the two apart.
                return 0;
            }
        }

        private DbConnection AbrirConexao(ConfiguracaoDTO configuracaoDTO)
        {
            if (configuracaoDTO.TipoBanco != 1)
            {
                throw new NotSupportedException("Tipo de banco não suportado: " + configuracaoDTO.TipoBanco);
            }
            string stringConexao = Environment.GetEnvironmentVariable(VariavelConexao);
            if (string.IsNullOrEmpty(stringConexao))
            {
                throw new InvalidOperationException("A variável de ambiente " + VariavelConexao + " não foi definida.");
            }
            DbConnection conexao = new MySqlConnection(stringConexao);
            conexao.Open();
            return conexao;
        }

        private DbCommand CriarComando(DbConnection conexao, string sql, List<ParamDTO> listParams)
        {
            DbCommand comando = conexao.CreateCommand();
            comando.CommandText = sql;
            foreach (ParamDTO param in listParams)
            {
                DbParameter parametro = comando.CreateParameter();
                parametro.ParameterName = param.NomeParametro;
                // A null value is replaced by DBNull.Value so the database receives SQL NULL
                // instead of the parameter being treated as unset.
                parametro.Value = param.ValorParametro ?? DBNull.Value;
                comando.Parameters.Add(parametro);
            }
            return comando;
        }
    }
}
