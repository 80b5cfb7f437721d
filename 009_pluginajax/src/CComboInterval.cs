/*
 * Pairs a refresh interval in minutes with its display label. ToString gives the label, and
 * GetInterval gives the minutes as text.
 */
namespace plugin_ajax
{
	public class CComboInterval
	{
		private string interval = "6 h";
		private int minutes = 5;

		/// <summary>
		/// Sets only the label; minutes keeps its initial 5.
		/// </summary>
		public CComboInterval(string value)
		{
			interval = value;
		}

		public CComboInterval(int value)
		{
			minutes = value;
			switch (value)
			{
				case 5: 	interval = "5 min";		break;

				case 15: 	interval = "15 min";	break;
				case 30:	interval = "30 min";	break;

				case 60: 	interval = "1 h";		break;
				case 120: 	interval = "2 h";		break;
				case 240: 	interval = "4 h";		break;
				case 360: 	interval = "6 h";		break;
				case 480: 	interval = "8 h";		break;

				case 720: 	interval = "12 h";		break;

				// Unlisted values, including -1, show as "-" but keep their minutes, so
				// GetInterval still returns e.g. "-1".
				default: 	interval = "-";			break;
			}
		}

		public override string ToString()
		{
			return interval;
		}

		public string GetInterval()
		{
			return minutes.ToString();
		}
	}
}
