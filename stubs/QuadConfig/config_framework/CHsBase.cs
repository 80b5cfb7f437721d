// Stand-in for the configurator's plug-in framework: an object of the open project that the user can drag onto a
// plug-in, and the object types of the home server project (communication objects, archives, scenes, sequences).
// Their type numbers are the ones the quad client converter (130 Velvalin) reads from links.xml.
using de.cyteza.config_net.data;

namespace de.cyteza.config_framework
{
    public class CHsBase : CMetaObject
    {
        public CHsBase(string tag, int itemType)
            : base(tag, itemType)
        {
        }

        public string GetCaption()
        {
            return Caption;
        }
    }
}

namespace de.cyteza.config_net.data
{
    using de.cyteza.config_framework;

    /// <summary>Communication object of the bus.</summary>
    public class CHsCobjectEIB : CHsBase
    {
        public const int DataType = 11001;

        public CHsCobjectEIB(string tag) : base(tag, DataType) { }
    }

    /// <summary>Internal communication object of the home server.</summary>
    public class CHsCobjectInternal : CHsBase
    {
        public const int DataType = 11002;

        public CHsCobjectInternal(string tag) : base(tag, DataType) { }
    }

    public class CHsCamArchive : CHsBase
    {
        public const int DataType = 16100;

        public CHsCamArchive(string tag) : base(tag, DataType) { }
    }

    /// <summary>Data archive; its columns are CHsArchiveItem (ID = archive ID * 100 + column).</summary>
    public class CHsArchive : CHsBase
    {
        public const int DataType = 16200;

        public CHsArchive(string tag) : base(tag, DataType) { }
    }

    public class CHsArchiveItem : CHsBase
    {
        public const int DataType = 16201;

        public CHsArchiveItem(string tag) : base(tag, DataType) { }
    }

    public class CHsMsgArchive : CHsBase
    {
        public const int DataType = 16300;

        public CHsMsgArchive(string tag) : base(tag, DataType) { }
    }

    /// <summary>One entry of a message archive.</summary>
    public class CHsMsgArchiveItem : CHsBase
    {
        public const int DataType = 16301;

        public CHsMsgArchiveItem(string tag) : base(tag, DataType) { }
    }

    public class CHsScene : CHsBase
    {
        public const int DataType = 19001;

        public CHsScene(string tag) : base(tag, DataType) { }
    }

    public class CHsSequence : CHsBase
    {
        public const int DataType = 19101;

        public CHsSequence(string tag) : base(tag, DataType) { }
    }
}
