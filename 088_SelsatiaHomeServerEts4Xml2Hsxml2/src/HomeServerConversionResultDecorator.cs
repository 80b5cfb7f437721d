/*
 * Wraps another converter so that every run, successful or not, leaves a result XML file at a
 * fixed path. The wrapped converter does the real work and supplies the group address lists, which
 * are passed through unchanged. This wrapper only builds the result document before the run,
 * records a non-Ok code in it afterwards, and saves it.
 */
using System.Collections.Generic;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Interfaces;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.PreSchema20;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2
{
    public class HomeServerConversionResultDecorator : IKnxprojToHsxml2Converter
    {
        private readonly string _homeServerResultXmlPath;
        private IKnxprojToHsxml2Converter _knxprojToHsxml2Converter20;

        public HomeServerConversionResultDecorator(IKnxprojToHsxml2Converter knxprojToHsxml2Converter20, string homeServerResultXmlPath)
        {
            _knxprojToHsxml2Converter20 = knxprojToHsxml2Converter20;
            _homeServerResultXmlPath = homeServerResultXmlPath;
        }

        /// <summary>
        /// Executes the conversion of the decorated converter and writes the result file.
        /// </summary>
        /// <returns>The error code of the conversion.</returns>
        public ErrorCode ExecuteConversionKnxprojToHsxml2()
        {
            // The result document starts with errorCode 0, so on success it is saved unchanged.
            var resultDoc = ExtractorBase.PrepareResultFile();

            var returnCode = _knxprojToHsxml2Converter20.ExecuteConversionKnxprojToHsxml2();

            if (returnCode != ErrorCode.Ok)
            {
                Logger.WriteLog("An error has occurred, for more information, see the result file.");
                KnxprojToHsxml2Converter.WriteReturnCodeToNode(resultDoc.SelectSingleNode("result/returnCode"), returnCode, resultDoc);
            }

            // Saving happens on both paths; if writing fails, Save throws and the return code is
            // not returned.
            resultDoc.Save(_homeServerResultXmlPath);

            return returnCode;
        }

        public IEnumerable<GroupAddress> ListOfGroupAddresses => _knxprojToHsxml2Converter20.ListOfGroupAddresses;

        public IEnumerable<GroupRange> ListOfGroupRanges => _knxprojToHsxml2Converter20.ListOfGroupRanges;

        public IEnumerable<GroupAddress> DeviceInstanceConnectors => _knxprojToHsxml2Converter20.DeviceInstanceConnectors;
    }
}
