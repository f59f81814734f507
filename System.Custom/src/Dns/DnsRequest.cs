/*
 * Sends one DNS query over UDP and turns the SRV records of the reply into a sorted array.
 * GetResponse builds the packet: a 12-byte header, the name as length-prefixed labels, then the
 * type and class IN. It sends the packet to the endpoint that Server picks and keeps reading
 * datagrams until one carries the query's id. Parse then skips the question section and walks the
 * answer records, using ReadName for compressed names and ReadUShort for big-endian fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace System.Custom.Dns {
	/// <summary>
	/// The value is the record type code: it is written into the query and compared against each
	/// answer's type.
	/// </summary>
	public enum DnsRecordType { SRV = 33 }

	public class SRVRecord {
		public ushort Priority;
		public ushort Weight;
		public ushort Port;
		/// <summary> The target host of the service </summary>
		public string NameNext;
	}

	public class DnsResponse {
		public SRVRecord[] SRVRecords = new SRVRecord[0];
	}

	/// <summary>
	/// A DNS query over UDP. The server asked is the one in the DNS_SERVER environment variable
	/// ("address" or "address:port") when set, else the system's first DNS server.
	/// </summary>
	public class DnsRequest {
		/// <summary>
		/// Receive timeout in milliseconds; if no reply comes in time, UdpClient.Receive throws a
		/// SocketException.
		/// </summary>
		public int Timeout = 3000;
		readonly string FName;

		public DnsRequest(string name) {
			FName = name;
		}

		public static IPEndPoint Server {
			get {
				var setting = Environment.GetEnvironmentVariable("DNS_SERVER");
				if (!String.IsNullOrEmpty(setting)) {
					var port = setting.SubstrAfterLast(":");
					return new IPEndPoint(IPAddress.Parse(setting.SubstrBeforeLast(":")),
						port.Length > 0 ? int.Parse(port) : 53);
				}
				// Uses the first IPv4 DNS server of any interface that is up; First throws
				// InvalidOperationException when there is none.
				var address = NetworkInterface.GetAllNetworkInterfaces()
					.Where(n => n.OperationalStatus == OperationalStatus.Up)
					.SelectMany(n => n.GetIPProperties().DnsAddresses)
					.First(a => a.AddressFamily == AddressFamily.InterNetwork);
				return new IPEndPoint(address, 53);
			}
		}

		public DnsResponse GetResponse(DnsRecordType type) {
			var query = new MemoryStream();
			// Gives 0..65534; the id is written high byte first and a reply must carry it to be
			// accepted.
			var id = (ushort)new Random().Next(ushort.MaxValue);
			// Header: id, flags with recursion desired, one question
			query.Write(new byte[] { (byte)(id >> 8), (byte)id, 1, 0, 0, 1, 0, 0, 0, 0, 0, 0 }, 0, 12);
			// Each label becomes a length byte and then its ASCII bytes, e.g.
			// _xmpp._tcp.example.org gives 5 _xmpp 4 _tcp 7 example 3 org. A trailing dot is
			// trimmed so that no empty label comes before the terminating zero.
			foreach (var label in FName.TrimEnd('.').Split('.')) {
				var bytes = Encoding.ASCII.GetBytes(label);
				query.WriteByte((byte)bytes.Length);
				query.Write(bytes, 0, bytes.Length);
			}
			// A zero byte ends the name, then come the type as two bytes (a high byte of 0 is
			// enough for 33) and class 1 (IN).
			query.Write(new byte[] { 0, 0, (byte)type, 0, 1 }, 0, 5);

			byte[] answer;
			using (var udp = new UdpClient(AddressFamily.InterNetwork)) {
				udp.Client.ReceiveTimeout = Timeout;
				var server = Server;
				udp.Send(query.ToArray(), (int)query.Length, server);
				// Datagrams shorter than a header or carrying another id are dropped and the wait
				// repeats; Receive also overwrites server with the sender's endpoint.
				do {
					answer = udp.Receive(ref server);
				} while (answer.Length < 12 || answer[0] != (byte)(id >> 8) || answer[1] != (byte)id);
			}
			return Parse(answer, type);
		}

		static DnsResponse Parse(byte[] data, DnsRecordType type) {
			var response = new DnsResponse();
			var records = new List<SRVRecord>();
			int pos = 12;
			// QDCOUNT and ANCOUNT sit at header offsets 4 and 6; the authority and additional
			// sections are never read.
			int questions = ReadUShort(data, 4), answers = ReadUShort(data, 6);
			for (int i = 0; i < questions; i++) {
				ReadName(data, ref pos);
				// Skips QTYPE and QCLASS, which follow each question name.
				pos += 4;
			}
			for (int i = 0; i < answers; i++) {
				ReadName(data, ref pos);
				var rtype = ReadUShort(data, pos);
				// After the name come TYPE (2 bytes), CLASS (2) and TTL (4), then RDLENGTH at
				// offset 8; the record data starts 10 bytes on.
				var length = ReadUShort(data, pos + 8);
				pos += 10;
				if (rtype == (int)DnsRecordType.SRV) {
					// SRV data is priority, weight and port, two bytes each, then the target name.
					// The name is read from pos+6 with its own cursor, so pos itself only advances
					// by RDLENGTH.
					var p = pos + 6;
					records.Add(new SRVRecord {
						Priority = (ushort)ReadUShort(data, pos), Weight = (ushort)ReadUShort(data, pos + 2),
						Port = (ushort)ReadUShort(data, pos + 4), NameNext = ReadName(data, ref p)
					});
				}
				pos += length;
			}
			// Lowest priority first, then the heaviest weight
			response.SRVRecords = records.OrderBy(r => r.Priority).ThenByDescending(r => r.Weight).ToArray();
			return response;
		}

		static int ReadUShort(byte[] data, int pos) {
			// Big-endian: the bytes 0x01 0xBB give 443.
			return (data[pos] << 8) | data[pos + 1];
		}

		/// <summary> Reads a possibly compressed domain name and moves pos past it </summary>
		static string ReadName(byte[] data, ref int pos) {
			var labels = new List<string>();
			// end marks where the name ends in place; it is set at the first pointer only, and
			// later pointers leave it alone.
			int p = pos, end = -1;
			while (data[p] != 0) {
				// A pointer has its top two bits set, and its other 14 bits give an offset from
				// the start of the message, e.g. C0 0C jumps to offset 12.
				if ((data[p] & 0xC0) == 0xC0) {
					if (end < 0) end = p + 2;
					p = ((data[p] & 0x3F) << 8) | data[p + 1];
					continue;
				}
				labels.Add(Encoding.ASCII.GetString(data, p + 1, data[p]));
				p += data[p] + 1;
			}
			// Without a pointer, the name ends just past its zero byte; with one, it ends two
			// bytes after the first pointer.
			pos = end < 0 ? p + 1 : end;
			return String.Join(".", labels);
		}
	}
}
