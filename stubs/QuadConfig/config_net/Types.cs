// Stand-in for the configurator's plug-in framework (de.cyteza.config_net.data.type): attributes that describe a
// plug-in's links, and the camera settings (video codec, authentication) of the camera plug-in's grid.
using System;
using de.cyteza.config_framework;

namespace de.cyteza.config_net.data.type
{
    /// <summary>Format of a communication object.</summary>
    public enum COFormatType
    {
        NONE_IN,
        Format0,
        Format1,
        FormatS,
        FormatX,
        ONInt8
    }

    /// <summary>The format a linked communication object must have (the stand-in's objects have no format, so nothing checks it).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class COTypeAttribute : Attribute
    {
        public COTypeAttribute(COFormatType format)
        {
        }
    }

    /// <summary>Whether a link must be set for the plug-in to be valid.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class Validation : Attribute
    {
        public enum Level
        {
            /// <summary>Optional: valid without it.</summary>
            LevelAOk,
            Mandatory
        }

        public Validation(Level value)
        {
            Value = value;
        }

        public Level Value { get; private set; }
    }

    public class VideoCodec
    {
        public enum Name
        {
            JPEG,
            MJPEG
        }

        public VideoCodec(Name name)
        {
            ID = (int)name;
        }

        /// <summary>From a codec name or its number.</summary>
        public VideoCodec(string name)
            : this((Name)Enum.Parse(typeof(Name), name, true))
        {
        }

        /// <summary>The number the camera tile reads (0 JPEG, 1 MJPEG).</summary>
        public int ID { get; private set; }
    }

    public class AuthenticationType
    {
        /// <summary>Modes above None need a user and password.</summary>
        public enum Name
        {
            None = 1,
            Digest,
            Basic
        }

        public AuthenticationType(Name mode)
        {
            Mode = mode;
        }

        public AuthenticationType(string mode)
            : this((Name)Enum.Parse(typeof(Name), mode, true))
        {
        }

        public Name Mode { get; private set; }

        public override string ToString()
        {
            return CQConfig.FW.Translate("#authenticationType." + Mode);
        }
    }
}
