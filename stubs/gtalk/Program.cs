// Stand-in for the GTalk (XMPP) server, used for running the site on Linux: answers only what
// VelmeRia.Common.Gtalk sends (stream open, SASL PLAIN without TLS, resource bind, roster get, stream close)
// and serves each account's roster from a text file, read again on every login. File lines: user password contact
// (user without @domain, one line per contact; # starts a comment). Usage: GtalkStub <port> <contacts file>
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

int port = int.Parse(args[0]);
string file = args[1];
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
var element = new Regex(@"<stream:stream[^>]*>|</stream:stream>|<auth[^>]*>([^<]*)</auth>|<iq\b[^>]*\bid=['""]([^'""]+)['""][^>]*>.*?</iq>", RegexOptions.Singleline);
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(async () =>
    {
        using (client)
        {
            var stream = client.GetStream();
            var buffer = new StringBuilder();
            var data = new byte[4096];
            string user = null;
            bool authed = false;
            async Task Send(string xml) { byte[] b = Encoding.UTF8.GetBytes(xml); await stream.WriteAsync(b); }
            int n;
            while ((n = await stream.ReadAsync(data)) > 0)
            {
                buffer.Append(Encoding.UTF8.GetString(data, 0, n));
                Match m;
                while ((m = element.Match(buffer.ToString())).Success)
                {
                    buffer.Remove(0, m.Index + m.Length);
                    string e = m.Value;
                    // Any iq that is neither a roster query nor matched above, whatever it asks,
                    // gets a resource-bind result with the fixed resource VelmeRia. A real XMPP
                    // server answers each request type on its own terms.
                    if (e.StartsWith("</stream:stream")) { await Send("</stream:stream>"); return; }
                    if (e.StartsWith("<stream:stream"))
                        await Send("<?xml version='1.0'?><stream:stream from='gmail.com' id='s1' xmlns='jabber:client' xmlns:stream='http://etherx.jabber.org/streams' version='1.0'><stream:features>"
                            + (authed ? "<bind xmlns='urn:ietf:params:xml:ns:xmpp-bind'/>" : "<mechanisms xmlns='urn:ietf:params:xml:ns:xmpp-sasl'><mechanism>PLAIN</mechanism></mechanisms>")
                            + "</stream:features>");
                    else if (e.StartsWith("<auth"))
                    {
                        string[] p = Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value)).Split('\0');
                        user = p.Length == 3 ? p[1] : "";
                        authed = Rows(user).Any(r => r[1] == p[2]);
                        await Send(authed ? "<success xmlns='urn:ietf:params:xml:ns:xmpp-sasl'/>" : "<failure xmlns='urn:ietf:params:xml:ns:xmpp-sasl'><not-authorized/></failure>");
                    }
                    else if (e.Contains("jabber:iq:roster"))
                        await Send("<iq type='result' id='" + m.Groups[2].Value + "'><query xmlns='jabber:iq:roster'>"
                            + string.Concat(Rows(user).Select(r => "<item jid='" + SecurityElement.Escape(r[2]) + "' subscription='both'/>")) + "</query></iq>");
                    else
                        await Send("<iq type='result' id='" + m.Groups[2].Value + "'><bind xmlns='urn:ietf:params:xml:ns:xmpp-bind'><jid>" + user + "@gmail.com/VelmeRia</jid></bind></iq>");
                }
            }
        }
    });
}

List<string[]> Rows(string user)
{
    if (!File.Exists(file)) return new List<string[]>();
    return File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#"))
        .Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(r => r.Length >= 3 && r[0] == user).ToList();
}
