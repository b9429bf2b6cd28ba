// Stand-in for the packer's runtime: the rest of the assembly loader, which in the shipped build
// decrypts embedded assemblies, resources and strings. Here nothing is hidden: the resolvers find
// nothing, Resolve gives the assembly's own name and Decrypt gives its input back.
namespace AlertDialogs
{
    using System;
    using System.Reflection;

    internal partial class AssemblyLoader
    {
        private static string Resolve(Assembly assembly)
        {
            return assembly.FullName;
        }

        private static Assembly Resolve(object sender, ResolveEventArgs args)
        {
            return null;
        }

        private static Assembly ResolveResource(object sender, ResolveEventArgs args)
        {
            return null;
        }

        internal static string Decrypt(string text)
        {
            return text;
        }
    }
}
