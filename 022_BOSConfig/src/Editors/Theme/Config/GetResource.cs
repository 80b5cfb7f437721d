using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace BOSConfig.Editors.Theme.Config
{
    internal class GetResource
    {
        //Gets a cursor from a cursor file that is embedded as a resource in the calling assembly:
        public static System.Windows.Forms.Cursor GetResourceCursor(string fileName)
        {
            System.Windows.Forms.Cursor c = Cursors.Default;

            //Gets the resource stream for a resource embedded under the caller's namespace:
            Stream s = GetResourceStream(1, fileName);

            if (s != null)
            {
                c = new System.Windows.Forms.Cursor(s);
                s.Close();
            }
            return c;
        }

        //Gets a resource stream based on the caller type's namespace (e.g. "MyApp.Resources." + fileName):
        private static Stream GetResourceStream(int traceFrame, string fileName)
        {
            Type callerType = new StackTrace().GetFrame(traceFrame + 1).GetMethod().DeclaringType;

            return GetResourceStream(callerType.Assembly, callerType.Namespace, fileName);
        }

        //Gets a resource stream on the basis of a specified namespace:
        public static Stream GetResourceStream(Assembly assembly, string namespaceName, string fileName)
        {
            Stream s = null;

            try
            {
                s = assembly.GetManifestResourceStream(namespaceName + "." + fileName);
            }
            catch
            {
                s?.Close();
                return null;
            }
            return s;
        }
    }
}
