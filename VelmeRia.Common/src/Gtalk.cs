/*
 * Logs in to an XMPP server over raw TCP and collects the addresses in the account's contact list.
 * Connect runs the steps in a fixed order: open the stream, upgrade to TLS if offered,
 * authenticate with SASL PLAIN, restart the stream, bind a resource, then request the roster. Send
 * and Wait share the current stream and a text buffer. Wait reads until a regex matches an element
 * and consumes everything up to and including that match. Open clears the buffer and restarts the
 * stream each time the protocol requires it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Security;

namespace VelmeRia.Common
{
    /// <summary>
    /// Gtalk (XMPP) 联系人读取: 登录 (STARTTLS + SASL PLAIN) 后取好友名单.
    /// 服务器为 appSettings["GtalkServer"] ("主机:端口"), 默认 talk.google.com:5222
    /// </summary>
    public class Gtalk
    {
        /// <summary>
        /// Starts as the network stream and is replaced by the SslStream after STARTTLS. Send and
        /// Wait always use whichever stream is current.
        /// </summary>
        private Stream stream;
        /// <summary>
        /// Holds received text that has not yet been matched. It carries over between Wait calls
        /// and is emptied by Open.
        /// </summary>
        private readonly StringBuilder buffer = new StringBuilder();

        /// <summary>
        /// 联系人地址
        /// </summary>
        public List<string> Linkmans { get; private set; }

        public Gtalk()
        {
            // Linkmans is only created here. A second Connect on the same instance appends to the
            // existing list.
            Linkmans = new List<string>();
        }

        /// <summary>
        /// 登录并读取联系人. 返回 0 成功, 1 帐号或密码错误, 2 连接或协议错误
        /// </summary>
        public int Connect(string account, string password)
        {
            string server = ConfigurationManager.AppSettings["GtalkServer"] ?? "talk.google.com:5222";
            string host = server.Split(':')[0];
            // "host:port" uses the given port. A bare host uses 5222. A non-numeric port throws
            // FormatException before the try block.
            int port = server.IndexOf(':') > 0 ? int.Parse(server.Split(':')[1]) : 5222;
            int at = account.IndexOf('@');
            string user = at < 0 ? account : account.Substring(0, at);
            string domain = at < 0 ? host : account.Substring(at + 1);
            try
            {
                using (TcpClient client = new TcpClient(host, port))
                {
                    // A read or write that stalls for 15 seconds throws IOException, and Connect
                    // returns 2.
                    client.ReceiveTimeout = 15000;
                    client.SendTimeout = 15000;
                    stream = client.GetStream();
                    string features = Open(domain);
                    if (features.Contains("<starttls"))
                    {
                        Send("<starttls xmlns='urn:ietf:params:xml:ns:xmpp-tls'/>");
                        if (!Wait(@"<proceed[^>]*>").StartsWith("<proceed")) return 2;
                        SslStream ssl = new SslStream(stream);
                        // Authenticates the server certificate against the configured host name. A
                        // mismatch raises AuthenticationException, which maps to 2.
                        ssl.AuthenticateAsClient(host);
                        stream = ssl;
                        // After the TLS handshake the stream has to be restarted. The features
                        // returned over TLS replace the plaintext ones.
                        features = Open(domain);
                    }
                    if (!features.Contains("PLAIN")) return 2;
                    // The SASL PLAIN message is an empty authorization id, NUL, user, NUL,
                    // password, then Base64-encoded as a whole.
                    string auth = Convert.ToBase64String(Encoding.UTF8.GetBytes("\0" + user + "\0" + password));
                    Send("<auth xmlns='urn:ietf:params:xml:ns:xmpp-sasl' mechanism='PLAIN'>" + auth + "</auth>");
                    // Waits for either a success or a failure element. Anything other than success
                    // counts as bad credentials and returns 1.
                    if (!Wait(@"<success[^>]*?(/>|>.*?</success>)|<failure[^>]*?(/>|>.*?</failure>)").StartsWith("<success")) return 1;
                    // After authentication the stream is restarted again. The new features are
                    // read and ignored.
                    Open(domain);
                    Send("<iq type='set' id='bind1'><bind xmlns='urn:ietf:params:xml:ns:xmpp-bind'><resource>VelmeRia</resource></bind></iq>");
                    // Waits for the reply with id "bind1", which can be either a result or an
                    // error. The reply's contents are not checked.
                    Wait(Iq("bind1"));
                    Send("<iq type='get' id='roster1'><query xmlns='jabber:iq:roster'/></iq>");
                    string roster = Wait(Iq("roster1"));
                    // Takes the jid attribute value of each item element, quoted with either quote
                    // style, in the order the items appear.
                    foreach (Match m in Regex.Matches(roster, @"<item\b[^>]*\bjid=['""]([^'""]+)['""]"))
                        Linkmans.Add(m.Groups[1].Value);
                    // Closes the XML stream. Disposing the client at the end of the using block
                    // then closes the connection.
                    Send("</stream:stream>");
                }
                return 0;
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is FormatException || e is System.Security.Authentication.AuthenticationException)
            {
                return 2;
            }
        }

        private static string Iq(string id)
        {
            // The id is placed into the pattern as is. The ids used here are letters and digits
            // only, so nothing needs escaping. The pattern matches a self-closing iq or one up to
            // the first "</iq>".
            return @"<iq\b[^>]*\bid=['""]" + id + @"['""][^>]*?(/>|>.*?</iq>)";
        }

        /// <summary>
        /// 开始 (或重新开始) 流, 返回服务器的 features
        /// </summary>
        private string Open(string domain)
        {
            // Clears leftover text from before the restart so that an earlier features element
            // cannot satisfy the new Wait.
            buffer.Length = 0;
            Send("<?xml version='1.0'?><stream:stream to='" + SecurityElement.Escape(domain)
                + "' xmlns='jabber:client' xmlns:stream='http://etherx.jabber.org/streams' version='1.0'>");
            return Wait(@"<stream:features[^>]*?(/>|>.*?</stream:features>)");
        }

        private void Send(string xml)
        {
            byte[] data = Encoding.UTF8.GetBytes(xml);
            stream.Write(data, 0, data.Length);
            stream.Flush();
        }

        /// <summary>
        /// 读到缓冲中出现匹配的元素为止, 返回该元素并从缓冲中去掉它及之前的内容
        /// </summary>
        private string Wait(string pattern)
        {
            // Singleline lets ".*?" span line breaks inside an element.
            Regex re = new Regex(pattern, RegexOptions.Singleline);
            byte[] data = new byte[4096];
            // The decoder keeps a partial UTF-8 sequence from the end of one read and completes it
            // with the next read within the same call.
            Decoder decoder = Encoding.UTF8.GetDecoder();
            while (true)
            {
                Match m = re.Match(buffer.ToString());
                if (m.Success)
                {
                    // Text before the match is discarded along with the match itself, so unrelated
                    // stanzas received earlier are lost.
                    buffer.Remove(0, m.Index + m.Length);
                    return m.Value;
                }
                int n = stream.Read(data, 0, data.Length);
                // Read returns 0 when the peer closes the connection. Treating that as an
                // IOException turns it into result 2 instead of looping forever.
                if (n <= 0) throw new IOException("连接已关闭");
                char[] chars = new char[decoder.GetCharCount(data, 0, n)];
                decoder.GetChars(data, 0, n, chars, 0);
                buffer.Append(chars);
            }
        }
    }
}
