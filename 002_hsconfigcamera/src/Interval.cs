/*
 * Pairs an interval's display text with its length in milliseconds: the text constructor reads the
 * leading number as seconds ("5 sec" gives 5000; unparsable text keeps 10000), and the integer
 * constructor builds localized text from whole seconds.
 */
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
         int seconds;
         if (value != null && int.TryParse(value.Trim().Split(' ')[0], out seconds))
            milliseconds = seconds * 1000;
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
