/*
 * Builds a MySQL connection string from the host, username, password and dbname entries of
 * /config/mysql.config, and creates connections from it.
 */
using System;
using System.Collections.Generic;
using System.Web;

using MySql.Data;
using MySql.Data.MySqlClient;


namespace VelmeRia.MySQL
{
    class Dbconnection
    {
        public MySqlConnection DBConn;
        public string ConnectionStr;
        string DbConfigPath = "/config/mysql.config";
        public Dbconnection()
        {
            System.Collections.Generic.Dictionary<String, String> ConfigDict = new Config(DbConfigPath).Dict;
            // If any of the four keys is missing from the file, the indexer throws
            // KeyNotFoundException.
            ConnectionStr = "Server=" + ConfigDict["host"] + ";User Id=" + ConfigDict["username"] + ";Password=" + ConfigDict["password"] + ";Persist Security Info=True;Database=" + ConfigDict["dbname"] + "";
        }
        public MySqlConnection create()
        {
            // Each call creates a new, unopened connection and replaces DBConn with it.
            DBConn = new MySqlConnection(ConnectionStr);
            return DBConn;
        }
    }
}
