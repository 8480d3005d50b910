/*
 * Logs in to an MSNP7 notification server over a line-based TCP protocol and collects the forward
 * contact list, mapping each address to its display name. Connect sends VER, INF and an initial
 * USR. It follows up to three XFR redirects to another server, answers the MD5 challenge, then
 * reads LST lines until the last sequence number. Command writes one line and reads the reply
 * through the shared reader and writer. Read splits each reply line on spaces into tokens.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Web;

namespace VelmeRia.Common
{
    /// <summary>
    /// MSN 联系人读取 (MSNP7, MD5 认证): 登录通知服务器后取正向名单 (FL).
    /// 服务器为 appSettings["MsnServer"] ("主机:端口"), 默认 messenger.hotmail.com:1863
    /// </summary>
    public class MSNConnection
    {
        /// <summary>
        /// Shared by Command and Read, and recreated on each connection the redirect loop opens.
        /// </summary>
        private StreamReader reader;
        private StreamWriter writer;

        /// <summary>
        /// 联系人: 地址 → 显示名
        /// </summary>
        public Dictionary<string, string> Linkmans { get; private set; }

        public MSNConnection()
        {
            Linkmans = new Dictionary<string, string>();
        }

        /// <summary>
        /// 登录并读取联系人. 返回 0 成功, 1 帐号或密码错误, 401 其他错误
        /// </summary>
        public int Connect(string login, string password)
        {
            string server = ConfigurationManager.AppSettings["MsnServer"] ?? "messenger.hotmail.com:1863";
            try
            {
                // 服务器可用 XFR 转到另一台通知服务器, 最多跟随 3 次
                for (int hop = 0; hop < 3; hop++)
                {
                    string[] hp = server.Split(':');
                    // "host:port" uses the given port, and a bare host uses 1863.
                    using (TcpClient client = new TcpClient(hp[0], hp.Length > 1 ? int.Parse(hp[1]) : 1863))
                    {
                        client.ReceiveTimeout = 15000;
                        NetworkStream ns = client.GetStream();
                        reader = new StreamReader(ns, Encoding.UTF8);
                        // UTF-8 without a BOM, so the first bytes sent are the VER command itself.
                        writer = new StreamWriter(ns, new UTF8Encoding(false));
                        writer.NewLine = "\r\n";

                        // Only the first token of the reply is checked. Any reply other than VER
                        // ends the login with 401.
                        if (!Command("VER 1 MSNP7 CVR0")[0].Equals("VER")) return 401;
                        Command("INF 2");
                        string[] r = Command("USR 3 MD5 I " + login);
                        // A redirect reply is "XFR 3 NS host:port". Token 3 becomes the next
                        // server, and continue disposes of the current client.
                        if (r[0] == "XFR" && r.Length > 3)
                        {
                            server = r[3];
                            writer.WriteLine("OUT");
                            writer.Flush();
                            continue;
                        }
                        // "911" is the server's authentication failure reply and maps to 1.
                        if (r[0] == "911") return 1;
                        if (r[0] != "USR" || r.Length < 5) return 401;
                        // Token 4 of the USR reply is the challenge. The answer is the lowercase
                        // 32-character MD5 of the challenge followed by the password.
                        r = Command("USR 4 MD5 S " + Input.MD5(r[4] + password, false));
                        if (r[0] == "911") return 1;
                        if (r[0] != "USR" || r[2] != "OK") return 401;

                        // LST 5 FL 版本 序号 总数 地址 显示名; 总数为 0 时只有一行
                        r = Command("LST 5 FL");
                        // Token 4 is the item's sequence number and token 5 is the total. With a
                        // total of 3, lines are read until token 4 equals "3". With a total of 0
                        // the line has no address, so the loop does not run.
                        while (r[0] == "LST" && r.Length >= 7)
                        {
                            // A 7-token line has no display name, so it is counted but not stored.
                            // A repeated address overwrites the earlier name.
                            if (r.Length >= 8) Linkmans[r[6]] = HttpUtility.UrlDecode(r[7]);
                            if (r[4] == r[5]) break;
                            r = Read();
                        }
                        writer.WriteLine("OUT");
                        writer.Flush();
                        return 0;
                    }
                }
                // Reached only after three redirects in a row without a login.
                return 401;
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is FormatException || e is IndexOutOfRangeException)
            {
                return 401;
            }
        }

        private string[] Command(string line)
        {
            writer.WriteLine(line);
            writer.Flush();
            return Read();
        }

        private string[] Read()
        {
            string line = reader.ReadLine();
            // ReadLine returns null when the server closes the connection. Throwing here turns
            // that into 401.
            if (line == null) throw new IOException("连接已关闭");
            return line.Split(' ');
        }
    }
}
