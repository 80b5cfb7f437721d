using de.cyteza.config_framework;

namespace hs_config_camera
{
   public class Interval
   {
      private string interval = "10 sec";
      private int milliseconds = 10000;

      public Interval(string value)
      {
         interval = value;
      }
      public int Milliseconds
      {
         get { return milliseconds; }
      }

      public Interval(int value)
      {
         milliseconds = value;
         interval = (milliseconds / 1000) + " " + CQConfig.FW.Translate("#0-2.second.abbreviation");
      }

      public override string ToString()
      {
         return interval;
      }

      public string ToMilliseconds()
      {
         return milliseconds.ToString();
      }
   }
}
