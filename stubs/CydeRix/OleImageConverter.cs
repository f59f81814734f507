// Managed replacement of the native XMPP COM component that CydeRix declares: the picture the
// vCard photo travels as (in place of OLE's IPictureDisp object) with the converter the transport
// calls, and the proxy handshakes the component's Proxy* settings ask for.
namespace CydeRix
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using stdole;

    /// <summary>
    /// A picture as the vCard holds it: its image file's bytes and MIME type.
    /// </summary>
    internal class Picture : IPictureDisp
    {
        internal readonly byte[] Data;
        internal readonly string Type;

        internal Picture(byte[] data, string type)
        {
            Data = data;
            Type = type;
        }
    }

    public static class OleImageConverter
    {
        /// <summary>
        /// Null for no picture, or for one no image can be read from.
        /// </summary>
        public static Image PictureDispToImage(IPictureDisp picture)
        {
            var p = picture as Picture;
            try
            {
                // Only a Picture made in this file gives an image; any other IPictureDisp, such as
                // a real OLE picture, yields null here, whereas OLE picture converters read the
                // image through the picture's handle.
                return p == null ? null : Image.FromStream(new MemoryStream(p.Data));
            } catch (ArgumentException) { return null; }
        }

        public static IPictureDisp ImageToPictureDisp(Image image)
        {
            if (image == null)
                return null;
            var data = new MemoryStream();
            // Every image is re-encoded as PNG bytes whatever its source format, because Picture
            // keeps encoded file bytes rather than an OLE bitmap handle.
            image.Save(data, ImageFormat.Png);
            return new Picture(data.ToArray(), "image/png");
        }
    }

    /// <summary>
    /// Opens the tunnel to host:port through a connected proxy: HTTP CONNECT, SOCKS 4, 4a or 5.
    /// </summary>
    internal static class Proxy
    {
        internal static void Open(Stream stream, ProxyTypes type, string host, int port, string login, string password)
        {
            login = login ?? "";
            password = password ?? "";
            var portBytes = new[] { (byte)(port >> 8), (byte)port };
            if (type == ProxyTypes.ProxyWEBStandard)
            {
                Write(stream, Encoding.ASCII.GetBytes("CONNECT " + host + ":" + port + " HTTP/1.0\r\nHost: " + host + ":" + port + "\r\n" + (login == "" ? ""
                    : "Proxy-Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(login + ":" + password)) + "\r\n") + "\r\n"));
                var reply = "";
                while (!reply.EndsWith("\r\n\r\n"))
                    reply += (char)Read(stream, 1)[0];
                if (reply.Split(' ').Length < 2 || reply.Split(' ')[1] != "200")
                    throw new XmppException(502, "Proxy: " + reply.Split('\r')[0]);
            } else if (type == ProxyTypes.ProxySocks4 || type == ProxyTypes.ProxySocks4a)
            {
                var address = type == ProxyTypes.ProxySocks4a ? new byte[] { 0, 0, 0, 1 }
                    : Dns.GetHostAddresses(host).First(a => a.AddressFamily == AddressFamily.InterNetwork).GetAddressBytes();
                Write(stream, new byte[] { 4, 1 }.Concat(portBytes).Concat(address).Concat(Encoding.ASCII.GetBytes(login)).Concat(new byte[] { 0 })
                    .Concat(type == ProxyTypes.ProxySocks4a ? Encoding.ASCII.GetBytes(host + "\0") : new byte[0]).ToArray());
                if (Read(stream, 8)[1] != 0x5A)
                    throw new XmppException(502, "Proxy: SOCKS4 request refused");
            } else if (type == ProxyTypes.ProxySocks5)
            {
                Write(stream, login == "" ? new byte[] { 5, 1, 0 } : new byte[] { 5, 2, 0, 2 });
                if (Read(stream, 2)[1] == 2)
                {
                    Write(stream, new byte[] { 1, (byte)login.Length }.Concat(Encoding.UTF8.GetBytes(login))
                        .Concat(new[] { (byte)password.Length }).Concat(Encoding.UTF8.GetBytes(password)).ToArray());
                    if (Read(stream, 2)[1] != 0)
                        throw new XmppException(502, "Proxy: SOCKS5 login refused");
                }
                Write(stream, new byte[] { 5, 1, 0, 3, (byte)host.Length }.Concat(Encoding.ASCII.GetBytes(host)).Concat(portBytes).ToArray());
                var reply = Read(stream, 5);
                if (reply[1] != 0)
                    throw new XmppException(502, "Proxy: SOCKS5 request refused (" + reply[1] + ")");
                Read(stream, (reply[3] == 1 ? 4 : reply[3] == 4 ? 16 : reply[4] + 1) + 1);
            } else
                throw new NotSupportedException("Proxy type " + type);
        }

        private static void Write(Stream stream, byte[] data)
        {
            stream.Write(data, 0, data.Length);
        }

        private static byte[] Read(Stream stream, int count)
        {
            var data = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(data, read, count - read)) == 0)
                    throw new XmppException((int)SocketError.ConnectionReset, "Proxy: connection closed");
            return data;
        }
    }
}
