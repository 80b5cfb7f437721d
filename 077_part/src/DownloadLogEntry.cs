/*
 * Holds one download log record: a timestamp, cob items, a bnk identity, source, a ushort code and
 * a description. Entries come either from parsed text, where each record starts at a line
 * beginning with <DateTime>, or from Create, which builds an afv image for a device. Clone and the
 * afv constructor copy the items array and deep-copy the identity bytes. FindMatch looks up the
 * item whose kind, address fields and byte range cover a requested span.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public partial class DownloadLogEntry : ICloneable
{
    #region ClassFields
    public ValueType Timestamp;
    
    public cob[] Items;
    
    public bnk Identity;
    
    public string Source;
    
    public ushort Code;
    
    public string Description;

    private static readonly ILog Log = LogManager.GetLogger("DownloadLogData");
    #endregion
    /// <summary>
    /// Lines before the first &lt;DateTime&gt; marker form their own entry. Empty accumulated text
    /// adds nothing, so an empty reader yields an empty array. Each line is re-appended with the
    /// platform line ending.
    /// </summary>
    public static DownloadLogEntry[] ParseEntries(System.IO.TextReader reader)
    {
        string line;
        StringBuilder builder;
        var entries = new List<DownloadLogEntry>();
        builder = new StringBuilder();

        line = reader.ReadLine();
        if (line != null)
        {
            do
            {
                if (line.StartsWith("<DateTime>"))
                {
                    string text = builder.ToString();
                    
                    if (!string.IsNullOrEmpty(text))
                    {
                        entries.Add(new DownloadLogEntry(text));
                    }

                    builder = new StringBuilder();
                }
                
                builder.AppendLine(line);
                line = reader.ReadLine();
            } while (line != null);
        }

        string rest = builder.ToString();
        
        if (!string.IsNullOrEmpty(rest))
        {
            entries.Add(new DownloadLogEntry(rest));
        }

        return entries.ToArray();
    }
    
    /// <summary>
    /// The stored Code comes from target.ht(device).ak().a, not from the code argument. The code
    /// argument feeds the image build and, cut to a ushort, the label lookup.
    /// </summary>
    public static DownloadLogEntry Create(ManagedTarget target, object device, string source, Dictionary<int, int> map, ComStatus status, int code)
    {
        afv image = new DeviceImageBuilder(target).BuildImage(device, source, map, status, code);
        string label = Module1.GetFilterLabel((ushort)code);
        return new DownloadLogEntry(image, source, target.ht(device).ak().a, label);
    }
    #region ClassMethods
    public virtual object Clone()
    {
        return new DownloadLogEntry(this);
    }
    #endregion
    #region Constructors
    /// <summary>
    /// Items becomes a new array holding the same cob references, and Identity gets fresh bytes
    /// through StructCloner.CloneInfo. Null fields stay null.
    /// </summary>
    private DownloadLogEntry(DownloadLogEntry other)
    {
        this.Timestamp = other.Timestamp;
        cob[] items = other.Items;
        
        if (items != null)
        {
            this.Items = ((cob[])(items.Clone()));
        }
        
        bnk identity = other.Identity;
        
        if ((object)identity != null)
        {
            this.Identity = StructCloner.CloneInfo(identity);
        }
        
        this.Source = other.Source;
        this.Code = other.Code;
        this.Description = other.Description;
    }
    
    public DownloadLogEntry(afv image, string source, ushort code, string description)
    {
        // The timestamp is taken at construction and stored boxed in the ValueType field.
        DateTime now = DateTime.Now;
        this.Timestamp = now;
        cob[] items = image.a;

        if (items != null)
        {
            this.Items = ((cob[])(items.Clone()));
        }

        bnk identity = image.b;
        
        if ((object)identity != null)
        {
            this.Identity = StructCloner.CloneInfo(identity);
        }

        this.Source = source;
        this.Code = code;
        this.Description = description;
    }
    #endregion
    #region ClassMethods0
    public unsafe cob FindMatch(VariantHeader* header, uint length)
    {
        cob[] items = this.Items;
        
        if (items == null)
        {
            return null;
        }

        // The header's first int is the requested kind. An item's descriptor kind 0 to 11 maps to
        // 1 to 12, and any other value maps to 1. For example, kind 3 matches only items whose
        // descriptor kind is 2.
        int kind = *((int*)(header));

        foreach (cob item in items)
        {
            cox descriptor = item.a;
            int descriptorKind = (int)descriptor.a;
            int mappedKind = (descriptorKind >= 0 && descriptorKind <= 11) ? descriptorKind + 1 : 1;

            if (mappedKind != kind)
            {
                continue;
            }

            uint address = (uint)(*((int*)((byte*)header + 8)));

            // Kinds 4, 5, 11 and 12 also require the ushorts at offsets 4 and 6 to equal
            // descriptor.b and descriptor.c. Kind 11 additionally requires the byte at offset 11
            // to equal descriptor.e.
            if (kind == 4 || kind == 5 || kind == 11 || kind == 12)
            {
                if ((descriptor.b != *((ushort*)((byte*)header + 4))) || (descriptor.c != *((ushort*)((byte*)header + 6))))
                {
                    continue;
                }

                if (kind == 11 && descriptor.e != *((byte*)header + 11))
                {
                    continue;
                }
            }

            // For kind 11 only the low 24 bits of the address count. On a little-endian platform,
            // the byte at offset 11 checked above is the top byte this mask drops.
            uint start = (kind == 11) ? (address & 16777215u) : address;
            uint offset = descriptor.d;

            // The span must lie inside the item's bytes. With offset 0x100, 16 bytes of data,
            // start 0x104 and length 8, 0x100 <= 0x104 and 0x110 >= 0x10C, so the item matches.
            // The first match in array order wins.
            if (offset <= start && (uint)(item.b.Length + (int)offset) >= start + length)
            {
                return item;
            }
        }

        return null;
    }
    #endregion
}
