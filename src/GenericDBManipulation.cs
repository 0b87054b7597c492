using System;
using System.Data;
using System.Data.SqlClient;
using FT.iNetNet;

namespace GenericDBManipulation
{
    /// <summary>
    /// Runs SQL batches against the gateway's database and hands back every result set.
    /// </summary>
    public class DataFetcher
    {
        private SqlConnection sqlConnection;

        public DataFetcher(string strConnectionString)
        {
            sqlConnection = new SqlConnection(strConnectionString);
        }

        /// <summary>
        /// Fills a DataSet with every result set of the batch. iret is 0 on success; on failure it
        /// is -1 and sret holds the error's message.
        /// </summary>
        public DataSet ExecuteDataSet(string strSql, ref int iret, ref string sret)
        {
            DataSet dsResult = new DataSet();
            try
            {
                new SqlDataAdapter(new SqlCommand(strSql, sqlConnection)).Fill(dsResult);
                iret = 0;
                sret = string.Empty;
            }
            catch (Exception ex)
            {
                iret = -1;
                sret = ex.Message;
                LogWriter.WriteLog("DataFetcher", "ExecuteDataSet", ex.Message, "PG");
            }
            return dsResult;
        }

        public void CloseConnection()
        {
            sqlConnection.Close();
        }
    }
}
