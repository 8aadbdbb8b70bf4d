/*
 * Builds a SOAP 1.2 runReport request for one fixed report path, with the three SQL pieces as
 * report parameters. It posts the request with Basic authentication to the service path under the
 * given instance URL. A reply that is not XML becomes an exception carrying the HTTP status. A
 * SOAP Fault becomes an exception with the fault's text. Otherwise the reportBytes element is
 * decoded from Base64 as UTF-8 and returned.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace MDIEditor.SQLUtils
{
    /// <summary>
    /// Runs the SQL report on the instance's report web service (SOAP 1.2, runReport) and gives
    /// back the report's CSV text.
    /// </summary>
    public class DataQuery
    {
        private const string ServicePath = "/xmlpserver/services/ExternalReportWSSService";
        private const string ReportPath = "/Custom/ZalvaTra/RunSQL.xdo";

        private static readonly XNamespace soap = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace pub = "http://xmlns.oracle.com/oxp/service/PublicReportService";

        /// <summary>
        /// The three pieces are the Base64 of the SQL's consecutive parts, sent as P_SQL1..3. A
        /// SOAP fault or a refused login throws with the service's message.
        /// </summary>
        public async Task<string> callRunReport(string user, string pass, string url, string sql1, string sql2, string sql3)
        {
            // The Select index starts at 0, hence the +1: sql1, sql2 and sql3 become items named
            // P_SQL1, P_SQL2 and P_SQL3, each with a single value.
            XElement parameters = new XElement(pub + "parameterNameValues",
                new[] { sql1, sql2, sql3 }.Select((value, i) => new XElement(pub + "item",
                    new XElement(pub + "name", "P_SQL" + (i + 1)),
                    new XElement(pub + "values", new XElement(pub + "item", value)))));

            // The two xmlns attributes fix the "soap" and "pub" prefixes in the serialized
            // request, and attributeFormat "csv" asks for the report in CSV.
            XElement envelope = new XElement(soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", soap),
                new XAttribute(XNamespace.Xmlns + "pub", pub),
                new XElement(soap + "Body",
                    new XElement(pub + "runReport",
                        new XElement(pub + "reportRequest",
                            new XElement(pub + "attributeFormat", "csv"),
                            parameters,
                            new XElement(pub + "reportAbsolutePath", ReportPath),
                            new XElement(pub + "sizeOfDataChunkDownload", -1)))));

            using (HttpClient client = new HttpClient())
            {
                // The header value is the Base64 of the UTF-8 text "user:pass".
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", SystemUtils.ToBase64(user + ":" + pass));
                StringContent content = new StringContent(envelope.ToString(), Encoding.UTF8, "application/soap+xml");

                // TrimEnd makes a URL with or without a trailing slash give the same endpoint. The
                // HTTP status is not checked here, so an error reply with a SOAP body still
                // reaches the fault check.
                HttpResponseMessage response = await client.PostAsync(url.TrimEnd('/') + ServicePath, content);
                string body = await response.Content.ReadAsStringAsync();

                XDocument answer;
                try
                {
                    answer = XDocument.Parse(body);
                }
                catch (Exception)
                {
                    throw new Exception((int)response.StatusCode + " " + response.ReasonPhrase);
                }

                // Elements are matched by local name, so the check does not depend on the reply's
                // namespace prefixes.
                XElement fault = answer.Descendants().FirstOrDefault(e => e.Name.LocalName == "Fault");
                if (fault != null)
                {
                    // First throws InvalidOperationException if the fault holds no Text element.
                    throw new Exception(fault.Descendants().First(e => e.Name.LocalName == "Text").Value);
                }
                // If the reply has no reportBytes element, First throws InvalidOperationException
                // instead of returning.
                XElement reportBytes = answer.Descendants().First(e => e.Name.LocalName == "reportBytes");
                return SystemUtils.DecodeBase64(reportBytes.Value);
            }
        }
    }
}
