/*
 * Builds a text listing of every key and value in the given object's ReadAsDictionary, one entry
 * per line, with enumerable values spread over several lines.
 */
namespace lanleLor.Base
{
    public static class CommonDataUtils
    {
        #region Public methods

        public static string Dump(CommonData commonData)
        {
            var result = string.Empty;

            foreach (var key in commonData.ReadAsDictionary.Keys)
            {
                dynamic val = commonData.ReadAsDictionary[key];
                result = result + "key:" + key + "\n";
                // Strings are excluded so they print whole rather than char by char; for example,
                // key "a" holding {1, 2} yields "key:a\nvalue:\n1\n2\n\n", and a null value falls
                // through to the NULL branch.
                if (val is System.Collections.IEnumerable && !(val is string))
                {
                    result += "value:\n";
                    foreach (var part in val)
                    {
                        result = result + part + "\n";
                    }
                    result += "\n";
                }
                else if (val == null)
                {
                    result += "NULL \n";
                }
                else
                {
                    result += val.ToString() + "\n";
                }
            }
            return result;
        }        
        #endregion
    }
}
