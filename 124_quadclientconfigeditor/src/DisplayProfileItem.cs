/*
 * List choice for a display profile. The base item gets the profile's byte value as its ID and a
 * translation key, while the profile's design, width, fullscreen and border settings are carried
 * along. Equality requires both the base comparison and the same profile.
 */
using System;
using Selsatia.QC.Config.Xml;

namespace quad_client_config_editor
{
    public sealed class DisplayProfileItem : PropertyListItem
	{
		/// <summary>
		/// Builds the key from the enum name: for example, DisplayProfile.C9_1 yields
		/// "#grid.displayProfile.C9_1".
		/// </summary>
		public DisplayProfileItem(DisplayProfile displayProfile, int design, int width, int fullscreen, bool border = false) 
			: base((byte)displayProfile, "#grid.displayProfile." + displayProfile)
		{
			DisplayProfile = displayProfile;
			Design = design;
			Width = width;
			Fullscreen = fullscreen;
			Border = border;
        }

		public DisplayProfile DisplayProfile { get; private set; }
        public int Design { get; private set; }
        public int Width { get; private set; }
        public int Fullscreen { get; private set; }
        public bool Border { get; private set; }
		
		public override bool Equals(object obj)
		{
			return base.Equals((PropertyListItem)obj) && DisplayProfile.Equals(((DisplayProfileItem)obj).DisplayProfile);
		}
        public override int GetHashCode()
        {
            // Combines the base hash with the profile's hash using XOR, matching the two parts
            // Equals checks.
            return base.GetHashCode() ^ DisplayProfile.GetHashCode();
        }
    }
}
