// Stand-in for the MSN Messenger notification server, used for running the site on Linux: answers only the
// commands VelmeRia.Common.MSNConnection sends (VER, INF, USR MD5 I/S, LST FL, OUT) and serves each account's
// forward list from a text file, read again on every login. File lines: login password contact [display name]
// (one line per contact; # starts a comment). Usage: MsnStub <port> <contacts file>
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

int port = int.Parse(args[0]);
string file = args[1];
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(async () =>
    {
        using (client)
        {
            var stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.UTF8);
            var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
            string login = null, challenge = Guid.NewGuid().ToString("N"), line;
            List<string[]> rows = null;
            while ((line = await reader.ReadLineAsync()) != null)
            {
                string[] c = line.Split(' ');
                string trid = c.Length > 1 ? c[1] : "0";
                if (c[0] == "VER") await writer.WriteLineAsync(line);
                else if (c[0] == "INF") await writer.WriteLineAsync("INF " + trid + " MD5");
                else if (c[0] == "USR" && c.Length > 4 && c[3] == "I")
                {
                    login = c[4];
                    rows = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#"))
                        .Select(l => l.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries)).Where(r => r.Length >= 3 && r[0] == login).ToList() : new List<string[]>();
                    await writer.WriteLineAsync(rows.Count > 0 ? "USR " + trid + " MD5 S " + challenge : "911 " + trid);
                }
                else if (c[0] == "USR" && c.Length > 4 && c[3] == "S")
                {
                    string hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(challenge + rows[0][1]))).ToLowerInvariant();
                    await writer.WriteLineAsync(hash == c[4] ? "USR " + trid + " OK " + login + " " + WebUtility.UrlEncode(login) : "911 " + trid);
                }
                else if (c[0] == "LST")
                {
                    if (rows.Count == 0) await writer.WriteLineAsync("LST " + trid + " FL 1 0 0");
                    for (int i = 0; i < rows.Count; i++)
                        await writer.WriteLineAsync("LST " + trid + " FL 1 " + (i + 1) + " " + rows.Count + " " + rows[i][2] + " "
                            + Uri.EscapeDataString(rows[i].Length > 3 ? rows[i][3] : rows[i][2]));
                }
                else if (c[0] == "OUT") break;
                else await writer.WriteLineAsync("200 " + trid);
            }
        }
    });
}
