// Plain stand-in for the FlexLM licence manager: it finds no licence and so refuses every feature.
using System;
using System.IO;

namespace Agilent.BasebandStudio.Licensing
{
    /// <summary>A licensed feature of an assembly.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class LicensedFeatureAttribute : Attribute
    {
        public readonly string featureValue;

        public LicensedFeatureAttribute(string feature, string version)
        {
            featureValue = feature;
        }
    }

    /// <summary>A licence found for a feature.</summary>
    public class FeatureInfo
    {
        public string Feature { get; set; }

        public string ID { get; set; }

        public string VendorInfo { get; set; }
    }

    public class InvalidLicenseException : ApplicationException
    {
        public InvalidLicenseException(string message) : base(message)
        {
        }
    }

    /// <summary>The licence manager.</summary>
    public class FlexLM
    {
        public static readonly FlexLM Instance = new FlexLM();

        /// <summary>The Licenses folder beside the application; each licence lives in a folder under it.</summary>
        public static string LicenseDirectoryBase
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Licenses"); }
        }

        private FlexLM()
        {
        }

        /// <summary>The licences of the features found in a folder: the stand-in finds none.</summary>
        public FeatureInfo[] GetFeatureInfo(string directory, string[] features)
        {
            return null;
        }
    }
}
