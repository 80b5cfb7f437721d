/*
 * Describes one command of an action. SetCommand parses its operation code from either a number or
 * a keyword. GetValue returns its value either from the constant Value or from a device parameter
 * named by ValueByParam.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Velvalin.Datatypes
{
	public class ActionCmd
	{
    public ActionCmd() { }

		private int op;
		public int Op { get { return this.op; } }

		public Slot Slot { get; internal set; }
		public Slot Source { get; internal set; }

		/// <summary>
		/// ID of the target slot of this command.
		/// <para>Defined only when Slot is null.</para>
		/// </summary>
		public string SlotID { get; internal set; }
		public double Value { get; internal set; }
		public string ValueByParam { get; internal set; }

    public string GetValue(Device device)
    {
      // When ValueByParam is set, the device's parameter with that ID supplies the value. If no
      // parameter matches, "0" is returned and Value is ignored.
      if(!string.IsNullOrEmpty(this.ValueByParam)) {
        foreach(var p in device.Tpl2Params.Keys) {
          if(p.ID == this.ValueByParam)
            return device.Tpl2Params[p];
        }
        return "0";
      }
      return this.Value.ToString();
    }

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Is covered by conditional branches, but VS complains about that")]
    public void SetCommand(string value) {

      // Numeric input is stored as given, except that 12 and 13 are swapped, as are 14 and 15. For
      // example, "13" yields op 12. The keyword table below is not swapped: sc_offset_up maps
      // straight to 13.
      if(int.TryParse(value, out this.op)) {
        if(this.op == 13)
          this.op = 12;
        else if(this.op == 12)
          this.op = 13;
        else if(this.op == 14)
          this.op = 15;
        else if(this.op == 15)
          this.op = 14;
        return;
      }

      // A failed TryParse has already set op to 0, so an unknown keyword leaves op at 0. A null
      // value fails the parse and then throws on ToLower.
      switch (value.ToLower())
			{
				case "set": this.op = 1; break;
				case "toggle": this.op = 2; break;
				case "step_up": this.op = 3; break;
				case "step_down": this.op = 4; break;
				case "list_up": this.op = 5; break;
				case "list_down": this.op = 6; break;
				case "add_value": this.op = 7; break;
				case "seq_start": this.op = 8; break;
				case "seq_stop": this.op = 9; break;
				case "sc_learn": this.op = 10; break;
				case "sc_recall": this.op = 11; break;
				case "sc_offset_up": this.op = 13; break;
				case "sc_offset_down": this.op = 12; break;
				case "sc_list_up": this.op = 15; break;
				case "sc_list_down": this.op = 14; break;
				case "copy": this.op = 16; break;
			}
		}
	}
}
