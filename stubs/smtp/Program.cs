// Stand-in for the site's SMTP mail server, used for running the site on Linux: accepts plain SMTP on a
// loopback port (no TLS, any AUTH accepted) and stores each message it receives as <n>.eml in a folder.
// Usage: SmtpSink <port> <folder>
using System.Net;
using System.Net.Sockets;
using System.Text;

int port = int.Parse(args[0]);
string dir = args[1];
Directory.CreateDirectory(dir);
int count = Directory.GetFiles(dir, "*.eml").Length;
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
            await writer.WriteLineAsync("220 localhost SMTP stand-in");
            var mail = new StringBuilder();
            string line;
            while ((line = await reader.ReadLineAsync()) != null)
            {
                string cmd = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                if (cmd == "EHLO") await writer.WriteAsync("250-localhost\r\n250 AUTH PLAIN LOGIN\r\n");
                else if (cmd == "AUTH")
                {
                    // AUTH LOGIN asks for user name and password, AUTH PLAIN may carry them on the same line
                    if (line.ToUpperInvariant().StartsWith("AUTH LOGIN"))
                    {
                        await writer.WriteLineAsync("334 VXNlcm5hbWU6"); await reader.ReadLineAsync();
                        await writer.WriteLineAsync("334 UGFzc3dvcmQ6"); await reader.ReadLineAsync();
                    }
                    else if (line.Trim().Split(' ').Length < 3) { await writer.WriteLineAsync("334 "); await reader.ReadLineAsync(); }
                    await writer.WriteLineAsync("235 ok");
                }
                else if (cmd == "DATA")
                {
                    await writer.WriteLineAsync("354 end with .");
                    mail.Clear();
                    while ((line = await reader.ReadLineAsync()) != null && line != ".")
                        mail.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                    int n = Interlocked.Increment(ref count);
                    await File.WriteAllTextAsync(Path.Combine(dir, n.ToString("D6") + ".eml"), mail.ToString());
                    await writer.WriteLineAsync("250 stored " + n);
                }
                else if (cmd == "QUIT") { await writer.WriteLineAsync("221 bye"); break; }
                else await writer.WriteLineAsync("250 ok");
            }
        }
    });
}
