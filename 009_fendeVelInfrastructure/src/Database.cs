/*
 * Builds the database connection string from configuration. When the "conn" setting is present it
 * is Base64-decoded and returned as it is. Otherwise the string is assembled from separate server,
 * port, name, user and password settings, with the password passed through Gfunc.DESDecrypt. The
 * assembled path also stores the server, database name and port in public static fields.
 */
using System;
using System.Net;
using System.Text;


namespace fendeVel.Infrastructure
{
    public static class Database
    {
        public static string eltaFenFsConnection
        {
            get
            {
                string sConnectionString = Gfunc.GetConfigValue("conn", "");
                if (!string.IsNullOrEmpty(sConnectionString))
                {
                     // Decoded as ASCII; this path returns without setting ServerName, DbName or
                     // ServerPort.
                     return Encoding.ASCII.GetString(Convert.FromBase64String(sConnectionString));
                }
                string ValueDbServer = Gfunc.GetConfigValue("DbServer", "");
                string ValueDbPort = Gfunc.GetConfigValue("DbPort", "");
                string ValueDbName = Gfunc.GetConfigValue("DbName", "");
                string ValueDbUser = Gfunc.GetConfigValue("DbUser", "");
                string ValueDbPass = Gfunc.DESDecrypt( Gfunc.GetConfigValue("DbPass", ""));
                string ConnString = string.Empty;

                ServerName = ValueDbServer;
                DbName = ValueDbName;
                ServerPort = ValueDbPort;
                try
                {
                    // Port "1433" is left out of Data Source, with a 5-second timeout. Any other
                    // value, including empty, is appended as "server,port" with a 20-second
                    // timeout; for example, server db1 with port 1500 gives Data Source=db1,1500.
                    if (ValueDbPort.Trim().Equals("1433"))
                    {
                        ConnString = "Data Source=" + ValueDbServer.Trim() + ";Initial Catalog=" + ValueDbName.Trim() + ";User ID=" + ValueDbUser.Trim() + ";Password=" + ValueDbPass.Trim() +";Connect Timeout=5;Workstation ID= " +
                            Dns.GetHostName().Trim() +";Application Name="+RetailGlobal.ProductID;
                    }
                    else
                    {
                        ConnString = "Data Source=" + ValueDbServer.Trim() + "," + ValueDbPort.Trim() + ";Initial Catalog=" + ValueDbName.Trim() + ";User ID=" + ValueDbUser.Trim() + ";Password=" + ValueDbPass.Trim() + ";Connect Timeout=20" +
                            ";Workstation ID= " + Dns.GetHostName().Trim() + ";Application Name=" + RetailGlobal.ProductID;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                return ConnString;
            }
        }
        /// <summary>
        /// Set only by the assembled-string path of eltaFenFsConnection; they stay null until a
        /// read takes that path.
        /// </summary>
        public static string ServerName;
        public static string DbName;
        public static string ServerPort;



    }
}
