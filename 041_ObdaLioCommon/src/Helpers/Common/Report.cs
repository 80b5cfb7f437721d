/*
 * A report of an endpoint to Alexa (a change of its values, or an event such as a doorbell press).
 * The endpoint hands it to the Users node (SendAlexaReport), which sends it for each user whose Alexa
 * access holds the endpoint: it is posted with the controller's access id and the user's e-mail to the
 * maker's cloud service at BOSUrls.WebsiteUrl, which passes it on to Alexa's event gateway.
 */
using System.Net.Http;
using System.Text;
using BOSCommon.Data;
using BOSCommon.Helpers;
using Newtonsoft.Json;
using ObdaLio.Common;

namespace ObdaLio.Helpers.Common
{
    public abstract class Report
    {
        protected Report(Endpoint endpoint)
        {
            Endpoint = endpoint;
        }

        /// <summary>The endpoint node the report is about.</summary>
        public Endpoint Endpoint { get; }

        /// <summary>The Alexa event of the report.</summary>
        public AlexaChangeReport ChangeReport { get; protected set; }

        /// <summary>Posts the report for a user (null: for the controller's account only); true when the cloud accepted it.</summary>
        public bool SendReport(string email)
        {
            var license = (License2)Endpoint.Host.MainNode.CallFunction("GetLicense");
            var message = new AlexaChangeReportNORSAVANToCloud { ChangeReport = ChangeReport, AccessId = license?.AccessID, Email = email };
            using (var client = new HttpClient { BaseAddress = new Uri(BOSUrls.WebsiteUrl) })
            {
                var content = new StringContent(JsonConvert.SerializeObject(message), Encoding.UTF8, "application/json");
                return client.PostAsync("api/Alexa/Report", content).GetAwaiter().GetResult().IsSuccessStatusCode;
            }
        }

        protected AlexaChangeReport CreateReport(string nameSpace, string name)
        {
            var report = new AlexaChangeReport();
            report.Event.Header.Namespace = nameSpace;
            report.Event.Header.Name = name;
            report.Event.Header.PayloadVersion = "3";
            report.Event.Header.MessageId = Guid.NewGuid().ToString();
            report.Event.Endpoint.EndpointId = Endpoint.Host.ID;
            return report;
        }
    }
}

namespace ObdaLio.Helpers
{
    /// <summary>An Alexa.ChangeReport: the changed properties with their cause, the endpoint's other properties as context.</summary>
    public class ChangeReport : Common.Report
    {
        public ChangeReport(Endpoint endpoint, List<AlexaProperty> changedProperties) : base(endpoint)
        {
            ChangeReport = CreateReport("Alexa", "ChangeReport");
            ChangeReport.Event.Payload.Change = new AlexaChange { Cause = { Type = "PHYSICAL_INTERACTION" }, Properties = changedProperties.ToList() };
            ChangeReport.Event.Context.Properties = endpoint.GetAvailableInterfaces().SelectMany(i => i.GetProperties())
                .Where(p => !changedProperties.Any(c => c.Namespace == p.Namespace && c.Name == p.Name)).ToList();
        }
    }

    /// <summary>An event of an interface (such as Alexa.DoorbellEventSource DoorbellPress) with its cause.</summary>
    public class EventReport : Common.Report
    {
        public EventReport(Endpoint endpoint, string nameSpace, string name, string cause) : base(endpoint)
        {
            ChangeReport = CreateReport(nameSpace, name);
            ChangeReport.Event.Payload.Cause = new AlexaCause { Type = cause };
            ChangeReport.Event.Payload.Timestamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
        }
    }
}
