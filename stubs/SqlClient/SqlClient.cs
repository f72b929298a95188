// Stand-in for SQL Server: the members of System.Data.SqlClient that Interface_Actualiza_Datos
// calls, handing the work to MariaDB through MySql.Data. The catalogue's tables live in the
// MariaDB database that CatalogoS names (stubs/SqlClient/catalogo.sql). Before a query runs, the
// T-SQL that the program uses is rewritten into MariaDB's dialect.
using MySql.Data.MySqlClient;
using System.Text.RegularExpressions;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        internal readonly MySqlConnection Conexion;

        public SqlConnection(string connectionString)
        {
            Conexion = new MySqlConnection(connectionString);
        }

        public void Open()
        {
            Conexion.Open();
        }

        public void Dispose()
        {
            Conexion.Dispose();
        }
    }

    public class SqlCommand : IDisposable
    {
        readonly MySqlCommand Comando;

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            Comando = new MySqlCommand(AMariaDB(cmdText), connection.Conexion);
        }

        public SqlDataReader ExecuteReader()
        {
            return new SqlDataReader(Comando.ExecuteReader());
        }

        public void Dispose()
        {
            Comando.Dispose();
        }

        /// <summary>
        /// [dbo].[x] and dbo.x to x, convert(varchar(19), X, 120) to date_format, dateadd(day, N, X)
        /// to date_add, isnull( to ifnull( and len( to char_length(. Nothing else is touched.
        /// </summary>
        static string AMariaDB(string sql)
        {
            sql = Regex.Replace(sql, @"\[dbo\]\.\[(\w+)\]", " $1");
            sql = Regex.Replace(sql, @"\bdbo\.(\w+)", "$1");
            sql = Regex.Replace(sql, @"\bdateadd\(\s*day\s*,\s*([^,]+?)\s*,\s*(\w+)\s*\)", "date_add($2, interval $1 day)", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bconvert\(\s*varchar\(19\)\s*,\s*(.+?)\s*,\s*120\s*\)", "date_format($1, '%Y-%m-%d %H:%i:%s')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bisnull\(", "ifnull(", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\blen\(", "char_length(", RegexOptions.IgnoreCase);
        }
    }

    public class SqlDataReader : IDisposable
    {
        readonly MySqlDataReader Lector;

        internal SqlDataReader(MySqlDataReader lector)
        {
            Lector = lector;
        }

        public bool Read()
        {
            return Lector.Read();
        }

        // As SQL Server's reader: no conversion, so a number or a NULL is not a string.
        public string GetString(int i)
        {
            object valor = GetValue(i);
            if (valor is string texto)
            {
                return texto;
            }
            throw new InvalidCastException("Unable to cast object of type '" + valor.GetType() + "' to type 'System.String'.");
        }

        public object GetValue(int i)
        {
            return Lector.GetValue(i);
        }

        public void Dispose()
        {
            Lector.Dispose();
        }
    }
}
