// SQL Server stand-in: no SQL Server can be had here, so this small program answers in its place.
// It speaks the little of TDS that System.Data.SqlClient uses: PRELOGIN (no encryption), LOGIN7
// (any login is accepted) and SQLBatch, whose text runs on one in-memory SQLite database.
// Usage: SqlServer PORT [file.sql ...], the files being run once at start.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

class Program
{
	static SqliteConnection m_db = new SqliteConnection("Data Source=:memory:");

	static void Main(string[] args)
	{
		m_db.Open();
		for (int i = 1; i < args.Length; i++)
			new SqliteCommand(File.ReadAllText(args[i]), m_db).ExecuteNonQuery();
		TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		Console.WriteLine("SQL Server stand-in on 127.0.0.1," + args[0]);
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			new Thread(() => Serve(client)) { IsBackground = true }.Start();
		}
	}

	static void Serve(TcpClient client)
	{
		using (client)
		{
			Stream stream = client.GetStream();
			try
			{
				while (true)
				{
					byte[] head = new byte[8];
					MemoryStream message = new MemoryStream();
					do
					{
						stream.ReadExactly(head);
						byte[] body = new byte[(head[2] << 8 | head[3]) - 8];
						stream.ReadExactly(body);
						message.Write(body);
					} while ((head[1] & 1) == 0);
					if (head[0] == 0x12)
						Send(stream, new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
							12, 0, 0, 0, 0, 0, 2 /* ENCRYPT_NOT_SUP */, 0, 0 });
					else if (head[0] == 0x10)
						Send(stream, LoginAck());
					else if (head[0] == 0x01)
						Send(stream, Batch(message.ToArray()));
				}
			}
			catch (IOException) { }
		}
	}

	static void Send(Stream stream, byte[] data)
	{
		int offset = 0;
		byte id = 1;
		do
		{
			int n = Math.Min(4088, data.Length - offset);
			stream.Write(new byte[] { 0x04, (byte)(offset + n == data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 });
			stream.Write(data, offset, n);
			offset += n;
		} while (offset < data.Length);
	}

	static byte[] LoginAck()
	{
		string strName = "SqlServer stand-in";
		MemoryStream output = new MemoryStream();
		BinaryWriter w = new BinaryWriter(output);
		w.Write((byte)0xAD);
		w.Write((ushort)(1 + 4 + 1 + 2 * strName.Length + 4));
		w.Write(new byte[] { 1, 0x74, 0, 0, 4 });  // interface, TDS 7.4
		BVarChar(w, strName);
		w.Write(new byte[] { 12, 0, 0, 0 });
		Done(w, 0, 0);
		return output.ToArray();
	}

	static byte[] Batch(byte[] data)
	{
		// ALL_HEADERS comes first and gives its own length; T-SQL's "select top N ..." becomes "select ... limit N".
		int skip = BitConverter.ToInt32(data, 0);
		string strSql = Regex.Replace(Encoding.Unicode.GetString(data, skip, data.Length - skip),
			@"^\s*select\s+top\s+(\d+)\s+(.*?)[\s;]*$", "select $2 limit $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		MemoryStream output = new MemoryStream();
		BinaryWriter w = new BinaryWriter(output);
		lock (m_db)
		{
			try
			{
				using (SqliteDataReader reader = new SqliteCommand(strSql, m_db).ExecuteReader())
				{
					bool bRows = false;
					do
					{
						if (reader.FieldCount == 0) continue;
						WriteRows(w, reader);
						bRows = true;
					} while (reader.NextResult());
					Done(w, bRows ? 0 : 0x10, Math.Max(reader.RecordsAffected, 0));
				}
			}
			catch (SqliteException ex)
			{
				byte[] text = Encoding.Unicode.GetBytes(ex.Message);
				w.Write((byte)0xAA);
				w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + 1 + 4));
				w.Write(50000);
				w.Write(new byte[] { 1, 16 });  // state, class 16
				w.Write((ushort)ex.Message.Length);
				w.Write(text);
				w.Write(new byte[] { 0, 0 });  // server and procedure names
				w.Write(1);
				Done(w, 0x02, 0);
			}
		}
		return output.ToArray();
	}

	// COLMETADATA with each column declared datetime as DATETIMN and every other one as NVARCHAR(MAX),
	// then a ROW token a row, then DONE with the count.
	static void WriteRows(BinaryWriter w, SqliteDataReader reader)
	{
		bool[] bDate = new bool[reader.FieldCount];
		w.Write((byte)0x81);
		w.Write((ushort)reader.FieldCount);
		for (int i = 0; i < reader.FieldCount; i++)
		{
			bDate[i] = string.Equals(reader.GetDataTypeName(i), "datetime", StringComparison.OrdinalIgnoreCase);
			w.Write(bDate[i] ? new byte[] { 0, 0, 0, 0, 1, 0, 0x6F, 8 }
				: new byte[] { 0, 0, 0, 0, 1, 0, 0xE7, 0xFF, 0xFF, 0x09, 0x04, 0xD0, 0x00, 0x34 });
			BVarChar(w, reader.GetName(i));
		}
		int iRows = 0;
		for (; reader.Read(); iRows++)
		{
			w.Write((byte)0xD1);
			for (int i = 0; i < reader.FieldCount; i++)
			{
				if (reader.IsDBNull(i))
				{
					if (bDate[i]) w.Write((byte)0);
					else w.Write(ulong.MaxValue);
					continue;
				}
				if (bDate[i])
				{
					// Days since 1900-01-01, then the time of day in 1/300 seconds.
					DateTime time = reader.GetDateTime(i);
					w.Write((byte)8);
					w.Write((time.Date - new DateTime(1900, 1, 1)).Days);
					w.Write((uint)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3));
					continue;
				}
				byte[] value = Encoding.Unicode.GetBytes(reader.GetString(i));
				w.Write((ulong)value.Length);
				if (value.Length > 0)
				{
					w.Write(value.Length);
					w.Write(value);
				}
				w.Write(0);
			}
		}
		Done(w, 0x11, iRows);
	}

	static void BVarChar(BinaryWriter w, string strText)
	{
		w.Write((byte)strText.Length);
		w.Write(Encoding.Unicode.GetBytes(strText));
	}

	static void Done(BinaryWriter w, int iStatus, long lCount)
	{
		w.Write((byte)0xFD);
		w.Write((ushort)iStatus);
		w.Write((ushort)0xC1);
		w.Write(lCount);
	}
}
