namespace ObdaLio.Common
{
    // Using alexa errors Doc (required from v3.3) https://developer.amazon.com/en-US/docs/alexa/device-apis/alexa-errorresponse.html#error-types
    public class ObdaLioError
    {
        public ObdaLioErrorEnum ErrorCode { get; set; }
    }
}
