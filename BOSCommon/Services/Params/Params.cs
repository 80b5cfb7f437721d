namespace BOSCommon.Services.Params
{
    /// <summary>A client's login (user name and password).</summary>
    [Serializable]
    public class LoginParams
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>A date a client asks the calendar texts of.</summary>
    [Serializable]
    public class DateStringsParams
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int Day { get; set; }
    }
}
