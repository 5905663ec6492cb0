using System;
using System.Reflection;
using System.Runtime.CompilerServices;

//
// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
//
[assembly: AssemblyTitle("Agilent.BasebandStudio.N5120.RETest_dll")]
[assembly: AssemblyDescription("Base Station IP Interface TestSet")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Agilent Technologies")]
[assembly: AssemblyProduct("Agilent.BasebandStudio.N5120.RETest_dll")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]		

//
// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("1.3.6.0")]
