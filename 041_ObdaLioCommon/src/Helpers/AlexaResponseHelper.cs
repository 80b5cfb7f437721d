using ObdaLio.Common;

namespace ObdaLio.Helpers
{
    /// <summary>The answer to a directive: an event with a new message id, the directive's correlation token and endpoint.</summary>
    public static class AlexaResponseHelper
    {
        public static AlexaResponse CreateAlexaResponse(AlexaDirective directive, string name = "Response", string nameSpace = "Alexa") =>
            Converter.Converter.CreateAlexaResponse(new AlexaRequest { Directive = directive }, name, nameSpace);
    }

    /// <summary>An Alexa.ErrorResponse to a directive: no context, the error type and message in the payload.</summary>
    public static class AlexaErrorResponseHelper
    {
        public static AlexaResponse CreateErrorResponse(AlexaDirective directive, ObdaLio.Common.Enums.AlexaErrorResponseEnum type, string message = null)
        {
            var response = AlexaResponseHelper.CreateAlexaResponse(directive, "ErrorResponse");
            response.Context = null;
            response.Event.Payload.Type = type.ToString();
            response.Event.Payload.Message = message;
            return response;
        }
    }
}
