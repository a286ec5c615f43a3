// Stand-in for the loading program's Utility library: the feature names, byte conversion and error texts.
using FeatureGenerics.Interfaces;

namespace Utility
{
    /// <summary>
    /// The names of each feature
    /// </summary>
    public static class FeatureSet
    {
        public static readonly DloDlsFeature DloDls = new DloDlsFeature();
    }

    /// <summary>
    /// Names of the Dlo/Dls feature: its id, short name, options and the read/write name
    /// </summary>
    public class DloDlsFeature : IFeatures
    {
        public string FeatureId { get { return "DloDls"; } }
        public string ShortName { get { return "Dlo/Dls"; } }
        public string Override { get { return "Override"; } }
        public string Switching { get { return "Switching"; } }
        public string Values { get { return "Values"; } }
    }

    public static class Conversion
    {
        public static byte ToByte(bool value)
        {
            return value ? (byte)1 : (byte)0;
        }
    }

    public static class Errors
    {
        public const string CastException = "The view model is not of the expected type.";
    }

    /// <summary>
    /// The user's privileges; this stand-in carries none
    /// </summary>
    public class PrivilegesData
    {
    }
}
