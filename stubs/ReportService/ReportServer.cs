// Stand-in for the BI Publisher report web service (and the licence service), for local runs and tests.
using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace ReportService
{
    /// <summary>
    /// Answers the SOAP report call from an in-memory SQLite database built from seed.sql beside
    /// the assembly, not from Oracle. Handle routes each request by its path, and Authorized
    /// compares the Basic credentials with those given at construction. RunReport joins the Base64
    /// P_SQL1 to P_SQL3 parameters, runs them and returns the rows as Base64 CSV inside a SOAP 1.2
    /// envelope. Requests are served one at a time, on the background thread that Start begins.
    /// </summary>
    public class ReportServer : IDisposable
    {
        public const string ReportPath = "/Custom/ZalvaTra/RunSQL.xdo";
        static readonly XNamespace Env = "http://www.w3.org/2003/05/soap-envelope";
        static readonly XNamespace Pub = "http://xmlns.oracle.com/oxp/service/PublicReportService";
        static readonly Regex RowNum = new Regex(@"\bWHERE\s+ROWNUM\s*(<=|<)\s*'?(\d+)'?", RegexOptions.IgnoreCase);

        readonly int port;
        readonly string user, password;
        readonly HttpListener listener = new HttpListener();
        readonly SQLiteConnection db;

        public ReportServer(int port, string user, string password)
        {
            this.port = port;
            this.user = user;
            this.password = password;
            db = new SQLiteConnection("Data Source=:memory:");
            db.Open();
            using (var cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(ReportServer).Assembly.Location), "seed.sql")), db))
            {
                cmd.ExecuteNonQuery();
            }
        }

        public void Start()
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "ReportServer" }.Start();
        }

        public void Dispose()
        {
            listener.Close();
            db.Dispose();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // listener stopped
                }
                try
                {
                    Handle(ctx);
                }
                catch (Exception ex)
                {
                    try
                    {
                        Send(ctx.Response, 500, "text/plain", ex.Message);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            if (path == "/ords/app/auth/get_inf")
            {
                Send(ctx.Response, 401, null, "");
            }
            else if (path != "/xmlpserver/services/ExternalReportWSSService")
            {
                Send(ctx.Response, 404, "text/plain", "Not found");
            }
            else if (!Authorized(ctx.Request.Headers["Authorization"]))
            {
                Fault(ctx.Response, "Sender", "Failed to log into BI Publisher: invalid username or password");
            }
            else
            {
                RunReport(ctx);
            }
        }

        bool Authorized(string header)
        {
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            try
            {
                string pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                int colon = pair.IndexOf(':');
                return colon >= 0 && pair.Substring(0, colon) == user && pair.Substring(colon + 1) == password;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        void RunReport(HttpListenerContext ctx)
        {
            XDocument doc;
            try
            {
                doc = XDocument.Load(ctx.Request.InputStream);
            }
            catch (Exception ex)
            {
                Fault(ctx.Response, "Sender", "Invalid SOAP request: " + ex.Message);
                return;
            }
            string reportPath = doc.Descendants().Where(e => e.Name.LocalName == "reportAbsolutePath").Select(e => e.Value.Trim()).FirstOrDefault();
            if (reportPath != ReportPath)
            {
                Fault(ctx.Response, "Sender", "Report not found: " + reportPath);
                return;
            }
            string sql;
            try
            {
                sql = Param(doc, "P_SQL1") + Param(doc, "P_SQL2") + Param(doc, "P_SQL3");
            }
            catch (FormatException)
            {
                Fault(ctx.Response, "Sender", "Invalid Base64 in a P_SQL parameter");
                return;
            }
            string csv;
            try
            {
                csv = Query(ToSqlite(sql));
            }
            catch (SQLiteException ex)
            {
                csv = "ERRO_ERRO_ERRO" + ex.Message.Replace(Environment.NewLine, " ");
            }
            var body = new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "env", Env), new XAttribute(XNamespace.Xmlns + "ns", Pub),
                new XElement(Env + "Body", new XElement(Pub + "runReportResponse", new XElement(Pub + "runReportReturn",
                    new XElement(Pub + "reportBytes", Convert.ToBase64String(Encoding.UTF8.GetBytes(csv))),
                    new XElement(Pub + "reportContentType", "text/csv")))));
            Send(ctx.Response, 200, "application/soap+xml; charset=utf-8", body.ToString(SaveOptions.DisableFormatting));
        }

        static string Param(XDocument doc, string name)
        {
            var item = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "item"
                && e.Elements().Any(n => n.Name.LocalName == "name" && n.Value.Trim() == name));
            var value = item?.Elements().Where(e => e.Name.LocalName == "values").Elements().FirstOrDefault(e => e.Name.LocalName == "item");
            return value == null ? "" : Encoding.UTF8.GetString(Convert.FromBase64String(value.Value.Trim()));
        }

        /// <summary>
        /// SQLite has no ROWNUM, so a ROWNUM that comes right after WHERE is turned into LIMIT with
        /// Oracle's row count kept: ROWNUM &lt; 4 gives at most 3 rows and becomes LIMIT 3, while
        /// ROWNUM &lt;= 4 becomes LIMIT 4.
        /// </summary>
        public static string ToSqlite(string sql)
        {
            return RowNum.Replace(sql, m =>
            {
                long n = long.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
                return "LIMIT " + (m.Groups[1].Value == "<" ? Math.Max(0, n - 1) : n);
            });
        }

        string Query(string sql)
        {
            var sb = new StringBuilder();
            using (var cmd = new SQLiteCommand(sql, db))
            using (var reader = cmd.ExecuteReader())
            {
                sb.Append(string.Join(",", Enumerable.Range(0, reader.FieldCount).Select(i => Csv(reader.GetName(i)))));
                while (reader.Read())
                {
                    sb.Append('\n');
                    sb.Append(string.Join(",", Enumerable.Range(0, reader.FieldCount).Select(i =>
                        Csv(reader.IsDBNull(i) ? "" : Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture)))));
                }
            }
            return sb.ToString();
        }

        static string Csv(string s)
        {
            return s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? s : "\"" + s.Replace("\"", "\"\"") + "\"";
        }

        static void Fault(HttpListenerResponse response, string code, string text)
        {
            var body = new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "env", Env),
                new XElement(Env + "Body", new XElement(Env + "Fault",
                    new XElement(Env + "Code", new XElement(Env + "Value", "env:" + code)),
                    new XElement(Env + "Reason", new XElement(Env + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), text)))));
            Send(response, 500, "application/soap+xml; charset=utf-8", body.ToString(SaveOptions.DisableFormatting));
        }

        static void Send(HttpListenerResponse response, int status, string contentType, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            if (contentType != null)
            {
                response.ContentType = contentType;
            }
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
