/*
 * Holds one action: the commands it triggers, its link text and a tracking flag. The constructor
 * starts with an empty command list, empty text and tracking off.
 */
using System;
using System.Collections.Generic;

namespace Velvalin.Datatypes
{
	public class Action
	{
		public Action()
		{
			this.Actions  = new List<ActionCmd>();

      Text = string.Empty;
      Tracking = false;
		}

    /// <summary>
    /// Auslöser
    /// </summary>
    public ICollection<ActionCmd> Actions { get; private set; }
    /// <summary>
    /// Link-Text
    /// </summary>
    public string Text { get; internal set; }
    public string Used_param { get; internal set; }
    public string Used_on { get; internal set; }
    /// <summary>
    /// The constructor does not create this list, so it stays null until assigned.
    /// </summary>
    public List<int> Used_Subtemplates { get; internal set; }
    public bool Tracking { get; internal set; }
	}
}
