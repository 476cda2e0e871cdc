using System;
using System.IO;

namespace Basic.Net.Sockets
{
    // Wire format of the game socket (TCP, every integer big-endian):
    //   request  (client -> server): int32 length, int32 code, int32 pkgIndex, body
    //   reply/push (server -> client): int32 length, int32 code, int32 pkgIndex, int32 errCode, body
    // length counts the bytes after the length field. code is the protocol id ([Cmd] id), pkgIndex the
    // sender's running package number (0 = not counted; a reply echoes the request's), errCode 0 = success.
    // body = the message object encoded by Basic.Net.Protocol.PackageConverter (empty when there is none).
    public class PackageOut : ByteBuffer
    {
        public int code;
        public int pkgIndex;

        public PackageOut(int code) : this(code, 0) { }

        public PackageOut(int code, int pkgIndex)
        {
            this.code = code;
            this.pkgIndex = pkgIndex;
        }

        public byte[] Pack()
        {
            var frame = new ByteBuffer(length + 12);
            frame.WriteInt(length + 8);
            frame.WriteInt(code);
            frame.WriteInt(pkgIndex);
            frame.PushByteArray(ToByteArray());
            return frame.ToByteArray();
        }

        // frame without its length field
        public static PackageOut Unpack(byte[] frame)
        {
            var b = new ByteBuffer(frame);
            var pkg = new PackageOut(b.ReadInt(), b.ReadInt());
            pkg.PushBytes(frame, 8, frame.Length - 8);
            return pkg;
        }
    }

    public class PackageIn : ByteBuffer
    {
        public int code;
        public int pkgIndex;
        public int errCode;

        public PackageIn(int code, int pkgIndex, int errCode)
        {
            this.code = code;
            this.pkgIndex = pkgIndex;
            this.errCode = errCode;
        }

        public byte[] Pack()
        {
            var frame = new ByteBuffer(length + 16);
            frame.WriteInt(length + 12);
            frame.WriteInt(code);
            frame.WriteInt(pkgIndex);
            frame.WriteInt(errCode);
            frame.PushByteArray(ToByteArray());
            return frame.ToByteArray();
        }

        // frame without its length field
        public static PackageIn Unpack(byte[] frame)
        {
            var b = new ByteBuffer(frame);
            var pkg = new PackageIn(b.ReadInt(), b.ReadInt(), b.ReadInt());
            pkg.PushBytes(frame, 12, frame.Length - 12);
            return pkg;
        }

        // Reads one frame (without its length field) from a stream; null at end of stream.
        public static byte[] ReadFrame(Stream stream)
        {
            var head = new byte[4];
            if (!_ReadFully(stream, head)) return null;
            int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
            if (len < 8 || len > 64 * 1024 * 1024) throw new IOException("bad package length " + len);
            var frame = new byte[len];
            if (!_ReadFully(stream, frame)) return null;
            return frame;
        }

        private static bool _ReadFully(Stream stream, byte[] buf)
        {
            int got = 0;
            while (got < buf.Length)
            {
                int n = stream.Read(buf, got, buf.Length - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }
    }

    public interface IProtocolSender
    {
        bool existUnsendPkg { get; }
        void Send(int code, object data);
        void ReSend();
        void Reconnect();
        void Clear();
    }

    public static class NetManager
    {
        public static void sendFunction(PackageOut pkg)
        {
            Basic.Managers.SocketManager.instance.Send(pkg);
        }
    }
}
