/*
 * Defines a closed set of controller kinds, each pairing an EnumControllerType value with a
 * display name and a model reference. The private constructor means no instances exist beyond the
 * static ones. Callers compare against these instances, map an enum value to a string for display,
 * and check whether a name belongs to a given type.
 */
using static JaldeMex.Omega.Common.Toolkit.Extension.ExtensionMethods;

using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.Resources;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace JaldeMex.Omega.Services.Controllers
{
    public sealed class ControllerReference
    {
        public static readonly ControllerReference Homelynk = new ControllerReference(EnumControllerType.Homelynk, "Wiser for CYTEZA / homeLYnk", "LSS100100");
        public static readonly ControllerReference Spacelynk = new ControllerReference(EnumControllerType.Spacelynk, "spaceLYnk", "LSS100200");
        public static readonly ControllerReference Fellerlynk = new ControllerReference(EnumControllerType.Fellerlynk, "fellerLYnk", "36170-00.REG");
        /// <summary>
        /// Stands for no controller; its model is empty and IsTypeMatchingName never matches it.
        /// </summary>
        public static readonly ControllerReference None = new ControllerReference(EnumControllerType.None, "none", "");

        private readonly string _name;
        private readonly EnumControllerType _type;
        private readonly string _model;

        private ControllerReference(EnumControllerType type, string name, string model)
        {
            _type = type;
            _name = name;
            _model = model;
        }

        /// <summary>
        /// Transform an enum into a seris of human-readable strings to display to the user
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ControllerTypeToStr(EnumControllerType type)
        {
			// EnumControllerType.None and any value not listed fall to the default and give an
			// empty string, not the display name held in the static instances.
			switch (type)
			{
                case EnumControllerType.Homelynk:
                    return ControllerType.Homelynk;
                case EnumControllerType.Spacelynk:
                   return ControllerType.Spacelynk;
                case EnumControllerType.Fellerlynk:
                    return ControllerType.Fellerlynk;
				default:
                    return string.Empty;
			}
        }

        public override string ToString()
        {
            return _name;
        }

        public EnumControllerType ToEnum()
        {
            return _type;
        }

        public string ToModel()
        {
            return _model;
        }

        public static bool IsTypeMatchingName(EnumControllerType type, string name)
        {
            // Homelynk accepts any name that ContainsIgnoreCase finds in its longer combined name,
            // so a partial name can match. Spacelynk and Fellerlynk need an exact, case-sensitive
            // equal.
            if (type == EnumControllerType.Homelynk && Homelynk._name.ContainsIgnoreCase(name))
            {
                return true;
            }

            if (type == EnumControllerType.Spacelynk && name == Spacelynk._name)
            {
                return true;
            }

            if (type == EnumControllerType.Fellerlynk && name == Fellerlynk._name)
            {
                return true;
            }

            // Also reached for None, and for a type paired with another type's name.
            return false;
        }
    }
}
