/*
 * Indexes one manufacturer's products, Hardware2Program links and applications so that a device
 * can be resolved: GetApplicationRefId turns a Hardware2Program id into an application id, and
 * GetApplication, GetComObjectRef and GetComObject look things up within that application.
 * Products and links accumulate across AddRange calls.
 */
using System.Collections.Generic;
using System.Linq;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    internal class ManufacturerApplicationData
    {
        private readonly List<Product> _productList = new List<Product>();
        private readonly List<Hardware2Program> _hardwareToProgramList = new List<Hardware2Program>();
        private IDictionary<string, Application> _applicationList = new Dictionary<string, Application>();

        public string Id { get; set; }

        public void AddRange(IEnumerable<Product> productInfo)
        {
            _productList.AddRange(productInfo);
        }

        public void AddRange(IEnumerable<Hardware2Program> hardware2Program)
        {
            _hardwareToProgramList.AddRange(hardware2Program);
        }

        public void AddRange(IEnumerable<Application> applications)
        {
            // Replaces any earlier applications instead of adding to them; two applications with
            // the same Id, or one with a null Id, make ToDictionary throw.
            _applicationList = applications.ToDictionary(a => a.Id);
        }

        public string GetApplicationRefId(string deviceInstanceHardware2ProgramRefId)
        {
            // A linear search that returns the first matching link's program id, or null when no
            // link matches.
            return _hardwareToProgramList.FirstOrDefault(h2P => h2P.Id == deviceInstanceHardware2ProgramRefId)?.ApplicationProgramRefId;
        }

        public Product GetProduct(string productRefId)
        {
            return _productList.FirstOrDefault(p => p.Id == productRefId);
        }

        public ComObjectRef GetComObjectRef(string comObjectRefId, string applicationId)
        {
            var application = GetApplication(applicationId);
            return application?.GetComObjectRef(comObjectRefId);
        }

        public Application GetApplication(string applicationId)
        {
            return applicationId != null && _applicationList.ContainsKey(applicationId) ? _applicationList[applicationId] : null;
        }

        public ComObject GetComObject(ComObjectRef comObjectRef, string applicationId)
        {
            // comObjectRef must be non-null when the application exists; when it does not, the
            // null-conditional skips evaluating the argument and returns null.
            return GetApplication(applicationId)?.GetComObject(comObjectRef.RefId);
        }

        public class Product
        {
            public string Id { get; set; }
            public string OrderNumer { get; set; }
            public string Text { get; set; }

        }
    }
}
