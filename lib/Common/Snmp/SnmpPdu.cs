using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Alachisoft.GardaRia.Common.Snmp
{
    /// <summary>
    /// An SNMP v2c GetRequest or GetResponse of the community "public", in its BER encoding: what
    /// <see cref="SnmpMessenger"/> sends to a cache's or bridge's SNMP agent and what the agent
    /// answers. Each variable binding is an OID with a value: null (NULL), an int (INTEGER), a uint
    /// (written as Gauge32; Counter32 and Gauge32 read as one), a string (OCTET STRING) or
    /// <see cref="NoSuchObject"/>.
    /// </summary>
    public class SnmpPdu
    {
        public const byte GetRequest = 0xA0;
        public const byte GetResponse = 0xA2;

        /// <summary>The value of an OID the agent has no counter for (noSuchObject).</summary>
        public static readonly object NoSuchObject = new object();

        private const int Version2c = 1;
        private const string Community = "public";
        private const byte Integer = 0x02, OctetString = 0x04, Null = 0x05, ObjectId = 0x06, Sequence = 0x30;
        private const byte Counter32 = 0x41, Gauge32 = 0x42, NoSuchObjectTag = 0x80;

        private readonly byte _type;
        private readonly int _requestId;
        private int _errorStatus;
        private readonly List<string> _oids = new List<string>();
        private readonly List<object> _values = new List<object>();

        /// <param name="type"><see cref="GetRequest"/> or <see cref="GetResponse"/>.</param>
        /// <param name="requestId">What pairs a response with its request.</param>
        public SnmpPdu(byte type, int requestId)
        {
            _type = type;
            _requestId = requestId;
        }

        public byte Type
        {
            get { return _type; }
        }

        public int RequestId
        {
            get { return _requestId; }
        }

        /// <summary>0 when the agent answered every binding; otherwise the SNMP error it reported.</summary>
        public int ErrorStatus
        {
            get { return _errorStatus; }
        }

        public IList<string> Oids
        {
            get { return _oids; }
        }

        /// <summary>The value of each OID of <see cref="Oids"/>, in the same order.</summary>
        public IList<object> Values
        {
            get { return _values; }
        }

        /// <summary>Adds a binding; a request's values are null.</summary>
        public void Add(string oid, object value)
        {
            _oids.Add(oid);
            _values.Add(value);
        }

        /// <summary>The message as it travels in a UDP datagram.</summary>
        public byte[] Encode()
        {
            List<byte[]> bindings = new List<byte[]>();
            for (int i = 0; i < _oids.Count; i++)
                bindings.Add(Tlv(Sequence, Tlv(ObjectId, EncodeOid(_oids[i])), EncodeValue(_values[i])));
            return Tlv(Sequence, EncodeInteger(Integer, Version2c), Tlv(OctetString, Encoding.ASCII.GetBytes(Community)),
                Tlv(_type, EncodeInteger(Integer, _requestId), EncodeInteger(Integer, _errorStatus), EncodeInteger(Integer, 0),
                    Tlv(Sequence, bindings.ToArray())));
        }

        /// <summary>
        /// Reads a message; throws <see cref="FormatException"/> when it is not a v2c GetRequest or
        /// GetResponse of the community "public" with values of the kinds above.
        /// </summary>
        public static SnmpPdu Decode(byte[] message)
        {
            try
            {
                int position = 0;
                Enter(message, ref position, Sequence);
                if (ToLong(Read(message, ref position, Integer), true) != Version2c
                    || Encoding.ASCII.GetString(Read(message, ref position, OctetString)) != Community)
                    throw new FormatException("Not an SNMP v2c message of the community " + Community + ".");
                byte type = message[position];
                if (type != GetRequest && type != GetResponse)
                    throw new FormatException("Not an SNMP GetRequest or GetResponse.");
                Enter(message, ref position, type);
                SnmpPdu pdu = new SnmpPdu(type, (int)ToLong(Read(message, ref position, Integer), true));
                pdu._errorStatus = (int)ToLong(Read(message, ref position, Integer), true);
                Read(message, ref position, Integer);
                int end = Enter(message, ref position, Sequence);
                while (position < end)
                {
                    Enter(message, ref position, Sequence);
                    string oid = DecodeOid(Read(message, ref position, ObjectId));
                    byte tag = message[position];
                    pdu.Add(oid, DecodeValue(tag, Read(message, ref position, tag)));
                }
                return pdu;
            }
            catch (IndexOutOfRangeException)
            {
                throw new FormatException("The SNMP message is cut short.");
            }
        }

        #region BER

        private static byte[] Tlv(byte tag, params byte[][] parts)
        {
            int length = 0;
            foreach (byte[] part in parts)
                length += part.Length;
            List<byte> tlv = new List<byte>(length + 4) { tag };
            if (length < 0x80)
                tlv.Add((byte)length);
            else if (length <= 0xFF)
                tlv.AddRange(new byte[] { 0x81, (byte)length });
            else
                tlv.AddRange(new byte[] { 0x82, (byte)(length >> 8), (byte)length });
            foreach (byte[] part in parts)
                tlv.AddRange(part);
            return tlv.ToArray();
        }

        /// <summary>The shortest two's complement form of the value.</summary>
        private static byte[] EncodeInteger(byte tag, long value)
        {
            List<byte> bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)value);
                value >>= 8;
            }
            while (!(value == 0 && (bytes[0] & 0x80) == 0 || value == -1 && (bytes[0] & 0x80) != 0));
            return Tlv(tag, bytes.ToArray());
        }

        /// <summary>The first two arcs make one sub-identifier; each is written in base 128.</summary>
        private static byte[] EncodeOid(string oid)
        {
            string[] arcs = oid.Split('.');
            List<byte> bytes = new List<byte>();
            for (int i = 1; i < arcs.Length; i++)
            {
                ulong arc = ulong.Parse(arcs[i], CultureInfo.InvariantCulture);
                if (i == 1)
                    arc += 40 * ulong.Parse(arcs[0], CultureInfo.InvariantCulture);
                int at = bytes.Count;
                bytes.Add((byte)(arc & 0x7F));
                for (arc >>= 7; arc != 0; arc >>= 7)
                    bytes.Insert(at, (byte)(0x80 | arc & 0x7F));
            }
            return bytes.ToArray();
        }

        private static byte[] EncodeValue(object value)
        {
            if (value == null) return Tlv(Null);
            if (value == NoSuchObject) return Tlv(NoSuchObjectTag);
            if (value is int) return EncodeInteger(Integer, (int)value);
            if (value is uint) return EncodeInteger(Gauge32, (uint)value);
            return Tlv(OctetString, Encoding.UTF8.GetBytes((string)value));
        }

        /// <summary>
        /// Reads the header of the element at <paramref name="position"/>, which must have the given
        /// tag; leaves <paramref name="position"/> at its content and returns where that ends.
        /// </summary>
        private static int Enter(byte[] message, ref int position, byte tag)
        {
            if (message[position++] != tag)
                throw new FormatException("Unexpected element in the SNMP message.");
            int length = message[position++];
            if (length == 0x80 || length > 0x84)
                throw new FormatException("Unsupported length in the SNMP message.");
            if (length > 0x80)
            {
                int count = length & 0x7F;
                for (length = 0; count > 0; count--)
                    length = length << 8 | message[position++];
            }
            if (length < 0 || position + length > message.Length)
                throw new FormatException("The SNMP message is cut short.");
            return position + length;
        }

        /// <summary>The content of the element at <paramref name="position"/>, which moves past it.</summary>
        private static byte[] Read(byte[] message, ref int position, byte tag)
        {
            int end = Enter(message, ref position, tag);
            byte[] content = new byte[end - position];
            Array.Copy(message, position, content, 0, content.Length);
            position = end;
            return content;
        }

        private static long ToLong(byte[] content, bool signed)
        {
            if (content.Length == 0 || content.Length > 8)
                throw new FormatException("Unsupported integer in the SNMP message.");
            long value = signed && (content[0] & 0x80) != 0 ? -1 : 0;
            foreach (byte b in content)
                value = value << 8 | b;
            return value;
        }

        private static string DecodeOid(byte[] content)
        {
            StringBuilder oid = new StringBuilder();
            ulong arc = 0;
            foreach (byte b in content)
            {
                arc = arc << 7 | (ulong)(b & 0x7F);
                if ((b & 0x80) != 0) continue;
                if (oid.Length == 0)
                {
                    ulong first = Math.Min(arc / 40, 2);
                    oid.Append(first).Append('.').Append(arc - 40 * first);
                }
                else
                    oid.Append('.').Append(arc);
                arc = 0;
            }
            return oid.ToString();
        }

        private static object DecodeValue(byte tag, byte[] content)
        {
            switch (tag)
            {
                case Null: return null;
                case Integer: return (int)ToLong(content, true);
                case Counter32:
                case Gauge32: return (uint)ToLong(content, false);
                case OctetString: return Encoding.UTF8.GetString(content);
                case NoSuchObjectTag: return NoSuchObject;
                default: throw new FormatException("Unsupported value type 0x" + tag.ToString("X2") + " in the SNMP message.");
            }
        }

        #endregion
    }
}
