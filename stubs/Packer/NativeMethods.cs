// Stand-in for the packer's runtime: in the shipped build Initialize prepares the protected
// assembly before the application starts. This source has nothing to prepare.
namespace AlertDialogs
{
    internal static class NativeMethods
    {
        public static void Initialize()
        {
        }
    }
}
