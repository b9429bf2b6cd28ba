/*
 * Declares an attribute that takes a string and AssemblyLoader, whose static constructor registers
 * app-domain resolve handlers and then loads the assembly named by Resolve.
 */
namespace AlertDialogs {
    using System;
    using System.Reflection;
    
    
    internal class AssemblyInfoAttribute : System.Attribute {
        
        /// <summary>
        /// The constructor ignores its argument, so the attribute carries no data.
        /// </summary>
        public AssemblyInfoAttribute(string str) : 
                base() {
        }
    }
}

namespace AlertDialogs {
    using System;
    using System.Reflection;
    
    
    internal partial class AssemblyLoader {
        
        private static readonly System.Reflection.Assembly loadedAssembly;
        
        /// <summary>
        /// The handlers are registered before Assembly.Load, so resolve requests raised during that
        /// load reach Resolve and ResolveResource.
        /// </summary>
        static AssemblyLoader() {
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(ResolveResource);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(Resolve);
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string assemblyName = Resolve(executingAssembly);
            loadedAssembly = Assembly.Load(assemblyName);
        }
        
        public AssemblyLoader() {
        }
    }
}
