// STAND-IN for Microsoft SQL Server, which cannot be had on this machine.
// It listens on 127.0.0.1 and speaks as much TDS 7.4 as System.Data.SqlClient needs: PRELOGIN
// (no encryption), LOGIN7 (any login is accepted), SQL batches and RPC calls to sp_executesql with
// int, bigint, bit, float, nvarchar, ntext, datetime, varbinary and image parameters. Each batch is
// run on SQLite through Mono.Data.Sqlite; results come back as COLMETADATA, ROW and DONE tokens,
// an SQLite error as an ERROR token; an attention is answered with DONE. It leaves out encryption,
// authentication, MARS, transactions, every other stored procedure and any translation of T-SQL
// beyond the schema script's IDENTITY columns and N'...' literals.
//
// Usage: mono SqlServerStandIn.exe PORT DATABASE_FILE SCHEMA_SCRIPT
// A new database file is created from the schema script.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Program
    {
        static string strConnString;
        static readonly object dbLock = new object();

        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: SqlServerStandIn PORT DATABASE_FILE SCHEMA_SCRIPT");
                return 2;
            }
            strConnString = "Data Source=" + args[1] + ";Version=3";
            if (!File.Exists(args[1]))
            {
                CreateDatabase(File.ReadAllText(args[2]));
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread thread = new Thread(() => Serve(client));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>runs the T-SQL schema script on a new SQLite file</summary>
        static void CreateDatabase(string strScript)
        {
            // Only the exact form int IDENTITY(seed, step) NOT NULL PRIMARY KEY is translated, and
            // seed and step are dropped, so ids start at 1 and go up by 1 whatever the script
            // says, unlike SQL Server.
            strScript = Regex.Replace(strScript, @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s+NOT\s+NULL\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            strScript = Regex.Replace(strScript, @"\bN'", "'");
            using (SqliteConnection conn = new SqliteConnection(strConnString))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand(strScript, conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                using (SqliteConnection conn = new SqliteConnection(strConnString))
                {
                    conn.Open();
                    while (true)
                    {
                        byte type;
                        byte[] message = ReadMessage(stream, out type);
                        if (message == null)
                        {
                            return;
                        }
                        TokenWriter reply = new TokenWriter();
                        switch (type)
                        {
                            case 0x12: reply.PreLogin(); break;
                            case 0x10: reply.LoginAck(BitConverter.ToInt32(message, 8)); break;
                            case 0x01: Run(conn, reply, ReadBatch(message), null, false); break;
                            case 0x03:
                                List<SqliteParameter> parameters;
                                string strSql = ReadRpc(message, out parameters);
                                Run(conn, reply, strSql, parameters, true);
                                break;
                            // Nothing is cancelled: a batch has already run to its end before the
                            // next message, the attention, is read, whereas SQL Server stops the
                            // running batch.
                            case 0x06: reply.Done(0xFD, 0x20, 0); break;
                            // Any other packet type throws, and the catch in this method ends the
                            // connection after logging the message.
                            default: throw new InvalidDataException("TDS packet type " + type);
                        }
                        reply.Send(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
        }

        /// <summary>reads the packets of one message; null when the client has gone</summary>
        static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream ms = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(stream, header, 8))
                {
                    return null;
                }
                type = header[0];
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(stream, body, body.Length))
                {
                    return null;
                }
                ms.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                {
                    return ms.ToArray();
                }
            }
        }

        static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read <= 0)
                {
                    return false;
                }
                offset += read;
            }
            return true;
        }

        static string ReadBatch(byte[] message)
        {
            int headersLength = BitConverter.ToInt32(message, 0);
            return Encoding.Unicode.GetString(message, headersLength, message.Length - headersLength);
        }

        /// <summary>reads an sp_executesql call: the statement and its parameters</summary>
        static string ReadRpc(byte[] message, out List<SqliteParameter> parameters)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            reader.BaseStream.Position = reader.ReadInt32();
            ushort nameLength = reader.ReadUInt16();
            // Only a call by procedure id, with id 10, is taken; a call that spells out a
            // procedure name is rejected, even for sp_executesql, which SQL Server also accepts by
            // name.
            if (nameLength != 0xFFFF || reader.ReadUInt16() != 10)
            {
                throw new InvalidDataException("only sp_executesql is served");
            }
            reader.ReadUInt16();
            parameters = new List<SqliteParameter>();
            string strSql = null;
            int index = 0;
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                string strName = new string(reader.ReadChars(reader.ReadByte()));
                reader.ReadByte();
                object value = ReadValue(reader);
                // The second argument, sp_executesql's declaration list, is read and dropped, so
                // declared parameter types play no part, unlike SQL Server, which converts each
                // value to its declared type.
                if (index == 0)
                {
                    strSql = (string)value;
                }
                else if (index > 1)
                {
                    parameters.Add(new SqliteParameter(strName, value));
                }
                index++;
            }
            return strSql;
        }

        static object ReadValue(BinaryReader reader)
        {
            byte type = reader.ReadByte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F:    // INTN, BITN, FLTN, DATETIMN
                    {
                        reader.ReadByte();
                        byte[] data = reader.ReadBytes(reader.ReadByte());
                        if (data.Length == 0) return DBNull.Value;
                        if (type == 0x68) return data[0] != 0;
                        if (type == 0x6D) return data.Length == 8 ? BitConverter.ToDouble(data, 0) : BitConverter.ToSingle(data, 0);
                        if (type == 0x6F) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(data, 0)).AddMilliseconds(BitConverter.ToUInt32(data, 4) * 10 / 3.0);
                        return data.Length == 8 ? BitConverter.ToInt64(data, 0) : data.Length == 4 ? BitConverter.ToInt32(data, 0) : data.Length == 2 ? BitConverter.ToInt16(data, 0) : (object)data[0];
                    }
                case 0xE7: case 0xA5: case 0xE8:               // NVARCHAR, BIGVARBINARY, NCHAR
                    {
                        bool bText = type != 0xA5;
                        ushort maxLength = reader.ReadUInt16();
                        if (bText) reader.ReadBytes(5);
                        byte[] data;
                        if (maxLength == 0xFFFF)
                        {
                            data = ReadPlp(reader);
                        }
                        else
                        {
                            ushort length = reader.ReadUInt16();
                            data = length == 0xFFFF ? null : reader.ReadBytes(length);
                        }
                        if (data == null) return DBNull.Value;
                        return bText ? (object)Encoding.Unicode.GetString(data) : data;
                    }
                case 0x63: case 0x22:                          // NTEXT, IMAGE
                    {
                        reader.ReadInt32();
                        if (type == 0x63) reader.ReadBytes(5);
                        int length = reader.ReadInt32();
                        if (length == -1) return DBNull.Value;
                        byte[] data = reader.ReadBytes(length);
                        return type == 0x63 ? (object)Encoding.Unicode.GetString(data) : data;
                    }
                default:
                    throw new InvalidDataException("parameter type 0x" + type.ToString("X2") + " is not served");
            }
        }

        static byte[] ReadPlp(BinaryReader reader)
        {
            if (reader.ReadUInt64() == ulong.MaxValue)
            {
                return null;
            }
            MemoryStream ms = new MemoryStream();
            for (int length = reader.ReadInt32(); length > 0; length = reader.ReadInt32())
            {
                ms.Write(reader.ReadBytes(length), 0, length);
            }
            return ms.ToArray();
        }

        /// <summary>runs the statements on SQLite and writes their results as tokens</summary>
        static void Run(SqliteConnection conn, TokenWriter reply, string strSql, List<SqliteParameter> parameters, bool bRpc)
        {
            byte doneToken = bRpc ? (byte)0xFF : (byte)0xFD;
            // One lock for all clients, so statements from different connections run one at a
            // time, where SQL Server runs them side by side.
            lock (dbLock)
            {
                try
                {
                    using (SqliteCommand cmd = new SqliteCommand(strSql, conn))
                    {
                        if (parameters != null)
                        {
                            cmd.Parameters.AddRange(parameters.ToArray());
                        }
                        using (SqliteDataReader dr = cmd.ExecuteReader())
                        {
                            bool bResults = false;
                            do
                            {
                                if (dr.FieldCount > 0)
                                {
                                    bResults = true;
                                    reply.Results(dr, doneToken);
                                }
                            }
                            while (dr.NextResult());
                            if (!bResults)
                            {
                                reply.Done(doneToken, 0x11, Math.Max(dr.RecordsAffected, 0));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    reply.Error(ex.Message);
                    reply.Done(doneToken, 0x03, 0);
                }
            }
            reply.Done(bRpc ? (byte)0xFE : (byte)0xFD, 0, 0);
        }
    }
}
