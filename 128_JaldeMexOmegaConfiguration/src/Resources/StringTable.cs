/*
 * The configuration's string table: names, file names and folder segments that the settings and
 * environment services read by number. The strings live in StringTable.resx beside this file.
 */
using System.Globalization;
using System.Resources;

namespace JaldeMex.Omega.Configuration.Resources
{
    internal static class StringTable
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                return resourceManager ?? (resourceManager = new ResourceManager("JaldeMex.Omega.Configuration.Resources.StringTable", typeof(StringTable).Assembly));
            }
        }

        internal static CultureInfo Culture { get; set; }

        public static string GetString0()
        {
            return ResourceManager.GetString("String0", Culture);
        }

        public static string GetString1()
        {
            return ResourceManager.GetString("String1", Culture);
        }

        public static string GetString2()
        {
            return ResourceManager.GetString("String2", Culture);
        }

        public static string GetString3()
        {
            return ResourceManager.GetString("String3", Culture);
        }

        public static string GetString4()
        {
            return ResourceManager.GetString("String4", Culture);
        }

        public static string GetString5()
        {
            return ResourceManager.GetString("String5", Culture);
        }

        public static string GetString6()
        {
            return ResourceManager.GetString("String6", Culture);
        }

        public static string GetString7()
        {
            return ResourceManager.GetString("String7", Culture);
        }

        public static string GetString8()
        {
            return ResourceManager.GetString("String8", Culture);
        }

        public static string GetString9()
        {
            return ResourceManager.GetString("String9", Culture);
        }

        public static string GetString10()
        {
            return ResourceManager.GetString("String10", Culture);
        }

        public static string GetString11()
        {
            return ResourceManager.GetString("String11", Culture);
        }

        public static string GetString12()
        {
            return ResourceManager.GetString("String12", Culture);
        }

        public static string GetString13()
        {
            return ResourceManager.GetString("String13", Culture);
        }

        public static string GetString14()
        {
            return ResourceManager.GetString("String14", Culture);
        }

        public static string GetString15()
        {
            return ResourceManager.GetString("String15", Culture);
        }

        public static string GetString16()
        {
            return ResourceManager.GetString("String16", Culture);
        }

        public static string GetString17()
        {
            return ResourceManager.GetString("String17", Culture);
        }

        public static string GetString18()
        {
            return ResourceManager.GetString("String18", Culture);
        }

        public static string GetString19()
        {
            return ResourceManager.GetString("String19", Culture);
        }

        public static string GetString20()
        {
            return ResourceManager.GetString("String20", Culture);
        }

        public static string GetString21()
        {
            return ResourceManager.GetString("String21", Culture);
        }

        public static string GetString22()
        {
            return ResourceManager.GetString("String22", Culture);
        }

        public static string GetString23()
        {
            return ResourceManager.GetString("String23", Culture);
        }

        public static string GetString24()
        {
            return ResourceManager.GetString("String24", Culture);
        }

        public static string GetString25()
        {
            return ResourceManager.GetString("String25", Culture);
        }

        public static string GetString26()
        {
            return ResourceManager.GetString("String26", Culture);
        }

        public static string GetString27()
        {
            return ResourceManager.GetString("String27", Culture);
        }

        public static string GetString28()
        {
            return ResourceManager.GetString("String28", Culture);
        }

        public static string GetString29()
        {
            return ResourceManager.GetString("String29", Culture);
        }

        public static string GetString30()
        {
            return ResourceManager.GetString("String30", Culture);
        }

        public static string GetString31()
        {
            return ResourceManager.GetString("String31", Culture);
        }

        public static string GetString32()
        {
            return ResourceManager.GetString("String32", Culture);
        }

        public static string GetString33()
        {
            return ResourceManager.GetString("String33", Culture);
        }

        public static string GetString34()
        {
            return ResourceManager.GetString("String34", Culture);
        }

        public static string GetString35()
        {
            return ResourceManager.GetString("String35", Culture);
        }

        public static string GetString36()
        {
            return ResourceManager.GetString("String36", Culture);
        }

        public static string GetString37()
        {
            return ResourceManager.GetString("String37", Culture);
        }

        public static string GetString38()
        {
            return ResourceManager.GetString("String38", Culture);
        }

        public static string GetString39()
        {
            return ResourceManager.GetString("String39", Culture);
        }

        public static string GetString40()
        {
            return ResourceManager.GetString("String40", Culture);
        }

        public static string GetString41()
        {
            return ResourceManager.GetString("String41", Culture);
        }

        public static string GetString42()
        {
            return ResourceManager.GetString("String42", Culture);
        }

        public static string GetString43()
        {
            return ResourceManager.GetString("String43", Culture);
        }

        public static string GetString44()
        {
            return ResourceManager.GetString("String44", Culture);
        }
    }
}
