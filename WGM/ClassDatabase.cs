using System;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace WGM
{
    /// <summary>
    /// Creates gamesdb.mdb when it is missing. MetroGS links this file too, since both programs
    /// read the same tables.
    /// </summary>
    static class ClassDatabase
    {
        /// <summary>
        /// folder holds gamesdb.sql and gets gamesdb.mdb; each statement of the schema, ended by a
        /// semicolon, is run as one command.
        /// </summary>
        public static void Create(string folder)
        {
            if (File.Exists(folder + "gamesdb.mdb"))
                return;

            string connection = "Provider=Microsoft.JET.OLEDB.4.0;data source=" + folder + "gamesdb.mdb";
            // ADOX is late bound through COM: Windows provides it, and it is the way to make an
            // empty Jet file.
            object catalog = Activator.CreateInstance(Type.GetTypeFromProgID("ADOX.Catalog"));
            catalog.GetType().InvokeMember("Create", BindingFlags.InvokeMethod, null, catalog, new object[] { connection });
            object active = catalog.GetType().InvokeMember("ActiveConnection", BindingFlags.GetProperty, null, catalog, null);
            active.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, active, null);
            Marshal.ReleaseComObject(catalog);

            using (OleDbConnection conn = new OleDbConnection(connection))
            {
                conn.Open();
                foreach (string statement in File.ReadAllText(folder + "gamesdb.sql").Split(';'))
                {
                    if (statement.Trim() != "")
                        new OleDbCommand(statement, conn).ExecuteNonQuery();
                }
            }
        }
    }
}
