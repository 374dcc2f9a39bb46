// Stand-in for the SQLite kit's SqliteDatabase: opens Archery_config.sqlite in persistentDataPath through Microsoft.Data.Sqlite.
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class SqliteDatabase
{
    private string connectionString;

    public SqliteDatabase()
    {
        SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
        builder.DataSource = Path.Combine(Application.persistentDataPath, "Archery_config.sqlite");
        builder.Mode = SqliteOpenMode.ReadOnly;
        builder.Pooling = false;
        connectionString = builder.ToString();
    }

    public DataTable ExecuteQuery(string query)
    {
        DataTable table = new DataTable();
        using (SqliteConnection connection = new SqliteConnection(connectionString))
        {
            connection.Open();
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = query;
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DataRow row = new DataRow();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            object value = reader.GetValue(i);
                            if (value is DBNull)
                            {
                                value = null;
                            }
                            else if (value is long)
                            {
                                value = (int)(long)value;
                            }
                            row[reader.GetName(i)] = value;
                        }
                        table.Rows.Add(row);
                    }
                }
            }
        }
        return table;
    }
}
