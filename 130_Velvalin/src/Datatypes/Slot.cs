/*
 * Describes one slot of a template: an ID, display text, value type, and flags saying whether it
 * must be assigned and whether it came from an internal element. Template.ReadData creates slots
 * and uses SetSlotType to turn the XML type string into a SlotType.
 */
using System;

namespace Velvalin.Datatypes
{
    public class Slot
    {
        public enum SlotType { CONum, COText, Scene, Sequence, Navigation, PlugIn, App}

        private SlotType type;

        /// <summary>
        /// A new slot is CONum, required, not generated, and has empty Connector and DType until
        /// the reader sets them.
        /// </summary>
        public Slot()
        {
            this.type = SlotType.CONum;

            this.Required = true;
            this.Generated = false;
            this.Connector = string.Empty;
            this.DType = string.Empty;
        }

        public string ID { get; internal set; }

        public string Text { get; internal set; }

        public SlotType Type
        {
            get { return this.type; }
        }

        public bool Required { get; internal set; }

        public bool Generated { get; internal set; }

        public string Connector { get; internal set; }

        public Template Template { get; internal set; }

        public string DType { get; internal set; }

        public void SetSlotType(string value)
        {
            // Matches case-insensitively, so "KO_ALPHA" gives COText. An unknown string leaves the
            // type unchanged, and a null value throws on ToLower.
            switch (value.ToLower())
            {
                case "ko_num":
                    this.type = SlotType.CONum;
                    break;
                case "ko_alpha":
                    this.type = SlotType.COText;
                    break;
                case "scene":
                    this.type = SlotType.Scene;
                    break;
                case "seq":
                    this.type = SlotType.Sequence;
                    break;
                case "navigation":
                    this.type = SlotType.Navigation;
                    break;
                case "plugin":
                    this.type = SlotType.PlugIn;
                    break;
                case "app":
                    this.type = SlotType.App;
                    break;
            }
        }

        public override string ToString()
        {
            return this.Text + " [" + this.ID + "]";
        }
    }
}
