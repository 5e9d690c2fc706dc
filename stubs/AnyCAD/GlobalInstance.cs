// Plain stand-in for AnyCAD (CAD kernel and renderer not rebuilt): the shared tools. RegisterSDK is
// the product's licence and accepts nothing; everything runs as unregistered.
namespace AnyCAD.Platform
{
    public static class GlobalInstance
    {
        public static BrepTools BrepTools { get; } = new BrepTools();

        public static MatrixBuilder MatrixBuilder { get; } = new MatrixBuilder();

        /// <summary>
        ///     Registers no licence: always false.
        /// </summary>
        public static bool RegisterSDK(string email, string serial, string key)
        {
            return false;
        }
    }
}
