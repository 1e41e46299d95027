// STAND-IN for Microsoft SQL Server (see Program.cs): writes the TDS tokens of one reply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    class TokenWriter
    {
        /// <summary>
        /// Sent for every text column and in the login reply, whatever the SQLite data holds.
        /// </summary>
        static readonly byte[] collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        readonly MemoryStream ms = new MemoryStream();
        readonly BinaryWriter w;

        public TokenWriter()
        {
            w = new BinaryWriter(ms, Encoding.Unicode);
        }

        /// <summary>sends the reply as tabular-result packets</summary>
        public void Send(Stream stream)
        {
            byte[] data = ms.ToArray();
            // Packets are cut at 4096 bytes whatever size LoginAck echoed to the client, unlike
            // SQL Server, which uses the negotiated size.
            const int maxBody = 4096 - 8;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(maxBody, data.Length - offset);
                bool bLast = offset + length >= data.Length;
                byte[] header = { 0x04, (byte)(bLast ? 0x01 : 0x00), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 };
                stream.Write(header, 0, 8);
                stream.Write(data, offset, length);
                offset += length;
            }
            while (offset < data.Length);
            stream.Flush();
        }

        public void PreLogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off), terminator
            byte[][] options = { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Write((byte)i);
                WriteBigEndian((ushort)offset);
                WriteBigEndian((ushort)options[i].Length);
                offset += options[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] option in options)
            {
                w.Write(option);
            }
        }

        public void LoginAck(int packetSize)
        {
            EnvChange(1, "ElviLin", "master");
            EnvChange(4, packetSize.ToString(), packetSize.ToString());
            w.Write((byte)0xE3);
            w.Write((ushort)(3 + collation.Length));
            w.Write((byte)7);
            w.Write((byte)collation.Length);
            w.Write(collation);
            w.Write((byte)0);

            string strName = "SQL Server stand-in";
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + strName.Length * 2 + 4));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            WriteBVarChar(strName);
            w.Write(new byte[] { 11, 0, 0, 0 });
            Done(0xFD, 0, 0);
        }

        void EnvChange(byte type, string strNew, string strOld)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 1 + strNew.Length * 2 + 1 + strOld.Length * 2));
            w.Write(type);
            WriteBVarChar(strNew);
            WriteBVarChar(strOld);
        }

        public void Done(byte token, ushort status, long rowCount)
        {
            w.Write(token);
            w.Write(status);
            w.Write((ushort)0xC1);
            w.Write(rowCount);
        }

        public void Error(string strMessage)
        {
            string strServer = "127.0.0.1";
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + strMessage.Length * 2 + 1 + strServer.Length * 2 + 1 + 4));
            // Every failure is error number 50000, state 1, severity 16, so SqlException.Number
            // cannot tell SQLite errors apart as it does SQL Server's.
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)strMessage.Length);
            w.Write(Encoding.Unicode.GetBytes(strMessage));
            WriteBVarChar(strServer);
            w.Write((byte)0);
            w.Write(1);
        }

        enum Kind { Int, BigInt, Float, DateTime, Text, Binary }

        /// <summary>COLMETADATA, the rows and a DONEINPROC or DONE with their count</summary>
        public void Results(SqliteDataReader dr, byte doneToken)
        {
            List<object[]> rows = new List<object[]>();
            while (dr.Read())
            {
                object[] values = new object[dr.FieldCount];
                dr.GetValues(values);
                rows.Add(values);
            }
            Kind[] kinds = new Kind[dr.FieldCount];
            w.Write((byte)0x81);
            w.Write((ushort)dr.FieldCount);
            for (int i = 0; i < kinds.Length; i++)
            {
                // Types come from SQLite's declared column type, or for an undeclared one from its
                // first non-null value, so a column null in every row is sent as nvarchar; SQL
                // Server reports the real column type.
                kinds[i] = KindOf(dr.GetDataTypeName(i), rows, i);
                w.Write(0);
                // Every column is flagged nullable with user type 0, and text and binary go as
                // max-length types, where SQL Server reports each column's own flags and length.
                w.Write((ushort)0x0001);
                switch (kinds[i])
                {
                    case Kind.Int: w.Write(new byte[] { 0x26, 4 }); break;
                    case Kind.BigInt: w.Write(new byte[] { 0x26, 8 }); break;
                    case Kind.Float: w.Write(new byte[] { 0x6D, 8 }); break;
                    case Kind.DateTime: w.Write(new byte[] { 0x6F, 8 }); break;
                    case Kind.Text: w.Write(new byte[] { 0xE7, 0xFF, 0xFF }); w.Write(collation); break;
                    case Kind.Binary: w.Write(new byte[] { 0xA5, 0xFF, 0xFF }); break;
                }
                WriteBVarChar(dr.GetName(i));
            }
            foreach (object[] values in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < kinds.Length; i++)
                {
                    WriteValue(kinds[i], values[i]);
                }
            }
            Done(doneToken, 0x11, rows.Count);
        }

        static Kind KindOf(string strDeclared, List<object[]> rows, int column)
        {
            string strType = (strDeclared ?? "").ToUpperInvariant();
            if (strType.Length == 0)
            {
                object value = null;
                foreach (object[] values in rows)
                {
                    if (values[column] != DBNull.Value) { value = values[column]; break; }
                }
                return value is long || value is int ? Kind.BigInt : value is double ? Kind.Float
                    : value is byte[] ? Kind.Binary : value is DateTime ? Kind.DateTime : Kind.Text;
            }
            if (strType.Contains("BIGINT")) return Kind.BigInt;
            if (strType.Contains("INT")) return Kind.Int;
            if (strType.Contains("DATE") || strType.Contains("TIME")) return Kind.DateTime;
            if (strType.Contains("CHAR") || strType.Contains("TEXT") || strType.Contains("CLOB")) return Kind.Text;
            if (strType.Contains("BLOB") || strType.Contains("BINARY") || strType.Contains("IMAGE")) return Kind.Binary;
            if (strType.Contains("REAL") || strType.Contains("FLOA") || strType.Contains("DOUB") || strType.Contains("DEC") || strType.Contains("NUM")) return Kind.Float;
            return Kind.Text;
        }

        void WriteValue(Kind kind, object value)
        {
            bool bNull = value == null || value == DBNull.Value;
            switch (kind)
            {
                case Kind.Int:
                    if (bNull) { w.Write((byte)0); } else { w.Write((byte)4); w.Write(Convert.ToInt32(value)); }
                    break;
                case Kind.BigInt:
                    if (bNull) { w.Write((byte)0); } else { w.Write((byte)8); w.Write(Convert.ToInt64(value)); }
                    break;
                case Kind.Float:
                    if (bNull) { w.Write((byte)0); } else { w.Write((byte)8); w.Write(Convert.ToDouble(value)); }
                    break;
                case Kind.DateTime:
                    if (bNull) { w.Write((byte)0); break; }
                    DateTime dt = Convert.ToDateTime(value);
                    w.Write((byte)8);
                    w.Write((dt.Date - new DateTime(1900, 1, 1)).Days);
                    w.Write((uint)Math.Round(dt.TimeOfDay.TotalMilliseconds * 3 / 10));
                    break;
                default:
                    if (bNull) { w.Write(ulong.MaxValue); break; }
                    byte[] data = value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value));
                    w.Write((ulong)data.Length);
                    if (data.Length > 0)
                    {
                        w.Write(data.Length);
                        w.Write(data);
                    }
                    w.Write(0);
                    break;
            }
        }

        void WriteBVarChar(string strValue)
        {
            w.Write((byte)strValue.Length);
            w.Write(Encoding.Unicode.GetBytes(strValue));
        }

        void WriteBigEndian(ushort value)
        {
            w.Write((byte)(value >> 8));
            w.Write((byte)value);
        }
    }
}
