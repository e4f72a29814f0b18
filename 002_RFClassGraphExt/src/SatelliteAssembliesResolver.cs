/*
 * Loads the three MSAGL assemblies from an msagl folder beside this extension's own assembly when
 * the runtime cannot find them. The handler stays on the current AppDomain from construction until
 * Close.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace RFClassGraphExt
{
    class SatelliteAssembliesResolver
    {
        public SatelliteAssembliesResolver()
        {
            AppDomain.CurrentDomain.AssemblyResolve += OnResolve;
        }

        public void Close()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= OnResolve;
        }

        private Assembly OnResolve(Object sender, ResolveEventArgs args)
        {
            try
            {
                // The trailing comma ends the simple name, so "Microsoft.Msagl.Drawing,
                // Version=..." never matches the "Microsoft.Msagl," test.
                if (args.Name.StartsWith("Microsoft.Msagl.WpfGraphControl,", StringComparison.CurrentCultureIgnoreCase))
                {
                    return Resolve(@"msagl\Microsoft.Msagl.WpfGraphControl");
                }
                else if (args.Name.StartsWith("Microsoft.Msagl.Drawing,", StringComparison.CurrentCultureIgnoreCase))
                {
                    return Resolve(@"msagl\Microsoft.Msagl.Drawing");
                }
                else if (args.Name.StartsWith("Microsoft.Msagl,", StringComparison.CurrentCultureIgnoreCase))
                {
                    return Resolve(@"msagl\Microsoft.Msagl");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            // Null tells the runtime this handler cannot supply the requested assembly.
            return null;
        }

        private static Assembly Resolve(string name)
        {
            // For example, "msagl\Microsoft.Msagl" becomes the path msagl\Microsoft.Msagl.dll
            // inside the folder that holds this assembly.
            return Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), name + ".dll"));
        }
    }
}
