/*
 * Thin helper over ADO.NET that runs SQL against the database named by the selrivel connection
 * string. Each public method builds its command through CreateCommand, opens a new connection for
 * that one call and disposes both before returning, so calls share nothing but the connection
 * string. Selects fill a DataTable through Fill, while writes and single values go straight
 * through the command.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace VALVIBEX.Models
{
    public class DBLayer
    {
        /// <summary>
        /// Read when a DBLayer is constructed. If the selrivel entry is missing, the indexer
        /// returns null and construction throws NullReferenceException.
        /// </summary>
        private readonly string connectionString = ConfigurationManager.ConnectionStrings["selrivel"].ConnectionString;

        /// <summary>
        /// Runs a stored procedure and returns its rows
        /// </summary>
        public DataTable ExecuteSelect(string procedure, SqlParameter[] param = null)
        {
            return Fill(procedure, CommandType.StoredProcedure, param);
        }

        /// <summary>
        /// Runs an inline query and returns its rows
        /// </summary>
        public DataTable ExecuteQuery(string query, SqlParameter[] param)
        {
            return Fill(query, CommandType.Text, param);
        }

        /// <summary>
        /// Returns the number that ExecuteNonQuery reports as affected rows.
        /// </summary>
        public int ExecuteNonQuery(string procedure, SqlParameter[] param)
        {
            using (SqlConnection con = new SqlConnection(connectionString))
            using (SqlCommand cmd = CreateCommand(procedure, CommandType.StoredProcedure, param, con))
            {
                con.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the procedure returns no rows.
        /// </summary>
        public object ExecuteScalar(string procedure, SqlParameter[] param)
        {
            using (SqlConnection con = new SqlConnection(connectionString))
            using (SqlCommand cmd = CreateCommand(procedure, CommandType.StoredProcedure, param, con))
            {
                con.Open();
                return cmd.ExecuteScalar();
            }
        }

        private DataTable Fill(string commandText, CommandType commandType, SqlParameter[] param)
        {
            DataTable dt = new DataTable();
            using (SqlConnection con = new SqlConnection(connectionString))
            using (SqlCommand cmd = CreateCommand(commandText, commandType, param, con))
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                con.Open();
                da.Fill(dt);
            }
            return dt;
        }

        private static SqlCommand CreateCommand(string commandText, CommandType commandType, SqlParameter[] param, SqlConnection con)
        {
            SqlCommand cmd = new SqlCommand(commandText, con);
            cmd.CommandType = commandType;
            // A null array makes the command run with no parameters.
            if (param != null)
                cmd.Parameters.AddRange(param);
            return cmd;
        }
    }
}
