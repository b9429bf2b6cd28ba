// Stand-in for the packer's runtime: the shipped build reads its hidden strings from an encrypted
// table. This source holds no table and decodes nothing: Get gives the id back as text, so what
// is keyed by a hidden string (settings keys, StartupUri, resource paths) does not resolve here.
namespace AlertDialogs
{
    internal static class StringTable
    {
        public static string Get(int id)
        {
            return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
