/*
 * Supplies one version string that the assembly attributes use for both version numbers.
 */
namespace DevExpress.ExpressApp.Utils {
    internal class Consts
    {
        /// <summary>
        /// Must stay const, since attribute arguments need compile-time constants.
        /// </summary>
        public const string FileVersion = "10.1.8.0";
    }
}
