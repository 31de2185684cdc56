using System.IO;

namespace Logger.Properties
{
    /// <summary>
    /// Zasoby programu: tabela tłumaczeń Lang.xml wbudowana w program.
    /// </summary>
    internal static class Resources
    {
        internal static string Lang
        {
            get
            {
                using (Stream oStream = typeof(Resources).Assembly.GetManifestResourceStream("Logger.Properties.Lang.xml"))
                using (StreamReader oReader = new StreamReader(oStream))
                    return oReader.ReadToEnd();
            }
        }
    }
}
