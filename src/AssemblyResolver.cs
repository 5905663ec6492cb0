/*
 * Answers assembly-resolve requests in the current application domain with an assembly that is
 * already loaded and whose full name matches the request exactly. Init hooks the handler in once
 * per process.
 */
using System;
using System.Reflection;

namespace Agilent.BasebandStudio.N5120
{
  class AssemblyResolver
  {
    private static bool initialized = false;
    internal static void Init()
    {
      if (!initialized)
      {
        AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(CurrentDomain_AssemblyResolve);
        initialized = true;
      }
    }
    
    private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args) 
    {
      Assembly[] loadedAssemblies = System.AppDomain.CurrentDomain.GetAssemblies();
      foreach (Assembly loadedAsm in loadedAssemblies)
      {
        // The match is exact on the full display name, so a request that differs in version,
        // culture or key gets null and the load fails.
        if (loadedAsm.FullName == args.Name)
          return loadedAsm;
      }
      return null;
    } 
  }
}
