/*
 * Request name strings for the two pairing steps, setup and verify.
 */
namespace ZalraNor.Driver.Common
{
  public static class Constants
  {
    public static string HttpRequestPairSetup = "pair-setup";
    public static string HttpRequestPairVerify = "pair-verify";
  }
}
