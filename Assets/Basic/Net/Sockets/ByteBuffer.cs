/*
 * Encodes and decodes values in a growable byte array. Writes append at _length and grow the array
 * as needed; reads start at position and advance it. Both sides use the same big-endian integer
 * layout, so each Write method's output is read back by the matching Read method. Floats and
 * doubles travel as their integer bit patterns, and strings carry an int32 byte count before their
 * UTF-8 bytes.
 */
using System;
using System.Text;

namespace Basic.Net.Sockets
{
    // Growable big-endian byte buffer; write appends at the end, read starts at position.
    public class ByteBuffer
    {
        /// <summary>
        /// The array may be larger than the content; only the first _length bytes are valid.
        /// </summary>
        private byte[] _data;
        private int _length;
        /// <summary>
        /// Setting this is not checked; reads throw when position plus the requested count would
        /// pass _length.
        /// </summary>
        public int position;

        public ByteBuffer() : this(64) { }

        public ByteBuffer(int capacity)
        {
            // Capacity has a floor of 16 bytes, so even a capacity of 0 gives a usable array.
            _data = new byte[Math.Max(capacity, 16)];
        }

        /// <summary>
        /// Sizes the array to the input (at least 16 bytes) and copies the input in; position stays
        /// 0, so the bytes can be read at once.
        /// </summary>
        public ByteBuffer(byte[] bytes) : this(bytes == null ? 0 : bytes.Length)
        {
            PushByteArray(bytes);
        }

        public int length { get { return _length; } }
        public int available { get { return _length - position; } }

        private void _Ensure(int more)
        {
            if (_length + more <= _data.Length) return;
            // Doubles the array, or grows it to exactly the needed size when doubling is not
            // enough: with 16 bytes, 10 of them used and 40 more wanted, the new size is max(32,
            // 50) = 50.
            var n = new byte[Math.Max(_data.Length * 2, _length + more)];
            Buffer.BlockCopy(_data, 0, n, 0, _length);
            _data = n;
        }

        private void _Need(int count)
        {
            if (position + count > _length)
                throw new IndexOutOfRangeException("ByteBuffer: read past end (" + position + "+" + count + ">" + _length + ")");
        }

        public void PushByteArray(byte[] bytes)
        {
            if (bytes == null) return;
            PushBytes(bytes, 0, bytes.Length);
        }

        public void PushBytes(byte[] bytes, int offset, int count)
        {
            _Ensure(count);
            Buffer.BlockCopy(bytes, offset, _data, _length, count);
            _length += count;
        }

        public byte[] ToByteArray()
        {
            var r = new byte[_length];
            Buffer.BlockCopy(_data, 0, r, 0, _length);
            return r;
        }

        public byte[] ReadBytes(int count)
        {
            _Need(count);
            var r = new byte[count];
            Buffer.BlockCopy(_data, position, r, 0, count);
            position += count;
            return r;
        }

        public void WriteByte(byte v) { _Ensure(1); _data[_length++] = v; }
        public void WriteBool(bool v) { WriteByte(v ? (byte)1 : (byte)0); }
        public void WriteShort(short v) { WriteULong((ulong)(ushort)v, 2); }
        public void WriteInt(int v) { WriteULong((ulong)(uint)v, 4); }
        public void WriteLong(long v) { WriteULong((ulong)v, 8); }
        public void WriteFloat(float v) { WriteInt(BitConverter.SingleToInt32Bits(v)); }
        public void WriteDouble(double v) { WriteLong(BitConverter.DoubleToInt64Bits(v)); }

        /// <summary>
        /// Writes the low size bytes of v, most significant first, by filling from the last slot
        /// back: v = 0x0102 with size 2 gives 01 02. Bytes of v above size are dropped.
        /// </summary>
        public void WriteULong(ulong v, int size)
        {
            _Ensure(size);
            for (int i = size - 1; i >= 0; --i)
            {
                _data[_length + i] = (byte)(v & 0xFF);
                v >>= 8;
            }
            _length += size;
        }

        // string: int32 byte count (-1 = null), then UTF-8 bytes
        public void WriteString(string v)
        {
            if (v == null) { WriteInt(-1); return; }
            var b = Encoding.UTF8.GetBytes(v);
            WriteInt(b.Length);
            PushByteArray(b);
        }

        public byte ReadByte() { _Need(1); return _data[position++]; }
        public bool ReadBool() { return ReadByte() != 0; }
        /// <summary>
        /// The sign comes from the cast: bytes FF FE read as ulong 0xFFFE and cast to short give
        /// -2.
        /// </summary>
        public short ReadShort() { return (short)ReadULong(2); }
        public int ReadInt() { return (int)ReadULong(4); }
        public long ReadLong() { return (long)ReadULong(8); }
        public float ReadFloat() { return BitConverter.Int32BitsToSingle(ReadInt()); }
        public double ReadDouble() { return BitConverter.Int64BitsToDouble(ReadLong()); }

        public ulong ReadULong(int size)
        {
            _Need(size);
            ulong v = 0;
            for (int i = 0; i < size; ++i) v = (v << 8) | _data[position++];
            return v;
        }

        public string ReadString()
        {
            int n = ReadInt();
            // Any negative count reads as null, not only -1.
            if (n < 0) return null;
            _Need(n);
            var s = Encoding.UTF8.GetString(_data, position, n);
            position += n;
            return s;
        }
    }
}
