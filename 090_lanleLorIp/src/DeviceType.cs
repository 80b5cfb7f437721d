/*
 * Lists the device types with explicit numeric values. Each value carries a Description used as
 * the default display name, optional Melmenex, Zalriza and Quasario names that DeviceTypeRenderer reads
 * for those brandings, and five DeviceTypeCapabilities flags. Because the values are explicit,
 * reordering or inserting members leaves existing numbers unchanged. The numbers jump from 2 to
 * 41124 and from 41125 to 41158. The order of attributes on a member does not matter when they are
 * looked up by type.
 */
using System.ComponentModel;
using lanleLor.Ip.Branding;
using lanleLor.Ip.Devices;

namespace lanleLor.Ip
{
    public enum DeviceType
    {
        /// <summary>
        /// The three lowest values sit apart from the 41xxx block; Ipss21 and Iprs21 have only a
        /// Description and a Melmenex name, with no Zalriza or Quasario name.
        /// </summary>
        [Description("DRAVEVIO IPS/S2.1")]
        [MelmenexDeviceTypeName("6186/32")]
        [DeviceTypeCapabilities(false, false, false, true, true)]
        Ipss21 = 0,
        [Description("DRAVEVIO IPR/S2.1")]
        [MelmenexDeviceTypeName("6186/31")]
        [DeviceTypeCapabilities(false, false, false, true, true)]
        Iprs21 = 1,
        /// <summary>
        /// Iprs311, Iprs351, Ipss311 and Ipss351 are the only members with a Zalriza name; all of
        /// them except Ipss311 also have a Quasario name.
        /// </summary>
        [Description("DRAVEVIO IPR/S3.1.1")]
        [MelmenexDeviceTypeName("6186/33")]
        [ZalrizaDeviceTypeName("IP/R 9070980")]
        [QuasarioDeviceTypeName("IPR/S3.1.41")]
        [DeviceTypeCapabilities(true, false, true, true, true)]
        Iprs311 = 2,
        [Description("DRAVEVIO IPR/S3.5.1")]
        [MelmenexDeviceTypeName("IPR/S3.5.11")]
        [QuasarioDeviceTypeName("IPR/S3.5.41")]
        [ZalrizaDeviceTypeName("IP/Rsecure 9070770")]
        [DeviceTypeCapabilities(true, false, true, true, true)]
        Iprs351 = 41124,
        /// <summary>
        /// Here the Zalriza attribute follows the capabilities flags; attribute order has no effect
        /// on reading it.
        /// </summary>
        [Description("DRAVEVIO IPS/S3.1.1")]
        [MelmenexDeviceTypeName("6186/35")]
        [DeviceTypeCapabilities(true, false, false, true, true)]
        [ZalrizaDeviceTypeName("IP/I 9070981")]
        Ipss311 = 41125,
        [Description("DRAVEVIO IPS/S3.5.1")]
        [MelmenexDeviceTypeName("IPS/S3.5.11")]
        [QuasarioDeviceTypeName("IPS/S3.5.41")]
        [ZalrizaDeviceTypeName("IP/Isecure 9070771")]
        [DeviceTypeCapabilities(true, false, false, true, true)]
        Ipss351 = 41158,
        /// <summary>
        /// For Igs and Gma the Melmenex name equals the Description.
        /// </summary>
        [Description("DRAVEVIO IG/S1.1")]
        [MelmenexDeviceTypeName("DRAVEVIO IG/S1.1")]
        [DeviceTypeCapabilities(false, false, false, true, true)]
        Igs = 41159,
        /// <summary>
        /// Tgs and every member below it except Abas set the second capabilities flag.
        /// </summary>
        [Description("DRAVEVIO TG/S3.2")]
        [MelmenexDeviceTypeName("6186/11")]
        [DeviceTypeCapabilities(false, true, false, true, true)]
        Tgs = 41160,
        [Description("DRAVEVIO GM/A8.1")]
        [MelmenexDeviceTypeName("DRAVEVIO GM/A8.1")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Gma = 41161,
        /// <summary>
        /// Abas sets only the first capabilities flag.
        /// </summary>
        [Description("DRAVEVIO ABA/S1.2.1")]
        [MelmenexDeviceTypeName("6198/08")]
        [DeviceTypeCapabilities(true, false, false, false, false)]
        Abas = 41162,
        [Description("QA/S1.16.1")]
        [MelmenexDeviceTypeName("QA/S1.16.1")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Qas1161 = 41163,
        [Description("QA/S1.64.1")]
        [MelmenexDeviceTypeName("QA/S1.64.1")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Qas1641 = 41164,
        [Description("QA/S3.16.1")]
        [MelmenexDeviceTypeName("QA/S3.16.1")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Qas3161 = 41165,
        [Description("QA/S3.64.1")]
        [MelmenexDeviceTypeName("QA/S3.64.1")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Qas3641 = 41166,
        [Description("QA/S4.16.1")]
        [MelmenexDeviceTypeName("QA/S4.16.1")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Qas4161 = 41167,
        [Description("QA/S4.64.1")]
        [MelmenexDeviceTypeName("QA/S4.64.1")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Qas4641 = 41168,
        [Description("QG/S3.16.1")]
        [MelmenexDeviceTypeName("QG/S3.16.1")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Qgs3161 = 41169,
        [Description("QG/S3.64.1")]
        [MelmenexDeviceTypeName("QG/S3.64.1")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Qgs3641 = 41170,
        [Description("QG/S4.16.1")]
        [MelmenexDeviceTypeName("QG/S4.16.1")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Qgs4161 = 41171,
        [Description("QG/S4.64.1")]
        [MelmenexDeviceTypeName("QG/S4.64.1")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Qgs4641 = 41172,
        [Description("AC/S1.1.1")]
        [MelmenexDeviceTypeName("AC/S1.1.11")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Acs111 = 41173,
        [Description("AC/S1.2.1")]
        [MelmenexDeviceTypeName("AC/S1.2.11")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Acs121 = 41174,
        /// <summary>
        /// Rpi is the only member with no Melmenex name attribute, just a Description.
        /// </summary>
        [Description("RPI")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Rpi = 41175,
        /// <summary>
        /// Caterpillar holds the highest value, 41176; a member added after it without an explicit
        /// value would get 41177.
        /// </summary>
        [Description("DBS/S1.1.1.1")]
        [MelmenexDeviceTypeName("DBS/S1.1.1.11")]
        [DeviceTypeCapabilities(false, true, false, false, false)]
        Caterpillar = 41176
    }
}
