// Stand-in for SQL Server, which can't be had here: a small TDS server on 127.0.0.1 that answers
// the report's batches, "Exec <procedure> <arguments>", by running <procedure>.sql (beside this
// program) on an in-memory SQLite database loaded from seed.sql at start. The arguments, quoted
// strings or integers, are bound in order as @p1, @p2, ...; every result set goes back, integer
// columns as INT and the rest as NVARCHAR. A failure goes back as an ERROR token.
// Usage: SqlServerStandIn <port>
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

// Each batch runs against one in-memory SQLite database, so every connection sees the data from
// seed.sql, and changes last only while the program runs. SQL Server keeps its databases on disk.
const string strServerName = "SqlServerStandIn";
string strFolder = AppContext.BaseDirectory;
var dbConnection = new SqliteConnection("Data Source=:memory:");
dbConnection.Open();
using (var cmdSeed = dbConnection.CreateCommand())
{
    cmdSeed.CommandText = File.ReadAllText(Path.Combine(strFolder, "seed.sql"));
    cmdSeed.ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    new Thread(() => Serve(client)) { IsBackground = true }.Start();
}

void Serve(TcpClient client)
{
    using (client)
    using (NetworkStream stream = client.GetStream())
    {
        try
        {
            while (true)
            {
                var (bType, arrBody) = ReadMessage(stream);
                // These branches handle only pre-login, login and SQL batch messages. Any other
                // message gets no reply. Every login is acknowledged without its user or password
                // being checked, unlike SQL Server, which rejects bad credentials.
                if (bType == 0x12)
                    Send(stream, new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 0x02 });
                else if (bType == 0x10)
                    Send(stream, LoginAck());
                else if (bType == 0x01)
                {
                    int iHeaders = BitConverter.ToInt32(arrBody, 0);
                    Send(stream, RunBatch(Encoding.Unicode.GetString(arrBody, iHeaders, arrBody.Length - iHeaders)));
                }
            }
        }
        catch (IOException)
        {
        }
    }
}

(byte, byte[]) ReadMessage(Stream stream)
{
    var msBody = new MemoryStream();
    byte[] arrHeader = new byte[8];
    do
    {
        stream.ReadExactly(arrHeader);
        byte[] arrData = new byte[(arrHeader[2] << 8 | arrHeader[3]) - 8];
        stream.ReadExactly(arrData);
        msBody.Write(arrData);
    } while ((arrHeader[1] & 0x01) == 0);
    return (arrHeader[0], msBody.ToArray());
}

void Send(Stream stream, byte[] arrMessage)
{
    const int iChunk = 4088;
    byte bPacket = 1;
    for (int iOffset = 0; iOffset == 0 || iOffset < arrMessage.Length; iOffset += iChunk)
    {
        int iLength = Math.Min(iChunk, arrMessage.Length - iOffset);
        bool bLast = iOffset + iLength >= arrMessage.Length;
        stream.Write(new byte[] { 0x04, (byte)(bLast ? 0x01 : 0x00), (byte)((iLength + 8) >> 8), (byte)(iLength + 8), 0, 0, bPacket++, 0 });
        stream.Write(arrMessage, iOffset, iLength);
    }
}

byte[] LoginAck()
{
    var ms = new MemoryStream();
    var bw = new BinaryWriter(ms);
    bw.Write((byte)0xAD);
    bw.Write((ushort)(1 + 4 + 1 + 2 * strServerName.Length + 4));
    bw.Write(new byte[] { 0x01, 0x74, 0x00, 0x00, 0x04 });
    WriteBVarchar(bw, strServerName);
    bw.Write(new byte[] { 16, 0, 0, 0 });
    WriteDone(bw, 0x0000, 0);
    return ms.ToArray();
}

byte[] RunBatch(string strBatch)
{
    var ms = new MemoryStream();
    var bw = new BinaryWriter(ms);
    Match mExec = Regex.Match(strBatch, @"^\s*Exec\s+(\w+)(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    string strProcedureFile = mExec.Success ? Path.Combine(strFolder, mExec.Groups[1].Value + ".sql") : "";
    // Any batch that is not an Exec of a procedure with a .sql file here gets an error instead of
    // being run, unlike SQL Server, which runs any T-SQL.
    if (!File.Exists(strProcedureFile))
    {
        WriteError(bw, "Could not find stored procedure or run the batch: " + strBatch.Trim());
        return ms.ToArray();
    }
    var lstResultSets = new List<(string[] arrNames, List<object[]> lstRows)>();
    try
    {
        // All connections share the one SQLite connection, so their batches run one at a time, not
        // side by side as on SQL Server.
        lock (dbConnection)
        {
            using var cmdProcedure = dbConnection.CreateCommand();
            cmdProcedure.CommandText = File.ReadAllText(strProcedureFile);
            int iArgument = 0;
            foreach (Match mArgument in Regex.Matches(mExec.Groups[2].Value, @"'((?:[^']|'')*)'|(-?\d+)"))
            {
                object oValue = mArgument.Groups[1].Success ? mArgument.Groups[1].Value.Replace("''", "'") : long.Parse(mArgument.Groups[2].Value);
                cmdProcedure.Parameters.AddWithValue("@p" + ++iArgument, oValue);
            }
            using SqliteDataReader reader = cmdProcedure.ExecuteReader();
            do
            {
                var lstRows = new List<object[]>();
                while (reader.Read())
                {
                    object[] arrRow = new object[reader.FieldCount];
                    reader.GetValues(arrRow);
                    lstRows.Add(arrRow);
                }
                lstResultSets.Add((Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray(), lstRows));
            } while (reader.NextResult());
        }
    }
    catch (Exception ex)
    {
        WriteError(bw, ex.Message);
        return ms.ToArray();
    }
    for (int iSet = 0; iSet < lstResultSets.Count; iSet++)
    {
        var (arrNames, lstRows) = lstResultSets[iSet];
        // A column goes out as INT only when the set has at least one row and every value in it is
        // an integer or null. An empty result set therefore sends every column as NVARCHAR,
        // whereas SQL Server keeps the procedure's own column types.
        bool[] arrIsInt = arrNames.Select((_, iColumn) => lstRows.Count > 0
            && lstRows.All(arrRow => arrRow[iColumn] is long || arrRow[iColumn] is DBNull)).ToArray();
        bw.Write((byte)0x81);
        bw.Write((ushort)arrNames.Length);
        for (int iColumn = 0; iColumn < arrNames.Length; iColumn++)
        {
            bw.Write(0);
            bw.Write((ushort)0x0001);
            bw.Write(arrIsInt[iColumn] ? new byte[] { 0x26, 4 } : new byte[] { 0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34 });
            WriteBVarchar(bw, arrNames[iColumn]);
        }
        foreach (object[] arrRow in lstRows)
        {
            bw.Write((byte)0xD1);
            for (int iColumn = 0; iColumn < arrRow.Length; iColumn++)
            {
                if (arrIsInt[iColumn])
                {
                    bw.Write((byte)(arrRow[iColumn] is DBNull ? 0 : 4));
                    if (arrRow[iColumn] is long lValue) bw.Write((int)lValue);
                }
                else if (arrRow[iColumn] is DBNull)
                    bw.Write((ushort)0xFFFF);
                else
                {
                    byte[] arrText = Encoding.Unicode.GetBytes(Convert.ToString(arrRow[iColumn], System.Globalization.CultureInfo.InvariantCulture));
                    bw.Write((ushort)arrText.Length);
                    bw.Write(arrText);
                }
            }
        }
        WriteDone(bw, iSet < lstResultSets.Count - 1 ? 0x0011 : 0x0010, lstRows.Count);
    }
    if (lstResultSets.Count == 0) WriteDone(bw, 0x0000, 0);
    return ms.ToArray();
}

void WriteError(BinaryWriter bw, string strMessage)
{
    byte[] arrMessage = Encoding.Unicode.GetBytes(strMessage);
    bw.Write((byte)0xAA);
    bw.Write((ushort)(4 + 1 + 1 + 2 + arrMessage.Length + 1 + 2 * strServerName.Length + 1 + 4));
    // Every failure carries the same error number, state and class, whatever went wrong, unlike
    // SQL Server, whose errors each have their own.
    bw.Write(50000);
    bw.Write((byte)1);
    bw.Write((byte)16);
    bw.Write((ushort)strMessage.Length);
    bw.Write(arrMessage);
    WriteBVarchar(bw, strServerName);
    WriteBVarchar(bw, "");
    bw.Write(0);
    WriteDone(bw, 0x0002, 0);
}

void WriteBVarchar(BinaryWriter bw, string strText)
{
    bw.Write((byte)strText.Length);
    bw.Write(Encoding.Unicode.GetBytes(strText));
}

void WriteDone(BinaryWriter bw, int iStatus, long lRowCount)
{
    bw.Write((byte)0xFD);
    bw.Write((ushort)iStatus);
    bw.Write((ushort)0xC1);
    bw.Write(lRowCount);
}
