/*
 * A MarshalByRefObject, so when it is created in another application domain the load runs there. A
 * load failure surfaces as an InvalidOperationException carrying the original exception's full
 * text.
 */
using System;
using System.Reflection;

namespace Alachisoft.GardaRia.ManagerApp.UI.Dialogs
{
    internal class ProxyDomain : System.MarshalByRefObject
    {
        public Assembly GetAssembly(string AssemblyPath)
        {
            try
            {
                Assembly LoadAssembly = null;
                LoadAssembly = Assembly.LoadFrom(AssemblyPath);
                return LoadAssembly;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(ex.ToString());
            }
        }
    }
}
