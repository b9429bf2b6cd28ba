/*
 * Maps plain classes onto SQLite tables by reflection, so repository classes need only one-line
 * members. The columns are T's public readable and writable non-indexer properties, the table is
 * named after the class, and the first property is the key; AbrirConexao creates that table on
 * each open when it is missing. Values pass through ParaBanco on the way in and DoBanco on the way
 * out, with DateTime kept as round-trip text. Each helper opens and disposes its own connection,
 * so calls share only the static connection string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace RepositorioBase
{
    /// <summary>
    /// Base of every repository: opens the SQLite database, creates an entity's table on first
    /// use (table = class name, one column per public read/write property, the first property
    /// being the key) and gives the repositories generic helpers. Every value is a parameter.
    /// </summary>
    public class Conexao
    {
        /// <summary>
        /// Default database in the user's local application data folder; setting ConnectionString
        /// replaces it for every later connection.
        /// </summary>
        private static string _connectionString = "Data Source=" + Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DataRepositories.db");

        public static string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        /// <summary>
        /// Column order is the order GetProperties returns; the key at index 0, the table layout
        /// and the $p numbering all depend on it staying the same between calls.
        /// </summary>
        private static PropertyInfo[] Colunas<T>()
        {
            return typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0).ToArray();
        }

        /// <summary>
        /// Throws IndexOutOfRangeException when T has no readable and writable property.
        /// </summary>
        private static string Chave<T>()
        {
            return Colunas<T>()[0].Name;
        }

        /// <summary>
        /// Every other type, such as bool, int and long, is stored as INTEGER.
        /// </summary>
        private static string TipoColuna(Type tipo)
        {
            if (tipo == typeof(double) || tipo == typeof(float) || tipo == typeof(decimal))
                return "REAL";
            if (tipo == typeof(string) || tipo == typeof(DateTime))
                return "TEXT";
            return "INTEGER";
        }

        /// <summary>
        /// null becomes DBNull so the parameter binds as SQL NULL; DateTime becomes round-trip
        /// ("o") text, which DoBanco parses back with its kind.
        /// </summary>
        private static object ParaBanco(object valor)
        {
            if (valor == null)
                return DBNull.Value;
            if (valor is DateTime data)
                return data.ToString("o", CultureInfo.InvariantCulture);
            return valor;
        }

        /// <summary>
        /// Reverses ParaBanco: SQLite returns long, double or string, and ChangeType turns them
        /// into the property type, so a stored long 1 becomes true for a bool or 1 for an int.
        /// </summary>
        private static object DoBanco(object valor, Type tipo)
        {
            if (tipo == typeof(DateTime))
                return DateTime.Parse((string)valor, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return Convert.ChangeType(valor, tipo, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Opens a connection and makes sure that T's table exists.
        /// </summary>
        protected SqliteConnection AbrirConexao<T>()
        {
            SqliteConnection conexao = new SqliteConnection(ConnectionString);
            conexao.Open();
            PropertyInfo[] colunas = Colunas<T>();
            // For properties long id and string nome this gives "id" INTEGER, "nome" TEXT.
            string definicao = string.Join(", ", colunas.Select(p => "\"" + p.Name + "\" " + TipoColuna(p.PropertyType)));
            using (SqliteCommand comando = conexao.CreateCommand())
            {
                // IF NOT EXISTS leaves an existing table as it is, so it keeps its columns even
                // when T gains properties later.
                comando.CommandText = "CREATE TABLE IF NOT EXISTS \"" + typeof(T).Name + "\" (" + definicao + ")";
                comando.ExecuteNonQuery();
            }
            return conexao;
        }

        /// <summary>
        /// Binds the values as $p0, $p1, ... in array order, so the SQL must use those names at the
        /// same positions.
        /// </summary>
        private static SqliteCommand Comando(SqliteConnection conexao, string sql, object[] valores)
        {
            SqliteCommand comando = conexao.CreateCommand();
            comando.CommandText = sql;
            for (int i = 0; i < valores.Length; i++)
                comando.Parameters.AddWithValue("$p" + i, ParaBanco(valores[i]));
            return comando;
        }

        /// <summary>
        /// Runs a statement on T's table; the values are bound to $p0, $p1, ...
        /// </summary>
        protected int Executar<T>(string sql, params object[] valores)
        {
            using (SqliteConnection conexao = AbrirConexao<T>())
            using (SqliteCommand comando = Comando(conexao, sql, valores))
                return comando.ExecuteNonQuery();
        }

        /// <summary>
        /// Stores the item; a key of 0 gets the next free key (largest + 1), written back into
        /// the item.
        /// </summary>
        protected long Inserir<T>(T item)
        {
            PropertyInfo[] colunas = Colunas<T>();
            string tabela = "\"" + typeof(T).Name + "\"";
            using (SqliteConnection conexao = AbrirConexao<T>())
            {
                long chave = Convert.ToInt64(colunas[0].GetValue(item, null));
                if (chave == 0)
                {
                    // COALESCE gives 0 on an empty table, so the first key is 1; with keys 1 and 5
                    // stored the next is 6.
                    using (SqliteCommand comando = Comando(conexao, "SELECT COALESCE(MAX(\"" + colunas[0].Name + "\"), 0) + 1 FROM " + tabela, new object[0]))
                        chave = Convert.ToInt64(comando.ExecuteScalar());
                    // The chosen key is written back, converted to the key property's own type, so
                    // the caller's item holds it after the insert.
                    colunas[0].SetValue(item, Convert.ChangeType(chave, colunas[0].PropertyType, CultureInfo.InvariantCulture), null);
                }
                string sql = "INSERT INTO " + tabela + " (" + string.Join(", ", colunas.Select(p => "\"" + p.Name + "\""))
                    + ") VALUES (" + string.Join(", ", colunas.Select((p, i) => "$p" + i)) + ")";
                // The key binds to $p0 and each later column to $p1, $p2, ..., matching the column
                // list.
                using (SqliteCommand comando = Comando(conexao, sql, colunas.Select(p => p.GetValue(item, null)).ToArray()))
                    comando.ExecuteNonQuery();
                // A nonzero key is inserted as given and returned unchanged.
                return chave;
            }
        }

        /// <summary>
        /// Rewrites the record that has the item's key.
        /// </summary>
        protected void Atualizar<T>(T item)
        {
            PropertyInfo[] colunas = Colunas<T>();
            // Skip(1) leaves the key out of SET and restarts i at 0, hence i + 1: with columns id,
            // nome, uf this gives "nome" = $p1, "uf" = $p2 while id binds to $p0 in WHERE.
            string atribuicoes = string.Join(", ", colunas.Skip(1).Select((p, i) => "\"" + p.Name + "\" = $p" + (i + 1)));
            Executar<T>("UPDATE \"" + typeof(T).Name + "\" SET " + atribuicoes + " WHERE \"" + colunas[0].Name + "\" = $p0",
                colunas.Select(p => p.GetValue(item, null)).ToArray());
        }

        /// <summary>
        /// The records that pass the filter (all when it is null), in insertion order.
        /// </summary>
        protected List<T> Listar<T>(string filtro = null, params object[] valores) where T : new()
        {
            PropertyInfo[] colunas = Colunas<T>();
            // ORDER BY rowid gives insertion order; the filter text goes in as it is and must name
            // its values $p0, $p1, ...
            string sql = "SELECT " + string.Join(", ", colunas.Select(p => "\"" + p.Name + "\""))
                + " FROM \"" + typeof(T).Name + "\"" + (filtro == null ? "" : " WHERE " + filtro) + " ORDER BY rowid";
            List<T> lista = new List<T>();
            using (SqliteConnection conexao = AbrirConexao<T>())
            using (SqliteCommand comando = Comando(conexao, sql, valores))
            using (SqliteDataReader leitor = comando.ExecuteReader())
            {
                while (leitor.Read())
                {
                    T item = new T();
                    for (int i = 0; i < colunas.Length; i++)
                    {
                        // NULL columns are skipped, so those properties keep the values that new
                        // T() gave them.
                        if (!leitor.IsDBNull(i))
                            colunas[i].SetValue(item, DoBanco(leitor.GetValue(i), colunas[i].PropertyType), null);
                    }
                    lista.Add(item);
                }
            }
            return lista;
        }

        protected T ObterPorId<T>(long id) where T : new()
        {
            // Returns default(T), null for a class, when no row has that key.
            return Listar<T>("\"" + Chave<T>() + "\" = $p0", id).FirstOrDefault();
        }

        protected List<T> ListarEntre<T>(long inicio, long fim) where T : new()
        {
            // BETWEEN includes both ends: inicio 3 and fim 5 return keys 3, 4 and 5.
            return Listar<T>("\"" + Chave<T>() + "\" BETWEEN $p0 AND $p1", inicio, fim);
        }

        protected void ExcluirPorId<T>(long id)
        {
            // A key that no row has deletes nothing and raises no error.
            Executar<T>("DELETE FROM \"" + typeof(T).Name + "\" WHERE \"" + Chave<T>() + "\" = $p0", id);
        }

        protected void ExcluirTodos<T>()
        {
            // Removes every row but keeps the table.
            Executar<T>("DELETE FROM \"" + typeof(T).Name + "\"");
        }
    }
}
